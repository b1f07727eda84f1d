using System;
using System.Windows.Forms;
using LabelPrint.Library;
using LabelPrint.Model.ConfigModel;

namespace LabelPrint.Views
{
    /// <summary>
    /// Edits one template: name, width, height, unit and HTML. OK gives a new Template that keeps
    /// the ConfigID of the one passed in; an empty name or a size that is not a number is refused.
    /// </summary>
    public partial class TemplateForm : Form
    {
        private Template template = new Template();

        public TemplateForm()
        {
            InitializeComponent();
        }

        public Template TemplateOne
        {
            get => template;
            set
            {
                template = value ?? new Template();
                txtName.Text = template.TemplateName ?? string.Empty;
                txtWidth.Text = template.Width.ToString();
                txtHeight.Text = template.Height.ToString();
                cboUnit.Text = template.Unit;
                txtHtml.Text = template.HtmlRaw ?? string.Empty;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (txtName.Text.Trim().Length == 0)
            {
                ErrLogger.ShowMessage("The template name may not be empty.", "Template", MessageBoxButtons.OK, MessageBoxIcon.Warning, false);
                return;
            }
            if (!float.TryParse(txtWidth.Text, out float width) || !float.TryParse(txtHeight.Text, out float height))
            {
                ErrLogger.ShowMessage("Width and height must be numbers.", "Template", MessageBoxButtons.OK, MessageBoxIcon.Warning, false);
                return;
            }

            template = new Template
            {
                TemplateName = txtName.Text.Trim(),
                Width = width,
                Height = height,
                Unit = cboUnit.Text,
                HtmlRaw = txtHtml.Text,
                ConfigID = template.ConfigID,
            };
            DialogResult = DialogResult.OK;
        }
    }
}
