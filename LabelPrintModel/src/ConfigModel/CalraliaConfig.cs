/*
 * Holds one stored configuration record, defaulting to JSON content type, version 1 and an empty
 * domain string.
 */
namespace LabelPrint.Model.ConfigModel
{
    public class CalraliaConfig : ICalraliaConfig
    {
        public int configID { get; set; }
        public string reference { get; set; }
        public string type { get; set; } = "json";
        public string content { get; set; }
        public int version { get; set; } = 1;
        public string domain { get; set; } = "";
    }
}
