/*
 * Lets a user browse, add, edit, delete and print label templates held in
 * gPrinterConfig.Templates, and preview HTML or a URL typed into rtxthtml. The tree view lists one
 * root node per template, keyed and labelled by its name, and every handler maps the selected node
 * back to a template by matching that name. Add, edit and delete each go through apisvc, then
 * resync the printer configuration with LqSync and rebuild the tree with DisplayTemplate so the
 * changed template is selected again. Printing fetches the stored copy of the template and hands
 * it to PrintSvc together with the hidden wvprint control.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using static LabelPrint.Core.Library.Vars;
using LabelPrint.Services;
using LabelPrint.Library;

namespace LabelPrint.Views
{
    public partial class LabelForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Created in InitForm and shared by the load sync and every template handler for create,
        /// update, delete and fetch calls.
        /// </summary>
        IApiService<Model.ConfigModel.Template> apisvc;

        public LabelForm()
        {
            InitForm();
        }

        /// <summary>
        /// Label shows only the HTML panel and Template only the template panel; any other value,
        /// such as API, hides both and changes just the title ("API Poll" for API, "Label Print"
        /// otherwise).
        /// </summary>
        public LabelForm(Core.Library.Vars.TabIndexEnum tabindex)
        {
            InitForm();

            pnlgrphtml.Visible = tabindex == TabIndexEnum.Label;
            pnlgrptemplate.Visible = tabindex == TabIndexEnum.Template;
            this.Text = tabindex == TabIndexEnum.Template ? "Template" : tabindex == TabIndexEnum.API ? "API Poll" : "Label Print";
        }

        private async void LabelForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Each of the three WebView2 controls is set up here, before any template or HTML
                // is shown in it.
                await commonutils.ConfigDataDirectory(wvTemplate);
                await commonutils.ConfigDataDirectory(wvLabel);
                await commonutils.ConfigDataDirectory(wvprint);
                // The service's templates are merged into the local ones once the service is configured.
                if (await commonutils.EnsureConfiguration(this, rtxthtml, true, false))
                {
                    try
                    {
                        // On success the sync runs once; if it raises UnauthorizedAccessException,
                        // the configuration check runs again and the sync is retried a single
                        // time, with no further catch.
                        await LqSync.SyncTemplates(apisvc);
                    }
                    catch (UnauthorizedAccessException)
                    {
                        // The refused token has been cleared, so the check asks to sign in again.
                        if (await commonutils.EnsureConfiguration(this, rtxthtml, true, false))
                        {
                            await LqSync.SyncTemplates(apisvc);
                        }
                    }
                }
                // Selecting the first node raises AfterSelect, which enables the buttons and shows
                // that template's details.
                if (pnlgrptemplate.Visible && tvtemplate.SelectedNode == null && tvtemplate.Nodes.Count > 0)
                {
                    tvtemplate.SelectedNode = tvtemplate.Nodes[0];
                }
                else
                {
                    // With an empty tree, DisplayTemplate seeds the list with four sample
                    // templates when it has none, then rebuilds the tree and selects its first
                    // node.
                    if (pnlgrptemplate.Visible && tvtemplate.Nodes.Count == 0)
                    {
                        btnEditTemplate.Enabled = btnDeleteTemplate.Enabled = btnPrinttemplate.Enabled = false;
                        DisplayTemplate();
                    }
                }
            }
            catch (Exception ex)
            {
                ErrLogger.ShowMessage(ex);
            }
        }

        /// <summary>
        /// A child node is resolved to its root node first, because only root nodes carry template
        /// names. Returns null when nothing is selected or when no template's name equals the node
        /// text.
        /// </summary>
        private Model.ConfigModel.Template GetSelectedTemplate()
        {
            System.Windows.Forms.TreeNode treenode = tvtemplate.SelectedNode;
            if (treenode == null) return null;

            if (treenode.Level != 0) treenode = treenode.Parent;
            return gPrinterConfig.Templates.Find(s => s.TemplateName == treenode.Text);
        }

        /// <summary>
        /// The template is located by tp's own name, not by the selected node. If no template has
        /// that name, FindIndex returns -1 and the indexer throws. Afterwards the tree is rebuilt
        /// with that name selected.
        /// </summary>
        private void UpdateSelectedTemplate(Model.ConfigModel.Template tp)
        {
            System.Windows.Forms.TreeNode treenode = tvtemplate.SelectedNode;
            if (treenode == null) return;

            if (treenode.Level != 0) treenode = treenode.Parent;
            var newindex = gPrinterConfig.Templates.FindIndex(s => s.TemplateName == tp.TemplateName);
            gPrinterConfig.Templates[newindex] = tp;
            DisplayTemplate(tp.TemplateName);
        }

        /// <summary>
        /// Shared by both constructors. Exceptions are only logged, so a failure here still leaves
        /// a form that can be shown.
        /// </summary>
        private void InitForm()
        {
            try
            {
                InitializeComponent();

                // These Fill docks replace the fixed designer positions, so the visible panel
                // takes up the whole client area.
                pnlContent.Dock = DockStyle.Fill;
                pnlgrphtml.Dock = DockStyle.Fill;
                wvLabel.Dock = DockStyle.Fill;
                pnlHtmlctl.Dock = DockStyle.Fill;
                pnlgrptemplate.Dock = DockStyle.Fill;
                grpControl.Dock = DockStyle.Fill;

                pnlgrptemplate2.Visible = false;
                pnlgrptemplate3.Visible = false;
                rtxttemplatehtml.Text = string.Empty;


                // Must run after InitializeComponent and before Load, since every handler calls
                // through this service.
                apisvc = new ApiServiceBase<Model.ConfigModel.Template>();
            }
            catch (Exception ex)
            {
               ErrLogger.LogMessage(ex);
            }

        }

        /// <summary>
        /// With no name given, the first node is selected. Buttons end up enabled only when a node
        /// with the requested key exists.
        /// </summary>
        private void DisplayTemplate(string tempname = "")
        {
            tvtemplate.Nodes.Clear();
            if (gPrinterConfig.Templates.Count == 0) gPrinterConfig.Templates = Core.Library.Vars.SampleTemplate(4);

            // One root node per template, with the name used as both key and text; duplicate names
            // produce duplicate keys, and the lookup below takes the first match.
            foreach (Model.ConfigModel.Template tp in gPrinterConfig.Templates.Count > 0 ? gPrinterConfig.Templates : Core.Library.Vars.SampleTemplate(4))
            {
                tvtemplate.Nodes.Add(tp.TemplateName, tp.TemplateName);
            }

            if (tempname.Length == 0) tempname = tvtemplate.Nodes[0].Name;
            System.Windows.Forms.TreeNode templatenode = tvtemplate.Nodes.ContainsKey(tempname) ? tvtemplate.Nodes.Find(tempname, false).FirstOrDefault() : null;
            if (templatenode != null)
            {
                // Setting SelectedNode raises AfterSelect, which fills in the template details and
                // the preview.
                tvtemplate.SelectedNode = templatenode;
            }
            btnEditTemplate.Enabled = btnDeleteTemplate.Enabled = btnPrinttemplate.Enabled = templatenode != null;
        }

        // Display information of selected template
        private void DisplayTemplateDetail(Model.ConfigModel.ITemplate tp)
        {
            if (tp == null) return;

            // Setting Text raises rtxttemplatehtml_TextChanged, so the template's HTML is also
            // rendered in wvTemplate.
            rtxttemplatehtml.Text = tp.HtmlRaw;
            if (tp.Height > 280 || tp.Width > 280)
            {
                using var g = this.CreateGraphics();
                tp.Width = (float)Math.Floor(tp.Width / g.DpiX * 25.4);
                tp.Height = (float)Math.Floor(tp.Height / g.DpiY * 25.4);
            }
            lblTemplateInfo.Text = $"{tp.TemplateName} - Width/Height: {tp.Width.ToString()}/{tp.Height.ToString()} ({tp.Unit})";
        }

        /// <summary>
        /// Renders the string as a page. If the control's CoreWebView2 does not yet exist the call
        /// throws, and the error is shown instead of propagating.
        /// </summary>
        private void DisplayLabel(Microsoft.Web.WebView2.WinForms.WebView2 wv2, string html)
        {
            try
            {
                wv2.CoreWebView2.NavigateToString(html);
            }
            catch (Exception ex)
            {
                ErrLogger.ShowMessage(ex, true);
            }
        }

        /// <summary>
        /// A null URI is ignored, which is how a half-typed address from DisplayInWV2 is skipped.
        /// Errors are only logged.
        /// </summary>
        private void DisplayLabel(Microsoft.Web.WebView2.WinForms.WebView2 wv2, Uri uri)
        {
            try
            {
                if (uri == null) return;
                wv2.Source = uri;
            }
            catch (Exception ex)
            {
                ErrLogger.LogMessage(ex.Message);
            }
        }

        /// <summary>
        /// The form is hidden while the modal dialog is open, and the finally block disposes the
        /// dialog and shows the form again on every path, including OK, cancel and exception.
        /// </summary>
        private bool ConfigAPI()
        {
            LabelPrint.Views.APIConfigForm apiform = null;
            try
            {
                this.Visible = false;

                apiform = new LabelPrint.Views.APIConfigForm();

                if (apiform.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    commonutils.DisplayApiConfiguration(this.rtxthtml);
                    return true;
                }
                return false;

            }
            catch (Exception ex)
            {
               ErrLogger.ShowMessage(ex);
                return false;
            }
            finally { apiform?.Dispose(); this.Visible = true; }
        }

        private void DisplayInWV2(Microsoft.Web.WebView2.WinForms.WebView2 wv, string content)
        {
            // Text starting with "http", in any case, is loaded as a URL, once it is a whole
            // address (it may still be being typed). Anything else is rendered as HTML.
            if (content.ToLower().StartsWith("http"))
            {
                // Example: "Http" passes the prefix test, but Uri.TryCreate fails on it, so null
                // is passed and nothing is navigated until the address is complete.
                DisplayLabel(wv, Uri.TryCreate(content, UriKind.Absolute, out Uri uri) ? uri : null);
                return;
            }
            DisplayLabel(wv, content);
        }

        private void btnDisplayhtml_Click(object sender, EventArgs e)
        {
            DisplayInWV2(wvLabel, this.rtxthtml.Text);
        }

        /// <summary>
        /// Fires on every edit, including when DisplayTemplateDetail sets the text, so the preview
        /// follows each change.
        /// </summary>
        private void rtxttemplatehtml_TextChanged(object sender, EventArgs e)
        {
            DisplayLabel(wvTemplate, this.rtxttemplatehtml.Text);
        }

        // Add template
        private async void btnaddtemplate_Click(object sender, EventArgs e)
        {
            try
            {
                // 56 by 31 is below the 280 threshold in DisplayTemplateDetail, so these defaults
                // are never converted from pixels.
                Model.ConfigModel.Template tp_in = new Model.ConfigModel.Template() { Height = 31, Width = 56 };
                var newtp = ManageTemplate(tp_in);
                // A cancelled editor returns null, and nothing is created.
                if (newtp == null) return;

                var isok = await apisvc.CreateTemplate(newtp);
                // Both outcomes report the template as created; isok only chooses whether an
                // upload to the server is mentioned.
                ErrLogger.ShowMessage($"The template '{newtp.TemplateName}' {(isok ? "was created and uploaded to server successfully!" : "was created sucessfully.")}.", "Template", MessageBoxButtons.OK, MessageBoxIcon.Information, false);

                await LqSync.SyncPrinterConfigDb(null, true, false, true, true);
                DisplayTemplate(newtp.TemplateName);
            }
            catch (Exception ex)
            {
                ErrLogger.ShowMessage(ex);
            }
        }
        private async void btnDeleteTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                Model.ConfigModel.Template tp = GetSelectedTemplate();
                if (tp == null) return;
                // Anything other than OK leaves the template untouched.
                if (System.Windows.Forms.MessageBox.Show("OK to delete template '" + tp.TemplateName + "' and its bindings?", "Delete!", MessageBoxButtons.OKCancel, MessageBoxIcon.Information)
                    != System.Windows.Forms.DialogResult.OK) return;

                var isok = await apisvc.DeleteTemplate(tp.TemplateName);

                await LqSync.SyncPrinterConfigDb(apisvc, true, false, true, true);
                // Only the queue whose LabelQueue equals the configured depot has the template
                // name removed from its labels; with no match (-1) the printer configuration is
                // not sent.
                int i = gPrinterConfig.LQPrinters.FindIndex(s => s.LabelQueue == gApiConfig.Depot);
                if (i != -1)
                {
                    gPrinterConfig.LQPrinters[i].Labels.Remove(tp.TemplateName);
                    // When the depot's queue is found, the message below reports success only if
                    // both the delete call and the printer-config update succeeded.
                    isok &= await apisvc.UpdatePrinterConfig(gPrinterConfig.LQPrinters);
                }
                System.Windows.Forms.MessageBox.Show("Template '" + tp.TemplateName + "' deletion " + (isok ? "was successfully!" : "was failed!"), "Delete", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Called without a name, so the first remaining template is selected after the
                // deletion.
                DisplayTemplate();
            }
            catch (Exception ex)
            {
                ErrLogger.ShowMessage(ex);
            }
        }
        private Model.ConfigModel.Template ManageTemplate(Model.ConfigModel.Template temp)
        {
            // The form is created before the try, so the finally block always has an instance to
            // dispose.
            TemplateForm frmtempedit = new TemplateForm();
            try
            {
                this.Visible = false;
                frmtempedit.TemplateOne = temp;
                // On OK, the editor's TemplateOne is returned; otherwise null, which callers treat
                // as cancelled.
                return (frmtempedit.ShowDialog() == System.Windows.Forms.DialogResult.OK) ? frmtempedit.TemplateOne : null;
            }
            finally { frmtempedit.Dispose(); this.Visible = true; }
        }

        private async void btnEditTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                Model.ConfigModel.Template tp = GetSelectedTemplate();
                if (tp == null) return;
                var newtp = ManageTemplate(tp);
                if (newtp == null) return;

                // The tree is rebuilt below with the returned name selected, whatever the result
                // of this update.
                bool isok = await apisvc.UpdateTemplate(newtp);
                ErrLogger.ShowMessage("The template '" + newtp.TemplateName + "' editing " + (isok ? "was successfully." : "was failed."), "Template", MessageBoxButtons.OK, MessageBoxIcon.Information, false);
                await LqSync.SyncPrinterConfigDb(null, true, false, true, true);
                DisplayTemplate(newtp.TemplateName);
            }
            catch (Exception ex)
            {
                ErrLogger.ShowMessage(ex);
            }
        }
        private void tvtemplate_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                System.Windows.Forms.TreeNode treenode = e.Node;

                // The three buttons follow whether a node is selected.
                btnEditTemplate.Enabled = (treenode != null);
                btnDeleteTemplate.Enabled = (treenode != null);
                btnPrinttemplate.Enabled = (treenode != null);

                if (treenode == null) return;

                if (treenode.Level != 0) treenode = treenode.Parent;
                treenode.ExpandAll();

                // If no template matches the node text, Find yields null and DisplayTemplateDetail
                // returns without changing anything.
                DisplayTemplateDetail(gPrinterConfig.Templates.Find(s => s.TemplateName == treenode.Text));
            }
            catch (Exception ex)
            {
                ErrLogger.ShowMessage(ex);
            }
        }



        private void rtxthtml_TextChanged(object sender, EventArgs e)
        {
            // Every edit of rtxthtml re-renders it in wvLabel, as a URL or as HTML.
            DisplayInWV2(wvLabel, this.rtxthtml.Text);
        }

        private async void btnPrinttemplate_Click(object sender, EventArgs e)
        {
            string tempname = string.Empty;
            float w=0f, h=0f;
            try
            {
                Model.ConfigModel.Template template = GetSelectedTemplate();
                if (template == null) return;
                // When the stored copy is not equal to the local one, it replaces the local one
                // for this print and its details are shown again, which also updates the preview.
                var storedtmpl = await apisvc.GetTemplate(template.TemplateName);
                if(storedtmpl != null)
                {
                    Model.ConfigModel.Template stored = (Model.ConfigModel.Template)storedtmpl;
                    if(!stored.Equals(template) )
                    {
                        template = stored;
                        DisplayTemplateDetail(template);
                    }
                }

                if (template != null) 
                {
                    // The sizes are taken from the template object, which DisplayTemplateDetail
                    // may already have converted from pixels to millimetres.
                    w = template.Width; h = template.Height;
                    tempname = template.TemplateName;
                }
                IPrintSvc printsvc = new PrintSvc();
                // Height is passed before width, and the hidden wvprint control is handed over for
                // the print.
                await printsvc.PrintLabel(this, rtxthtml, tempname, wvprint, template.HtmlRaw, h, w );
            }
            catch(Exception ex) { ErrLogger.ShowMessage(ex); }
        }
    }
}
