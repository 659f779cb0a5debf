/*
 * Shows an about window whose resource text templates are filled from a TStatValue's company,
 * version and license fields, and which can close itself after a delay. The static ShowDialog
 * overloads build the form through the constructor, which calls Init. Init fills the labels,
 * starts the delay worker and keeps the value in _statValue for the link and key handlers. The
 * static ApplicationTitle and ApplicationInfoUrl are shared by all instances and must be set
 * before the form is built. Ctrl+A followed by Ctrl+another key runs hidden commands; one builds a
 * diagnostic report that uses GetSystemInfo for WMI data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using C_QuasaRo;
using static C_QuasaRo.C_AppInfo;
using System.Reflection;
using System.Diagnostics;
using System.Security.Cryptography.X509Certificates;
using System.Diagnostics.Contracts;

namespace C_AlnoRa
{
    /// <summary>
    /// Form for about
    /// </summary>
    public class FormAbout : Form
    {
        /// <summary>
        /// _licenseTxt
        /// </summary>
        private string _licenseTxt = "license.txt";


        /// <summary>
        /// _appNameSeparator
        /// </summary>
        private string _appNameSeparator = " - ";


        /// <summary>
        /// FormAbout
        /// </summary>
        public FormAbout()
        {
            // Builds the controls without calling Init, so every label keeps its raw resource
            // template with the placeholders unfilled.
            InitializeComponent();
        }   

        /// <summary>
        ///  FormAbout
        /// </summary>
        /// <param name="statValue"></param>
        public FormAbout(TStatValue statValue)
            : this(statValue, 0, null)
        {

        }   

        /// <summary>
        /// FormAbout
        /// </summary>
        /// <param name="statValue"></param>
        /// <param name="showTime"></param>
        /// <param name="applicationName"></param>
        public FormAbout(TStatValue statValue, int showTime, string applicationName)
        {
            // Controls must exist before Init, because Init writes to the labels and formats their
            // text.
            InitializeComponent();

            // Init formats the label text in place, so it expects the templates still to hold
            // their placeholders; on a second call they are already filled and nothing changes.
            Init(statValue, showTime, applicationName);
        }

        /// <summary>
        /// Init
        /// </summary>
        /// <param name="statValue"></param>
        /// <param name="showTime"></param>
        /// <param name="applicationName"></param>
        public void Init(TStatValue statValue, int showTime, string applicationName)
        {
            // The field serves the key handlers and the info link.
            _statValue = statValue;
            // Zero or a negative value means no auto-close, so the form stays open until the user
            // closes it.
            if (showTime > 0)
            {
                // The worker is created once and its handlers are hooked once, so calling Init
                // again does not add duplicate close handlers.
                if (_backgroundWorker == null)
                {
                    _backgroundWorker = new BackgroundWorker();
                    _backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_backgroundWorker_RunWorkerCompleted);
                    _backgroundWorker.DoWork += new DoWorkEventHandler(_backgroundWorker_DoWork);
                }
                // The delay in milliseconds goes in as the worker argument and is unboxed in
                // DoWork; starting a worker that is still busy throws InvalidOperationException.
                _backgroundWorker.RunWorkerAsync(showTime);
            }

            // The info link is shown only when the static URL is set, because its click handler
            // builds the address from that URL.
            linkLabelAppInfo.Visible = string.IsNullOrEmpty(_applicationInfoUrl)==false;
            if (statValue != null)
            {
                panelMain.Visible = true;
                // A null or empty name falls back to the shared ApplicationTitle.
                if (string.IsNullOrEmpty(applicationName))
                {
                    applicationName = ApplicationTitle;
                }
                labelAppName.Text = string.Format(labelAppName.Text, applicationName);
                // The caption template takes the company as {0} and the title as {1};
                // labelDescription below also gets the version as {2}.
                this.Text = string.Format(Text, statValue.CompanyName, ApplicationTitle);
                // The separator is read here, during construction, so setting AppNameSeparator
                // afterwards does not change this title.
                labelTitle.Text = string.Format("{0}" + _appNameSeparator + "{1}", statValue.CompanyName, ApplicationTitle);
                labelDescription.Text = string.Format(labelDescription.Text, statValue.CompanyName, ApplicationTitle, statValue.ApplicationVersion);
                // This first guess needs a non-empty Lic and a "V" in Type; Valid == false forces
                // it to true, and the Lic branch further down sets the final state of both links.
                bool linkIsVisible = !string.IsNullOrEmpty(statValue.Lic) && (statValue.Type.Contains("V") == true);

                // Later checks override earlier ones: for Type "CEH" the label is visible and
                // shows the hardware-changed text, because the "H" test runs last.
                labelWarning.Visible = statValue.Type.Contains("C");
                if (statValue.Type.Contains("E"))
                {
                    labelWarning.Text = Properties.Resources.LicenseExpiredAbout;

                    labelWarning.Visible = true;
                }
                // Unlike the "C" and "E" tests, this one matches only when "H" is the last
                // character.
                if (statValue.Type.EndsWith("H"))
                {
                    labelWarning.Text = Properties.Resources.LicenseHardwareChanged;

                    labelWarning.Visible = true;
                }

                if (statValue.Valid == false)
                {
                    linkIsVisible = true;
                }

                linkLabelLicense.Visible = linkIsVisible;
                linkLabelLicenseNumber.Visible = linkIsVisible;

                // All three license templates get the same five arguments: company, title, owner,
                // lowercased Name and Lic.
                linkLabelLicense.Text = string.Format(linkLabelLicense.Text,
                    statValue.CompanyName, ApplicationTitle, statValue.LicenseOwner, statValue.Name.ToLower(), statValue.Lic);
                labelLicenseType.Text = string.Format(labelLicenseType.Text, statValue.CompanyName, ApplicationTitle, statValue.LicenseOwner, statValue.Name.ToLower(), statValue.Lic);

                if ((statValue != null) && !string.IsNullOrEmpty(statValue.Lic))
                {
                    linkLabelLicense.Visible = true;
                    linkLabelLicenseNumber.Text = string.Format(linkLabelLicenseNumber.Text, statValue.CompanyName, ApplicationTitle, statValue.LicenseOwner, statValue.Name.ToLower(), statValue.Lic);
                    // The clickable part covers only the license number inside the formatted text;
                    // for a text "License: ABC-123" and Lic "ABC-123" the area starts at 9 with
                    // length 7.
                    linkLabelLicenseNumber.LinkArea = new LinkArea(linkLabelLicenseNumber.Text.IndexOf(statValue.Lic), statValue.Lic.Length);
                    // The number is stored on the first link so the click handler can copy it
                    // without parsing the label text.
                    linkLabelLicenseNumber.Links[0].LinkData = statValue.Lic;
                    linkLabelLicenseNumber.Visible = true;
                }
                else
                {
                    linkLabelLicense.Visible = false;
                    linkLabelLicenseNumber.Visible = false;
                }
            }
            else
            {
                // Without a value, the whole text and image panel is hidden and only the title and
                // OK button remain.
                panelMain.Visible = false;
            }
        }

        /// <summary>
        /// _backgroundWorker_DoWork
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a pool thread, so it only waits and leaves all form work to the completed
            // handler.
            try
            {
                // The argument is the boxed showTime passed to RunWorkerAsync in Init.
                int waitTime = (int)e.Argument;
                System.Threading.Thread.Sleep(waitTime);
            }
            catch
            {
            }          
        }

        /// <summary>
        /// _backgroundWorker_RunWorkerCompleted
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // When the worker was started from the UI thread, this runs on that thread, so
            // touching the form here is allowed.
            try
            {
                // The user may have closed and disposed the form before the delay ran out; closing
                // a disposed form would throw.
                if (!IsDisposed)
                {
                    // Setting DialogResult ends a modal dialog, and Close is still needed for the
                    // non-modal splash case that ShowDialog uses when a delay is given.
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
            catch
            {
            }         
        }


        /// <summary>
        /// AppNameSeparator
        /// </summary>
        [Browsable(true)]
        public string AppNameSeparator
        {
            get
            {
                // Read only by Init, which runs inside the constructor; set it on an instance
                // built with the parameterless constructor before calling Init yourself.
                return _appNameSeparator;
            }

            set
            {
                _appNameSeparator = value;
            }
        }

        /// <summary>
        /// ApplicationTitle
        /// </summary>
        public static string ApplicationTitle
        {
            get
            {
                // Starts as the FileDescription from the executable's version info and is shared
                // by every instance.
                return _applicationTitle;
            }

            set
            {
                // Must be set before a form is built, because Init copies it into the labels and
                // caption at that point.
                _applicationTitle = value;
            }
        }

        /// <summary>
        /// StatValue
        /// </summary>
        public TStatValue StatValue
        {
            get
            {
                // Set by Init and read by the key commands and the app-info link.
                return _statValue;
            }

            set
            {
                // Replacing the value does not refresh the labels, which Init has already
                // formatted.
                _statValue = value;
            }
        }

  
        /// <summary>
        /// linkLabelLicense_LinkClicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linkLabelLicense_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the file named by LicenseTxt, "license.txt" unless it was changed, in a
            // non-modal window.
            FormLicense form = new FormLicense(LicenseTxt);
            form.Show();
        }

        /// <summary>
        /// ApplicationInfoUrl
        /// </summary>
        public static string ApplicationInfoUrl
        {
            // Static, so one URL is shared by every about form in the process.
            get
            {
                return _applicationInfoUrl;
            }
            set
            {
                _applicationInfoUrl = value;
            }
        }

        /// <summary>
        /// formAbout
        /// </summary>
        private static FormAbout formAbout = null;


        /// <summary>
        /// ShowDialog
        /// </summary>
        /// <param name="statValue"></param>
        /// <param name="applicationName"></param>
        /// <returns></returns>
        public static DialogResult ShowDialog(TStatValue statValue, string applicationName)
        {
            // The default overload shows the logo and uses no delay, so it opens a modal dialog.
            return ShowDialog(statValue, true, 0, applicationName);
        }

        /// <summary>
        /// ShowDialog
        /// </summary>
        /// <param name="statValue"></param>
        /// <param name="showImage"></param>
        /// <param name="applicationName"></param>
        /// <returns></returns>
        public static DialogResult ShowDialog(TStatValue statValue, Boolean showImage, string applicationName)
        {
            return ShowDialog(statValue, showImage, 0, applicationName);
        }

        /// <summary>
        /// ShowDialog
        /// </summary>
        /// <param name="statValue"></param>
        /// <param name="showImage"></param>
        /// <param name="showTime"></param>
        /// <param name="applicationName"></param>
        /// <returns></returns>
        public static DialogResult ShowDialog(TStatValue statValue, Boolean showImage, int showTime, string applicationName)
        {            
            DialogResult ret = DialogResult.None;
            // The static field blocks a second modal about box while one is already open; during a
            // modal ShowDialog a nested call returns None at once.
            if (formAbout == null)
            {   
                FormAbout.formAbout = new FormAbout(statValue, showTime, applicationName);
                // The logo is hidden after Init, so it only changes visibility and does not affect
                // the label text.
                formAbout.pictureBoxLogo.Visible = showImage;
                if (showTime == 0)
                {
                    // Zero delay means a modal dialog whose result is returned; a form shown with
                    // ShowDialog is not disposed when closed, hence the explicit Dispose.
                    ret = formAbout.ShowDialog();
                    formAbout.Dispose();
                }
                else
                {
                    // With a delay the form is shown modelessly as a splash, and Update paints it
                    // at once even if the caller keeps the UI thread busy; the worker closes it
                    // later.
                    formAbout.Show();
                    formAbout.Update();
                }
                // In the delayed case the field is cleared while the splash is still open, so
                // another call can open a second window.
                FormAbout.formAbout = null;
            }
            // Returns None for the delayed splash, since no dialog result exists yet.
            return ret;
        }

        /// <summary>
        /// buttonOk_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // The button also has DialogResult.OK, which closes a modal dialog by itself; Close
            // also covers the modeless case.
            Close();
        }

        /// <summary>
        /// linkLabelLicenseNumber_LinkClicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linkLabelLicenseNumber_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // LinkData holds the bare license number set in Init, so only the number is copied,
            // not the label text around it.
            Clipboard.SetText(e.Link.LinkData.ToString());
        }

        /// <summary>
        /// FormAbout_KeyDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormAbout_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so the form sees the keys before its controls do. Commands need
            // Ctrl+A followed by Ctrl+another key, and lastKey holds the key before the current
            // one.
            if (e.Control == true)
            {
                if ( (lastKey == Keys.A) && (e.KeyCode == Keys.I) )
                {
                    string info = string.Empty;
                    // The folder of the running executable; it is listed in full, recursively, at
                    // the end of the report.
                    string installPath = Path.GetDirectoryName(Application.ExecutablePath);
                    info += "Install path=" + installPath + "\r\n\r\n";
                    info += "Exe path=" + Application.ExecutablePath + "\r\n\r\n";


                    if (_statValue != null)
                    {
                        info += "Stat value=True\r\n";
                        try
                        {
                            // A failure here is swallowed so that the rest of the report is still
                            // built.
                            info += "Test instance=" + _statValue.UsClientPublic.Test().ToString() + "\r\n";
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        info += "Stat value=null\r\n";
                    }
                    info += "\r\n";

                    // Each entry reports the parent folder of the application data path, not the
                    // path itself.
                    info += "UserAppDataPath=" + Path.GetDirectoryName(Application.UserAppDataPath) + "\r\n\r\n";
                    info += "LocalUserAppDataPath=" + Path.GetDirectoryName(Application.LocalUserAppDataPath) + "\r\n\r\n";
                    info += "CommonAppDataPath=" + Path.GetDirectoryName(Application.CommonAppDataPath) + "\r\n\r\n";

                    // GetNames and GetValues both sort by underlying value, so index i pairs a
                    // name with its value, and aliases that share one value each get their own
                    // line.
                    Array folderValues = Enum.GetValues(typeof(Environment.SpecialFolder));
                    string[] folderNames = Enum.GetNames(typeof(Environment.SpecialFolder));
                    for (int i = 0; i < folderNames.Length; i += 1)
                    {
                        info += folderNames[i] + "=" + Environment.GetFolderPath((Environment.SpecialFolder)folderValues.GetValue(i)) + "\r\n";
                    }

                    info += "\r\nEnviroment=" + Environment.Version + "\r\n";
                    info += "OS=" + Environment.OSVersion + "\r\n";

                    try
                    {
                        // Opened read-only; any failure, including a missing key, goes to the
                        // catch below and its exception text is added to the report.
                        Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion", false);
                        object productID = key.GetValue("ProductId");

                        if (productID == null)
                        {
                            info += "OS product id=" + "\r\n";
                        }
                        else
                        {
                            info += "OS product id=" + productID.ToString() + "\r\n";
                        }

                        // Every value under the key is listed with a "Reg_" prefix, and null
                        // values give an empty right-hand side.
                        string[] valueNames = key.GetValueNames();
                        foreach (string valueName in valueNames)
                        {
                            object registryValue = key.GetValue(valueName);

                            if (registryValue != null)
                            {
                                info += "Reg_" + valueName + "=" + registryValue.ToString() + "\r\n";
                            }
                            else
                            {
                                info += "Reg_" + valueName + "=" + "\r\n";
                            }
                        }


                        key.Close();
                    }
                    catch (Exception ex)
                    {
                        info += "OS product id exception=" + ex.ToString() + "\r\n";
                    }



                    try
                    {
                        info += "Machine name=" + System.Environment.MachineName + "\r\n";
                    }
                    catch
                    {
                    }

                    try
                    {
                        info += "User name=" + System.Environment.UserName + "\r\n";
                    }
                    catch
                    {
                    }


                    try
                    {
                        // Gets one line per adapter that has a MAC address or GUID, as "mac;guid";
                        // only the first such line is added to the report.
                        string adapters = GetSystemInfo("Win32_NetworkAdapter", "MACAddress, GUID");
                        if (adapters != null)
                        {
                            // RemoveEmptyEntries drops the trailing empty piece after the last
                            // CRLF.
                            string[] adapterLines = adapters.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                            if ((adapterLines != null) && (adapterLines.Length > 0))
                            {
                                info += "Net adapter=" + adapterLines[0] + "\r\n";
                            }
                        }
                    }
                    catch
                    {
                    }

                    var mainAssembly = System.Reflection.Assembly.GetEntryAssembly();

                    info += "Entry assembly=" + mainAssembly.FullName + "\r\n";
                    info += "\r\nList install folder=" + installPath + "\r\n";
                    // Lists every file in every subfolder with its creation time and attributes,
                    // so a large install folder makes a long report.
                    string[] files = Directory.GetFiles(installPath, "*.*", SearchOption.AllDirectories);
                    foreach (string file in files)
                    {
                        info += "File=" + file + "; Created=" + File.GetCreationTime(file).ToString() + "; Attr=" + File.GetAttributes(file).ToString() + ";\r\n";
                    }
                    info += "List lnstall folder end;\r\n\r\n";

                    FormInfo formInfo = new FormInfo();
                    formInfo.textBoxMessage.Text = info;
                    formInfo.Show();
                }

                // Ctrl+A then Ctrl+F, N or A hand the current value to the c_Adwords component and
                // call ShowAdwords with different arguments.
                if ((lastKey == Keys.A) && (e.KeyCode == Keys.F))
                {
                    c_Adwords.StatValue = _statValue;
                    c_Adwords.ShowAdwords(true);
                }

                if ((lastKey == Keys.A) && (e.KeyCode == Keys.N))
                {
                    c_Adwords.StatValue = _statValue;
                    c_Adwords.ShowAdwords(true, 10);
                }

                if ((lastKey == Keys.A) && (e.KeyCode == Keys.A))
                {
                    c_Adwords.StatValue = _statValue;
                    c_Adwords.ShowAdwords(false);
                }

                // Ctrl+A then Ctrl+S shows the value's XML; if ToXmlString throws, s stays null
                // and the text box ends up empty.
                if ((lastKey == Keys.A) && (e.KeyCode == Keys.S))
                {
                    string s = null;
                    if (_statValue != null)
                    {
                        try
                        {
                            s += _statValue.ToXmlString();
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        s += "Stat value=null\r\n";
                    }
                    FormInfo formInfo = new FormInfo();
                    formInfo.textBoxMessage.Text = s;
                    formInfo.Show();
                }

                // Ctrl+A then Ctrl+T ends the whole application, not just this form.
                if ((lastKey == Keys.A) && (e.KeyCode == Keys.T))
                {
                    Application.Exit();
                }

                lastKey = e.KeyCode;
            }
        }

        /// <summary>
        /// LicenseTxt
        /// </summary>
        public string LicenseTxt
        {
            get
            {
                // The file name handed to FormLicense when the license link is clicked.
                return _licenseTxt;
            }

            set
            {
                _licenseTxt = value;
            }
        }

        /// <summary>
        /// timerAutoClose_Tick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timerAutoClose_Tick(object sender, EventArgs e)
        {
            // Disabled first so the 3000 ms tick fires only once and does not close the form
            // again.
            timerAutoClose.Enabled = false;

            // Setting OK before Close gives a modal caller an OK result.
            DialogResult = DialogResult.OK;
            Close();       

        }

        /// <summary>
        /// GetSystemInfo
        /// </summary>
        /// <param name="searchKey"></param>
        /// <param name="valueNames"></param>
        /// <returns></returns>
        public string GetSystemInfo(string searchKey, string valueNames)
        {
            // Queries every WMI instance of the given class through System.Management.
            System.Management.ManagementObjectSearcher query = new System.Management.ManagementObjectSearcher("select * from " + searchKey);
            // Names are comma-split and trimmed later, so "MACAddress, GUID" gives two lookups.
            string[] names = valueNames.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            string ret = string.Empty;
            System.Management.ManagementObjectCollection items = query.Get();
            foreach (System.Management.ManagementObject item in items)
            {
                if (item.Properties != null)
                {
                    bool exists = false;
                    bool first = true;
                    foreach (string name in names)
                    {
                        try
                        {
                            // A name the instance does not have throws; the catch skips just that
                            // name.
                            object o = item.Properties[name.Trim()].Value;
                            if (o != null)
                            {
                                // Values inside one instance are joined with ";"; first resets for
                                // each instance.
                                if (first==false)
                                {
                                    ret += ";";
                                }
                                ret += o.ToString();
                                first = false;
                                exists = true;
                            }
                        }
                        catch
                        { 
                        }
                    }
                    // A line break follows each instance only when more than one name was asked
                    // for; with a single name, the values of all instances run together with no
                    // separator.
                    if ((exists == true) && (names.Length > 1))
                    {
                        ret += "\r\n";
                    }
                }
                // Each instance, the collection and the searcher are disposed so WMI resources are
                // released after the query.
                item.Dispose();
            }
            items.Dispose();
            query.Dispose();
            return ret;
        }

        /// <summary>
        /// linkLabelAppInfo_LinkClicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linkLabelAppInfo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The URL is expected to already carry a query string, since a parameter is appended
            // with "&"; it reads _statValue.Code, which Init set.
            Process.Start(
                _applicationInfoUrl +
                "&ApplicationCode=" + _statValue.Code
                );
        }
        /// <summary>
        /// _applicationInfoUrl
        /// </summary>
        private static string _applicationInfoUrl = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>        
        protected override void Dispose(bool disposing)
        {
            // The container owns the tooltip, the auto-close timer and c_Adwords, so disposing it
            // releases them all together.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAbout));
            this.panelBottom = new System.Windows.Forms.Panel();
            this.buttonOk = new System.Windows.Forms.Button();
            this.labelTitle = new System.Windows.Forms.Label();
            this.panelSeparator = new System.Windows.Forms.Panel();
            this.panelMain = new System.Windows.Forms.Panel();
            this.panelText = new System.Windows.Forms.Panel();
            this.linkLabelAppInfo = new System.Windows.Forms.LinkLabel();
            this.labelWarning = new System.Windows.Forms.Label();
            this.linkLabelLicenseNumber = new System.Windows.Forms.LinkLabel();
            this.labelLicenseType = new System.Windows.Forms.Label();
            this.linkLabelLicense = new System.Windows.Forms.LinkLabel();
            this.labelDescription = new System.Windows.Forms.Label();
            this.labelAppName = new System.Windows.Forms.Label();
            this.panelImage = new System.Windows.Forms.Panel();
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.labelSubtitle = new System.Windows.Forms.Label();
            this.timerAutoClose = new System.Windows.Forms.Timer(this.components);
            this.c_Adwords = new C_Adwords(this.components);
            this.panelBottom.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.panelText.SuspendLayout();
            this.panelImage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // panelBottom
            // 
            resources.ApplyResources(this.panelBottom, "panelBottom");
            this.panelBottom.Controls.Add(this.buttonOk);
            this.panelBottom.Name = "panelBottom";
            this.toolTip.SetToolTip(this.panelBottom, resources.GetString("panelBottom.ToolTip"));
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.BackColor = System.Drawing.SystemColors.Window;
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Name = "buttonOk";
            this.toolTip.SetToolTip(this.buttonOk, resources.GetString("buttonOk.ToolTip"));
            this.buttonOk.UseVisualStyleBackColor = false;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // labelTitle
            // 
            resources.ApplyResources(this.labelTitle, "labelTitle");
            this.labelTitle.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.labelTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(78)))), ((int)(((byte)(84)))));
            this.labelTitle.Name = "labelTitle";
            this.toolTip.SetToolTip(this.labelTitle, resources.GetString("labelTitle.ToolTip"));
            // 
            // panelSeparator
            // 
            resources.ApplyResources(this.panelSeparator, "panelSeparator");
            this.panelSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelSeparator.Name = "panelSeparator";
            this.toolTip.SetToolTip(this.panelSeparator, resources.GetString("panelSeparator.ToolTip"));
            // 
            // panelMain
            // 
            resources.ApplyResources(this.panelMain, "panelMain");
            this.panelMain.Controls.Add(this.panelText);
            this.panelMain.Controls.Add(this.panelImage);
            this.panelMain.Name = "panelMain";
            this.toolTip.SetToolTip(this.panelMain, resources.GetString("panelMain.ToolTip"));
            // 
            // panelText
            // 
            resources.ApplyResources(this.panelText, "panelText");
            this.panelText.Controls.Add(this.linkLabelAppInfo);
            this.panelText.Controls.Add(this.labelWarning);
            this.panelText.Controls.Add(this.linkLabelLicenseNumber);
            this.panelText.Controls.Add(this.labelLicenseType);
            this.panelText.Controls.Add(this.linkLabelLicense);
            this.panelText.Controls.Add(this.labelDescription);
            this.panelText.Controls.Add(this.labelAppName);
            this.panelText.Name = "panelText";
            this.toolTip.SetToolTip(this.panelText, resources.GetString("panelText.ToolTip"));
            // 
            // linkLabelAppInfo
            // 
            resources.ApplyResources(this.linkLabelAppInfo, "linkLabelAppInfo");
            this.linkLabelAppInfo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.linkLabelAppInfo.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.linkLabelAppInfo.Name = "linkLabelAppInfo";
            this.linkLabelAppInfo.TabStop = true;
            this.toolTip.SetToolTip(this.linkLabelAppInfo, resources.GetString("linkLabelAppInfo.ToolTip"));
            this.linkLabelAppInfo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelAppInfo_LinkClicked);
            // 
            // labelWarning
            // 
            resources.ApplyResources(this.labelWarning, "labelWarning");
            this.labelWarning.ForeColor = System.Drawing.Color.Red;
            this.labelWarning.Name = "labelWarning";
            this.toolTip.SetToolTip(this.labelWarning, resources.GetString("labelWarning.ToolTip"));
            // 
            // linkLabelLicenseNumber
            // 
            resources.ApplyResources(this.linkLabelLicenseNumber, "linkLabelLicenseNumber");
            this.linkLabelLicenseNumber.Cursor = System.Windows.Forms.Cursors.Hand;
            this.linkLabelLicenseNumber.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLabelLicenseNumber.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.linkLabelLicenseNumber.Name = "linkLabelLicenseNumber";
            this.linkLabelLicenseNumber.TabStop = true;
            this.toolTip.SetToolTip(this.linkLabelLicenseNumber, resources.GetString("linkLabelLicenseNumber.ToolTip"));
            this.linkLabelLicenseNumber.UseCompatibleTextRendering = true;
            this.linkLabelLicenseNumber.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelLicenseNumber_LinkClicked);
            // 
            // labelLicenseType
            // 
            resources.ApplyResources(this.labelLicenseType, "labelLicenseType");
            this.labelLicenseType.Name = "labelLicenseType";
            this.toolTip.SetToolTip(this.labelLicenseType, resources.GetString("labelLicenseType.ToolTip"));
            // 
            // linkLabelLicense
            // 
            resources.ApplyResources(this.linkLabelLicense, "linkLabelLicense");
            this.linkLabelLicense.Cursor = System.Windows.Forms.Cursors.Hand;
            this.linkLabelLicense.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.linkLabelLicense.Name = "linkLabelLicense";
            this.linkLabelLicense.TabStop = true;
            this.toolTip.SetToolTip(this.linkLabelLicense, resources.GetString("linkLabelLicense.ToolTip"));
            this.linkLabelLicense.UseCompatibleTextRendering = true;
            this.linkLabelLicense.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelLicense_LinkClicked);
            // 
            // labelDescription
            // 
            resources.ApplyResources(this.labelDescription, "labelDescription");
            this.labelDescription.Name = "labelDescription";
            this.toolTip.SetToolTip(this.labelDescription, resources.GetString("labelDescription.ToolTip"));
            // 
            // labelAppName
            // 
            resources.ApplyResources(this.labelAppName, "labelAppName");
            this.labelAppName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(78)))), ((int)(((byte)(84)))));
            this.labelAppName.Name = "labelAppName";
            this.toolTip.SetToolTip(this.labelAppName, resources.GetString("labelAppName.ToolTip"));
            // 
            // panelImage
            // 
            resources.ApplyResources(this.panelImage, "panelImage");
            this.panelImage.Controls.Add(this.pictureBoxLogo);
            this.panelImage.Name = "panelImage";
            this.toolTip.SetToolTip(this.panelImage, resources.GetString("panelImage.ToolTip"));
            // 
            // pictureBoxLogo
            // 
            resources.ApplyResources(this.pictureBoxLogo, "pictureBoxLogo");
            this.pictureBoxLogo.Image = global::C_AlnoRa.Properties.Resources.EvraLiaTransparent7;
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.TabStop = false;
            this.toolTip.SetToolTip(this.pictureBoxLogo, resources.GetString("pictureBoxLogo.ToolTip"));
            // 
            // labelSubtitle
            // 
            resources.ApplyResources(this.labelSubtitle, "labelSubtitle");
            this.labelSubtitle.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.labelSubtitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(78)))), ((int)(((byte)(84)))));
            this.labelSubtitle.Name = "labelSubtitle";
            this.toolTip.SetToolTip(this.labelSubtitle, resources.GetString("labelSubtitle.ToolTip"));
            // 
            // timerAutoClose
            // 
            this.timerAutoClose.Interval = 3000;
            this.timerAutoClose.Tick += new System.EventHandler(this.timerAutoClose_Tick);
            // 
            // c_Adwords
            // 
            this.c_Adwords.Enabled = false;
            this.c_Adwords.StatValue = null;
            // 
            // FormAbout
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.panelSeparator);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.labelSubtitle);
            this.Controls.Add(this.labelTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAbout";
            this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.TopMost = true;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormAbout_KeyDown);
            this.panelBottom.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.panelText.ResumeLayout(false);
            this.panelImage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// lastKey
        /// </summary>
        private Keys lastKey = new Keys();

        /// <summary>
        /// _applicationTitle
        /// </summary>
        private static string _applicationTitle = FileVersionInfo.GetVersionInfo(Application.ExecutablePath).FileDescription;

        /// <summary>
        /// _statValue
        /// </summary>
        private TStatValue _statValue;


        /// <summary>
        /// _backgroundWorker
        /// </summary>
        private BackgroundWorker _backgroundWorker;
        /// <summary>
        /// components
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// panelSeparator
        /// </summary>
        private System.Windows.Forms.Panel panelSeparator;
        /// <summary>
        /// pictureBoxLogo
        /// </summary>
        public System.Windows.Forms.PictureBox pictureBoxLogo;
        /// <summary>
        /// toolTip
        /// </summary>
        private System.Windows.Forms.ToolTip toolTip;
        /// <summary>
        /// labelSubtitle
        /// </summary>
        public System.Windows.Forms.Label labelSubtitle;
        /// <summary>
        /// timerAutoClose
        /// </summary>
        public System.Windows.Forms.Timer timerAutoClose;
        /// <summary>
        /// c_Adwords
        /// </summary>
        private C_Adwords c_Adwords;
        /// <summary>
        /// labelTitle
        /// </summary>
        public System.Windows.Forms.Label labelTitle;
        /// <summary>
        /// panelImage
        /// </summary>
        public System.Windows.Forms.Panel panelImage;
        /// <summary>
        /// panelMain
        /// </summary>
        public System.Windows.Forms.Panel panelMain;
        /// <summary>
        /// panelText
        /// </summary>
        public System.Windows.Forms.Panel panelText;
        /// <summary>
        /// linkLabelLicense
        /// </summary>
        public System.Windows.Forms.LinkLabel linkLabelLicense;
        /// <summary>
        /// labelDescription
        /// </summary>
        public System.Windows.Forms.Label labelDescription;
        /// <summary>
        /// labelLicenseType
        /// </summary>
        public System.Windows.Forms.Label labelLicenseType;
        /// <summary>
        /// labelWarning
        /// </summary>
        public System.Windows.Forms.Label labelWarning;
        /// <summary>
        /// linkLabelLicenseNumber
        /// </summary>
        public System.Windows.Forms.LinkLabel linkLabelLicenseNumber;
        /// <summary>
        /// labelAppName
        /// </summary>
        public System.Windows.Forms.Label labelAppName;
        /// <summary>
        /// linkLabelAppInfo
        /// </summary>
        public System.Windows.Forms.LinkLabel linkLabelAppInfo;
        /// <summary>
        /// buttonOk
        /// </summary>
        public System.Windows.Forms.Button buttonOk;
        /// <summary>
        /// panelBottom
        /// </summary>
        public System.Windows.Forms.Panel panelBottom;
    }
}
