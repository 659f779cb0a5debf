/*
 * Runs a licence-activation dialog that decodes a pasted code, checks it and passes it to an
 * activation routine. Each edit of textBoxCode1 calls CheckValidity, which reads LicenseKey.
 * LicenseKey splits the text on '#', decrypts its third part, checks a leading date stamp against
 * internet time and returns the rest. That rest must pass a length, prefix and CrcStr checksum
 * test before Activate is enabled. Clicking Activate either hands the key to OnActivate
 * subscribers or activates through _statValue.UsClientPublic, and then raises OnActivated. The
 * static ShowDialog keeps only one dialog open through _formActivation.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Security.Cryptography;
using C_QuasaRo;
using System.Globalization;
using C_AlnoRa.Properties;
using System.Security.Policy;
using static C_QuasaRo.C_AppInfo;

namespace C_AlnoRa
{
    public partial class FormCorporate : Form
    {
        /// <summary>
        /// Carries the decoded key to activation handlers and returns their outcome through Cancel.
        /// </summary>
        public class EventActivationArgs : EventArgs
        {
            private string _licenseKey;
            private bool _cancel;

            public EventActivationArgs(string licenseKey)
            {
                _licenseKey = licenseKey;
            }

            public string LicenseKey
            {
                get { return _licenseKey; }
            }

            /// <summary>
            /// True means activation failed, and in the OnActivate path the dialog then stays open
            /// with an error message.
            /// </summary>
            public bool Cancel
            {
                get { return _cancel; }
                set { _cancel = value; }
            }
        }

        public delegate void EventActivate(object sender, EventActivationArgs args);

        private static string _manualActivationUrl = "http://register.example";
        /// <summary>
        /// Holds the dialog that the static ShowDialog is showing, and is null otherwise, so a
        /// second call cannot open another one.
        /// </summary>
        private static FormCorporate _formActivation = null;
        private static bool _enableManualActivation = true;

        private string _licenseKey;
        private TStatValue _statValue;

        public enum TMode { Admin, User }

        /// <summary>
        /// Admin shows only the copy link and User shows only the paste link, but this happens only
        /// when the setter runs, since the field initializer below does not call it.
        /// </summary>
        public TMode Mode
        {
            get { return _mode; }
            set
            {
                _mode = value;
                switch (_mode)
                {
                    case TMode.Admin:
                        linkLabelPaste.Visible = false;
                        linkLabelCopy.Visible = true;
                        break;
                    default:
                        linkLabelCopy.Visible = false;
                        linkLabelPaste.Visible = true;
                        break;
                }
            }
        }
        private TMode _mode = TMode.User;

        public FormCorporate(TStatValue statValue, bool enableManualActivation)
        {
            // InitializeComponent must run first because Init writes into the labels it creates.
            InitializeComponent();
            Init(statValue, enableManualActivation);
        }

        private void Init(TStatValue statValue, bool enableManualActivation)
        {
            _statValue = statValue;

            // With a null status object both labels keep their resource text.
            if (_statValue != null)
            {
                labelTitle.Text = string.Format("{0} - {1}",
                    _statValue.CompanyName, FormAbout.ApplicationTitle);

                // The resource text of labelDescription is itself the format string, where {0}
                // takes the company name and {1} the application title.
                labelDescription.Text = string.Format(labelDescription.Text,
                    _statValue.CompanyName, FormAbout.ApplicationTitle);
            }
        }

        public static FormCorporate FormActivationExists
        {
            get { return _formActivation; }
        }

        public static DialogResult ShowDialog(TStatValue statValue)
        {
            return ShowDialog(statValue, _enableManualActivation);
        }

        public static DialogResult ShowDialog(TStatValue statValue, bool enableManualActivation)
        {
            DialogResult dr = DialogResult.None;
            // When a dialog is already open, nothing is shown and DialogResult.None is returned.
            if (_formActivation == null)
            {
                _formActivation = new FormCorporate(statValue, enableManualActivation);
                dr = _formActivation.ShowDialog();
                // Cleared once the modal dialog closes so a later call can open a new one.
                _formActivation = null;
            }
            return dr;
        }

        /// <summary>
        /// Subscribers to OnActivate take over activation from the built-in path, and OnActivated
        /// is raised after either path.
        /// </summary>
        public event EventActivate OnActivate;
        public event EventActivate OnActivated;

        /// <summary>
        /// Each read parses the whole text box again and queries internet time again. Any failure
        /// gives an empty string, because every exception here is caught.
        /// </summary>
        public string LicenseKey
        {
            get
            {
                string result = "";
                try
                {
                    string s = textBoxCode1.Text;
                    string[] codes = s.Split('#');

                    // The text needs at least three '#'-separated parts, and the second part is
                    // never read.
                    if (codes.Length < 3)
                        throw new Exception(Resources.ErrorActivationKeyInvalid);

                    if (codes[0] == "ue1")
                    {
                        try
                        {
                            string s1 = C_AesEncryption.Decrypt(codes[2]);
                            // The decrypted text begins with an eight-digit yyyyMMdd stamp, and
                            // the key is everything after it. If the stamp does not parse, the
                            // result stays empty.
                            string date = s1.Substring(0, 8);
                            DateTime dt;
                            if(DateTime.TryParseExact(date, "yyyyMMdd", null, DateTimeStyles.None, out dt))
                            {
                                DateTime dtm = C_InternetTime.GetInternetDateTime(false);
                                // The stamp is accepted while the stamp plus three months is not
                                // earlier than the internet time.
                                if (dt.AddMonths(3) >= dtm)
                                {
                                    result = s1.Substring(8);
                                }
                                else
                                    throw new Exception(Resources.ErrorActivationKeyInvalid);
                            }
                        }
                        catch
                        {
                        }
                    }
                    else
                        throw new Exception(Resources.ErrorActivationKeyInvalid);
                }
                catch (Exception)
                {
                }
                return result;
            }
        }

        /// <summary>
        /// Adds ((c + 7) * 55) for each character with byte wrap-around and returns two hex digits.
        /// For "A" this is 72 * 55 = 3960, which wraps to 120 and gives "78". For "AB" the sum is
        /// 120 + 175 = 295, which wraps to 39 and gives "27".
        /// </summary>
        private static string CrcStr(string result)
        {
            Byte byteCrc = 0;
            foreach (char c in result)
                byteCrc += (Byte)((((Int32)c) + 7) * 55);
            string s = byteCrc.ToString("X2");
            return s;
        }

        private void FormRegistration_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Cancelling the event stops the standard help-cursor mode, and a non-modal help form
        /// opens instead.
        /// </summary>
        private void FormRegistration_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            FormActivationHelp form = new FormActivationHelp(_statValue);
            form.Show();
        }

        private void textBoxCode1_TextChanged(object sender, EventArgs e)
        {

            CheckValidity();
        }

        private bool CheckValidity()
        {
            // Cleared first so that any failure below leaves Activate disabled and no key stored.
            buttonActivate.Enabled = false;
            _licenseKey = null;
            try
            {
                string key = LicenseKey;
                // An accepted key has 20 characters: 'U', two hex checksum digits, then 17
                // characters covered by the checksum.
                if (key.Length == 20)
                {
                    key = key.ToUpper();
                    // The key is upper-cased before the checksum is computed, so lower-case input
                    // is checked in its upper-case form.
                    string calculatedCrc = CrcStr(key.Substring(3)).ToUpper();
                    if (key[0] == 'U' &&
                       (calculatedCrc == key.Substring(1, 2)))
                    {
                        _licenseKey = key;
                        buttonActivate.Enabled = true;
                    }
                }
            }
            catch
            {
            }
            return buttonActivate.Enabled;
        }

        private string GetKey()
        {
            string key = textBoxCode1.Text;
            return key;
        }

        private void textBoxCode2_TextChanged(object sender, EventArgs e)
        {
            CheckValidity();
        }

        private void textBoxCode3_TextChanged(object sender, EventArgs e)
        {
            CheckValidity();
        }

        private void textBoxCode4_TextChanged(object sender, EventArgs e)
        {
            CheckValidity();
        }

        private void textBoxCode5_TextChanged(object sender, EventArgs e)
        {
            CheckValidity();
        }

        Keys lastKey;

        Keys _lastKeyCtrlAlt = Keys.None;

        /// <summary>
        /// KeyPreview is set on the form, so these keys arrive here before the text box handles
        /// them.
        /// </summary>
        private void FormActivate_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if ((e.Shift && e.KeyCode == Keys.Insert)
                || (e.Control && e.KeyCode == Keys.V))
                e.Handled = PasteLicenseKey();

            if (e.Control)
            {
                if (lastKey == Keys.A)
                {
                    if (e.KeyCode == Keys.I)
                    {
                        new FormInfo() { textBoxMessage = { 
                            Text = "Exe path: " + Application.ExecutablePath + "\r\n"} }.Show();
                    }
                }
                if(lastKey == Keys.A)
                {
                    if (e.KeyCode == Keys.U)
                    {
                        // This needs a status object and a key that decodes to a non-empty value.
                        // This dialog is closed before the other one is shown modally.
                        if ((_statValue != null) && !string.IsNullOrEmpty(LicenseKey))
                        {
                            Close();
                            FormCustomActivate form = 
                                new FormCustomActivate(_statValue, LicenseKey);
                            form.ShowDialog();
                        }
                    }
                }

                lastKey = e.KeyCode;
            }
            else
            {
                // Any key pressed without Ctrl breaks the chord.
                lastKey = Keys.None;
                _lastKeyCtrlAlt = Keys.None;
            }
        }

        private bool PasteLicenseKey()
        {
            bool result = false;
            if (Clipboard.ContainsText())
            {
                // Surrounding whitespace is trimmed so a copied line break does not change the
                // key.
                string txt = Clipboard.GetText().Trim();
                if (txt != null)
                {
                    // Setting the text raises TextChanged, which runs CheckValidity and may enable
                    // Activate before it takes focus.
                    textBoxCode1.Text = txt;
                    result = true;
                    buttonActivate.Focus();
                }
            }
            return result;
        }

        private void buttonPurchase_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens PurchaseUrl through the shell, and any failure is shown as a message box.
                System.Diagnostics.Process.Start(_statValue.PurchaseUrl);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void linkLabelPaste_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            PasteLicenseKey();
        }

        private void buttonActivate_Click(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    // Disabled during the work so a second click cannot start another activation.
                    buttonActivate.Enabled = false;
                    Cursor = Cursors.WaitCursor;

                    // The key is decoded again here, so the date stamp is checked against the
                    // internet time at the moment of the click.
                    EventActivationArgs args = new EventActivationArgs(
                        LicenseKey);

                    if (OnActivate != null)
                    {
                        OnActivate(sender, args);
                        if (!args.Cancel)
                        {
                            // Closes the dialog without setting DialogResult, unlike the built-in
                            // path.
                            Close();
                        }
                        else
                        {
                            MessageBox.Show(Resources.ActivationExeption);
                        }
                    }
                    else
                    {
                        try
                        {
                            TStatValue sv = _statValue;
                            if (sv == null)
                            {
                                // With no status object, the file named by
                                // Usd.QuasaRoDll.GetFileName(2) is deleted before activation.
                                if (File.Exists(Usd.QuasaRoDll.GetFileName(2)))
                                    File.Delete(Usd.QuasaRoDll.GetFileName(2));
                            }

                            // Activate returns true on success, and its inverse is stored in
                            // Cancel.
                            args.Cancel = !_statValue.UsClientPublic.Activate(
                                args.LicenseKey, sv, null);

                            if (!args.Cancel)
                            {
                                _statValue.UsClientPublic.DoValidTable();
                                // On success the licence value and the key are saved encrypted
                                // under the user values LastActiveN and LastActiveK before
                                // DialogResult is set to OK.
                                C_Functions.SetUserValue("LastActiveN", C_AesEncryption.Encrypt(_statValue.Lic));
                                C_Functions.SetUserValue("LastActiveK", C_AesEncryption.Encrypt(args.LicenseKey));
                                MessageBox.Show(Resources.Activated);
                                DialogResult = DialogResult.OK;
                                Close();
                            }
                        }
                        catch (Exception ex)
                        {
                            args.Cancel = true;
                            FormErrorMessage.ShowExeption(ex);
                        }
                    }

                    // OnActivated is raised after both paths, including failed ones, so handlers
                    // must check args.Cancel.
                    AfterActivation(args);
                }
                catch (Exception ex)
                {
                    FormErrorMessage.ShowExeption(ex);
                }
            }
            finally
            {
                // Runs whatever the outcome, so the button is enabled again even when the key did
                // not pass CheckValidity.
                buttonActivate.Enabled = true;
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Public so that code outside the form can raise OnActivated with its own arguments.
        /// </summary>
        public void AfterActivation(EventActivationArgs args)
        {
            if (OnActivated != null)
                OnActivated(this, args);
        }

        private void FormActivation_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Marking the request handled stops F1 from going any further.
            hlpevent.Handled = true;
        }

        private void labelTitle_Click(object sender, EventArgs e)
        {

        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Copies the raw text box contents, which the Admin-mode link uses to export a code.
            Clipboard.SetText(textBoxCode1.Text);
        }
    }
}
