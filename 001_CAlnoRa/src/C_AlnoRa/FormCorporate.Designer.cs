namespace C_AlnoRa
{
    partial class FormCorporate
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCorporate));
            this.buttonActivate = new System.Windows.Forms.Button();
            this.labelTitle = new System.Windows.Forms.Label();
            this.panelLicence = new System.Windows.Forms.Panel();
            this.textBoxCode1 = new System.Windows.Forms.TextBox();
            this.labelDescription = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.linkLabelPaste = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.linkLabelCopy = new System.Windows.Forms.LinkLabel();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.panelLicence.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonActivate
            // 
            resources.ApplyResources(this.buttonActivate, "buttonActivate");
            this.buttonActivate.BackColor = System.Drawing.SystemColors.Window;
            this.buttonActivate.Name = "buttonActivate";
            this.toolTip.SetToolTip(this.buttonActivate, resources.GetString("buttonActivate.ToolTip"));
            this.buttonActivate.UseVisualStyleBackColor = false;
            this.buttonActivate.Click += new System.EventHandler(this.buttonActivate_Click);
            // 
            // labelTitle
            // 
            resources.ApplyResources(this.labelTitle, "labelTitle");
            this.labelTitle.ForeColor = System.Drawing.Color.FromArgb(67, 78, 84);
            this.labelTitle.Name = "labelTitle";
            this.toolTip.SetToolTip(this.labelTitle, resources.GetString("labelTitle.ToolTip"));
            this.labelTitle.Click += new System.EventHandler(this.labelTitle_Click);
            // 
            // panelLicence
            // 
            resources.ApplyResources(this.panelLicence, "panelLicence");
            this.panelLicence.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.panelLicence.Controls.Add(this.textBoxCode1);
            this.panelLicence.Name = "panelLicence";
            this.toolTip.SetToolTip(this.panelLicence, resources.GetString("panelLicence.ToolTip"));
            // 
            // textBoxCode1
            // 
            resources.ApplyResources(this.textBoxCode1, "textBoxCode1");
            this.textBoxCode1.Name = "textBoxCode1";
            this.toolTip.SetToolTip(this.textBoxCode1, resources.GetString("textBoxCode1.ToolTip"));
            this.textBoxCode1.TextChanged += new System.EventHandler(this.textBoxCode1_TextChanged);
            // 
            // labelDescription
            // 
            resources.ApplyResources(this.labelDescription, "labelDescription");
            this.labelDescription.Name = "labelDescription";
            this.toolTip.SetToolTip(this.labelDescription, resources.GetString("labelDescription.ToolTip"));
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.toolTip.SetToolTip(this.buttonCancel, resources.GetString("buttonCancel.ToolTip"));
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // linkLabelPaste
            // 
            resources.ApplyResources(this.linkLabelPaste, "linkLabelPaste");
            this.linkLabelPaste.Cursor = System.Windows.Forms.Cursors.Hand;
            this.linkLabelPaste.LinkColor = System.Drawing.Color.FromArgb(192, 0, 0);
            this.linkLabelPaste.Name = "linkLabelPaste";
            this.linkLabelPaste.TabStop = true;
            this.toolTip.SetToolTip(this.linkLabelPaste, resources.GetString("linkLabelPaste.ToolTip"));
            this.linkLabelPaste.UseCompatibleTextRendering = true;
            this.linkLabelPaste.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelPaste_LinkClicked);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.toolTip.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.FromArgb(67, 78, 84);
            this.label2.Name = "label2";
            this.toolTip.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
            // 
            // linkLabelCopy
            // 
            resources.ApplyResources(this.linkLabelCopy, "linkLabelCopy");
            this.linkLabelCopy.Cursor = System.Windows.Forms.Cursors.Hand;
            this.linkLabelCopy.LinkColor = System.Drawing.Color.FromArgb(192, 0, 0);
            this.linkLabelCopy.Name = "linkLabelCopy";
            this.linkLabelCopy.TabStop = true;
            this.toolTip.SetToolTip(this.linkLabelCopy, resources.GetString("linkLabelCopy.ToolTip"));
            this.linkLabelCopy.UseCompatibleTextRendering = true;
            this.linkLabelCopy.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // saveFileDialog
            // 
            resources.ApplyResources(this.saveFileDialog, "saveFileDialog");
            // 
            // FormCorporate
            // 
            this.AcceptButton = this.buttonActivate;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.linkLabelCopy);
            this.Controls.Add(this.panelLicence);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.linkLabelPaste);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.buttonActivate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCorporate";
            this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.FormRegistration_HelpButtonClicked);
            this.Load += new System.EventHandler(this.FormRegistration_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.FormActivation_HelpRequested);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormActivate_KeyDown);
            this.panelLicence.ResumeLayout(false);
            this.panelLicence.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button buttonActivate;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Panel panelLicence;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.LinkLabel linkLabelPaste;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.TextBox textBoxCode1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.LinkLabel linkLabelCopy;
    }
}
