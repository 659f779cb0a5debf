/*
 * Shows a modal dialog where a 20-character activation key is typed into five four-character boxes
 * or pasted from the clipboard, checked on every edit, and then activated either by an attached
 * OnActivate handler or by the licensing client held in the TStatValue. The static ShowDialog
 * overloads keep at most one instance open through _formActivation, which is cleared when the
 * dialog returns. CheckValidity sets _licenseKey and enables the Activate button, and
 * buttonActivate_Click reads LicenseKey, so a key must pass the check before activation can start.
 * KeyDown also handles paste shortcuts and Ctrl and Ctrl+Alt two-key chords that open further
 * dialogs.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using Usd;
using C_QuasaRo;
using System.IO;

namespace C_AlnoRa
{
    /// <summary> Dialogfenster zur Eingabe des Produktschlüssels
    /// Funktionen: - Eingabe des Bestellschlüssels
    ///             - Knopf 'Kaufen'  
    /// </summary>
    public class FormActivation : Form
    {
        /// <summary>
        /// Default address handed to FormManual when the manual link is clicked; it can be replaced
        /// through ManualActivationUrl before the dialog opens.
        /// </summary>
        private static string _manualActivationUrl = "http://register.vendor.example";
        #region designer declarations	
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonActivate;
        private System.Windows.Forms.Panel panelBuy;
        private System.Windows.Forms.Label labelBuyeText;
        private System.Windows.Forms.Label labelTop;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panelLicence;
        private System.Windows.Forms.TextBox textBoxCode4;
        private System.Windows.Forms.Label labelSeparator3;
        private System.Windows.Forms.TextBox textBoxCode3;
        private System.Windows.Forms.Label labelSeparator2;
        private System.Windows.Forms.TextBox textBoxCode2;
        private System.Windows.Forms.Label labelSeparator1;
        private System.Windows.Forms.TextBox textBoxCode1;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.Panel panelPurchase;
        private System.Windows.Forms.Button buttonPurchase;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.TextBox textBoxCode5;
        private System.Windows.Forms.Label labelSeparator4;
        private LinkLabel linkLabelPaste;
        private LinkLabel linkLabelManual;
        private LinkLabel linkLabelCorporate;
        #endregion
        /// <summary>
        /// The dialog currently shown by the static ShowDialog, or null; while it is non-null,
        /// further ShowDialog calls open nothing.
        /// </summary>
        private static FormActivation _formActivation = null;
        /// <summary>
        /// Default for the one-argument ShowDialog overload, deciding whether the manual activation
        /// link is visible.
        /// </summary>
        private static bool _enableManualActivation = true;

        /// <summary>
        /// Written only by CheckValidity: the upper-cased 20-character key once it passed the
        /// check, otherwise null.
        /// </summary>
        private string _licenseKey;
        private C_AppInfo.TStatValue _statValue;


        /// <summary> Initialisiert diese Instanz der Klasse <see cref="FormActivation"/>. </summary>
        public FormActivation(C_AppInfo.TStatValue statValue, bool enableManualActivation)
        {
            InitializeComponent();
            Init(statValue, enableManualActivation);
        }

        /// <summary>
        /// The label texts loaded from resources contain {0} and {1}, which are filled with the
        /// company name and application title; with a null statValue only the manual link
        /// visibility is set and the texts stay as designed.
        /// </summary>
        private void Init(C_AppInfo.TStatValue statValue, bool enableManualActivation)
        {
            _statValue = statValue;
            this.linkLabelManual.Visible = enableManualActivation ;
            if (_statValue != null)
            {
                this.labelTitle.Text = String.Format("{0} - {1}", _statValue.CompanyName , FormAbout.ApplicationTitle);
                this.labelTop.Text = String.Format(this.labelTop.Text, _statValue.CompanyName, FormAbout.ApplicationTitle);
                this.labelDescription.Text = String.Format(this.labelDescription.Text, _statValue.CompanyName, FormAbout.ApplicationTitle);
                toolTip.SetToolTip(buttonPurchase , String.Format(Properties.Resources.PurchaseTip , _statValue.PurchaseUrl));

            }
        }

        public static bool EnableManualActivation
        {
            get { return _enableManualActivation; }
            set { _enableManualActivation = value; }
        }

        public static FormActivation FormActivationExists
        {
            get { return _formActivation; }
        }

        public static DialogResult ShowDialog(C_AppInfo.TStatValue statValue)
        {
            return ShowDialog(statValue, _enableManualActivation);
        }


        /// <summary>
        /// Returns DialogResult.None without showing anything while a dialog opened here is still
        /// open. The static field is reset after ShowDialog returns, so a later call can open a new
        /// one.
        /// </summary>
        public static DialogResult ShowDialog(C_AppInfo.TStatValue statValue, bool enableManualActivation)
        {

            DialogResult result = DialogResult.None;
            if (_formActivation == null)
            {
                _formActivation = new FormActivation(statValue, enableManualActivation);
                result = _formActivation.ShowDialog();
                _formActivation = null;
            }
            return result;
        }

        public delegate void EventActivate(object sender, EventActivationArgs args);

        /// <summary>
        /// Carries the key to OnActivate and OnActivated handlers; a handler sets Cancel to report
        /// that activation failed.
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

            public bool Cancel
            {
                get { return _cancel; }
                set { _cancel = value; }
            }
        }

        /// <summary>
        /// When a handler is attached, it replaces the built-in activation in buttonActivate_Click;
        /// OnActivated is raised afterwards through AfterActivation in both paths.
        /// </summary>
        public event EventActivate OnActivate;
        public event EventActivate OnActivated;


        /// <summary> Lizenz </summary>
        public string LicenseKey
        {
            get { return _licenseKey; }
        }

        /// <summary>
        /// For each character, (code + 7) * 55 is truncated to a byte and added into a byte that
        /// wraps modulo 256; the total is returned as two uppercase hex digits. Example: for "A"
        /// (code 65), (65 + 7) * 55 = 3960 = 0x0F78, whose low byte 0x78 gives "78".
        /// </summary>
        private static string CrcStr(string result)
        {
            byte crc = 0;
            foreach (char ch in result)
                crc = (byte)(crc + (byte)((ch + 7) * 55));
            string crcStr = crc.ToString("X2");
            return crcStr;
        }

        public static string ManualActivationUrl
        {
            get { return _manualActivationUrl; }
            set { _manualActivationUrl = value; }
        }

        private void FormRegistration_Load(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Setting Cancel stops the default help-cursor mode, and a non-modal help window opens
        /// instead.
        /// </summary>
        private void FormRegistration_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            FormActivationHelp form = new FormActivationHelp(_statValue );
            form.Show();
        }

        private void textBoxCode1_TextChanged(object sender, System.EventArgs e)
        {
            CheckValidity();
        }





        /// <summary> Knopf 'Aktivieren' überprüfen </summary>
        private bool CheckValidity()
        {
            // Disabling the button and clearing the key first means every path that fails the
            // check leaves no usable key behind.
            buttonActivate.Enabled = false;
            _licenseKey = null;
            string key = GetKey();
                
                // Required layout: position 0 is 'U', and positions 1 and 2 equal the CrcStr
                // checksum of positions 3 to 19, compared in upper case.
                if (key.Length == 20)
                {
                    key = key.ToUpper();
                    string crcStr = CrcStr(key.Substring(3)).ToUpper();
                    if (key[0] == 'U' & crcStr == key.Substring(1, 2))
                    {
                        _licenseKey = key;
                        buttonActivate.Enabled = true;
                    }
                }
            return buttonActivate.Enabled ;
        }
        


        /// <summary> Aktivierungscode (20 Zeichen ) </summary>
        /// <returns>
        /// 	Aktivierungscode (20 Zeichen ) 
        /// </returns>
        private string GetKey()
        {
            // The parts are joined without separators, so a length of 20 is reached when the five
            // boxes together hold 20 characters.
            string result = textBoxCode1.Text + textBoxCode2.Text + textBoxCode3.Text + textBoxCode4.Text + textBoxCode5.Text;
            return result;
        }

        private void textBoxCode2_TextChanged(object sender, System.EventArgs e)
        {
            CheckValidity();
        }

        private void textBoxCode3_TextChanged(object sender, System.EventArgs e)
        {
            CheckValidity();
        }

        private void textBoxCode4_TextChanged(object sender, System.EventArgs e)
        {
            CheckValidity();
        }

        private void textBoxCode5_TextChanged(object sender, EventArgs e)
        {
            CheckValidity();
        }



        /// <summary>
        /// Shift+Insert or Ctrl+V is marked handled only when the clipboard held a usable key;
        /// otherwise the key press still reaches the focused text box. KeyPreview lets the form see
        /// keys before the boxes do.
        /// </summary>
        private void FormActivate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Shift & e.KeyCode == Keys.Insert  ||
                e.Control & e.KeyCode == Keys.V)
            {
                e.Handled = PasteLicenseKey();
            }
            // Two-key chords keep the previous key in lastKey (Ctrl) and _lastKeyCtrlAlt
            // (Ctrl+Alt). A key pressed without Ctrl clears both.
            if (e.Control)
            {
                if (lastKey == Keys.A && e.KeyCode == Keys.I)
                {
                    FormInfo form = new FormInfo();
                    form.textBoxMessage.Text = "Exe path: " + Application.ExecutablePath + "\r\n";
                    form.Show();
                }
                // Ctrl+A followed by Ctrl+U closes this dialog and opens the custom activation
                // dialog, only once a valid key has been entered.
                if (lastKey == Keys.A && e.KeyCode == Keys.U && _statValue != null && !string.IsNullOrEmpty(LicenseKey))
                {
                    this.Close();
                    new FormCustomActivate(_statValue , LicenseKey).ShowDialog();
                }

                // Stored after the checks, so each chord compares the current key with the one
                // before it.
                lastKey = e.KeyCode;

                if (e.Alt)
                {
                    // Ctrl+Alt+C followed by Ctrl+Alt+L opens corporate activation, the same as
                    // the corporate link.
                    if (_lastKeyCtrlAlt == Keys.C && e.KeyCode == Keys.L)
                    {
                        CorporateActivation();
                    }
                    // Ctrl+Alt+E followed by Ctrl+Alt+L builds an admin code: the key must be
                    // valid, internet time is fetched, and the code is "ue1#", the date as yyMMdd,
                    // "#", and the encrypted yyyyMMdd date followed by the key. It is shown
                    // read-only in FormCorporate while this dialog is hidden.
                    if (_lastKeyCtrlAlt == Keys.E && e.KeyCode == Keys.L)
                    {
                        try
                        {
                            bool result = CheckValidity();
                            if (!result) throw new Exception(Properties.Resources.ErrorActivationKeyInvalid);
                            string key = GetKey();
                            DateTime time = C_InternetTime.GetInternetDateTime( true);

                            // A time before this minimum is treated as a failed internet time
                            // lookup and reported as a connection error.
                            if (time < new DateTime(2000, 1, 1)) throw new Exception(Properties.Resources.ErrorInternetConnetion);
                            string today = time.ToString("yyyyMMdd");
                            string st = "ue1#" + today.Substring(2) + "#" + C_AesEncryption.Encrypt(today + key);
                            this.Visible = false;
                            new FormCorporate(_statValue, false) { Mode = FormCorporate.TMode.Admin, textBoxCode1 = { Text = st, ReadOnly = true }}.ShowDialog(this);
                        }
                        catch ( Exception exp)
                        {
                            // Errors from the check, the time lookup or the encryption are shown
                            // as a plain message.
                            MessageBox.Show(exp.Message);
                        }
                    }
                    _lastKeyCtrlAlt = e.KeyCode;
                }
            }
            else
            {
                lastKey = Keys.None;
                _lastKeyCtrlAlt = Keys.None;
            }
        }

        /// <summary>
        /// Hides this dialog before showing FormCorporate; DoEvents processes pending messages so
        /// the hide takes effect first. Any exception is swallowed.
        /// </summary>
        private void CorporateActivation()
        {
            try
            {
                Visible = false;
                Application.DoEvents();
                FormCorporate dlg = new FormCorporate(_statValue, false);
                dlg.ShowDialog(Parent);
            }
            catch
            {
            }

        }

        /// <summary> fügt den Schlüssel aus der Windows Zwischenablage ein </summary>
        /// <returns>
        /// 	true: bei Erfolg 
        /// </returns>
        private bool PasteLicenseKey()
        {
            // Dashes and spaces are removed, so a key written as five dash-separated groups fits;
            // any other length leaves the boxes unchanged and returns false. Each box assignment
            // raises TextChanged, so CheckValidity reruns and the last assignment decides the
            // button state.
            bool result = false;
            if (System.Windows.Forms.Clipboard.ContainsText())
            {
                string text = System.Windows.Forms.Clipboard.GetText().Trim();
                if (text != null)
                {
                    text = text.Replace("-", "").Replace(" ", "");
                    if (text.Length == 20) // key 
                    {
                        textBoxCode1.Text = text.Substring(0, 4);
                        textBoxCode2.Text = text.Substring(4, 4);
                        textBoxCode3.Text = text.Substring(8, 4);
                        textBoxCode4.Text = text.Substring(12, 4);
                        textBoxCode5.Text = text.Substring(16, 4);
                        result = true;
                        // Focus moves to Activate, so Enter confirms the pasted key.
                        this.buttonActivate.Focus();
                    }
                }
            }
            return result;
        }

        private void buttonPurchase_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Opens the purchase address with the shell's default handler; any failure is
                // shown as a message.
                Process.Start(_statValue.PurchaseUrl);
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
            }
        }


        private void linkLabelPaste_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            PasteLicenseKey();
        }



        /// <summary>
        /// With an OnActivate handler, a result that is not cancelled closes the dialog and a
        /// cancelled one shows an error. Without a handler, the licensing client activates the key.
        /// On success the valid table is refreshed, the license and key are stored encrypted under
        /// user values, DialogResult becomes OK and the dialog closes. AfterActivation runs in both
        /// paths.
        /// </summary>
        private void buttonActivate_Click(object sender, System.EventArgs e)
        {
            try
            {
                buttonActivate.Enabled = false;
                Cursor = Cursors.WaitCursor;
                EventActivationArgs args = new EventActivationArgs(LicenseKey);
                if (OnActivate != null)
                {
                    OnActivate(sender, args);
                    if (!args.Cancel)
                    {
                        Close();
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.ActivationExeption);
                    }
                }
                else
                {
                    try
                    {
                        C_AppInfo.TStatValue statValueTemp = _statValue;
                        // Without stat values, the file named by QuasaRoDll.GetFileName(2) is
                        // deleted before activation.
                        if (statValueTemp == null)
                        {
                            if (File.Exists(QuasaRoDll.GetFileName(2)))
                            {
                                File.Delete(QuasaRoDll.GetFileName(2));
                            }
                        }
                        args.Cancel = !_statValue.UsClientPublic.Activate(args.LicenseKey, statValueTemp, null);
                        if (!args.Cancel)
                        {
                            _statValue.UsClientPublic.DoValidTable();
                            C_Functions.SetUserValue("LastActiveN", C_AesEncryption.Encrypt(_statValue.Lic));
                            C_Functions.SetUserValue("LastActiveK", C_AesEncryption.Encrypt(args.LicenseKey));
                            MessageBox.Show(Properties.Resources.Activated);
                            base.DialogResult = DialogResult.OK;
                            this.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception in the built-in path counts as a failed activation for
                        // OnActivated handlers.
                        args.Cancel = true;
                        FormErrorMessage.ShowExeption(ex);
                    }
                }
                AfterActivation(args);
            }
            catch (Exception exp)
            {
                FormErrorMessage.ShowExeption(exp);
            }
            finally
            {
                // Re-enabled here whatever the outcome, so the button stays usable after a failed
                // attempt.
                buttonActivate.Enabled = true;
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Passes the same args object, so handlers see Cancel as activation left it.
        /// </summary>
        public void AfterActivation(EventActivationArgs args)
        {
            if (OnActivated != null)
            {
                OnActivated(this, args);
            }


        }


        private void FormActivation_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Marking help as handled stops the F1 request from being passed on.
            hlpevent.Handled = true;
        
        }


        /// <summary>
        /// Previous key of a Ctrl chord and of a Ctrl+Alt chord; both are reset to Keys.None by any
        /// key pressed without Ctrl.
        /// </summary>
        private Keys lastKey = Keys.None;
        private Keys _lastKeyCtrlAlt = Keys.None;

        private void linkLabelManual_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // This form is both owner and argument of the manual dialog; an OK result there closes
            // this one as well.
            if (new FormManual(this, _statValue) { ManualActivationUrl = ManualActivationUrl }.ShowDialog(this) == DialogResult.OK)
            {
                Close();
            }
        }


        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            CorporateActivation();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Sets CharacterCasing.Upper on the five code boxes, binds Enter to Activate and Esc to
        /// Cancel through AcceptButton and CancelButton, and turns on KeyPreview so
        /// FormActivate_KeyDown receives key presses first.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormActivation));
            this.buttonActivate = new System.Windows.Forms.Button();
            this.panelBuy = new System.Windows.Forms.Panel();
            this.labelBuyeText = new System.Windows.Forms.Label();
            this.panelPurchase = new System.Windows.Forms.Panel();
            this.buttonPurchase = new System.Windows.Forms.Button();
            this.labelTop = new System.Windows.Forms.Label();
            this.labelTitle = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panelLicence = new System.Windows.Forms.Panel();
            this.textBoxCode5 = new System.Windows.Forms.TextBox();
            this.labelSeparator4 = new System.Windows.Forms.Label();
            this.textBoxCode4 = new System.Windows.Forms.TextBox();
            this.labelSeparator3 = new System.Windows.Forms.Label();
            this.textBoxCode3 = new System.Windows.Forms.TextBox();
            this.labelSeparator2 = new System.Windows.Forms.Label();
            this.textBoxCode2 = new System.Windows.Forms.TextBox();
            this.labelSeparator1 = new System.Windows.Forms.Label();
            this.textBoxCode1 = new System.Windows.Forms.TextBox();
            this.labelDescription = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.linkLabelPaste = new System.Windows.Forms.LinkLabel();
            this.linkLabelManual = new System.Windows.Forms.LinkLabel();
            this.linkLabelCorporate = new System.Windows.Forms.LinkLabel();
            this.panelBuy.SuspendLayout();
            this.panelPurchase.SuspendLayout();
            this.panelLicence.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources(this.buttonActivate, "buttonActivate");
            this.buttonActivate.BackColor = System.Drawing.SystemColors.Window;
            this.buttonActivate.Name = "buttonActivate";
            this.toolTip.SetToolTip(this.buttonActivate, resources.GetString("buttonActivate.ToolTip"));
            this.buttonActivate.UseVisualStyleBackColor = false;
            this.buttonActivate.Click += new System.EventHandler(this.buttonActivate_Click);
            this.panelBuy.Controls.Add(this.labelBuyeText);
            this.panelBuy.Controls.Add(this.panelPurchase);
            resources.ApplyResources(this.panelBuy, "panelBuy");
            this.panelBuy.Name = "panelBuy";
            resources.ApplyResources(this.labelBuyeText, "labelBuyeText");
            this.labelBuyeText.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelBuyeText.Name = "labelBuyeText";
            this.panelPurchase.Controls.Add(this.buttonPurchase);
            resources.ApplyResources(this.panelPurchase, "panelPurchase");
            this.panelPurchase.Name = "panelPurchase";
            resources.ApplyResources(this.buttonPurchase, "buttonPurchase");
            this.buttonPurchase.Name = "buttonPurchase";
            this.toolTip.SetToolTip(this.buttonPurchase, resources.GetString("buttonPurchase.ToolTip"));
            this.buttonPurchase.UseVisualStyleBackColor = true;
            this.buttonPurchase.Click += new System.EventHandler(this.buttonPurchase_Click);
            resources.ApplyResources(this.labelTop, "labelTop");
            this.labelTop.Name = "labelTop";
            resources.ApplyResources(this.labelTitle, "labelTitle");
            this.labelTitle.ForeColor = System.Drawing.Color.FromArgb(67, 78, 84);
            this.labelTitle.Name = "labelTitle";
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.FromArgb(67, 78, 84);
            this.label1.Name = "label1";
            this.panelLicence.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.panelLicence.Controls.Add(this.textBoxCode5);
            this.panelLicence.Controls.Add(this.labelSeparator4);
            this.panelLicence.Controls.Add(this.textBoxCode4);
            this.panelLicence.Controls.Add(this.labelSeparator3);
            this.panelLicence.Controls.Add(this.textBoxCode3);
            this.panelLicence.Controls.Add(this.labelSeparator2);
            this.panelLicence.Controls.Add(this.textBoxCode2);
            this.panelLicence.Controls.Add(this.labelSeparator1);
            this.panelLicence.Controls.Add(this.textBoxCode1);
            resources.ApplyResources(this.panelLicence, "panelLicence");
            this.panelLicence.Name = "panelLicence";
            this.textBoxCode5.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.textBoxCode5, "textBoxCode5");
            this.textBoxCode5.Name = "textBoxCode5";
            this.toolTip.SetToolTip(this.textBoxCode5, resources.GetString("textBoxCode5.ToolTip"));
            this.textBoxCode5.TextChanged += new System.EventHandler(this.textBoxCode5_TextChanged);
            resources.ApplyResources(this.labelSeparator4, "labelSeparator4");
            this.labelSeparator4.Name = "labelSeparator4";
            this.textBoxCode4.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.textBoxCode4, "textBoxCode4");
            this.textBoxCode4.Name = "textBoxCode4";
            this.toolTip.SetToolTip(this.textBoxCode4, resources.GetString("textBoxCode4.ToolTip"));
            this.textBoxCode4.TextChanged += new System.EventHandler(this.textBoxCode4_TextChanged);
            resources.ApplyResources(this.labelSeparator3, "labelSeparator3");
            this.labelSeparator3.Name = "labelSeparator3";
            this.textBoxCode3.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.textBoxCode3, "textBoxCode3");
            this.textBoxCode3.Name = "textBoxCode3";
            this.toolTip.SetToolTip(this.textBoxCode3, resources.GetString("textBoxCode3.ToolTip"));
            this.textBoxCode3.TextChanged += new System.EventHandler(this.textBoxCode3_TextChanged);
            resources.ApplyResources(this.labelSeparator2, "labelSeparator2");
            this.labelSeparator2.Name = "labelSeparator2";
            this.textBoxCode2.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.textBoxCode2, "textBoxCode2");
            this.textBoxCode2.Name = "textBoxCode2";
            this.toolTip.SetToolTip(this.textBoxCode2, resources.GetString("textBoxCode2.ToolTip"));
            this.textBoxCode2.TextChanged += new System.EventHandler(this.textBoxCode2_TextChanged);
            resources.ApplyResources(this.labelSeparator1, "labelSeparator1");
            this.labelSeparator1.Name = "labelSeparator1";
            this.textBoxCode1.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.textBoxCode1, "textBoxCode1");
            this.textBoxCode1.Name = "textBoxCode1";
            this.toolTip.SetToolTip(this.textBoxCode1, resources.GetString("textBoxCode1.ToolTip"));
            this.textBoxCode1.TextChanged += new System.EventHandler(this.textBoxCode1_TextChanged);
            resources.ApplyResources(this.labelDescription, "labelDescription");
            this.labelDescription.Name = "labelDescription";
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.toolTip.SetToolTip(this.buttonCancel, resources.GetString("buttonCancel.ToolTip"));
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.linkLabelPaste.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.linkLabelPaste, "linkLabelPaste");
            this.linkLabelPaste.LinkColor = System.Drawing.Color.FromArgb(192, 0, 0);
            this.linkLabelPaste.Name = "linkLabelPaste";
            this.linkLabelPaste.TabStop = true;
            this.linkLabelPaste.UseCompatibleTextRendering = true;
            this.linkLabelPaste.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelPaste_LinkClicked);
            this.linkLabelManual.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.linkLabelManual, "linkLabelManual");
            this.linkLabelManual.LinkColor = System.Drawing.Color.FromArgb(192, 0, 0);
            this.linkLabelManual.Name = "linkLabelManual";
            this.linkLabelManual.TabStop = true;
            this.linkLabelManual.UseCompatibleTextRendering = true;
            this.linkLabelManual.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelManual_LinkClicked);
            this.linkLabelCorporate.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.linkLabelCorporate, "linkLabelCorporate");
            this.linkLabelCorporate.LinkColor = System.Drawing.Color.FromArgb(192, 0, 0);
            this.linkLabelCorporate.Name = "linkLabelCorporate";
            this.linkLabelCorporate.TabStop = true;
            this.linkLabelCorporate.UseCompatibleTextRendering = true;
            this.linkLabelCorporate.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            this.AcceptButton = this.buttonActivate;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.panelBuy);
            this.Controls.Add(this.linkLabelCorporate);
            this.Controls.Add(this.linkLabelManual);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.panelLicence);
            this.Controls.Add(this.linkLabelPaste);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelTop);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.buttonActivate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormActivation";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.FormRegistration_HelpButtonClicked);
            this.Load += new System.EventHandler(this.FormRegistration_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.FormActivation_HelpRequested);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormActivate_KeyDown);
            this.panelBuy.ResumeLayout(false);
            this.panelPurchase.ResumeLayout(false);
            this.panelLicence.ResumeLayout(false);
            this.panelLicence.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
