using System;
using System.Collections.Generic;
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

            foreach (Template tp in Vars.gPrinterConfig.Templates)
            {
                var cboPrinter = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200, Name = tp.TemplateName };
                cboPrinter.Items.Add(string.Empty);
                cboPrinter.Items.AddRange(Vars.gPrinterConfig.Printers.ToArray());
                var txtFeed = new TextBox { Width = 100 };
                if (current != null && current.Labels.TryGetValue(tp.TemplateName, out PrinterBase assigned))
                {
                    cboPrinter.SelectedItem = Vars.gPrinterConfig.Printers.Contains(assigned.PrinterName) ? assigned.PrinterName : string.Empty;
                    txtFeed.Text = assigned.Feed;
                }
                tblPrinters.Controls.Add(new Label { Text = tp.TemplateName, AutoSize = true, Anchor = AnchorStyles.Left });
                tblPrinters.Controls.Add(cboPrinter);
                tblPrinters.Controls.Add(txtFeed);
            }
        }

        private async void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                btnOK.Enabled = false;
                var entry = new LQPrinterBase { LabelQueue = LabelQueue };
                for (int i = 0; i + 2 < tblPrinters.Controls.Count; i += 3)
                {
                    var cboPrinter = (ComboBox)tblPrinters.Controls[i + 1];
                    if (string.IsNullOrEmpty(cboPrinter.Text)) continue;
                    entry.Labels[cboPrinter.Name] = new PrinterBase { PrinterName = cboPrinter.Text, Feed = tblPrinters.Controls[i + 2].Text };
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
