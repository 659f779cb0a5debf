/*
 * The base dialog, a gray-bordered white screen with an empty bottom strip for buttons, on which
 * C_FormDialog adds OK and Cancel. Its maximized area follows the main window's content panel. It
 * is re-evaluated on main window resizes, on the dialog's own moves and once at construction. On
 * show it takes the shared line colors.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Envelomat
{
    public partial class C_FormDialogEmpty : C_Form
    {
        /// <summary>
        /// Registers on the main window's resize, until the dialog is disposed, so the maximized area
        /// follows the content panel, then applies it once immediately.
        /// </summary>
        public C_FormDialogEmpty()
        {
            try
            {
                InitializeComponent();

                if (Envelomat.Program.FormMain != null)
                {
                    Program.FormMain.SizeChanged += new EventHandler(FormMain_SizeChanged);
                    Disposed += (sender, e) => Program.FormMain.SizeChanged -= FormMain_SizeChanged;
                }
                FormMain_SizeChanged(this, new EventArgs());
                
            }
            catch (Exception ex)
            {
                C_Exception.ShowException(ex, true);	
            }

        }
        void FormMain_SizeChanged(object sender, EventArgs e)
        {
            if (Envelomat.Program.FormMain != null)
            {
                this.MaximizedBounds = Envelomat.Program.FormMain.panelContent.RectangleToScreen(Envelomat.Program.FormMain.panelContent.ClientRectangle);
                // Example: with the main window at 100,100 and sized 800x600, a dialog at 850,200
                // that is 100 wide ends at 950, past the 900 edge, so maximizing fills the primary
                // screen's working area instead of the content panel.
                if (this.Location.X < Envelomat.Program.FormMain.Location.X | this.Location.Y < Envelomat.Program.FormMain.Location.Y | this.Location.X + this.Size.Width > Envelomat.Program.FormMain.Location.X + Envelomat.Program.FormMain.Size.Width | this.Location.Y + this.Size.Height > Envelomat.Program.FormMain.Location.Y + Envelomat.Program.FormMain.Size.Height)
                {
                    this.MaximizedBounds = Screen.PrimaryScreen.WorkingArea;
                }
            }
            
        }
        private void buttonClose_Click(object sender, EventArgs e) 
        {
            this.DialogResult =  DialogResult.None;
            this.Close();
        }
        private void C_FormDialog_Shown(object sender, EventArgs e) 
        {
            try
            {
                // The colors are read here rather than in the constructor, so a change to the
                // shared colors before showing still applies.
                panelBorder.BackColor = C_DataContainer.ColorLineBackColor;
                C_Form.SetColorLine(this, C_DataContainer.ColorLineForeColor, C_DataContainer.ColorLineBackColor);
            }
            catch (Exception ex)
            {
                C_Exception.ShowException(ex, true);
            }
        }
    }


}
