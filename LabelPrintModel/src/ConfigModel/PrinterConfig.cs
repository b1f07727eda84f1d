using System.Collections.Generic;

namespace LabelPrint.Model.ConfigModel
{
    public class PrinterConfig : IPrinterConfig
    {
        /// <summary>
        /// Every list starts empty, never null, so a config read from a partial file still works.
        /// </summary>
        public Dictionary<string, string> TemplatePrinter { get; set; } = new Dictionary<string, string>();
        public List<LQPrinterBase> LQPrinters { get; set; } = new List<LQPrinterBase>();
        public List<string> Printers { get; set; } = new List<string>();
        public List<Template> Templates { get; set; } = new List<Template>();
    }
}
