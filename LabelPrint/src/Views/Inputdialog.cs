using System;
using System.Windows.Forms;
using LabelPrint.Library;

namespace LabelPrint.Views
{
    /// <summary>
    /// Asks for one line of text. AllowDrop carries "empty allowed": without it an empty entry is
    /// refused.
    /// </summary>
    public partial class Inputdialog : Form
    {
        public Inputdialog()
        {
            InitializeComponent();
        }

        public string Title { get => Text; set => Text = value; }

        public string Description { get => lblDescription.Text; set => lblDescription.Text = value; }

        public string UserInput { get => txtInput.Text; set => txtInput.Text = value; }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!AllowDrop && txtInput.Text.Length == 0)
            {
                ErrLogger.ShowMessage("Please enter a value.", Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, false);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
