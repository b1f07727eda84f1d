/*
 * Helpers make sure the app has an API token and a printer assignment for the configured depot
 * before it calls the API or prints. EnsureConfiguration first tries a silent sign-in through
 * ApiConfigService with the saved credentials, then falls back to the API dialog, then syncs
 * printer data through LqSync and opens the printer dialog when the depot has no labels. All of
 * these helpers read and write the global Vars.gApiConfig and Vars.gPrinterConfig, so lookups such
 * as GetLQPrinterBaseByDepot see whatever the last sync or dialog left there. The dialog helpers
 * hide the calling form while a dialog is open, then show it again and dispose the dialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

using Microsoft.Web.WebView2.WinForms;
using Microsoft.Web.WebView2.Core;

using LabelPrint.Views;
using LabelPrint.Core.Library;
using LabelPrint.Model.Entity;
using LabelPrint.Model.ConfigModel;
using System.Net.Http;
using System.Net;
using LabelPrint.Model.UserModel;
using Newtonsoft.Json;
using CryptSvc.Crypt;
using APIClient.Library;
using LabelPrint.Services;

namespace LabelPrint.Library
{
    internal class commonutils
    {
        internal static void DisplayApiConfiguration(RichTextBox ctl)
        {
            ctl.Text = $"API configured successfully. {Environment.NewLine}" +
                $"API base uri: {Vars.gApiConfig.APIBaseUri}, auth: {Vars.gApiConfig.APIAuthRoute}, queue: {Vars.gApiConfig.APIQueueRoute}, " +
                $"delete: {Vars.gApiConfig.APIQueueDeleteRoute}, " +
                $"user: {Vars.gApiConfig.Username}";
        }

        internal static void DisplayPrinterConfiguration(RichTextBox ctl)
        {
            ctl.Text = $"Printer configured successfully. {Environment.NewLine}" +
                $"Number of templates: {Vars.gPrinterConfig.Templates.Count}, " +
                $"Number of template-printer configured: {GetLQPrinterBaseByDepot(Vars.gApiConfig.Depot)?.Labels.Count ?? 0}";
        }

        /// <summary>
        /// Returns the typed text only when the dialog closes with OK; a cancel or an exception
        /// gives an empty string, so a caller can't tell a cancel from an empty entry.
        /// </summary>
        internal static string InputString(string title, string description, string userinput = "", bool allowempty = false)
        {
            Inputdialog input = null;

            try
            {
                input = new()
                {
                    Title = title,
                    Description = description,
                    AllowDrop = allowempty,
                    UserInput = userinput,
                };

                if (input.ShowDialog() == DialogResult.OK)
                {
                    return input.UserInput;
                }

                return string.Empty;
            }
            catch (Exception err)
            {
                ErrLogger.ShowMessage(err, true, MessageBoxIcon.Error);
                return string.Empty;
            }
            finally
            {
                input?.Dispose();
            }
        }

        public static void SetRichTextFormat(RichTextBox rtx, int fontsize = 12, bool setbold = true)
        {
            try
            {
                // Selects the last line so that only this line gets the new font; with no text,
                // Lines is empty, the index of -1 throws and the catch below ends the method
                // quietly.
                rtx.Select(rtx.GetFirstCharIndexFromLine(rtx.Lines.Length - 1), rtx.Lines[rtx.Lines.Length - 1].Length);
                Font fnt = new("Arial", fontsize, setbold ? FontStyle.Bold : FontStyle.Regular);
                rtx.SelectionFont = fnt;
                // Puts the caret after the last character and scrolls to it, so the newest line is
                // in view.
                rtx.SelectionStart = rtx.Text.Length;
                rtx.ScrollToCaret();
            }
            catch (Exception) {  } // do nothing
        }

        /// <summary>
        /// HtmlRaw string replacement.
        /// </summary>
        /// <param name="content"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string StringReplace(string content, string key, string value, string prefix)
        {
            // handle content that is fully qualified, e.g. {{Options.refurbish}} while key is refurbish
            var parts = key.Split('.');
            // Chooses the placeholder form the content uses. With prefix Options and key
            // refurbish, content holding {{Options.refurbish}} turns the key into
            // Options.refurbish. A key of Options.refurbish is kept as it is. If only
            // {{refurbish}} appears, the key falls back to its last part, refurbish.
            key = content.Contains($"{{{{{prefix}.{parts[parts.Length - 1]}}}}}", StringComparison.OrdinalIgnoreCase)
                ? (parts.Length == 1 ? $"{prefix}.{key}" : key)
                : parts[parts.Length - 1];

            // Every occurrence is replaced, ignoring case, so {{OPTIONS.Refurbish}} matches as
            // well.
            content = content.Replace($"{{{{{key}}}}}", value, StringComparison.OrdinalIgnoreCase);
            return content;
        }

        public static LQPrinterBase GetLQPrinterBaseByDepot(string labelqueue)
        {
            // Matching uses ordinal, case-sensitive equality on LabelQueue; Find returns null when
            // no entry matches, which callers handle with ?. or a null check.
            return Vars.gPrinterConfig.LQPrinters.Find(s => s.LabelQueue == labelqueue);
        }

        public static bool IsLQPrinterReady(string labelqueue)
        {
            LQPrinterBase lqpb = GetLQPrinterBaseByDepot(labelqueue);
            // A depot counts as ready only when it has an entry with at least one
            // template-to-printer label.
            if (lqpb == null || lqpb.Labels.Count == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks the API token first and then the printer setup, offering the configuration
        /// dialogs when either is missing. A successful silent token refresh goes on to the
        /// printer check.
        /// </summary>
        public static async Task<bool> EnsureConfiguration(Form fm, RichTextBox rtxt, bool apion = true, bool printeron = true)
        {
            // check api
            if (apion && string.IsNullOrEmpty(Vars.gApiConfig.AuthCode))
            {
                // The silent refresh is tried only when both a username and a stored encrypted
                // password exist.
                if (!string.IsNullOrEmpty(Vars.gApiConfig.Username) && !string.IsNullOrEmpty(Vars.gApiConfig.Password))
                {
                    ApiConfigService apiConfigService = new(new CryptLib("CRYPT_KEY_PLACEHOLDER"), new APIProcCALRALIA<UserCredential>());
                    if (await apiConfigService.RefreshToken())
                    {
                        // Passing apion as false skips this block on the second pass, so the new
                        // token isn't checked again and the call goes straight to the printer
                        // check.
                        return await EnsureConfiguration(fm, rtxt, false, printeron);
                    }
                }

                // A failed refresh also falls through to this prompt; any answer other than Yes
                // leaves the token empty and ends with false.
                if (ErrLogger.ShowMessageReturn("Access token not found or expired. Go to configuration now?", "Authentication",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return false;
                }

                // Only the dialog's OK result is checked; AuthCode isn't read again before the
                // printer check.
                if (!ConfigAPI(fm, rtxt))
                {
                    ErrLogger.ShowMessage("The API configuration was not completed. Issue may occur when calling API.",
                        "API Configuration", MessageBoxButtons.OK, MessageBoxIcon.Warning, false);

                    return false;
                }
            }

            // check printer
            if (printeron)
            {
                // Server printer data is reloaded on every call with printer checks on, before
                // readiness is judged. A sync that returns false is ignored here and the in-memory
                // data is used, but an UnauthorizedAccessException it rethrows reaches the caller.
                await LqSync.SyncPrinterConfigDb();               
            }

            if (printeron && !IsLQPrinterReady(Vars.gApiConfig.Depot))
            {
                // Unlike the API prompt, this one uses MessageBox directly and also writes the
                // outcome into the text box when declined.
                if (MessageBox.Show("The printer configuration was not completed successfully.. Go to configuration now?", "Printer Configuration",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    rtxt.Text = "The printer configuration was not completed successfully.";
                    return false;
                }

                // ConfigurePrinter returns false at once when no depot is set, so this warning
                // also shows in that case.
                if (!await ConfigurePrinter(fm, rtxt))
                {
                    ErrLogger.ShowMessage("The printer configuration was not completed successfully.. Issue may occur when printing label.",
                        "Printer Configuration", MessageBoxButtons.OK, MessageBoxIcon.Warning, false);

                    return false;
                }
            }

            // Reached when each enabled check passed or was completed through its dialog.
            return true;
        }

        public static bool ConfigAPI(Form fm, RichTextBox rtxt)
        {
            APIConfigForm apiconfig = null;

            try
            {                
                // The owner form stays hidden while the modal dialog is open and is shown again in
                // finally, even after an exception.
                fm.Visible = false;

                apiconfig = new();
                if (apiconfig.ShowDialog() == DialogResult.OK)
                {
                    // The summary reads whatever the dialog left in Vars.gApiConfig.
                    DisplayApiConfiguration(rtxt);

                    return true;
                }

                return false;
            }
            catch (Exception err)
            {
                // Errors are logged, not shown, and reported as an incomplete configuration.
                ErrLogger.LogMessage(err.Message);
                return false;
            }
            finally
            {
                // A form shown with ShowDialog is not disposed by closing it.
                apiconfig?.Dispose();
                fm.Visible = true;
            }
        }

        public static async Task<bool> ConfigurePrinter(Form fm, RichTextBox rtxt)
        {
            PrinterConfigForm printerconfig = null;

            try
            {
                // Without a depot there is no label queue to configure, so this returns before the
                // form is hidden.
                if (string.IsNullOrEmpty(Vars.gApiConfig.Depot))
                {
                    return false;
                }

                fm.Visible = false;

                // The dialog gets the current depot as its label queue.
                printerconfig = new()
                {
                    LabelQueue = Vars.gApiConfig.Depot
                };

                if (printerconfig.ShowDialog() == DialogResult.OK)
                {
                    DisplayPrinterConfiguration(rtxt);
                    return true;
                }

                return false;
            }
            catch (Exception err)
            {
                // An inner exception mentioning "token" drops the refused token and re-runs the API
                // configuration only, then retries this method; each retry needs a new sign-in.
                if (err.InnerException != null && err.InnerException.Message.ToLower().Contains("token"))
                {
                    Vars.gApiConfig.AuthCode = string.Empty;
                    if (await EnsureConfiguration(fm, rtxt, true, false))
                    {
                        // The retry opens a fresh dialog; the inner and outer finally blocks each
                        // dispose their own dialog and show the form again.
                        return await ConfigurePrinter(fm, rtxt);
                    }
                }

                // Any other failure, or a token failure whose API configuration was declined, is
                // logged and returns false.
                ErrLogger.LogMessage(err);
                return false;
            }
            finally
            {
                printerconfig?.Dispose();
                fm.Visible = true;
            }
        }

        /// <summary>
        /// Offers configuration when no installed printers are listed, the depot has no entry or the
        /// template has no assignment for it. Only an explicit No stops here.
        /// </summary>
        public static async Task<bool> EnsurePrinterConfig(string templatename, Form fm = null, RichTextBox rtxt = null)
        {
            // The ?. together with != true counts a missing depot entry the same as a template key
            // missing from it.
            if (Vars.gPrinterConfig.Printers.Count == 0 ||
                GetLQPrinterBaseByDepot(Vars.gApiConfig.Depot)?.Labels.ContainsKey(templatename) != true)
            {
                if (MessageBox.Show($"No printer found for this template ('{templatename}'). Go to configuration now?", "PrinterName Configuration",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }

                // A cancelled or failed printer dialog ends the check with false rather than
                // prompting again.
                if (!await ConfigurePrinter(fm, rtxt))
                {
                    return false;
                }
            }

            // If the template is still unassigned, the check runs again with the same form and text box,
            // so the prompt repeats until it is assigned or the user answers No.
            return GetLQPrinterBaseByDepot(Vars.gApiConfig.Depot)?.Labels
                .ContainsKey(templatename) == true || await EnsurePrinterConfig(templatename, fm, rtxt);
        }

        /// <summary>
        /// data folder where to store Cookie of WebView2.
        /// </summary>
        /// <param name="wv"></param>
        /// <returns></returns>
        public static async Task ConfigDataDirectory(WebView2 wv)
        {
            // The folder sits under the user's roaming application data and is created if absent;
            // WebView2 uses it as its user data folder, so cookies persist between runs.
            string webview2Folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CALRALIA Label Queue");
            if (!Directory.Exists(webview2Folder))
            {
                Directory.CreateDirectory(webview2Folder);
            }

            // The custom environment takes effect only when this call is the control's first
            // initialization of CoreWebView2.
            var webEnv = await CoreWebView2Environment.CreateAsync(null, webview2Folder);
            await wv.EnsureCoreWebView2Async(webEnv);
        }

        public static string AppVersion()
        {
            // The version comes from the running assembly, giving text such as Version: 1.0.0.0.
            var vers = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

            return $"Version: {vers}";
        }
    }
}
