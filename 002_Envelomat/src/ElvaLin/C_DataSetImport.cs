/*
 * Builds empty DataTables whose columns mirror the SourceColumn, .NET type and string length of a
 * SqlParameterCollection, and reads repeated XML elements into one merged DataTable. The three
 * Create methods differ only in table name and share AddColumnsFromParameters. GetXmlDataTable
 * wraps each matching element's inner XML in a DATASET/ROW envelope, lets DataSet.ReadXml infer a
 * schema from it, and merges each inferred first table into the result.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Xml;
using System.IO;

namespace ElvaLin
{
    public class C_DataSetImport
    {
        public static DataTable CreateTableUser(SqlParameterCollection parameters)
        {
            DataTable result = new DataTable("Table_User");
            AddColumnsFromParameters(result, parameters);
            return result;
        }

        public static DataTable CreateTableLicense(SqlParameterCollection parameters)
        {
            DataTable result = new DataTable("Table_License");
            AddColumnsFromParameters(result, parameters);
            return result;
        }

        public static DataTable CreateTableOrderImport(SqlParameterCollection parameters)
        {
            DataTable result = new DataTable("Table_OrderImport");
            AddColumnsFromParameters(result, parameters);
            return result;
        }

        /// <summary>
        /// Each parameter becomes one column named by its SourceColumn, in collection order; a
        /// SqlDbType that C_TypeConvertor.ToNetType throws on falls back to Guid, and a repeated
        /// SourceColumn makes Columns.Add throw.
        /// </summary>
        private static void AddColumnsFromParameters(DataTable result, SqlParameterCollection parameters)
        {
            Type type;
            foreach (SqlParameter param in parameters)
            {
                type = null;
                try
                {
                    type = C_TypeConvertor.ToNetType(param.SqlDbType);
                }
                catch
                {
                    type = typeof(Guid);
                }
                result.Columns.Add(param.SourceColumn, type);
                // Only string columns with a positive Size get MaxLength; for example Size 50
                // gives MaxLength 50, while 0 or a negative size leaves the default.
                if (type == typeof(string) && (param.Size > 0))
                {
                    result.Columns[result.Columns.Count - 1].MaxLength = param.Size;
                }
            }
        }

        public static DataTable GetXmlDataTable(XmlDataDocument xmlDataDocument, string tagName)
        {
            return GetXmlDataTable(xmlDataDocument, tagName, null);
        }

        /// <summary>
        /// A null parentNodeName accepts every element; otherwise the parent name must match
        /// ignoring case, and with no matches the result has no columns or rows.
        /// </summary>
        public static DataTable GetXmlDataTable(XmlDataDocument xmlDataDocument, string tagName, string parentNodeName)
        {
            DataTable result = new DataTable();
            XmlNodeList nodes = xmlDataDocument.GetElementsByTagName(tagName);
            foreach (XmlNode node in nodes)
            {
                DataSet dataSet = new DataSet(tagName);
                if (parentNodeName == null || node.ParentNode == null || parentNodeName.ToLower() == node.ParentNode.Name.ToLower())
                {
                    // The envelope turns each child element of the node into a column of one row,
                    // and Merge adds columns that earlier rows lacked.
                    dataSet.ReadXml(new StringReader("<DATASET><ROW>" + node.InnerXml + "</ROW></DATASET>"));
                    if (dataSet != null && dataSet.Tables.Count > 0)
                    {
                        result.Merge(dataSet.Tables[0]);
                        result.TableName = tagName;
                    }
                }
            }
            return result;
        }
    }
}
