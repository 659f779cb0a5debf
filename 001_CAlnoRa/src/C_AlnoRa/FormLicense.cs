using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace C_AlnoRa
{
    /// <summary>
    /// Shows the licence text of the given file beside the program.
    /// </summary>
    public class FormLicense : Form
    {
        public TextBox textBoxLicense;

        public FormLicense(string file)
        {
            textBoxLicense = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
            textBoxLicense.Text = File.ReadAllText(Path.Combine(Application.StartupPath, file));
            Controls.Add(textBoxLicense);
            ClientSize = new Size(600, 450);
            Text = Path.GetFileNameWithoutExtension(file);
        }
    }
}
