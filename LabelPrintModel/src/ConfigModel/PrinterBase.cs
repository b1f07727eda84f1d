/*
 * Implements IPrinter, with Feed defaulting to an empty string rather than null.
 */
namespace LabelPrint.Model.ConfigModel
{
    public class PrinterBase : IPrinter
    {
        public string PrinterName { get; set; }
        public string Feed { get; set; } = string.Empty;
    }
}
