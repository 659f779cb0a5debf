using System.IO;
using System.Xml.Serialization;

namespace C_QuasaRo
{
    /// <summary>
    /// Application and licence information shared by the licence dialogs and the error reports.
    /// </summary>
    public class C_AppInfo
    {
        public class TStatValue
        {
            private string _type = string.Empty;
            private string _name = string.Empty;

            public string CompanyName { get; set; }
            public string ApplicationVersion { get; set; }
            public string Code { get; set; }
            public string Hid { get; set; }
            public string PurchaseUrl { get; set; }
            /// <summary>Licence number; empty while the program is not activated.</summary>
            public string Lic { get; set; }
            public string LicenseOwner { get; set; }
            public bool Valid { get; set; }

            /// <summary>Licence state letters (V valid, C warning, E expired, H hardware changed).</summary>
            public string Type
            {
                get { return _type; }
                set { _type = value ?? string.Empty; }
            }

            /// <summary>Licence name, e.g. Trial or Standard.</summary>
            public string Name
            {
                get { return _name; }
                set { _name = value ?? string.Empty; }
            }

            [XmlIgnore]
            public C_QuasaRoClientPublic UsClientPublic { get; set; }

            public string ToXmlString()
            {
                using (StringWriter writer = new StringWriter())
                {
                    new XmlSerializer(typeof(TStatValue)).Serialize(writer, this);
                    return writer.ToString();
                }
            }
        }
    }
}
