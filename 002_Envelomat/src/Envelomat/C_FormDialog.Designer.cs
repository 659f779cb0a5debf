using Envelomat.Properties;

namespace Envelomat
{
    partial class C_FormDialog : C_FormDialogEmpty
    {
        private System.ComponentModel.IContainer components = null;

        public System.Windows.Forms.Button buttonOk;

        public System.Windows.Forms.Button buttonCancel;

        public C_LocationPanel c_LocationPanelButtons;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(C_FormDialog));
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.c_LocationPanelButtons = new Envelomat.C_LocationPanel(this.components);
            this.panelSreen.SuspendLayout();
            this.panelBorder.SuspendLayout();
            this.panelBottomButtons.SuspendLayout();
            this.c_LocationPanelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelSreen
            // 
            resources.ApplyResources(this.panelSreen, "panelSreen");
            
            // 
            // panelBorder
            // 
            resources.ApplyResources(this.panelBorder, "panelBorder");
            this.panelBorder.BackColor = System.Drawing.Color.Gray;
            // 
            // panelBottomButtons
            // 
            resources.ApplyResources(this.panelBottomButtons, "panelBottomButtons");
            this.panelBottomButtons.Controls.Add(this.c_LocationPanelButtons);
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.BackColor = System.Drawing.Color.Gray;
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.ForeColor = System.Drawing.Color.White;
            this.buttonOk.Image = Resources.OKW20;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = false;
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.BackColor = System.Drawing.Color.Gray;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ForeColor = System.Drawing.Color.White;
            this.buttonCancel.Image = Resources.CancelW20;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            // 
            // c_LocationPanelButtons
            // 
            resources.ApplyResources(this.c_LocationPanelButtons, "c_LocationPanelButtons");
            this.c_LocationPanelButtons.Controls.Add(this.buttonCancel);
            this.c_LocationPanelButtons.Controls.Add(this.buttonOk);
            this.c_LocationPanelButtons.HorizontalMove = 0;
            this.c_LocationPanelButtons.Locate = true;
            this.c_LocationPanelButtons.Name = "c_LocationPanelButtons";
            // 
            // C_FormDialog
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Name = "C_FormDialog";
            this.Shown += new System.EventHandler(this.C_FormDialog_Shown);
            this.LocationChanged += new System.EventHandler(this.FormMain_SizeChanged);
            this.panelSreen.ResumeLayout(false);
            this.panelBorder.ResumeLayout(false);
            this.panelBottomButtons.ResumeLayout(false);
            this.c_LocationPanelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    }
}
