/*
 * Fills an HTML label template from one queue response and stores the printer setup.
 * BindAPIResposeToHtml walks the response's properties by reflection, maps each name through
 * MappedField to its queue column, and for each placeholder found calls ReplaceByPatterns with
 * both names, rewriting html in place. UpdateTemplateLocalRecords writes Vars.gPrinterConfig as
 * JSON to the user data folder.
 */
using LabelPrint.Model.Entity;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;

namespace LabelPrint.Core.Library
{
    public class TemplateBinding
    {

        /// <summary>
        /// Returns each placeholder that had no value as CLibrary + "." + column; a null resp
        /// returns an empty list and leaves html untouched.
        /// </summary>
        public static List<string> BindAPIResposeToHtml(ref string html, APIResponse<FieldEntity> resp)
        {
            var missingfield = new List<string>();

            if (resp == null)
            {
                return missingfield;
            }

            foreach (PropertyInfo property in typeof(APIResponse<FieldEntity>).GetProperties())
            {
                var MappingTo = MappedField(property.Name);
                if (MappingTo == "ResultSet")
                    continue;

                // Only properties that appear in some placeholder form that ReplaceByPatterns
                // replaces get resolved ("{x}" also finds "{{x}}"), so unused fields are never
                // reported missing.
                if (!html.Contains("{" + MappingTo + "}", StringComparison.OrdinalIgnoreCase)
                    && !html.Contains("{{labelqueue." + MappingTo + "}}", StringComparison.OrdinalIgnoreCase)
                    && !html.Contains("{{" + Vars.CLibrary + "." + MappingTo + "}}", StringComparison.OrdinalIgnoreCase)
                    && !html.Contains("{" + property.Name + "}", StringComparison.OrdinalIgnoreCase)
                    && !html.Contains("{{labelqueue." + property.Name + "}}", StringComparison.OrdinalIgnoreCase)
                    && !html.Contains("{{" + Vars.CLibrary + "." + property.Name + "}}", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }


                object raw = property.GetValue(resp);
                object value;
                // Printer and BarcodeText may be null and are blanked out rather than reported;
                // any other null is recorded and its placeholders stay in the text.
                if (raw == null)
                {
                    if (MappingTo == "Printer" || MappingTo.ToUpper() == "BARCODETEXT")
                    {
                        value = string.Empty;
                    }
                    else
                    {
                        missingfield.Add(Vars.CLibrary + "." + MappingTo);
                        continue;
                    }
                }
                else
                {
                    // Dates go through CommonFuncs.DateTimeFormating; other values use their
                    // ToString text.
                    value = raw is DateTime date ? CommonFuncs.DateTimeFormating(date) : raw.ToString();
                }


                // Both names are replaced, so with Client set to "X", both {Client} and
                // {{labelqueue.companyname}} become "X".
                html = ReplaceByPatterns(html, MappingTo, value.ToString(), Vars.CLibrary, "labelqueue");
                html = ReplaceByPatterns(html, property.Name, value.ToString(), Vars.CLibrary, "labelqueue");
            }

            return missingfield;
        }


        public static string ReplaceByPatterns(string content, string key, string value, string lib, string lq)
        {
            var patterns = new List<string>();
            patterns.Add("{{" + lib + "." + key + "}}");
            patterns.Add("{{" + lq + "." + key + "}}");
            patterns.Add("{{" + key + "}}");
            // Doubled-brace forms must go first: replacing "{key}" earlier would turn "{{key}}"
            // into "{value}" instead of "value".
            patterns.Add("{" + key + "}");

            foreach (var p in patterns)
            {
                content = content.Replace(p, value, StringComparison.OrdinalIgnoreCase);
            }

            return content;
        }

        public static async Task<bool> UpdateTemplateLocalRecords(bool silentmode = true)
        {
            string json = JsonConvert.SerializeObject(Vars.gPrinterConfig);
            // In silent mode a failed write, such as into a missing folder, returns false;
            // otherwise the exception reaches the caller.
            return await FileIO.WriteToFile(Path.Combine(FileIO.UserDataPath, "PrinterConfig.json"), json, silentmode);
        }

        #region Dictionary mapper
        /// <summary>
        /// Maps response property names to their queue column names, ignoring case; unknown names
        /// pass through unchanged.
        /// </summary>
        private static string MappedField(string field)
        {
            var ColumnNames = new List<string>
            {
                "companyname",
                "productname",
                "labeltype",
                "labelqueueID"
            };

            var PropertyNames = new List<string>
            {
                "Client",
                "Product",
                "TemplateName",
                "QueueID"
            };

            // The two lists are index-aligned, so "QueueID" in any case maps to "labelqueueID".
            var index = PropertyNames.FindIndex(s => s.ToLower() == field.ToLower());
            if (index != -1)
                return ColumnNames[index];
            else
                return field;
        }
        #endregion
    }
}
