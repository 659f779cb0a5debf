using System;
using System.Drawing;
using System.Windows.Forms;
using C_AlnoRa;

namespace Envelomat
{
    /// <summary>
    /// The main window: menu, the path of the open screens, and the content panel the screens open
    /// in. The envelope screen opens on start.
    /// </summary>
    public class FormMain : Form
    {
        public Panel panelContent;
        public Label labelPath;
        public C_EnvelopeTemplate EnvelopeTemplate = new C_EnvelopeTemplate();

        public FormMain()
        {
            panelContent = new Panel { Dock = DockStyle.Fill };
            labelPath = new Label { Dock = DockStyle.Top, Height = 24, TextAlign = ContentAlignment.MiddleLeft,
                ForeColor = C_DataContainer.ColorLineForeColor, BackColor = C_DataContainer.ColorLineBackColor };
            ToolStripMenuItem menuHelp = new ToolStripMenuItem("&Help");
            menuHelp.DropDownItems.Add("&About...", null, (sender, e) => FormAboutEnvelomat.ShowDialog(Program.StatValue, null));
            menuHelp.DropDownItems.Add("&Activation...", null, (sender, e) => FormActivation.ShowDialog(Program.StatValue));
            MenuStrip menuStrip = new MenuStrip();
            menuStrip.Items.Add(menuHelp);
            Controls.Add(panelContent);
            Controls.Add(labelPath);
            Controls.Add(menuStrip);
            MainMenuStrip = menuStrip;
            ClientSize = new Size(1100, 700);
            Text = Application.ProductName;
            C_FormManager.OnPathChanged += (sender, e) => labelPath.Text = C_FormManager.GetPath(0);
            Shown += (sender, e) => C_FormManager.CreateForm(typeof(FormEnvelope), C_DataContainer.ColorLineForeColor, C_DataContainer.ColorLineBackColor);
        }
    }
}
