/*
 * Keeps the in-memory printer configuration, Vars.gPrinterConfig, in line with the server through
 * an IApiService<Template>. SyncTemplates loads the saved PrinterConfig.json and then merges
 * server templates into it by name, adding new ones and replacing changed ones. When anything
 * changed, it has TemplateBinding update the local records. SyncPrinterConfigDb instead overwrites
 * whole lists: the templates, all depot printer entries and, on request, the installed printers,
 * each only when its fetch gives a non-null result. Both rethrow UnauthorizedAccessException,
 * while any other exception becomes false.
 */
using LabelPrint.Core.Library;
using LabelPrint.Library;
using LabelPrint.Model.ConfigModel;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace LabelPrint.Services
{
    public class LqSync
    {
        public static async Task<bool> SyncTemplates(IApiService<Template> apisvc, bool showalert = false)
        {
            try
            {
                // An empty file leaves the current in-memory config; a non-empty one replaces it
                // wholesale before the merge.
                string contents = FileIO.ReadTextFile(System.IO.Path.Combine(FileIO.UserDataPath, "PrinterConfig.json"), true);
                if (contents.Length > 0)
                {
                    Vars.gPrinterConfig = JsonConvert.DeserializeObject<PrinterConfig>(contents);
                }
                var templates = await apisvc.GetTemplates();
                // A null response means the server has no data; the locally loaded config stays in
                // use and false reports that nothing was synced.
                if (templates == null)
                {
                    if (showalert)
                    {
                        MessageBox.Show($"Template/label data is not ready on server. The App will use local default data.", "Template",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    return false;
                }

                if (Vars.gPrinterConfig.Templates.Equals(templates.Cast<Template>().ToList()))
                {
                    return true;
                }

                bool hasupdate = false;
                foreach (Template tp in templates)
                {
                    // Templates are matched by exact TemplateName. A server template with a new
                    // name is appended, and local templates the server lacks are kept.
                    int idx = Vars.gPrinterConfig.Templates.FindIndex(t => t.TemplateName == tp.TemplateName);
                    if (idx == -1)
                    {
                        Vars.gPrinterConfig.Templates.Add(tp);
                        hasupdate = true;
                        continue;
                    }

                    // An equal template is left in place and doesn't count as an update.
                    if (Vars.gPrinterConfig.Templates[idx].Equals(tp))
                    {
                        continue;
                    }

                    // === replace
                    Vars.gPrinterConfig.Templates[idx] = tp;
                    hasupdate = true;
                }

                // Local records are refreshed only when at least one template was added or
                // replaced.
                if (hasupdate)
                {
                    await TemplateBinding.UpdateTemplateLocalRecords(true);
                }

                return true;
            }
            catch (UnauthorizedAccessException)
            {
                // Rethrown so a refused access reaches the caller instead of looking like an
                // ordinary failed sync.
                throw;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Null on either side is no match; the same reference, Equals, or equal name, height,
        /// width and HtmlRaw all count as a match.
        /// </summary>
        private static bool CompareTemplates(Template source, Template target)
        {
            if (source == null || target == null)
            {
                return false;
            }

            if (source == target)
            {
                return true;
            }
            else if (source.Equals(target))
            {
                return true;
            }

            return (
                source.TemplateName == target.TemplateName &&
                source.Height == target.Height &&
                source.Width == target.Width &&
                source.HtmlRaw == target.HtmlRaw
                );
        }

        public static async Task<bool> SyncPrinterConfigDb(IApiService<Template> apisvc = null,
            bool showalert = true, bool syncprinter = false, bool syncTemplate = true, bool syncConfig = true)
        {
            try
            {
                // default to ApiServiceBase
                if (apisvc == null)
                {
                    // Callers such as EnsureConfiguration and PrintLabel pass null, so this
                    // default service is what they use.
                    apisvc = new ApiServiceBase<Template>();
                }

                if (syncTemplate)
                {
                    var templates = await apisvc.GetTemplates();
                    if (templates != null)
                    {
                        // The server list replaces the whole local template list, unlike the
                        // name-by-name merge in SyncTemplates; a null response keeps the current
                        // list.
                        Vars.gPrinterConfig.Templates = templates.Cast<Template>().ToList();
                    }
                }

                if (syncConfig)
                {
                    var config = await apisvc.GetPrinterConfigAll();
                    if (config != null)
                    {
                        // Entries for all depots are replaced at once, so an in-memory entry the
                        // server doesn't return is dropped.
                        Vars.gPrinterConfig.LQPrinters = config.ToList();
                    }
                }

                if (syncprinter)
                {
                    // Off by default, and neither EnsureConfiguration nor PrintLabel turns it on.
                    Vars.gPrinterConfig.Printers = Vardefs.InstalledPrinters();
                }

                return true;
            }
            catch (UnauthorizedAccessException)
            {
                throw;
            }
            catch (Exception err)
            {
                // showalert only decides whether the error is logged; the result is false either
                // way.
                if (showalert)
                {
                    ErrLogger.LogMessage(err);
                }

                return false;
            }
        }
    }
}
