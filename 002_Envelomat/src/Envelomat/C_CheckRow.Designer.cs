namespace Envelomat
{
    partial class C_CheckRow
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary> 
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(C_CheckRow));
            this.checkBoxRow = new System.Windows.Forms.CheckBox();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.textBoxRow = new System.Windows.Forms.TextBox();
            this.labelRow = new System.Windows.Forms.Label();
            this.panelTextBox = new System.Windows.Forms.Panel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.contextMenuStrip.SuspendLayout();
            this.panelTextBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxRow
            // 
            resources.ApplyResources(this.checkBoxRow, "checkBoxRow");
            this.checkBoxRow.Checked = true;
            this.checkBoxRow.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxRow.ContextMenuStrip = this.contextMenuStrip;
            this.checkBoxRow.Name = "checkBoxRow";
            this.checkBoxRow.TabStop = false;
            this.toolTip.SetToolTip(this.checkBoxRow, resources.GetString("checkBoxRow.ToolTip"));
            this.checkBoxRow.UseVisualStyleBackColor = true;
            this.checkBoxRow.CheckedChanged += new System.EventHandler(this.checkBoxRow_CheckedChanged);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemPaste,
            this.copyToolStripMenuItemCopy});
            this.contextMenuStrip.Name = "contextMenuStrip";
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            // 
            // toolStripMenuItemPaste
            // 
            this.toolStripMenuItemPaste.Name = "toolStripMenuItemPaste";
            resources.ApplyResources(this.toolStripMenuItemPaste, "toolStripMenuItemPaste");
            this.toolStripMenuItemPaste.Click += new System.EventHandler(this.toolStripMenuItemPaste_Click);
            // 
            // copyToolStripMenuItemCopy
            // 
            this.copyToolStripMenuItemCopy.Name = "copyToolStripMenuItemCopy";
            resources.ApplyResources(this.copyToolStripMenuItemCopy, "copyToolStripMenuItemCopy");
            this.copyToolStripMenuItemCopy.Click += new System.EventHandler(this.copyToolStripMenuItemCopy_Click);
            // 
            // textBoxRow
            // 
            this.textBoxRow.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxRow.ContextMenuStrip = this.contextMenuStrip;
            resources.ApplyResources(this.textBoxRow, "textBoxRow");
            this.textBoxRow.Name = "textBoxRow";
            this.toolTip.SetToolTip(this.textBoxRow, resources.GetString("textBoxRow.ToolTip"));
            this.textBoxRow.TextChanged += new System.EventHandler(this.textBoxRow_TextChanged);
            this.textBoxRow.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxRow_KeyDown);
            this.textBoxRow.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxRow_KeyPress);
            this.textBoxRow.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxRow_KeyUp);
            // 
            // labelRow
            // 
            this.labelRow.ContextMenuStrip = this.contextMenuStrip;
            resources.ApplyResources(this.labelRow, "labelRow");
            this.labelRow.Name = "labelRow";
            this.toolTip.SetToolTip(this.labelRow, resources.GetString("labelRow.ToolTip"));
            // 
            // panelTextBox
            // 
            this.panelTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.panelTextBox.Controls.Add(this.textBoxRow);
            resources.ApplyResources(this.panelTextBox, "panelTextBox");
            this.panelTextBox.Name = "panelTextBox";
            this.toolTip.SetToolTip(this.panelTextBox, resources.GetString("panelTextBox.ToolTip"));
            // 
            // toolTip
            // 
            this.toolTip.IsBalloon = true;
            // 
            // C_CheckRow
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelTextBox);
            this.Controls.Add(this.labelRow);
            this.Controls.Add(this.checkBoxRow);
            this.MaximumSize = new System.Drawing.Size(1000, 15);
            this.MinimumSize = new System.Drawing.Size(100, 15);
            this.Name = "C_CheckRow";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.C_CheckRow_Paint);
            this.contextMenuStrip.ResumeLayout(false);
            this.panelTextBox.ResumeLayout(false);
            this.panelTextBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.CheckBox checkBoxRow;
        public System.Windows.Forms.TextBox textBoxRow;
        public System.Windows.Forms.Label labelRow;
        public System.Windows.Forms.ToolTip toolTip;
        public System.Windows.Forms.Panel panelTextBox;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemPaste;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItemCopy;
    }
}
