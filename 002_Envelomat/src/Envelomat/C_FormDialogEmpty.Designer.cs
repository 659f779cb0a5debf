namespace Envelomat {
    
    
    public partial class C_FormDialogEmpty : C_Form {
        
        private System.ComponentModel.IContainer components;
        
        public System.Windows.Forms.Panel panelSreen;
        
        public System.Windows.Forms.Panel panelBorder;
        
        public System.Windows.Forms.Panel panelBottomButtons;
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Windows Form Designer generated code
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.panelBorder = new System.Windows.Forms.Panel();
            this.panelSreen = new System.Windows.Forms.Panel();
            this.panelBottomButtons = new System.Windows.Forms.Panel();
            this.panelBorder.SuspendLayout();
            this.panelBottomButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelBorder
            // 
            this.panelBorder.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.panelBorder.Controls.Add(this.panelSreen);
            this.panelBorder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBorder.Location = new System.Drawing.Point(0, 0);
            this.panelBorder.Name = "panelBorder";
            this.panelBorder.Padding = new System.Windows.Forms.Padding(2);
            this.panelBorder.Size = new System.Drawing.Size(744, 397);
            this.panelBorder.TabIndex = 9;
            // 
            // panelSreen
            // 
            this.panelSreen.BackColor = System.Drawing.Color.White;
            this.panelSreen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSreen.Location = new System.Drawing.Point(2, 2);
            this.panelSreen.Name = "panelSreen";
            this.panelSreen.Size = new System.Drawing.Size(740, 393);
            this.panelSreen.TabIndex = 1;
            // 
            // panelBottomButtons
            // 
            this.panelBottomButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottomButtons.Location = new System.Drawing.Point(0, 343);
            this.panelBottomButtons.Name = "panelBottomButtons";
            this.panelBottomButtons.Size = new System.Drawing.Size(740, 50);
            this.panelBottomButtons.TabIndex = 14;
            this.panelSreen.Controls.Add(this.panelBottomButtons);
            // 
            // C_FormDialogEmpty
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(744, 397);
            this.Controls.Add(this.panelBorder);
            this.MinimizeBox = false;
            this.Name = "C_FormDialog";
            this.Padding = new System.Windows.Forms.Padding(0);
            this.ShowInTaskbar = false;
            this.Text = "Dialog";
            this.Shown += new System.EventHandler(this.C_FormDialog_Shown);
            this.LocationChanged += new System.EventHandler(this.FormMain_SizeChanged);
            this.panelBorder.ResumeLayout(false);
            this.panelBottomButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
