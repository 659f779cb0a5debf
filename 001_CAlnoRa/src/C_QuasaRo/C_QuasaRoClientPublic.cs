/*
 * Loads a second assembly from encoded bytes at runtime and forwards calls such as activation,
 * string encoding and table checks to an object created from it by reflection. Init fetches the
 * bytes, first from the default source and then from any QuasaRo*.dat file in the startup folder,
 * and builds a C_QuasaRoClientTemp instance with the owner and this client as constructor
 * arguments. Most wrapper methods then dispatch to that instance by method name through DoMethod.
 * Static helpers load a one-table XML file and accept it only when its Code row equals a checksum
 * of the other rows. Culture-sensitive steps switch the thread culture with CheckCulture and
 * restore it from shared static fields with SetOriginalCulture.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Reflection;
using System.IO;
using System.Management;
using System.Data;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Xml;

namespace C_QuasaRo {
    /// <summary>
    /// Holds the loaded assembly and the reflected instance; nearly every public wrapper is useless
    /// until Init has set _instance.
    /// </summary>
    public class C_QuasaRoClientPublic: IDisposable {
        private Assembly _virtualAssembly;
        private object _owner;
        private object _instance;
        /// <summary>
        /// Raw comma-separated list from the caller; _tCode keeps only its first non-empty entry.
        /// </summary>
        private string _codes;
        private string _tCode;
        private string _companyName = String.Empty;
        private string _applicationName = String.Empty;
        private string _purchaseUrl = String.Empty;
        private string _activationUrl;

        /// <summary>
        /// These statics are shared by every instance: they are captured once when the type
        /// initialises and overwritten by each Init, so the most recent Init decides what
        /// SetOriginalCulture restores.
        /// </summary>
        private static System.Globalization.CultureInfo _cultureInfoEnvironment = System.Threading.Thread.CurrentThread.CurrentCulture;
        private static System.Globalization.CultureInfo _cultureInfoEnvironmentUI = System.Threading.Thread.CurrentThread.CurrentUICulture;

        public C_QuasaRoClientPublic(object owner, string codes, string purchaseUrl)
            : this(owner, codes, purchaseUrl, null) {
        }

        public C_QuasaRoClientPublic(object owner, string codes, string purchaseUrl, string activationUrl) {
            Init(owner, codes, System.Windows.Forms.Application.CompanyName, System.Windows.Forms.Application.ProductName, purchaseUrl, activationUrl);
        }

        /// <summary>
        /// Calling Init again on an existing object updates the stored strings but keeps any
        /// _instance already created, because creation only runs while _instance is null.
        /// </summary>
        public void Init(object owner, string codes, string companyName, string applicationName, string purchaseUrl, string activationUrl) {
            _cultureInfoEnvironment = System.Threading.Thread.CurrentThread.CurrentCulture;
            _cultureInfoEnvironmentUI = System.Threading.Thread.CurrentThread.CurrentUICulture;
            _owner = owner;
            _codes = codes;
            // A null activation URL leaves any earlier value, including one set by SetAu,
            // untouched.
            if (activationUrl != null)
                _activationUrl = activationUrl;
            // RemoveEmptyEntries skips blank items, so ",,A,B" gives "A"; when codes is null or
            // empty, _tCode keeps its previous value.
            if (!string.IsNullOrEmpty(_codes)) {
                string[] tCodes = _codes.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (tCodes != null && tCodes.Length > 0)
                    _tCode = tCodes[0];
                else
                    _tCode = null;
            }
            _companyName = companyName;
            _applicationName = applicationName;
            _purchaseUrl = purchaseUrl;
            try {
                try {
                    // A failed load is swallowed here, leaving _virtualAssembly null so no
                    // instance is attempted and no message is shown.
                    _virtualAssembly = this.LoadAssemblyTry();
                }
                catch (System.Exception) {
                }

                if (_virtualAssembly != null) {
                    Type type = null;
                    try {
                        // throwOnError is true, so a missing type throws, is caught and leaves
                        // type null; the creation attempts below then throw and end in the "Create
                        // instance exception." box.
                        type = _virtualAssembly.GetType("C_QuasaRo.C_QuasaRoClientTemp", true, false);
                    }
                    catch { }
                    try {
                        try {
                            // Assembly.CreateInstance with ignoreCase true is tried first;
                            // Activator.CreateInstance is a second attempt with the same two
                            // arguments in case the first returns null or throws.
                            if (_instance == null)
                                _instance = _virtualAssembly.CreateInstance(type.FullName, true, BindingFlags.Default, null, new object[] { _owner, this }, System.Threading.Thread.CurrentThread.CurrentCulture, null);
                        }
                        catch { }
                        if (_instance == null) {
                            try {
                                _instance = Activator.CreateInstance(type, new object[] { owner, this });
                            }
                            catch { }
                        }
                        if (_instance == null)
                            MessageBox.Show("Create instance exception.");
                    }
                    catch { }
                }
            }
            catch (System.Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Puts back the culture pair captured by the static fields or the latest Init; every
        /// failure is swallowed.
        /// </summary>
        public static void SetOriginalCulture()
        {
            try
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = _cultureInfoEnvironment;
                System.Threading.Thread.CurrentThread.CurrentUICulture = _cultureInfoEnvironmentUI;
            }
            catch { }
        }

        public System.Globalization.CultureInfo CultureInfoEnvironment
        {
            get { return _cultureInfoEnvironment; }
        }
        public System.Globalization.CultureInfo CultureInfoEnvironmentUI
        {
            get { return _cultureInfoEnvironmentUI; }
        }
        public string TCode {
            get {
                return _tCode;
            }
        }
        public string CompanyName {
            get {
                return _companyName;
            }
        }
        public string ApplicationName {
            get {
                return _applicationName;
            }
        }
        public string PurchaseUrl {
            get {
                return _purchaseUrl;
            }
        }
        /// <summary>
        /// The index selects which name the external helper returns; Remove uses index 2.
        /// </summary>
        public string GetDefaultFileName(byte index) {
            return Usd.QuasaRoDll.GetFileName(index);
        }
        public object Owner {
            get{
                return _owner;
            }
        }
        public object Instance {
            get {
                return _instance;
            }
            set {
                _instance = value;
            }
        }
        public string Codes {
            get {
                return _codes;
            }
        }
        /// <summary>
        /// Returns false when the remote call fails, returns null or finds no matching method; any
        /// exception is swallowed.
        /// </summary>
        public bool CopyToRep(string sourcePath) {
            bool retVal = false;
            try {
                object result = null;
                result = this.DoMethod("CopyToRep", new object[] { sourcePath });
                if(result != null)
                    retVal = (System.Boolean)result;
            }
            catch {
            }
            return retVal;
        }
        /// <summary>
        /// Fire-and-forget: the result and every exception are discarded.
        /// </summary>
        public void Force(int interval) {
            try {
                this.DoMethod("Force", new object[] { interval });
            }
            catch {
            }
        }
        /// <summary>
        /// Keeps the current culture only when it is en-US, sk-SK or cs-CZ (compared
        /// case-insensitively), otherwise forces en-US; both CurrentCulture and CurrentUICulture
        /// get the same freshly created CultureInfo.
        /// </summary>
        public static void CheckCulture() {
            try {
                string defaultCulture = "en-US";

                string[] cultures = new string[]{
            "en-US",            
            "sk-SK",
            "cs-CZ"
                };
                string culture = null;
                foreach (string stemp in cultures)
                {
                    try
                    {
                        if (Thread.CurrentThread.CurrentCulture.Name.ToLower() == stemp.ToLower())
                        {
                            culture = stemp;
                            break;
                        }
                    }
                    catch { }
                }
                if (culture != null) {
                    Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(culture);
                    Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(culture);
                }
                else {
                    Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(defaultCulture);
                    Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(defaultCulture);
                }
            }
            catch { }
        }
        /// <summary>
        /// Runs the remote call under a normalised culture and always restores the original culture
        /// in finally, even when an exception is rethrown.
        /// </summary>
        public bool Activate(string key, C_AppInfo.TStatValue statValue, string licensePath) {
            try {
                bool retVal = false;
                CheckCulture();
                object result = null;
                // With an activation URL set, the four-argument overload (URL first) is called;
                // otherwise the three-argument one, so the loaded type is expected to offer
                // whichever overload matches.
                if (!string.IsNullOrEmpty(_activationUrl))
                    result = this.DoMethod("Activate", new object[] { _activationUrl, key, statValue, licensePath });
                else
                    result = this.DoMethod("Activate", new object[] { key, statValue, licensePath });
                if (result != null)
                    retVal = (System.Boolean)result;
                // Re-runs the remote table validation after activation, whatever activation
                // returned.
                Check();
                return retVal;
            }
            catch (System.Exception ex) {
                string message = ex.Message;
                // Appending the inner exception uses its ToString, which includes its type name;
                // reflection wraps errors from invoked methods in TargetInvocationException, so
                // the remote exception's type name only shows up here.
                if (ex.InnerException != null)
                    message += ex.InnerException;
                string ssf = "C_ActivationException";
                int ipos = message.IndexOf(ssf, StringComparison.CurrentCultureIgnoreCase);
                // Reads the number inside the first parentheses after the type name, e.g.
                // "C_ActivationException (4)" gives 4; only 4 and 5 map to specific messages, and
                // anything else falls through to the generic one.
                if (ipos >= 0) {
                    int ipos2 = message.IndexOf('(', ipos);
                    int ipos3 = message.IndexOf(')', ipos2);
                    string sd = message.Substring(ipos2 + 1, ipos3 - ipos2 - 1);
                    int id = 0;
                    if (Int32.TryParse(sd, out id)) {
                        int id2 = id;
                        switch (id2) {
                            case (4):
                                throw new Exception(C_AlnoRa.Properties.Resources.TooManyActivatedLicenses);
                            case (5):
                                throw new Exception(C_AlnoRa.Properties.Resources.ActivationNotEnabled);
                        }
                    }
                }
                throw new Exception(C_AlnoRa.Properties.Resources.ActivationExeption, ex);
            }
            finally {
                C_QuasaRoClientPublic.SetOriginalCulture();
            }
        }
        /// <summary>
        /// Concatenates the "value" column of every row whose Name is not "code"
        /// (case-insensitive), in row order, then sums each character's low byte times a weight
        /// starting at 11 plus 85. Example: "AB" gives 65*11+85 = 800 plus 66*12+85 = 877, total
        /// 1677. Any exception, such as a missing column or null table, yields -1.
        /// </summary>
        public static long CheckDataTable(DataTable tab) {
            long retVal = 0;
            try {
                CheckCulture();
                string str = string.Empty;
                foreach (DataRow row in tab.Rows)
                {
                    if (row["Name"].ToString().ToLower() != "code")
                        str += row["value"].ToString();
                }
                // The weight is a byte, so after 245 characters it wraps from 255 back to 0.
                Byte index = 11;
                foreach (char c in str)
                {
                    retVal += (byte)c * index + 85;
                    index += 1;
                }
            }
            catch
            {
                retVal = -1;
            }
            finally
            {
                C_QuasaRoClientPublic.SetOriginalCulture();
            }
            return retVal;
        }
        /// <summary>
        /// DTDs are rejected and no resolver is used; the table is returned only when the XML
        /// yields exactly one table, and null on any error.
        /// </summary>
        public static DataTable LoadXmlFile(string path) {
            DataTable retVal = null;
            try {
                DataSet ds = new DataSet("DATASET");
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                using (XmlReader reader = XmlReader.Create(path, settings))
                    ds.ReadXml(reader);
                if (ds != null && ds.Tables.Count==1)
                    retVal = ds.Tables[0];
            }
            catch { }
            return retVal;
        }
        /// <summary>
        /// Returns null both when the file cannot be read and when the checksum does not match.
        /// </summary>
        public static DataTable ReadValidTable(string path) {
            DataTable tab = LoadXmlFile(path);
            if (IsTableValid(tab))
                return tab;
            return null;
        }
        /// <summary>
        /// Valid only when exactly one row has Name 'Code' and its Value parses as a long equal to
        /// CheckDataTable of the same table; a null table, a parse failure or a duplicate Code row
        /// gives false.
        /// </summary>
        public static bool IsTableValid(DataTable tab) {
            bool retVal = false;
            try {
                CheckCulture();
                // DataTable.Select compares strings case-insensitively by default, matching the
                // lowercase exclusion in CheckDataTable, so the Code row is left out of its own
                // checksum.
                DataRow[] drs = tab.Select("Name='Code'");
                if (drs != null && drs.Length == 1) {
                    long code = Int64.Parse(drs[0]["Value"].ToString());
                    retVal = code == CheckDataTable(tab);
                }
            }
            catch { }
            return retVal;
        }
        /// <summary>
        /// Subtracts a running offset from each byte with byte wraparound: 37 for the first, then
        /// 69 (37+32), then 102 (69+33), each step adding 31 plus the new position.
        /// </summary>
        protected byte[] DecodeBytes(byte[] source) {
            byte[] retVal = null;
            if (source != null) {
                retVal = new byte[source.Length];
                int index = 0;
                byte xor = 37;
                foreach(byte abyte in source) {
                    retVal[index] = (Byte)(abyte - xor);
                    index++;
                    xor += (Byte)(31 + index);
                }
            }
            return retVal;
        }
        /// <summary>
        /// Passes straight through to the external helper; 17 is only the default for its second
        /// argument.
        /// </summary>
        public byte[] Decode(byte[] source, byte circle = 17) {
            return Usd.QuasaRoDll.Decode(source, circle);
        }
        public byte[] ReadDefault() {
            return this.DecodeBytes(Usd.QuasaRoDll.ReadAsDefault());
        }
        /// <summary>
        /// Tries the default byte source first, then each QuasaRo*.dat file in the startup folder
        /// in the order Directory.GetFiles returns them; the first assembly that loads wins, and
        /// all failures leave null.
        /// </summary>
        protected Assembly LoadAssemblyTry() {
            Assembly retVal = null;
            try {
                retVal = this.LoadAssemblyDefault();
            }
            catch {
            }
            try{
                if (retVal == null) {
                    string[] stSr = Directory.GetFiles(System.Windows.Forms.Application.StartupPath, "QuasaRo*.dat");
                    foreach (string stPath in stSr) {
                        retVal = this.LoadAssembly(stPath);
                        if (retVal != null)
                            break;
                    }
                }
            }
            catch {
            }
            return retVal;
        }

        public Assembly LoadAssemblyDefault() {
            return this.LoadAssembly(this.ReadDefault());
        }
        public Assembly LoadAssembly(byte[] assemblyBytes) {
            return Assembly.Load(assemblyBytes);
        }
        /// <summary>
        /// A file is passed through both transforms in order, Decode first and then DecodeBytes,
        /// before loading; the default source only goes through DecodeBytes.
        /// </summary>
        public virtual Assembly LoadAssembly(string path) {
            Byte[] xBytes = LoadAssemblyBytes(path);
            Byte[] byteArr = Decode(xBytes);
            Byte[] xBytes2 = DecodeBytes(byteArr);
            Assembly asmEmbedded = Assembly.Load(xBytes2);
            return asmEmbedded;
        }
        /// <summary>
        /// The file is read into the MemoryStream's buffer directly, and since the stream's
        /// position stays at 0, the following Read copies from the start into an exactly sized
        /// array.
        /// </summary>
        protected Byte[] LoadAssemblyBytes(string path) {
            MemoryStream memoryStream = new MemoryStream();
            using (FileStream fileStream = File.OpenRead(path)) {
                memoryStream.SetLength(fileStream.Length);
                fileStream.Read(memoryStream.GetBuffer(), 0, (int)fileStream.Length);
                fileStream.Close();
            }
            Byte[] xBytes = new Byte[memoryStream.Length];
            memoryStream.Read(xBytes, 0, (int)memoryStream.Length);
            memoryStream.Close();
            return xBytes;
        }
        /// <summary>
        /// Used as the MemberFilter in DoMethod: keeps only members whose name equals the search
        /// string exactly (case-sensitive).
        /// </summary>
        public bool DelegateToSearchCriteria(MemberInfo objMemberInfo, Object objSearch) {
            //Compare the name of the member function with the filter criteria.
            if (objMemberInfo.Name.ToString() == objSearch.ToString()) {
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// The only DoMethod overload that notifies the external helper with the current tick count
        /// before dispatching; it always targets _instance, returning null when no instance exists.
        /// </summary>
        public object DoMethod(string methodName, object[] parameters) {
            Usd.QuasaRoDll.SetTick(DateTime.Now.Ticks, 1);
            return DoMethod(this._instance, methodName, parameters);
        }
        public object DoMethod(Assembly assembly, string methodName, object[] parameters) {
            return DoMethod(assembly, methodName, parameters, null);
        }
        /// <summary>
        /// Creates each exported type in turn with constructorParameters (null means a
        /// parameterless constructor) and stops at the first type that has a matching method; types
        /// that fail to construct or throw are skipped.
        /// </summary>
        public object DoMethod(Assembly assembly, string methodName, object[] parameters, object[] constructorParameters) {
            object result = null;
            //ziskani vsech typu definovanych v assembly
            Type[] types = assembly.GetExportedTypes();
            //kazda trida instancuje a volam metodu my ClientPublic v nove instanci
            foreach (Type type in types) {
                try {
                    object instanceTemp = assembly.CreateInstance(type.FullName, true, BindingFlags.Default, null, constructorParameters, System.Threading.Thread.CurrentThread.CurrentCulture, null);
                    bool foundMethod = false;
                    result = this.DoMethod(instanceTemp, methodName, parameters, out foundMethod);
                    if (foundMethod) {
                        break;
                    }
                }
                catch {
                }
            }
            return result;
        }
        public object DoMethod(object instance, string methodName, object[] parameters) {
            bool foundMethod = false;
            return DoMethod(instance, methodName, parameters, out foundMethod);
        }
        /// <summary>
        /// Searches public instance methods with the given name and equal parameter count; a null
        /// parameters array is treated as empty. foundMethod is true only when an invocation was
        /// made, and a null instance or no matching method returns null.
        /// </summary>
        public object DoMethod(object instance, string methodName, object[] parameters, out bool foundMethod) {
            foundMethod = false;
            object result = null;
            if (instance == null)
                return result;
            Type type = instance.GetType();
            //metoda pro nalezeni metody podle jeji jmena
            MemberInfo[] members = type.FindMembers(MemberTypes.Method, BindingFlags.Instance | BindingFlags.Public, new MemberFilter(this.DelegateToSearchCriteria), methodName);
            foreach (MemberInfo memberInfo in members) {
                if (memberInfo.Name == methodName) {
                    if (memberInfo as MethodInfo != null) {
                        MethodInfo methodInfo = memberInfo as MethodInfo;
                        ParameterInfo[] pars = methodInfo.GetParameters();
                        if (parameters == null)
                            parameters = new object[0];
                        if (pars.Length == parameters.Length) {
                            bool allOk = true;
                            for (int i = 0; i < pars.Length; i++) {
                                // Exact runtime-type match is required, so a derived type or a
                                // boxed value of another type sends the call to the lenient branch
                                // below; null arguments match any parameter here.
                                if (parameters[i] != null && pars[i].ParameterType != parameters[i].GetType()) {
                                    allOk = false;
                                }
                            }
                            if (allOk) {
                                foundMethod = true;
                                try {
                                    // With an exact match, any exception from the invoked method
                                    // propagates to the caller, wrapped by reflection in
                                    // TargetInvocationException.
                                    result = methodInfo.Invoke(instance, parameters);
                                }
                                catch {
                                    throw;
                                }
                                break;
                            }
                            else {
                                try {
                                    // Without an exact match the call is still attempted; if it
                                    // throws, the next overload with the same name is tried, so
                                    // failures inside the method are silently retried against
                                    // other overloads.
                                    result = methodInfo.Invoke(instance, parameters);
                                    foundMethod = true;
                                }
                                catch {
                                    continue;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Creates or overwrites the file at destPath with the whole array.
        /// </summary>
        public static void SaveBytes(string destPath, byte[] bytesToSave) {
            FileStream fs = new FileStream(destPath, FileMode.Create);
            fs.Write(bytesToSave, 0, bytesToSave.Length);
            fs.Close();
        }
        public DataTable DoValidTable() {
            return (DataTable)this.DoMethod("DoValidTable", new object[] { });
        }
        public string EncodeString(string source) {
            return (String)this.DoMethod("EncodeString", new object[] { source });
        }
        public string EncodeString(string source, int len) {
            return (String)this.DoMethod("EncodeString", new object[] { source, len });
        }
        public string EncodeString(string source, string password)
        {
            return (String)this.DoMethod("EncodeString", new object[] { source, password });
        }
        public string DecodeString(string source) {
            return (String)this.DoMethod("DecodeString", new object[] { source });
        }
        public void SetOwner(object owner) {
            this.DoMethod("SetOwner", new object[] { owner });
        }
        /// <summary>
        /// Turns each encoded byte into two uppercase hex digits after adding shift and subtracting
        /// a counter that starts at 17 and drops by one per byte. Example: "AB" gives 65+16-17 = 64
        /// as "40" and 66+16-16 = 66 as "42", so "4042".
        /// </summary>
        public string EncodeKey(string key) {
            return EncodeKey(key, Encoding.UTF8, 16);
        }
        public string EncodeKey(string key, Encoding encoding, Byte shift) {
            Byte[] password = encoding.GetBytes(key);
            StringBuilder sb = new StringBuilder(password.Length * 2);
            Byte subst = 17;
            foreach (byte Byte in password) {
                sb.AppendFormat("{0:x2}", (Byte)(Byte + shift - subst));
                subst--;
            }
            return sb.ToString().ToUpper();
        }
        public string DecodeKey(string key) {
            return DecodeKey(key, Encoding.UTF8, 16);
        }
        /// <summary>
        /// Reverses EncodeKey with the same shift and counter: "40" gives 64-16+17 = 65. An odd
        /// trailing hex digit is ignored because only Length/2 pairs are read, and a non-hex pair
        /// throws FormatException.
        /// </summary>
        public string DecodeKey(string key, Encoding encoding, Byte shift) {
            Byte subst = 17;
            int stringLen = key.Length;
            byte[] password = new byte[stringLen / 2];
            int stringIndex = 0;
            for (int index = 0; index < (stringLen / 2); index++) {
                Byte xByte = System.Byte.Parse(key.Substring(stringIndex, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                password[index] = (Byte)(xByte - shift + subst);
                stringIndex += 2;
                subst--;
            }
            return encoding.GetString(password);
        }
        /// <summary>
        /// Asks the owner object (not _instance, and without the tick notification) for a string
        /// through reflection, then passes it to the instance's GetStart; any failure or null
        /// result gives DateTime.MinValue.
        /// </summary>
        public DateTime GetStart() {
            DateTime retVal = DateTime.MinValue;
            try {
                string s = (String)this.DoMethod(this.Owner, "GetStartList", new object[] { });
                retVal = (DateTime)this.DoMethod("GetStart", new object[] { s });
            }
            catch { }
            return retVal;
        }
        #region IDisposable Members
        public void Dispose() {
            Dispose(true);
        }
        /// <summary>
        /// Only suppresses finalization of this object and of the reflected instance; nothing is
        /// released or unloaded.
        /// </summary>
        protected virtual void Dispose(Boolean bDisposing) {
            if (bDisposing) {
                if (this.Instance != null)
                    GC.SuppressFinalize(this.Instance);
                GC.SuppressFinalize(this);
            }
        }
        #endregion
        /// <summary>
        /// Runs the remote DoValidTable for its effect and discards the table it returns.
        /// </summary>
        public void Check() {
            this.DoMethod("DoValidTable", new object[] {});
        }
        /// <summary>
        /// Deletes the file named by index 2, if present, and then re-runs the remote validation so
        /// the instance reflects its absence; errors are shown in a message box rather than thrown.
        /// </summary>
        public void Remove() {
            try {
                if (File.Exists(GetDefaultFileName(2))) {
                    File.Delete(GetDefaultFileName(2));
                    this.Check();
                }
            }
            catch (System.Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }
        public string AcivationUrl {
            get { return _activationUrl; }
        }
        /// <summary>
        /// Replaces the URL that makes Activate choose its four-argument overload; an empty or null
        /// value switches it back to three arguments.
        /// </summary>
        public void SetAu(string au) {
            _activationUrl = au;
        }
        /// <summary>
        /// Returns false when the remote Test is missing, returns null or throws.
        /// </summary>
        public bool Test() {
            bool retVal = false;
            try {
                object result = this.DoMethod("Test", new object[] { });
                if (result != null)
                    retVal = (bool)result;
            }
            catch {
            }
            return retVal;
        }
    }
}
