using System.Windows.Forms;

namespace Envelomat
{
    partial class C_LocationPanel
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // C_LocationPanel
            // 
            this.LocationChanged += new System.EventHandler(this.C_LocationPanel_LocationChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.C_LocationPanel_Paint);
            this.ParentChanged += new System.EventHandler(this.C_LocationPanel_ParentChanged);
            this.ResumeLayout(false);
        }

        #endregion

    }
}
