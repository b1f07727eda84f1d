using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Forms;
using LabelPrint.Core.Library;
using LabelPrint.Library;
using LabelPrint.Model.ConfigModel;
using LabelPrint.Services;
using Microsoft.Web.WebView2.WinForms;
using Xunit;

namespace LabelPrint.Tests
{
    /// <summary>
    /// Prints through PrintSvc and the WebView2 stand-in on the CUPS printer LabelPDF that setup.sh adds.
    /// </summary>
    [Collection("service")]
    public class PrintTests
    {
        public PrintTests(ServiceFixture service)
        {
            // No message loop runs here: controls must not install the WinForms context that awaits would wait on.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            service.SignIn();
        }

        [Fact]
        public async Task PrintLabelPrintsOnTheAssignedPrinterOrReportsItUnavailable()
        {
            var north = new LQPrinterBase { LabelQueue = "north" };
            north.Labels["lib1"] = new PrinterBase { PrinterName = "LabelPDF" };
            north.Labels["lib2"] = new PrinterBase { PrinterName = "NoSuchPrinter" };
            await new ApiServiceBase<Template>().CreatePrinterConfig(new List<LQPrinterBase> { north });
            // Printers listed and both templates assigned: EnsurePrinterConfig has nothing to ask.
            Vars.gPrinterConfig.Printers = new List<string> { "LabelPDF" };

            using (var form = new Form())
            using (var status = new RichTextBox())
            using (var wv = new WebView2())
            {
                await wv.EnsureCoreWebView2Async();
                int jobs = CompletedJobs();

                Assert.True(await new PrintSvc().PrintLabel(form, status, "lib1", wv, "<p>Hello label</p>", 31, 56));
                Assert.Contains("Label (Template: lib1) printed successfully!", status.Text);
                Assert.Equal(jobs + 1, CompletedJobs());

                Assert.False(await new PrintSvc().PrintLabel(form, status, "lib2", wv, "<p>Hello label</p>", 31, 56));
                Assert.Contains("Printer 'NoSuchPrinter' unavailable.", status.Text);
            }
        }

        [Fact]
        public void IsLQPrinterReadyNeedsADepotEntryWithLabels()
        {
            Vars.gPrinterConfig.LQPrinters = new List<LQPrinterBase> { new LQPrinterBase { LabelQueue = "south" } };
            Assert.False(commonutils.IsLQPrinterReady("south"));
            Assert.False(commonutils.IsLQPrinterReady("east"));
            Vars.gPrinterConfig.LQPrinters[0].Labels["lib1"] = new PrinterBase { PrinterName = "LabelPDF" };
            Assert.True(commonutils.IsLQPrinterReady("south"));
        }

        /// <summary>
        /// Jobs that CUPS has finished on LabelPDF, waiting a little for one that is still under way.
        /// </summary>
        private static int CompletedJobs()
        {
            for (int i = 0; ; i++)
            {
                var lpstat = Process.Start(new ProcessStartInfo("lpstat", "-W not-completed -o LabelPDF") { UseShellExecute = false, RedirectStandardOutput = true });
                bool busy = lpstat.StandardOutput.ReadToEnd().Trim().Length > 0;
                lpstat.WaitForExit();
                if (!busy || i == 40) break;
                System.Threading.Thread.Sleep(250);
            }
            var done = Process.Start(new ProcessStartInfo("lpstat", "-W completed -o LabelPDF") { UseShellExecute = false, RedirectStandardOutput = true });
            string output = done.StandardOutput.ReadToEnd();
            done.WaitForExit();
            return output.Split(new[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries).Length;
        }
    }
}
