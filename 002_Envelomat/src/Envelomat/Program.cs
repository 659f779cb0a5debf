using System;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using C_QuasaRo;

namespace Envelomat
{
    public static class Program
    {
        public static FormMain FormMain;

        /// <summary>
        /// The program's licence information; it holds no licence number until activated.
        /// </summary>
        public static C_AppInfo.TStatValue StatValue;

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Start();
            Application.Run(FormMain);
        }

        /// <summary>
        /// Sets the language, creates the program's stat value with its licence client, and the
        /// main window.
        /// </summary>
        public static void Start()
        {
            C_Language.SetLanguage();
            StatValue = new C_AppInfo.TStatValue
            {
                CompanyName = Application.CompanyName,
                ApplicationVersion = Application.ProductVersion,
                Code = "ENV",
                Hid = BitConverter.ToString(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName)), 0, 8).Replace("-", ""),
                PurchaseUrl = "http://shop.vendor.example/envelomat"
            };
            StatValue.UsClientPublic = new C_QuasaRoClientPublic(StatValue, StatValue.Code, StatValue.PurchaseUrl);
            FormMain = new FormMain();
        }
    }
}
