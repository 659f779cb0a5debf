using System.Data.Common;

namespace Envelomat
{
    /// <summary>
    /// The program's database connection.
    /// </summary>
    public static class C_Data
    {
        public static DbConnection DbConnection { get; set; }
    }
}
