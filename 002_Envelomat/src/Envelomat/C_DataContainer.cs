using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace Envelomat
{
    /// <summary>
    /// Shared data of the program: theme colours, template folder and content, language.
    /// </summary>
    public static class C_DataContainer
    {
        public static Color ColorLineForeColor { get; set; } = Color.White;

        public static Color ColorLineBackColor { get; set; } = Color.FromArgb(67, 87, 123);

        public static string TemplatesPath { get; set; } = Path.Combine(Application.StartupPath, "Templates");

        /// <summary>
        /// The language C_Language set, as a culture name.
        /// </summary>
        public static string Language
        {
            get { return System.Threading.Thread.CurrentThread.CurrentUICulture.Name; }
        }

        public static string GetCopyrigtText(string language)
        {
            return Properties.Resources.ResourceManager.GetString("CopyrightText", CultureInfo.GetCultureInfo(language));
        }

        /// <summary>
        /// The element table of the template the row names (Temp_Name, Temp_User, Temp_Width,
        /// Temp_Height), read from its file "[U__]name~~WxH.XML" in the template folder; null when
        /// the template has no file.
        /// </summary>
        public static DataTable GetTemplateContent(DataRow templateRow)
        {
            C_TemplateItem row = new C_TemplateItem(templateRow);
            C_TemplateItem file = new C_TemplateItem(row.TemplateName, row.Size) { IsUserTemplate = row.IsUserTemplate };
            string path = Path.Combine(TemplatesPath, file.FileName + ".XML");
            if (!File.Exists(path))
            {
                return null;
            }
            DataSet dataSet = new DataSet();
            dataSet.ReadXml(path);
            return dataSet.Tables.Count > 0 ? dataSet.Tables[0] : new DataTable();
        }
    }
}
