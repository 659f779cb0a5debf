using System;
using System.Drawing;
using System.Windows.Forms;
using C_QuasaRo;

namespace C_AlnoRa
{
    /// <summary>
    /// Activates the key with a licence file in a folder the user picks.
    /// </summary>
    public class FormCustomActivate : Form
    {
        private C_AppInfo.TStatValue _statValue;
        private string _licenseKey;
        public TextBox textBoxPath;
        public Button buttonBrowse;
        public Button buttonActivate;

        public FormCustomActivate(C_AppInfo.TStatValue statValue, string licenseKey)
        {
            _statValue = statValue;
            _licenseKey = licenseKey;
            textBoxPath = new TextBox { Location = new Point(12, 12), Width = 330 };
            buttonBrowse = new Button { Location = new Point(350, 10), Text = "...", Width = 30 };
            buttonActivate = new Button { Location = new Point(305, 45), Text = "Activate", Width = 75 };
            buttonBrowse.Click += buttonBrowse_Click;
            buttonActivate.Click += buttonActivate_Click;
            Controls.AddRange(new Control[] { textBoxPath, buttonBrowse, buttonActivate });
            ClientSize = new Size(392, 80);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Text = licenseKey;
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    textBoxPath.Text = dialog.SelectedPath;
                }
            }
        }

        private void buttonActivate_Click(object sender, EventArgs e)
        {
            try
            {
                if (_statValue.UsClientPublic.Activate(_licenseKey, _statValue, textBoxPath.Text))
                {
                    MessageBox.Show(Properties.Resources.Activated);
                    DialogResult = DialogResult.OK;
                    Close();
                }
                else
                {
                    MessageBox.Show(Properties.Resources.ActivationExeption);
                }
            }
            catch (Exception ex)
            {
                FormErrorMessage.ShowExeption(ex);
            }
        }
    }
}
