/*
 * Declares the six read-write fields of a configuration record: id, reference, type, content,
 * version and domain.
 */
namespace LabelPrint.Model.ConfigModel
{
    public interface ICalraliaConfig
    {
        int configID { get; set; }
        string reference { get; set; }
        string type { get; set; }
        string content { get; set; }
        int version { get; set; }
        string domain { get; set; }
    }
}
