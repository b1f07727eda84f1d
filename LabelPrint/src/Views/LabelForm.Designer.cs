namespace LabelPrint.Views
{
    partial class LabelForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel pnlContent;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private System.Windows.Forms.GroupBox grpControl;
        private System.Windows.Forms.RichTextBox rtxthtml;
        private System.Windows.Forms.Panel pnlgrptemplate3;
        private System.Windows.Forms.RichTextBox rtxttemplatehtml;
        private System.Windows.Forms.TextBox txtTemplateselected;
        private System.Windows.Forms.Button btnaddtemplate;
        private System.Windows.Forms.Button btnTemplatedemo;
        private Microsoft.Web.WebView2.WinForms.WebView2 wvTemplate;
        private System.Windows.Forms.Panel pnlHtmlctl;
        private Microsoft.Web.WebView2.WinForms.WebView2 wvLabel;
        private System.Windows.Forms.Splitter splitter5;
        private System.Windows.Forms.Panel pnlgrptemplate2;
        private System.Windows.Forms.Splitter splitter3;
        private System.Windows.Forms.Splitter splitter6;
        private System.Windows.Forms.Panel pnltemplatectl;
        private System.Windows.Forms.TextBox txtTemplatename;
        private System.Windows.Forms.Label lbltemplatename;
        private System.Windows.Forms.Label lbllabelname;
        private System.Windows.Forms.TextBox txtWidth;
        private System.Windows.Forms.TextBox txtLabelname;
        private System.Windows.Forms.Label lblwidth;
        private System.Windows.Forms.TextBox txtHeight;
        private System.Windows.Forms.Label lblheight;
        private System.Windows.Forms.Button btnsavetemplate;
        private System.Windows.Forms.TreeView tvtemplate;
        private System.Windows.Forms.Button btnEditTemplate;
        private System.Windows.Forms.Button btnDeleteTemplate;
        private System.Windows.Forms.Button btnPrinttemplate;
        private System.Windows.Forms.Panel pnlgrptemplate;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.Panel pnlgrphtml;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Label lblTemplateInfo;
        private Microsoft.Web.WebView2.WinForms.WebView2 wvprint;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LabelForm));
            this.pnlContent = new System.Windows.Forms.Panel();
            this.wvprint = new Microsoft.Web.WebView2.WinForms.WebView2();
            this.pnlgrphtml = new System.Windows.Forms.Panel();
            this.pnlHtmlctl = new System.Windows.Forms.Panel();
            this.splitter5 = new System.Windows.Forms.Splitter();
            this.rtxthtml = new System.Windows.Forms.RichTextBox();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.pnlgrptemplate = new System.Windows.Forms.Panel();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.pnlgrptemplate2 = new System.Windows.Forms.Panel();
            this.pnlgrptemplate3 = new System.Windows.Forms.Panel();
            this.splitter3 = new System.Windows.Forms.Splitter();
            this.wvLabel = new Microsoft.Web.WebView2.WinForms.WebView2();
            this.splitter6 = new System.Windows.Forms.Splitter();
            this.pnltemplatectl = new System.Windows.Forms.Panel();
            this.txtTemplatename = new System.Windows.Forms.TextBox();
            this.lbltemplatename = new System.Windows.Forms.Label();
            this.lbllabelname = new System.Windows.Forms.Label();
            this.txtWidth = new System.Windows.Forms.TextBox();
            this.txtLabelname = new System.Windows.Forms.TextBox();
            this.lblwidth = new System.Windows.Forms.Label();
            this.txtHeight = new System.Windows.Forms.TextBox();
            this.lblheight = new System.Windows.Forms.Label();
            this.grpControl = new System.Windows.Forms.GroupBox();
            this.lblTemplateInfo = new System.Windows.Forms.Label();
            this.wvTemplate = new Microsoft.Web.WebView2.WinForms.WebView2();
            this.btnPrinttemplate = new System.Windows.Forms.Button();
            this.btnDeleteTemplate = new System.Windows.Forms.Button();
            this.btnEditTemplate = new System.Windows.Forms.Button();
            this.tvtemplate = new System.Windows.Forms.TreeView();
            this.btnsavetemplate = new System.Windows.Forms.Button();
            this.btnTemplatedemo = new System.Windows.Forms.Button();
            this.txtTemplateselected = new System.Windows.Forms.TextBox();
            this.btnaddtemplate = new System.Windows.Forms.Button();
            this.rtxttemplatehtml = new System.Windows.Forms.RichTextBox();
            this.pnlContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wvprint)).BeginInit();
            this.pnlgrphtml.SuspendLayout();
            this.pnlHtmlctl.SuspendLayout();
            this.pnlgrptemplate.SuspendLayout();
            this.pnlgrptemplate2.SuspendLayout();
            this.pnlgrptemplate3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wvLabel)).BeginInit();
            this.pnltemplatectl.SuspendLayout();
            this.grpControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wvTemplate)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlContent
            // 
            this.pnlContent.Controls.Add(this.wvprint);
            this.pnlContent.Controls.Add(this.pnlgrphtml);
            this.pnlContent.Controls.Add(this.pnlgrptemplate);
            this.pnlContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContent.Location = new System.Drawing.Point(0, 0);
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.Size = new System.Drawing.Size(376, 513);
            this.pnlContent.TabIndex = 0;
            // 
            // wvprint
            // 
            this.wvprint.AllowExternalDrop = true;
            this.wvprint.CreationProperties = null;
            this.wvprint.DefaultBackgroundColor = System.Drawing.Color.White;
            this.wvprint.Location = new System.Drawing.Point(800, 543);
            this.wvprint.Name = "wvprint";
            this.wvprint.Size = new System.Drawing.Size(75, 23);
            this.wvprint.TabIndex = 13;
            this.wvprint.Visible = false;
            this.wvprint.ZoomFactor = 1D;
            // 
            // pnlgrphtml
            // 
            this.pnlgrphtml.Controls.Add(this.pnlHtmlctl);
            this.pnlgrphtml.Controls.Add(this.splitter1);
            this.pnlgrphtml.Location = new System.Drawing.Point(471, 5);
            this.pnlgrphtml.Name = "pnlgrphtml";
            this.pnlgrphtml.Size = new System.Drawing.Size(272, 521);
            this.pnlgrphtml.TabIndex = 4;
            // 
            // pnlHtmlctl
            // 
            this.pnlHtmlctl.Controls.Add(this.splitter5);
            this.pnlHtmlctl.Controls.Add(this.rtxthtml);
            this.pnlHtmlctl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlHtmlctl.Location = new System.Drawing.Point(3, 0);
            this.pnlHtmlctl.Name = "pnlHtmlctl";
            this.pnlHtmlctl.Size = new System.Drawing.Size(269, 521);
            this.pnlHtmlctl.TabIndex = 2;
            // 
            // splitter5
            // 
            this.splitter5.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter5.Location = new System.Drawing.Point(0, 204);
            this.splitter5.Name = "splitter5";
            this.splitter5.Size = new System.Drawing.Size(269, 3);
            this.splitter5.TabIndex = 1;
            this.splitter5.TabStop = false;
            // 
            // rtxthtml
            // 
            this.rtxthtml.BackColor = System.Drawing.SystemColors.Control;
            this.rtxthtml.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtxthtml.Dock = System.Windows.Forms.DockStyle.Top;
            this.rtxthtml.Location = new System.Drawing.Point(0, 0);
            this.rtxthtml.Name = "rtxthtml";
            this.rtxthtml.ShowSelectionMargin = true;
            this.rtxthtml.Size = new System.Drawing.Size(269, 204);
            this.rtxthtml.TabIndex = 0;
            this.rtxthtml.Text = "";
            this.rtxthtml.TextChanged += new System.EventHandler(this.rtxthtml_TextChanged);
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(0, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 521);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // pnlgrptemplate
            // 
            this.pnlgrptemplate.Controls.Add(this.splitter2);
            this.pnlgrptemplate.Controls.Add(this.pnlgrptemplate2);
            this.pnlgrptemplate.Controls.Add(this.grpControl);
            this.pnlgrptemplate.Location = new System.Drawing.Point(0, 12);
            this.pnlgrptemplate.Name = "pnlgrptemplate";
            this.pnlgrptemplate.Size = new System.Drawing.Size(376, 521);
            this.pnlgrptemplate.TabIndex = 5;
            // 
            // splitter2
            // 
            this.splitter2.Location = new System.Drawing.Point(220, 0);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(3, 521);
            this.splitter2.TabIndex = 1;
            this.splitter2.TabStop = false;
            // 
            // pnlgrptemplate2
            // 
            this.pnlgrptemplate2.Controls.Add(this.pnlgrptemplate3);
            this.pnlgrptemplate2.Controls.Add(this.wvLabel);
            this.pnlgrptemplate2.Controls.Add(this.splitter6);
            this.pnlgrptemplate2.Controls.Add(this.pnltemplatectl);
            this.pnlgrptemplate2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlgrptemplate2.Location = new System.Drawing.Point(220, 0);
            this.pnlgrptemplate2.Name = "pnlgrptemplate2";
            this.pnlgrptemplate2.Size = new System.Drawing.Size(156, 521);
            this.pnlgrptemplate2.TabIndex = 14;
            // 
            // pnlgrptemplate3
            // 
            this.pnlgrptemplate3.Controls.Add(this.splitter3);
            this.pnlgrptemplate3.Location = new System.Drawing.Point(9, 107);
            this.pnlgrptemplate3.Name = "pnlgrptemplate3";
            this.pnlgrptemplate3.Size = new System.Drawing.Size(28, 432);
            this.pnlgrptemplate3.TabIndex = 19;
            // 
            // splitter3
            // 
            this.splitter3.Location = new System.Drawing.Point(0, 0);
            this.splitter3.Name = "splitter3";
            this.splitter3.Size = new System.Drawing.Size(3, 432);
            this.splitter3.TabIndex = 1;
            this.splitter3.TabStop = false;
            // 
            // wvLabel
            // 
            this.wvLabel.AllowExternalDrop = true;
            this.wvLabel.CreationProperties = null;
            this.wvLabel.DefaultBackgroundColor = System.Drawing.Color.White;
            this.wvLabel.Location = new System.Drawing.Point(62, 242);
            this.wvLabel.Name = "wvLabel";
            this.wvLabel.Size = new System.Drawing.Size(66, 211);
            this.wvLabel.TabIndex = 2;
            this.wvLabel.ZoomFactor = 1D;
            // 
            // splitter6
            // 
            this.splitter6.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter6.Location = new System.Drawing.Point(0, 86);
            this.splitter6.Name = "splitter6";
            this.splitter6.Size = new System.Drawing.Size(156, 3);
            this.splitter6.TabIndex = 2;
            this.splitter6.TabStop = false;
            // 
            // pnltemplatectl
            // 
            this.pnltemplatectl.Controls.Add(this.txtTemplatename);
            this.pnltemplatectl.Controls.Add(this.lbltemplatename);
            this.pnltemplatectl.Controls.Add(this.lbllabelname);
            this.pnltemplatectl.Controls.Add(this.txtWidth);
            this.pnltemplatectl.Controls.Add(this.txtLabelname);
            this.pnltemplatectl.Controls.Add(this.lblwidth);
            this.pnltemplatectl.Controls.Add(this.txtHeight);
            this.pnltemplatectl.Controls.Add(this.lblheight);
            this.pnltemplatectl.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnltemplatectl.Location = new System.Drawing.Point(0, 0);
            this.pnltemplatectl.Name = "pnltemplatectl";
            this.pnltemplatectl.Size = new System.Drawing.Size(156, 86);
            this.pnltemplatectl.TabIndex = 1;
            this.pnltemplatectl.Visible = false;
            // 
            // txtTemplatename
            // 
            this.txtTemplatename.Location = new System.Drawing.Point(125, 13);
            this.txtTemplatename.Name = "txtTemplatename";
            this.txtTemplatename.Size = new System.Drawing.Size(201, 23);
            this.txtTemplatename.TabIndex = 5;
            // 
            // lbltemplatename
            // 
            this.lbltemplatename.AutoSize = true;
            this.lbltemplatename.Location = new System.Drawing.Point(20, 13);
            this.lbltemplatename.Name = "lbltemplatename";
            this.lbltemplatename.Size = new System.Drawing.Size(90, 15);
            this.lbltemplatename.TabIndex = 4;
            this.lbltemplatename.Tag = "selected ";
            this.lbltemplatename.Text = "Template Name";
            // 
            // lbllabelname
            // 
            this.lbllabelname.AutoSize = true;
            this.lbllabelname.Location = new System.Drawing.Point(20, 44);
            this.lbllabelname.Name = "lbllabelname";
            this.lbllabelname.Size = new System.Drawing.Size(70, 15);
            this.lbllabelname.TabIndex = 6;
            this.lbllabelname.Text = "Label Name";
            // 
            // txtWidth
            // 
            this.txtWidth.Location = new System.Drawing.Point(454, 44);
            this.txtWidth.Name = "txtWidth";
            this.txtWidth.Size = new System.Drawing.Size(98, 23);
            this.txtWidth.TabIndex = 3;
            // 
            // txtLabelname
            // 
            this.txtLabelname.Location = new System.Drawing.Point(125, 44);
            this.txtLabelname.Name = "txtLabelname";
            this.txtLabelname.Size = new System.Drawing.Size(201, 23);
            this.txtLabelname.TabIndex = 7;
            // 
            // lblwidth
            // 
            this.lblwidth.AutoSize = true;
            this.lblwidth.Location = new System.Drawing.Point(360, 44);
            this.lblwidth.Name = "lblwidth";
            this.lblwidth.Size = new System.Drawing.Size(75, 15);
            this.lblwidth.TabIndex = 2;
            this.lblwidth.Text = "Width (pixel)";
            // 
            // txtHeight
            // 
            this.txtHeight.Location = new System.Drawing.Point(454, 13);
            this.txtHeight.Name = "txtHeight";
            this.txtHeight.Size = new System.Drawing.Size(98, 23);
            this.txtHeight.TabIndex = 1;
            // 
            // lblheight
            // 
            this.lblheight.AutoSize = true;
            this.lblheight.Location = new System.Drawing.Point(360, 13);
            this.lblheight.Name = "lblheight";
            this.lblheight.Size = new System.Drawing.Size(79, 15);
            this.lblheight.TabIndex = 0;
            this.lblheight.Text = "Height (pixel)";
            // 
            // grpControl
            // 
            this.grpControl.BackColor = System.Drawing.SystemColors.Control;
            this.grpControl.Controls.Add(this.lblTemplateInfo);
            this.grpControl.Controls.Add(this.wvTemplate);
            this.grpControl.Controls.Add(this.btnPrinttemplate);
            this.grpControl.Controls.Add(this.btnDeleteTemplate);
            this.grpControl.Controls.Add(this.btnEditTemplate);
            this.grpControl.Controls.Add(this.tvtemplate);
            this.grpControl.Controls.Add(this.btnsavetemplate);
            this.grpControl.Controls.Add(this.btnTemplatedemo);
            this.grpControl.Controls.Add(this.txtTemplateselected);
            this.grpControl.Controls.Add(this.btnaddtemplate);
            this.grpControl.Controls.Add(this.rtxttemplatehtml);
            this.grpControl.Dock = System.Windows.Forms.DockStyle.Left;
            this.grpControl.Location = new System.Drawing.Point(0, 0);
            this.grpControl.Name = "grpControl";
            this.grpControl.Size = new System.Drawing.Size(220, 521);
            this.grpControl.TabIndex = 0;
            this.grpControl.TabStop = false;
            // 
            // lblTemplateInfo
            // 
            this.lblTemplateInfo.AutoSize = true;
            this.lblTemplateInfo.Location = new System.Drawing.Point(12, 144);
            this.lblTemplateInfo.Name = "lblTemplateInfo";
            this.lblTemplateInfo.Size = new System.Drawing.Size(0, 15);
            this.lblTemplateInfo.TabIndex = 4;
            // 
            // wvTemplate
            // 
            this.wvTemplate.AllowExternalDrop = true;
            this.wvTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.wvTemplate.BackColor = System.Drawing.SystemColors.Window;
            this.wvTemplate.CreationProperties = null;
            this.wvTemplate.DefaultBackgroundColor = System.Drawing.Color.White;
            this.wvTemplate.Location = new System.Drawing.Point(12, 347);
            this.wvTemplate.Name = "wvTemplate";
            this.wvTemplate.Size = new System.Drawing.Size(196, 153);
            this.wvTemplate.TabIndex = 6;
            this.wvTemplate.ZoomFactor = 1D;
            // 
            // btnPrinttemplate
            // 
            this.btnPrinttemplate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrinttemplate.Enabled = false;
            this.btnPrinttemplate.Location = new System.Drawing.Point(11, 107);
            this.btnPrinttemplate.Name = "btnPrinttemplate";
            this.btnPrinttemplate.Size = new System.Drawing.Size(196, 23);
            this.btnPrinttemplate.TabIndex = 3;
            this.btnPrinttemplate.Text = "Print Template";
            this.btnPrinttemplate.UseVisualStyleBackColor = true;
            this.btnPrinttemplate.Click += new System.EventHandler(this.btnPrinttemplate_Click);
            // 
            // btnDeleteTemplate
            // 
            this.btnDeleteTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeleteTemplate.Enabled = false;
            this.btnDeleteTemplate.Location = new System.Drawing.Point(11, 78);
            this.btnDeleteTemplate.Name = "btnDeleteTemplate";
            this.btnDeleteTemplate.Size = new System.Drawing.Size(196, 23);
            this.btnDeleteTemplate.TabIndex = 2;
            this.btnDeleteTemplate.Text = "Delete Template";
            this.btnDeleteTemplate.UseVisualStyleBackColor = true;
            this.btnDeleteTemplate.Click += new System.EventHandler(this.btnDeleteTemplate_Click);
            // 
            // btnEditTemplate
            // 
            this.btnEditTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEditTemplate.Enabled = false;
            this.btnEditTemplate.Location = new System.Drawing.Point(11, 50);
            this.btnEditTemplate.Name = "btnEditTemplate";
            this.btnEditTemplate.Size = new System.Drawing.Size(196, 23);
            this.btnEditTemplate.TabIndex = 1;
            this.btnEditTemplate.Text = "Edit Template";
            this.btnEditTemplate.UseVisualStyleBackColor = true;
            this.btnEditTemplate.Click += new System.EventHandler(this.btnEditTemplate_Click);
            // 
            // tvtemplate
            // 
            this.tvtemplate.AllowDrop = true;
            this.tvtemplate.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tvtemplate.FullRowSelect = true;
            this.tvtemplate.HideSelection = false;
            this.tvtemplate.Location = new System.Drawing.Point(11, 163);
            this.tvtemplate.Name = "tvtemplate";
            this.tvtemplate.Size = new System.Drawing.Size(196, 178);
            this.tvtemplate.TabIndex = 5;
            this.tvtemplate.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvtemplate_AfterSelect);
            // 
            // btnsavetemplate
            // 
            this.btnsavetemplate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnsavetemplate.Location = new System.Drawing.Point(11, 531);
            this.btnsavetemplate.Name = "btnsavetemplate";
            this.btnsavetemplate.Size = new System.Drawing.Size(196, 23);
            this.btnsavetemplate.TabIndex = 5;
            this.btnsavetemplate.Text = "Save teamplate";
            this.btnsavetemplate.UseVisualStyleBackColor = true;
            this.btnsavetemplate.Visible = false;
            // 
            // btnTemplatedemo
            // 
            this.btnTemplatedemo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTemplatedemo.Location = new System.Drawing.Point(12, 190);
            this.btnTemplatedemo.Name = "btnTemplatedemo";
            this.btnTemplatedemo.Size = new System.Drawing.Size(196, 23);
            this.btnTemplatedemo.TabIndex = 6;
            this.btnTemplatedemo.Text = "Demo Html code";
            this.btnTemplatedemo.UseVisualStyleBackColor = true;
            this.btnTemplatedemo.Visible = false;
            // 
            // txtTemplateselected
            // 
            this.txtTemplateselected.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTemplateselected.Location = new System.Drawing.Point(13, 492);
            this.txtTemplateselected.Name = "txtTemplateselected";
            this.txtTemplateselected.Size = new System.Drawing.Size(195, 23);
            this.txtTemplateselected.TabIndex = 3;
            this.txtTemplateselected.Visible = false;
            // 
            // btnaddtemplate
            // 
            this.btnaddtemplate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnaddtemplate.Location = new System.Drawing.Point(12, 21);
            this.btnaddtemplate.Name = "btnaddtemplate";
            this.btnaddtemplate.Size = new System.Drawing.Size(195, 23);
            this.btnaddtemplate.TabIndex = 0;
            this.btnaddtemplate.Text = "Add Template";
            this.btnaddtemplate.UseVisualStyleBackColor = true;
            this.btnaddtemplate.Click += new System.EventHandler(this.btnaddtemplate_Click);
            // 
            // rtxttemplatehtml
            // 
            this.rtxttemplatehtml.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtxttemplatehtml.Location = new System.Drawing.Point(23, 183);
            this.rtxttemplatehtml.Name = "rtxttemplatehtml";
            this.rtxttemplatehtml.ShowSelectionMargin = true;
            this.rtxttemplatehtml.Size = new System.Drawing.Size(151, 131);
            this.rtxttemplatehtml.TabIndex = 0;
            this.rtxttemplatehtml.Text = "";
            this.rtxttemplatehtml.TextChanged += new System.EventHandler(this.rtxttemplatehtml_TextChanged);
            // 
            // LabelForm
            // 
            // The font that AutoScaleDimensions (7, 15) stands for; Mono's smaller default shrinks the buttons below their text.
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(376, 513);
            this.Controls.Add(this.pnlContent);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "LabelForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Label Printing";
            this.Load += new System.EventHandler(this.LabelForm_Load);
            this.pnlContent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.wvprint)).EndInit();
            this.pnlgrphtml.ResumeLayout(false);
            this.pnlHtmlctl.ResumeLayout(false);
            this.pnlgrptemplate.ResumeLayout(false);
            this.pnlgrptemplate2.ResumeLayout(false);
            this.pnlgrptemplate3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.wvLabel)).EndInit();
            this.pnltemplatectl.ResumeLayout(false);
            this.pnltemplatectl.PerformLayout();
            this.grpControl.ResumeLayout(false);
            this.grpControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wvTemplate)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
