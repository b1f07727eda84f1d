using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;

namespace LabelPrint.Library
{
    internal class Vardefs
    {
        /// <summary>
        /// Names of the printers installed on this machine.
        /// </summary>
        public static List<string> InstalledPrinters()
        {
            return PrinterSettings.InstalledPrinters.Cast<string>().ToList();
        }
    }
}
