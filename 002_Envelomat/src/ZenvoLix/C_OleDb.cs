/*
 * Builds Jet OLE DB connection strings for Access, dBASE or Paradox from a database type and a
 * data path. It keeps one connection object that is disposed and recreated whenever the string,
 * type or path changes. Static helpers create OleDb commands and OleDb or SqlClient data adapters
 * with generated insert, update and delete commands, and pull the data path out of a connection
 * string. GetTables lists tables by running the schema query on a BackgroundWorker while the
 * calling thread pumps Windows messages. It waits up to six seconds per attempt and makes at most
 * two attempts.
 */
using System;

namespace ZenvoLix
{
    public class C_OleDb : System.ComponentModel.Component
    {
        public enum DbTypeEnum
        {
            Dbf,
            Paradox,
            Access
        }

        private System.ComponentModel.IContainer components;

        private DbTypeEnum _dbType;
        /// <summary>
        /// Each template receives the data path as {0}. For Access that is a database file; for
        /// dBASE it is a folder whose .DBF files are the tables.
        /// </summary>
        private string _connectionStringAccess = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source={0}";
        private string _connectionStringDbf = "Provider=Microsoft.Jet.OLEDB.4.0; Extended Properties=DBASE IV; Data Source={0};";
        private string _connectionStringParadox = "Provider=Microsoft.Jet.OLEDB.4.0;Extended Properties=Paradox 5.x; Data Source={0}";
        private string _connectionString = "";
        private string _dataPath = "";

        public C_OleDb()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only records the type. No connection string or connection exists until DataPath, DbType,
        /// ConnectionString or CreateConnectionString is used.
        /// </summary>
        public C_OleDb(DbTypeEnum dbType)
        {
            InitializeComponent();
            _dbType = dbType;
        }

        public C_OleDb(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        [System.ComponentModel.Browsable(true)]
        public string ConnectionString
        {
            get { return _connectionString; }
            set
            {
                _connectionString = value;
                //check db type
                _dbType = DbTypeEnum.Access;
                if (_connectionString != null)
                {
                    if(_connectionString.IndexOf("Extended Properties=Paradox", StringComparison.CurrentCultureIgnoreCase) >= 0)
                        _dbType = DbTypeEnum.Paradox;
                    if(_connectionString.IndexOf("Extended Properties=DBASE", StringComparison.CurrentCultureIgnoreCase) >= 0)
                        _dbType = DbTypeEnum.Dbf;
                }
                //
                System.Windows.Forms.Application.DoEvents();
                // The connection is rebuilt each time the string is set; the old one is disposed.
                if (_dbConnection != null) _dbConnection.Dispose();
                _dbConnection = CreateDbConnection();
                System.Windows.Forms.Application.DoEvents();
            }
        }

        public void CreateConnectionString()
        {
            CreateConnectionString(_dbType, _dataPath);
        }

        /// <summary>
        /// Writes the field rather than the ConnectionString property, so the type comes from the
        /// argument and is not re-detected. The arguments are not stored in DbType or DataPath.
        /// Paradox with C:\data gives "...Extended Properties=Paradox 5.x; Data Source=C:\data".
        /// </summary>
        public string CreateConnectionString(DbTypeEnum dbType, string dataPath)
        {
            switch(dbType)
            {
                case DbTypeEnum.Paradox:
                    _connectionString = string.Format(_connectionStringParadox, dataPath);
                    break;
                case DbTypeEnum.Dbf:
                    _connectionString = string.Format(_connectionStringDbf, dataPath);
                    break;
                default:  //Access
                    _connectionString = string.Format(_connectionStringAccess, dataPath);
                    break;
            }
            if (_dbConnection != null) _dbConnection.Dispose();
            _dbConnection = CreateDbConnection();
            return _connectionString;
        }


        [System.ComponentModel.Browsable(true)]
        public DbTypeEnum DbType
        {
            get { return _dbType; }
            // Each of these setters rebuilds the string and connection from both current fields.
            // Setting DbType and then DataPath therefore builds twice, and only the second build
            // carries the new path.
            set
            {
                _dbType = value;
                CreateConnectionString();
            }
        }
        [System.ComponentModel.Browsable(true)]
        public string DataPath
        {
            get { return _dataPath; }
            set
            {
                _dataPath = value;
                CreateConnectionString();
            }
        }

        public System.Data.Common.DbConnection CreateDbConnection() { return CreateDbConnection(ConnectionString);}

        /// <summary>
        /// If the OleDbConnection constructor rejects the string, the exception is swallowed and
        /// null is returned, so callers must check for null.
        /// </summary>
        public static System.Data.Common.DbConnection CreateDbConnection(string connectionString)
        {
            System.Data.OleDb.OleDbConnection conn = null;
            try
            {
                conn = new System.Data.OleDb.OleDbConnection(connectionString);
                if(conn != null)
                    conn.ResetState();
            }
            catch{}
            return conn;
        }

        /// <summary>
        /// Each connection string rebuild disposes this connection and replaces it, including a
        /// connection assigned through the property.
        /// </summary>
        private System.Data.Common.DbConnection _dbConnection;
        public System.Data.Common.DbConnection DbConnection { get
        { return _dbConnection; } set
        { _dbConnection = value; }}
            
        public static System.Data.Common.DbCommand CreateDbCommand(string sql, System.Data.Common.DbConnection connection) 
        {
            return CreateDbCommand(sql, connection, null);
        }
        
        /// <summary>
        /// Returns null for any connection that is not an OleDbConnection, SqlClient included. A
        /// transaction that is not an OleDbTransaction becomes null through as, so the command is
        /// built without one.
        /// </summary>
        public static System.Data.Common.DbCommand CreateDbCommand(string sql, System.Data.Common.DbConnection connection, System.Data.Common.DbTransaction dbTransaction)
        {
            System.Data.OleDb.OleDbConnection oleDbConnection = connection as System.Data.OleDb.OleDbConnection;
            if(oleDbConnection != null)
            {
                if(dbTransaction != null)
                    return new System.Data.OleDb.OleDbCommand(sql, oleDbConnection, dbTransaction as System.Data.OleDb.OleDbTransaction);
                else
                    return new System.Data.OleDb.OleDbCommand(sql, oleDbConnection);
            }
            return null;
        }

        /// <summary>
        /// Create a DataAdapter (OleDb, SqlClient), with update parameters
        /// </summary>
        /// <param name="sql">Select SQL-Statement</param>
        /// <param name="dbConnection">OpenedOleDbConnection</param>
        /// <param name="useColumnsForParameterNames">True, if the fieldnames due setting the update SQL-Statements</param>
        public static System.Data.Common.DbDataAdapter CreateDataAdapter(string sql, System.Data.Common.DbConnection dbConnection, bool useColumnsForParameterNames, bool onlySelect = false)
        {
            // The adapter type follows the connection type, and any other connection yields null.
            System.Data.Common.DbDataAdapter dataAdapter = null;
            System.Data.Common.DbCommandBuilder commandBuilder = null;
            System.Data.OleDb.OleDbConnection oleDbConnection = dbConnection as System.Data.OleDb.OleDbConnection;

            if(oleDbConnection != null)
            {
                dataAdapter = new System.Data.OleDb.OleDbDataAdapter(sql, oleDbConnection);
                commandBuilder = new System.Data.OleDb.OleDbCommandBuilder(dataAdapter as System.Data.OleDb.OleDbDataAdapter);
            }
            System.Data.SqlClient.SqlConnection sqlConnection = dbConnection as System.Data.SqlClient.SqlConnection;
            if(sqlConnection != null)
            {
                dataAdapter = new System.Data.SqlClient.SqlDataAdapter(sql, sqlConnection);
                commandBuilder = new System.Data.SqlClient.SqlCommandBuilder(dataAdapter as System.Data.SqlClient.SqlDataAdapter);
            }
            if(dataAdapter != null)
            {
                try
                {
                    // OverwriteChanges makes the generated update and delete commands match rows
                    // by primary key only, not by original values. If a Get call throws, the error
                    // is swallowed and the adapter keeps the commands set before it; a failing
                    // delete generation leaves only the insert command.
                    if(!onlySelect && commandBuilder != null)
                    {
                        commandBuilder.ConflictOption = System.Data.ConflictOption.OverwriteChanges;
                        dataAdapter.InsertCommand = commandBuilder.GetInsertCommand(useColumnsForParameterNames);
                        dataAdapter.DeleteCommand = commandBuilder.GetDeleteCommand(useColumnsForParameterNames);
                        dataAdapter.UpdateCommand = commandBuilder.GetUpdateCommand(useColumnsForParameterNames);
                    }
                }
                catch{}
            }
            return dataAdapter;
        }

        /// <summary>
        /// Get the Source-Database-FileName (abPath for Dbf-, Access, FileName for Paradox)
        /// </summary>
        /// <param name="connectionString">OleDb-ConnectionString</param>
        public static string GetDataPath(string connectionString)
        {
            string dataPath = null;
            try
            {
                // SqlClient parsing is tried first, and a string it accepts yields
                // AttachDBFilename, which is empty when that key is absent. Jet strings carry a
                // Provider key, which SqlConnectionStringBuilder rejects, so they fall through to
                // the OleDb builder.
                System.Data.SqlClient.SqlConnectionStringBuilder connBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder(connectionString);
                dataPath = connBuilder.AttachDBFilename;
            }
            catch
            {
                try
                {
                    System.Data.OleDb.OleDbConnectionStringBuilder connBuilder = new System.Data.OleDb.OleDbConnectionStringBuilder(connectionString);
                    dataPath = connBuilder.DataSource;
                    // Falls back to a Database key when Data Source is missing or empty. If both
                    // builders throw, null is returned.
                    if(string.IsNullOrEmpty(dataPath) && connBuilder["Database"] != null)
                        dataPath = connBuilder["Database"] as string;
                }
                catch{}
            }
            return dataPath;
        }

        public static string GetTablesSql(DbTypeEnum dbType)
        {
            string sql = null;
            switch(dbType)
            {
                case DbTypeEnum.Access:
                    // The second assignment replaces the first, so Access returns the shorter
                    // query filtered on Type and Flags. dBASE and Paradox return null.
                    sql = "SELECT MSysObjects.Name AS table_name\r\nFROM MSysObjects\r\nWHERE (((Left([Name],1))<>\"~\") \r\n        AND ((Left([Name],4))<>\"MSys\") \r\n        AND ((MSysObjects.Type) In (1,4,6)))\r\norder by MSysObjects.Name ";
                    sql = "SELECT MSysObjects.Name AS table_name FROM MSysObjects WHERE Type=1 AND Flags=0";
                    break;
                case DbTypeEnum.Dbf:
                    break;
                case DbTypeEnum.Paradox:
                    //not supported
                    break;
            }
            return sql;
        }

        private System.Data.DataTable _tableSchema;
        private bool _getSchemaIsBusy;
        public System.Data.DataTable GetTables(DbTypeEnum dbType)
        {
            try
            {
                // DoEvents below can run UI handlers that call GetTables again. Such a nested call
                // returns at once with the current, just reset schema field instead of starting
                // more workers.
                if(_getSchemaIsBusy) return _tableSchema;
                _getSchemaIsBusy = true;
                _tableSchema = null;
                //
                for(int i=2; i>0&_tableSchema==null; i--)
                {
                    try
                    {
                        System.ComponentModel.BackgroundWorker backgroundWorkerSchema = new System.ComponentModel.BackgroundWorker();
                        backgroundWorkerSchema.DoWork += new System.ComponentModel.DoWorkEventHandler(backgroundWorkerSchema_DoWork);
                        backgroundWorkerSchema.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(backgroundWorkerSchema_RunWorkerCompleted);
                        backgroundWorkerSchema.RunWorkerAsync(_dbConnection.ConnectionString);
                        DateTime start = DateTime.Now;
                        while(backgroundWorkerSchema.IsBusy & start.AddSeconds(6) > DateTime.Now)
                            System.Windows.Forms.Application.DoEvents();
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // Cleared in finally so an exception cannot leave later calls stuck returning the
                // old field.
                _getSchemaIsBusy = false;
            }
            return _tableSchema;
        }

        private void backgroundWorkerSchema_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // A null result leaves the loop in GetTables free to try again.
            _tableSchema = e.Result as System.Data.DataTable;
        }

        private void backgroundWorkerSchema_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            System.Data.DataTable dataTable = null;
            // The worker builds its own connection from the passed string instead of using the
            // caller's object.
            System.Data.Common.DbConnection connection = new System.Data.OleDb.OleDbConnection((string)e.Argument);

            //for Dbf (GetSchema-Exception workaround)
            bool isDbf = false;
            if(connection is System.Data.OleDb.OleDbConnection)
            {
                // Matches "Extended Properties=DBASE " with a trailing space, as in the dBASE
                // template.
                int idbf = connection.ConnectionString.IndexOf("Extended Properties=DBASE ", StringComparison.CurrentCultureIgnoreCase);
                isDbf  = (idbf >= 0);
            }
            if(isDbf)
            {
                try
                {
                    System.Data.OleDb.OleDbConnectionStringBuilder connBuilder = new System.Data.OleDb.OleDbConnectionStringBuilder(connection.ConnectionString);
                    // For dBASE the table list comes from the .DBF files in the Data Source
                    // folder, so C:\data\ORDERS.DBF gives a row "ORDERS". If the folder can't be
                    // read, the result stays null.
                    string[] files = System.IO.Directory.GetFiles(connBuilder.DataSource, "*.DBF");
                    dataTable = new System.Data.DataTable("Tables");
                    dataTable.Columns.Add("Table_Name");
                    System.Data.DataRow dataRow;
                    foreach(string file in files)
                    {
                        dataRow = dataTable.NewRow();
                        dataRow["Table_Name"] = System.IO.Path.GetFileNameWithoutExtension(file);
                        dataTable.Rows.Add(dataRow);
                    }
                }
                catch{}
            }
            else
            {
                try
                {
                    if(!string.IsNullOrEmpty(connection.ConnectionString))
                    {
                        try
                        {
                            // If opening fails, one retry uses a fresh connection; if that also
                            // throws, the outer catch ends with a null result.
                            if(connection.State == System.Data.ConnectionState.Closed)
                                connection.Open();
                        }
                        catch
                        {
                            connection = new System.Data.OleDb.OleDbConnection(connection.ConnectionString);
                            connection.Open();
                        }
                    }
                    // An empty connection string leaves the connection closed, so the result is
                    // null.
                    if(connection.State != System.Data.ConnectionState.Open)
                    {
                        e.Result = dataTable;
                        return;
                    }
                    try
                    {
                        //Exception OleDb-Provider
                        //+1 : HRESULT vom OLE-DB-Provider für diesen Parameter wird nicht unterstützt.
                        //+2 : es kommt immer wieder beim 'dataTable = connection.GetSchema("Tables");'
                        //        zu einem System.Exception!!
                        //        deshalb workaround mittels backgroundWorkerSchema!
                        try
                        {
                            // GetSchema failures are swallowed, leaving the result null so
                            // GetTables can retry.
                            dataTable = connection.GetSchema("Tables");
                        }
                        catch
                        {}
                    }
                    catch
                    {
                        //ArgumentExceptions bei OleDb-Schema-Abfragen => workaround backgroundWorkerSchema
                    }
                    finally
                    {
                        // Closes the connection opened here whether or not the schema query
                        // succeeded.
                        if(connection != null && connection.State == System.Data.ConnectionState.Open)
                            connection.Close();
                    }
                }
                catch
                {
                }
            }
            e.Result = dataTable;
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
