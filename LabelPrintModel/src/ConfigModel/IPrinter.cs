/*
 * Declares a printer name and a feed setting, each bound to a lowercase JSON name.
 */
using Newtonsoft.Json;

namespace LabelPrint.Model.ConfigModel
{
    public interface IPrinter
    {
        [JsonProperty("printername")]
        string PrinterName { get; set; }
        [JsonProperty("feed")]
        string Feed { get; set; }
    }
}
