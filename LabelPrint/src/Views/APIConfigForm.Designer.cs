namespace LabelPrint.Views
{
    partial class APIConfigForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private System.Windows.Forms.Label lblBaseUri;
        private System.Windows.Forms.TextBox txtBaseUri;
        private System.Windows.Forms.Label lblAuthRoute;
        private System.Windows.Forms.TextBox txtAuthRoute;
        private System.Windows.Forms.Label lblQueueRoute;
        private System.Windows.Forms.TextBox txtQueueRoute;
        private System.Windows.Forms.Label lblQueueDeleteRoute;
        private System.Windows.Forms.TextBox txtQueueDeleteRoute;
        private System.Windows.Forms.Label lblUsername;
        private System.Windows.Forms.TextBox txtUsername;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label lblDepot;
        private System.Windows.Forms.TextBox txtDepot;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        private void InitializeComponent()
        {
            this.lblBaseUri = new System.Windows.Forms.Label();
            this.txtBaseUri = new System.Windows.Forms.TextBox();
            this.lblAuthRoute = new System.Windows.Forms.Label();
            this.txtAuthRoute = new System.Windows.Forms.TextBox();
            this.lblQueueRoute = new System.Windows.Forms.Label();
            this.txtQueueRoute = new System.Windows.Forms.TextBox();
            this.lblQueueDeleteRoute = new System.Windows.Forms.Label();
            this.txtQueueDeleteRoute = new System.Windows.Forms.TextBox();
            this.lblUsername = new System.Windows.Forms.Label();
            this.txtUsername = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblDepot = new System.Windows.Forms.Label();
            this.txtDepot = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblBaseUri
            // 
            this.lblBaseUri.Location = new System.Drawing.Point(12, 18);
            this.lblBaseUri.Name = "lblBaseUri";
            this.lblBaseUri.Size = new System.Drawing.Size(120, 20);
            this.lblBaseUri.Text = "API Base URI";
            // 
            // txtBaseUri
            // 
            this.txtBaseUri.Location = new System.Drawing.Point(140, 15);
            this.txtBaseUri.Name = "txtBaseUri";
            this.txtBaseUri.Size = new System.Drawing.Size(260, 23);
            this.txtBaseUri.TabIndex = 0;
            // 
            // lblAuthRoute
            // 
            this.lblAuthRoute.Location = new System.Drawing.Point(12, 48);
            this.lblAuthRoute.Name = "lblAuthRoute";
            this.lblAuthRoute.Size = new System.Drawing.Size(120, 20);
            this.lblAuthRoute.Text = "Auth Route";
            // 
            // txtAuthRoute
            // 
            this.txtAuthRoute.Location = new System.Drawing.Point(140, 45);
            this.txtAuthRoute.Name = "txtAuthRoute";
            this.txtAuthRoute.Size = new System.Drawing.Size(260, 23);
            this.txtAuthRoute.TabIndex = 1;
            // 
            // lblQueueRoute
            // 
            this.lblQueueRoute.Location = new System.Drawing.Point(12, 78);
            this.lblQueueRoute.Name = "lblQueueRoute";
            this.lblQueueRoute.Size = new System.Drawing.Size(120, 20);
            this.lblQueueRoute.Text = "Queue Route";
            // 
            // txtQueueRoute
            // 
            this.txtQueueRoute.Location = new System.Drawing.Point(140, 75);
            this.txtQueueRoute.Name = "txtQueueRoute";
            this.txtQueueRoute.Size = new System.Drawing.Size(260, 23);
            this.txtQueueRoute.TabIndex = 2;
            // 
            // lblQueueDeleteRoute
            // 
            this.lblQueueDeleteRoute.Location = new System.Drawing.Point(12, 108);
            this.lblQueueDeleteRoute.Name = "lblQueueDeleteRoute";
            this.lblQueueDeleteRoute.Size = new System.Drawing.Size(120, 20);
            this.lblQueueDeleteRoute.Text = "Queue Delete Route";
            // 
            // txtQueueDeleteRoute
            // 
            this.txtQueueDeleteRoute.Location = new System.Drawing.Point(140, 105);
            this.txtQueueDeleteRoute.Name = "txtQueueDeleteRoute";
            this.txtQueueDeleteRoute.Size = new System.Drawing.Size(260, 23);
            this.txtQueueDeleteRoute.TabIndex = 3;
            // 
            // lblUsername
            // 
            this.lblUsername.Location = new System.Drawing.Point(12, 138);
            this.lblUsername.Name = "lblUsername";
            this.lblUsername.Size = new System.Drawing.Size(120, 20);
            this.lblUsername.Text = "User";
            // 
            // txtUsername
            // 
            this.txtUsername.Location = new System.Drawing.Point(140, 135);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new System.Drawing.Size(260, 23);
            this.txtUsername.TabIndex = 4;
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(12, 168);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(120, 20);
            this.lblPassword.Text = "Password";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(140, 165);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(260, 23);
            this.txtPassword.TabIndex = 5;
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // lblDepot
            // 
            this.lblDepot.Location = new System.Drawing.Point(12, 198);
            this.lblDepot.Name = "lblDepot";
            this.lblDepot.Size = new System.Drawing.Size(120, 20);
            this.lblDepot.Text = "Depot";
            // 
            // txtDepot
            // 
            this.txtDepot.Location = new System.Drawing.Point(140, 195);
            this.txtDepot.Name = "txtDepot";
            this.txtDepot.Size = new System.Drawing.Size(260, 23);
            this.txtDepot.TabIndex = 6;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(244, 230);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(325, 230);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            // 
            // APIConfigForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(412, 267);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblBaseUri, this.txtBaseUri,
                this.lblAuthRoute, this.txtAuthRoute,
                this.lblQueueRoute, this.txtQueueRoute,
                this.lblQueueDeleteRoute, this.txtQueueDeleteRoute,
                this.lblUsername, this.txtUsername,
                this.lblPassword, this.txtPassword,
                this.lblDepot, this.txtDepot,
                this.btnOK, this.btnCancel });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "APIConfigForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "API Configuration";
            this.Load += new System.EventHandler(this.APIConfigForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
