/*
 * Groups a TemplatePrinter string-to-string map with lists of LQPrinterBase entries, printer names
 * and Template objects.
 */
using System.Collections.Generic;

namespace LabelPrint.Model.ConfigModel
{
    public interface IPrinterConfig
    {
        Dictionary<string, string> TemplatePrinter { get; set; }
        List<LQPrinterBase> LQPrinters { get; set; }
        List<string> Printers { get; set; }
        List<Template> Templates { get; set; }
    }
}
