// Stand-in for the FastReport report engine: the locale (language) of the engine's texts.
using System.IO;
using System.Xml;

namespace FastReport.Utils
{
    /// <summary>
    /// The locale of the engine's texts.
    /// </summary>
    public static class Res
    {
        public static string LocaleFolder { get; set; } = "";

        /// <summary>The name of the loaded locale; English until a locale file is loaded.</summary>
        public static string LocaleName { get; private set; } = "English";

        /// <summary>
        /// Reads a locale file, an XML file whose root element names the locale, e.g.
        /// &lt;Locale Name="Slovak"&gt;; a missing file throws as File.OpenRead does.
        /// </summary>
        public static void LoadLocale(string fileName)
        {
            XmlDocument document = new XmlDocument();
            using (FileStream stream = File.OpenRead(fileName))
            {
                document.Load(stream);
            }
            LocaleName = document.DocumentElement.GetAttribute("Name");
        }
    }
}
