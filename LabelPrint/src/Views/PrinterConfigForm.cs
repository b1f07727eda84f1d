using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LabelPrint.Core.Library;
using LabelPrint.Library;
using LabelPrint.Model.ConfigModel;
using LabelPrint.Services;

namespace LabelPrint.Views
{
    /// <summary>
    /// Assigns an installed printer, and an optional feed, to each template for one label queue.
    /// OK writes that queue's entry into Vars.gPrinterConfig.LQPrinters and saves the list to the
    /// service and to the local records.
    /// </summary>
    public partial class PrinterConfigForm : Form
    {
        public PrinterConfigForm()
        {
            InitializeComponent();
        }

        public string LabelQueue { get; set; }

        private void PrinterConfigForm_Load(object sender, EventArgs e)
        {
            Text = $"Printer Configuration - {LabelQueue}";
            Vars.gPrinterConfig.Printers = Vardefs.InstalledPrinters();
            LQPrinterBase current = commonutils.GetLQPrinterBaseByDepot(LabelQueue);

            int y = 5;
            foreach (Template tp in Vars.gPrinterConfig.Templates)
            {
                var cboPrinter = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Name = tp.TemplateName, Location = new Point(125, y), Width = 150 };
                cboPrinter.Items.Add(string.Empty);
                cboPrinter.Items.AddRange(Vars.gPrinterConfig.Printers.ToArray());
                var txtFeed = new TextBox { Location = new Point(285, y), Width = 75 };
                if (current != null && current.Labels.TryGetValue(tp.TemplateName, out PrinterBase assigned))
                {
                    cboPrinter.SelectedItem = Vars.gPrinterConfig.Printers.Contains(assigned.PrinterName) ? assigned.PrinterName : string.Empty;
                    txtFeed.Text = assigned.Feed;
                }
                pnlPrinters.Controls.Add(new Label { Text = tp.TemplateName, Location = new Point(12, y + 3), Width = 110 });
                pnlPrinters.Controls.Add(cboPrinter);
                pnlPrinters.Controls.Add(txtFeed);
                y += 30;
            }
        }

        private async void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                btnOK.Enabled = false;
                var entry = new LQPrinterBase { LabelQueue = LabelQueue };
                for (int i = 0; i + 2 < pnlPrinters.Controls.Count; i += 3)
                {
                    var cboPrinter = (ComboBox)pnlPrinters.Controls[i + 1];
                    if (string.IsNullOrEmpty(cboPrinter.Text)) continue;
                    entry.Labels[cboPrinter.Name] = new PrinterBase { PrinterName = cboPrinter.Text, Feed = pnlPrinters.Controls[i + 2].Text };
                }

                List<LQPrinterBase> lqprinters = Vars.gPrinterConfig.LQPrinters;
                lqprinters.RemoveAll(s => s.LabelQueue == LabelQueue);
                lqprinters.Add(entry);

                await new ApiServiceBase<Template>().CreatePrinterConfig(lqprinters);
                await TemplateBinding.UpdateTemplateLocalRecords(true);
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                ErrLogger.ShowMessage(ex);
            }
            finally
            {
                btnOK.Enabled = true;
            }
        }
    }
}
