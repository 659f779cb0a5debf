/*
 * Each instance builds its own C_XmlDbTemplateFirebird from C_Data.DbConnection when it is
 * constructed.
 */
namespace Envelomat
{
    public class C_ImportXmlFile
    {
        private C_XmlDbTemplateFirebird _xmlDbTemplate = new C_XmlDbTemplateFirebird(C_Data.DbConnection);
    }
}
