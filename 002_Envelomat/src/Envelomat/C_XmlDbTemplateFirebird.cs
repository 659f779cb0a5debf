using System.Data.Common;

namespace Envelomat
{
    /// <summary>
    /// XML import template bound to a database connection.
    /// </summary>
    public class C_XmlDbTemplateFirebird
    {
        private DbConnection _dbConnection;

        public C_XmlDbTemplateFirebird(DbConnection dbConnection)
        {
            _dbConnection = dbConnection;
        }
    }
}
