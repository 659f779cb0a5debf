/*
 * Chooses the application culture from the per-user Language setting, and exposes the thread
 * culture and UI culture captured when the type's static fields were initialized.
 */
using System.Windows.Forms;


namespace Envelomat
{
	class C_Language
	{
		private static System.Globalization.CultureInfo _originalCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
		private static System.Globalization.CultureInfo _originalUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;

		public static System.Globalization.CultureInfo OriginalUICulture
		{
			get { return C_Language._originalUICulture; }
		}

		public static System.Globalization.CultureInfo OriginalCulture
		{
			get { return C_Language._originalCulture; }
		}

		public static void SetLanguage()
		{
			// A missing setting reads as 0; index 1 selects en-US and 2 selects sk-SK, while 0,
			// other numbers and text that will not parse all fall to en-US.
			string lang = C_Functions.GetUserValueString("Language","0");
			int LanguageIndex = -1;
			if (lang != null)
			{
				try
				{
					LanguageIndex = int.Parse(lang);
				}
				catch { }
			}

			System.Globalization.CultureInfo culture = Application.CurrentCulture;
			switch (LanguageIndex)
			{
				case 1://english
					culture = new System.Globalization.CultureInfo("en-US", true);
					break;

				case 2://slovak
					culture = new System.Globalization.CultureInfo("sk-SK", true);
					break;

				default:
					culture = new System.Globalization.CultureInfo("en-US", true);
					break;
			}
			// The application culture, thread culture and UI culture are all set to the same
			// culture.
			Application.CurrentCulture = culture;
			System.Threading.Thread.CurrentThread.CurrentCulture = culture;
			System.Threading.Thread.CurrentThread.CurrentUICulture = culture;
		}
	}
}
