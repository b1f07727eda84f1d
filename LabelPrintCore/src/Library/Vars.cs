using System.Collections.Generic;
using LabelPrint.Model.ConfigModel;

namespace LabelPrint.Core.Library
{
    /// <summary>
    /// The program's global state (service settings, printer configuration) and its constants.
    /// </summary>
    public class Vars
    {
        /// <summary>
        /// Prefix of a template's config reference: "lib1" is stored as "labeltemplate_label1".
        /// </summary>
        public const string CLabelTemplate = "labeltemplate";

        /// <summary>
        /// Prefix of library fields in placeholders and selects, e.g. {{library.weight}}.
        /// </summary>
        public const string CLibrary = "library";

        /// <summary>
        /// Reference of the config row that holds every depot's printer assignments.
        /// </summary>
        public const string CPrinterConfigRef = "labelprinterconfig";

        /// <summary>
        /// Longest service message passed on before it is cut and "..." appended.
        /// </summary>
        public const int CMessageCutoff = 100;

        public enum TabIndexEnum { Label, Template, API }

        public static ServiceConfig gApiConfig = new ServiceConfig();

        public static PrinterConfig gPrinterConfig = new PrinterConfig();

        /// <summary>
        /// Sample templates lib1..libn, at the size of a new template, for when none are stored.
        /// </summary>
        public static List<Template> SampleTemplate(int n)
        {
            var samples = new List<Template>();
            for (int i = 1; i <= n; i++)
            {
                samples.Add(new Template
                {
                    TemplateName = "lib" + i,
                    Width = 56,
                    Height = 31,
                    HtmlRaw = "<html><body><h3>{{Title}}</h3><p>{{Client}} - {{Product}}</p><p>{{Date}}</p></body></html>",
                });
            }
            return samples;
        }
    }
}
