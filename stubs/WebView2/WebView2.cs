// Stand-in for Microsoft's WebView2 WinForms control and its core. The real control needs the Edge
// WebView2 runtime, a renderer that does not run on Linux, so this plain control only shows the text
// of what it is given (HTML or URL) and prints that text with System.Drawing.Printing. It holds only
// the members LabelPrint calls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.WinForms
{
    public class WebView2 : Control, ISupportInitialize
    {
        private readonly TextBox view = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Both };
        private Uri source;

        public WebView2()
        {
            Controls.Add(view);
        }

        public bool AllowExternalDrop { get; set; }
        public object CreationProperties { get; set; }
        public Color DefaultBackgroundColor { get => view.BackColor; set => view.BackColor = value; }
        public double ZoomFactor { get; set; } = 1;

        /// <summary>
        /// Null until EnsureCoreWebView2Async, as with the real control.
        /// </summary>
        public CoreWebView2 CoreWebView2 { get; private set; }

        public Uri Source
        {
            get => source;
            set { source = value; ShowContent(value?.ToString()); }
        }

        public Task EnsureCoreWebView2Async(CoreWebView2Environment environment = null)
        {
            if (CoreWebView2 == null)
                CoreWebView2 = new CoreWebView2(this, environment ?? new CoreWebView2Environment());
            return Task.FromResult(0);
        }

        internal void ShowContent(string text)
        {
            view.Text = (text ?? string.Empty).Replace("\n", Environment.NewLine);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace Microsoft.Web.WebView2.Core
{
    public enum CoreWebView2PrintMediaSize { Default, Custom }

    public enum CoreWebView2PrintStatus { Succeeded, PrinterUnavailable, OtherError }

    public class CoreWebView2Environment
    {
        public string BrowserExecutableFolder { get; private set; }
        public string UserDataFolder { get; private set; }

        public static Task<CoreWebView2Environment> CreateAsync(string browserExecutableFolder = null, string userDataFolder = null)
        {
            return Task.FromResult(new CoreWebView2Environment { BrowserExecutableFolder = browserExecutableFolder, UserDataFolder = userDataFolder });
        }

        public CoreWebView2PrintSettings CreatePrintSettings() => new CoreWebView2PrintSettings();
    }

    /// <summary>
    /// Sizes and margins are in inches.
    /// </summary>
    public class CoreWebView2PrintSettings
    {
        public bool ShouldPrintHeaderAndFooter { get; set; } = true;
        public double MarginTop { get; set; } = 0.4;
        public double MarginBottom { get; set; } = 0.4;
        public double MarginLeft { get; set; } = 0.4;
        public double MarginRight { get; set; } = 0.4;
        public CoreWebView2PrintMediaSize MediaSize { get; set; } = CoreWebView2PrintMediaSize.Default;
        public double PageWidth { get; set; } = 8.5;
        public double PageHeight { get; set; } = 11;
        public string PrinterName { get; set; }
    }

    public class CoreWebView2
    {
        private readonly WinForms.WebView2 owner;
        private string text = string.Empty;

        internal CoreWebView2(WinForms.WebView2 owner, CoreWebView2Environment environment)
        {
            this.owner = owner;
            Environment = environment;
        }

        public CoreWebView2Environment Environment { get; }

        /// <summary>
        /// Keeps the text of the HTML: line breaks for breaks and block ends, other tags dropped.
        /// </summary>
        public void NavigateToString(string html)
        {
            string plain = Regex.Replace(html ?? string.Empty, @"<br\s*/?>|</(p|div|h\d|tr|li)>", "\n", RegexOptions.IgnoreCase);
            plain = Regex.Replace(plain, "<[^>]*>", string.Empty);
            text = WebUtility.HtmlDecode(string.Join("\n", plain.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0)));
            owner.ShowContent(text);
        }

        /// <summary>
        /// Prints the shown text on settings.PrinterName, on a page of the given size when MediaSize is Custom.
        /// </summary>
        public Task<CoreWebView2PrintStatus> PrintAsync(CoreWebView2PrintSettings settings)
        {
            if (!PrinterSettings.InstalledPrinters.Cast<string>().Contains(settings.PrinterName))
                return Task.FromResult(CoreWebView2PrintStatus.PrinterUnavailable);

            try
            {
                using (var doc = new PrintDocument())
                {
                    doc.PrinterSettings.PrinterName = settings.PrinterName;
                    if (settings.MediaSize == CoreWebView2PrintMediaSize.Custom)
                        doc.DefaultPageSettings.PaperSize = new PaperSize("Custom", Hundredths(settings.PageWidth), Hundredths(settings.PageHeight));
                    doc.DefaultPageSettings.Margins = new Margins(Hundredths(settings.MarginLeft), Hundredths(settings.MarginRight),
                        Hundredths(settings.MarginTop), Hundredths(settings.MarginBottom));
                    doc.PrintPage += (s, e) =>
                    {
                        using (var font = new Font(FontFamily.GenericSansSerif, 8))
                            e.Graphics.DrawString(text, font, Brushes.Black, e.MarginBounds);
                    };
                    doc.Print();
                }
                return Task.FromResult(CoreWebView2PrintStatus.Succeeded);
            }
            catch (Exception)
            {
                return Task.FromResult(CoreWebView2PrintStatus.OtherError);
            }
        }

        private static int Hundredths(double inches) => (int)Math.Round(inches * 100);
    }
}
