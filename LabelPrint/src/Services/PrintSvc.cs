/*
 * Prints one label through a WebView2 control to the printer assigned to the template for the
 * current depot. PrintLabel refreshes depot printer entries, makes sure configuration is complete
 * through commonutils and sizes the control and page from the given dimensions. It then loads the
 * HTML and calls PrintAsync with zero margins and no header or footer. ConvPixelmm and
 * HandlePageSize convert label sizes between millimetres and pixels using the DPI of a Graphics
 * object. Outcomes go to the given RichTextBox and to ErrLogger.
 */
using LabelPrint.Core.Library;
using LabelPrint.Library;
using LabelPrint.Model.ConfigModel;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace LabelPrint.Services
{
    internal class PrintSvc : IPrintSvc
    {
        /// <summary>
        /// There are 25.4 mm to an inch, so pixels = DPI × mm / 25.4; at 96 DPI, 50 mm becomes
        /// about 189 px, and the reverse branch turns it back into 50 mm.
        /// </summary>
        public void ConvPixelmm(ref float width, ref float height, Graphics g, bool topixel = true)
        {
            if (topixel)
            {
                width = (float)(g.DpiX * width / 25.4);
                height = (float)(g.DpiY * height / 25.4);
            }
            else
            {
                width = (float)(width / g.DpiX * 25.4);
                height = (float)(height / g.DpiY * 25.4);
            }
        }

        public void HandlePageSize(ref float width, ref float height, Graphics g)
        {
            // At 96 DPI, 100 × 150 is taken as millimetres and becomes about 378 × 567 px, while
            // 400 × 150 is left as pixels.
            if (width <= 280f && height <= 280f) // assume as millimetres
            {
                ConvPixelmm(ref width, ref height, g, true);
            }
        }

        public async Task<bool> PrintLabel(Form fm, RichTextBox rtxt, string templatename, WebView2 wv,
            string htmlraw = "", float height = 0.0f, float width = 0.0f)
        {
            string printername = string.Empty;

            // Only the depot printer entries are refreshed here; templates and installed printers
            // are skipped. This call sits outside the try, so an UnauthorizedAccessException it
            // rethrows leaves this method.
            await LqSync.SyncPrinterConfigDb(null, true, false, false, true);

            try
            {
                // An empty template name ends here before any sync check or dialog.
                if (templatename.Length == 0)
                {
                    return false;
                }

                // CoreWebView2 must already be initialized; if it is null this throws and the
                // catch below returns false.
                var printersetting = wv.CoreWebView2.Environment.CreatePrintSettings();
                printersetting.ShouldPrintHeaderAndFooter = false;
                printersetting.MarginTop = 0;
                printersetting.MarginBottom = 0;
                printersetting.MarginLeft = 0;
                printersetting.MarginRight = 0;
                printersetting.MediaSize = CoreWebView2PrintMediaSize.Custom;

                // API checks are off here, so only the printer configuration is verified, then
                // this template's assignment.
                if (!await commonutils.EnsureConfiguration(fm, rtxt, false)
                    || !await commonutils.EnsurePrinterConfig(templatename, fm, rtxt))
                {
                    return false;
                }

                // Looked up after the checks, whose printer dialog replaces the depot's entry.
                LQPrinterBase lqpb = commonutils.GetLQPrinterBaseByDepot(Vars.gApiConfig.Depot);
                // EnsurePrinterConfig returned true only once the depot entry held this template
                // key, so these lookups find it.
                printername = lqpb.Labels[templatename].PrinterName;
                printersetting.PrinterName = printername; // set target printer

                // If either dimension is zero, neither the control size nor the page size is set.
                if (height != 0.0f && width != 0.0f)
                {
                    using Graphics g = fm.CreateGraphics();
                    HandlePageSize(ref width, ref height, g);
                    wv.Height = (int)height;
                    wv.Width = (int)width;
                    // The page size is the control's whole-pixel size divided by DPI; at 96 DPI,
                    // 378 px gives about 3.94 in, close to 100 mm.
                    printersetting.PageHeight = wv.Height / g.DpiY; // must be in inches.
                    printersetting.PageWidth = wv.Width / g.DpiX; // must be in inches
                }

                if (htmlraw.Length > 0)
                {
                    // The fixed one-second wait gives the page time to load before printing; with
                    // empty htmlraw, whatever the control already shows is printed.
                    wv.CoreWebView2.NavigateToString(htmlraw);
                    await Task.Delay(1000);
                }

                if (!string.IsNullOrEmpty(lqpb.Labels[templatename].Feed))
                {
                    PrintDocument pDoc = new();
                    PaperSource paperSource = new()
                    {
                        SourceName = lqpb.Labels[templatename].Feed
                    };

                    pDoc.DefaultPageSettings.PaperSource = paperSource;
                }

                // Each outcome is appended to the text box, and only Succeeded returns true.
                var status = await wv.CoreWebView2.PrintAsync(printersetting);
                if (status == CoreWebView2PrintStatus.Succeeded)
                {
                    rtxt.Text += $"\nLabel (Template: {templatename}) printed successfully!\n";
                    return true;
                }
                else if (status == CoreWebView2PrintStatus.PrinterUnavailable)
                {
                    rtxt.Text += $"\nPrinter '{printername}' unavailable. Please check and try again.\n";
                    ErrLogger.LogMessage($"PrinterName '{printername}' unavailable. Please check and try again.");
                    return false;
                }
                else
                {
                    rtxt.Text += $"Failed to print by printer '{printername}' with message: {status}";
                    ErrLogger.LogMessage($"Failed to print by printer '{printername}' with message: {status}");
                    return false;
                }
            }
            catch (Exception e)
            {
                // Any exception, such as a null CoreWebView2, is logged and reported as a failed
                // print.
                ErrLogger.LogMessage(e);
                return false;
            }
        }
    }
}
