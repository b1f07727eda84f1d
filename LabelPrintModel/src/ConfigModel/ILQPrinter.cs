/*
 * Declares a label queue name and a string-keyed dictionary of PrinterBase entries, each bound to
 * a lowercase JSON name.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace LabelPrint.Model.ConfigModel
{
    public interface ILQPrinter
    {
        [JsonProperty("labelqueue")]
        string LabelQueue { get; set; }
        [JsonProperty("labels")]
        Dictionary<string, PrinterBase> Labels { get; set; }

    }
}
