/*
 * Implements ILQPrinter, and Labels starts as an empty dictionary, so callers can add entries
 * without a null check.
 */
using System.Collections.Generic;

namespace LabelPrint.Model.ConfigModel
{
    public class LQPrinterBase : ILQPrinter
    {
        public string LabelQueue { get; set; }

        public Dictionary<string, PrinterBase> Labels { get; set; } = new Dictionary<string, PrinterBase>();
    }
}
