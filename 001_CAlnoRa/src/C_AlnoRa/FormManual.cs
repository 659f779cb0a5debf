using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using C_QuasaRo;

namespace C_AlnoRa
{
    /// <summary>
    /// Manual activation: the user opens the activation address, obtains the licence file there
    /// and loads it here.
    /// </summary>
    public class FormManual : Form
    {
        private C_AppInfo.TStatValue _statValue;
        public LinkLabel linkLabelUrl;
        public Button buttonLoad;

        public FormManual(FormActivation formActivation, C_AppInfo.TStatValue statValue)
        {
            _statValue = statValue;
            linkLabelUrl = new LinkLabel { Location = new Point(12, 12), AutoSize = true };
            buttonLoad = new Button { Location = new Point(12, 40), AutoSize = true, Text = "Load licence file..." };
            linkLabelUrl.LinkClicked += linkLabelUrl_LinkClicked;
            buttonLoad.Click += buttonLoad_Click;
            Controls.AddRange(new Control[] { linkLabelUrl, buttonLoad });
            ClientSize = new Size(400, 80);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Text = formActivation.Text;
        }

        public string ManualActivationUrl
        {
            get { return linkLabelUrl.Text; }
            set { linkLabelUrl.Text = value; }
        }

        private void linkLabelUrl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process.Start(ManualActivationUrl);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void buttonLoad_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                if (_statValue.UsClientPublic.CopyToRep(dialog.FileName))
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
        }
    }
}
