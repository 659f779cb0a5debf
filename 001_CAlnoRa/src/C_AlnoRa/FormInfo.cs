using System.Drawing;
using System.Windows.Forms;

namespace C_AlnoRa
{
    /// <summary>
    /// Shows diagnostic text in a read-only box.
    /// </summary>
    public class FormInfo : Form
    {
        public TextBox textBoxMessage;

        public FormInfo()
        {
            textBoxMessage = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, WordWrap = false };
            Controls.Add(textBoxMessage);
            ClientSize = new Size(600, 400);
            Text = "Info";
        }
    }
}
