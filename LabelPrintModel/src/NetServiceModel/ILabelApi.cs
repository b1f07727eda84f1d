/*
 * Declares a label record with an id, a name and content, plus a TEXT member that holds format,
 * height and width.
 */
namespace LabelPrint.Model.NetServiceModel
{
    public interface ILabelApi
    {
        int labelID { get; set; }
        string name { get; set; }
        string content { get; set; }
        ILabelApiMeta TEXT { get; set; }
    }

    public interface ILabelApiMeta
    {
        string format { get; set; }
        float height { get; set; }
        float width { get; set; }
    }
}
