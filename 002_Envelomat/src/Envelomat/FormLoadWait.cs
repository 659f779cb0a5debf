using System.Drawing;
using System.Windows.Forms;

namespace Envelomat
{
    /// <summary>
    /// The "loading" screen shown while a screen is created.
    /// </summary>
    public class FormLoadWait : Form
    {
        public FormLoadWait()
        {
            Label labelWait = new Label { Text = "Loading...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
            Controls.Add(labelWait);
            Text = labelWait.Text;
        }
    }
}
