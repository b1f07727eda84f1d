/*
 * Declares a label template's name, float height and width, unit string, raw HTML and config id.
 */
namespace LabelPrint.Model.ConfigModel
{
    public interface ITemplate
    {
        string TemplateName { get; set; }
        float Height { get; set; }
        float Width { get; set; }
        string Unit { get; set; }
        string HtmlRaw { get; set; }
        int ConfigID { get; set; }
    }
}
