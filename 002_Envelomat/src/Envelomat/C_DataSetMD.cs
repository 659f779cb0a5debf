/*
 * Loads a master table and its detail tables from a database into this DataSet and writes changes
 * back through cached data adapters. Fill finds the master table from the DataRelations, fills it
 * through a per-table adapter and binds it to a BindingSource, whose PositionChanged handler
 * reloads each child table with the rows of the current master row. FillMD instead loads every
 * listed detail table at once, with queries built from the master SQL, and switches that position
 * loading off. All adapters live in a static dictionary keyed by table name and shared by every
 * instance, and Update(DbConnection) saves changed rows through the same adapters inside one
 * transaction. The connection, SQL, parameters and master table set by Fill are kept in fields
 * that ReloadData, FillTable and the position handler read later.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Data.Common;

namespace Envelomat
{
    public class C_DataSetMD : DataSet
    {
        #region Definitions

        /// <summary>
        /// Created by the first Fill that finds a master table and reused by every later Fill, so
        /// the same BindingSource object stays in place for bound controls.
        /// </summary>
        private BindingSource _bindingSourceMaster;
        /// <summary>
        /// Set by the position handler to the BindingSource's current row, or null when there is
        /// none; the detail queries take their parent values from it.
        /// </summary>
        private DataRowView _dataRowViewMaster;
        /// <summary>
        /// The first table returned by DetectMasterTables, set again on each Fill that finds at
        /// least one table.
        /// </summary>
        private DataTable _tableMaster;
        /// <summary>
        /// The cached adapter of the master table, which is also held in the static cache under the
        /// table's name.
        /// </summary>
        private DbDataAdapter _dbDataAdapterMaster;
        /// <summary>
        /// Kept by Fill or the DbConnection setter, and used by ReloadData, by FillTable without a
        /// connection and by the position handler.
        /// </summary>
        private DbConnection _dbConnection;

        /// <summary>
        /// SQL and parameters of the last Fill, kept so that ReloadData can repeat it.
        /// </summary>
        private string _sqlMaster;
        private List<DbParameter> _parameters;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Event arguments for OnBeforeSelectChildTable: a handler may replace Sql or set Cancel,
        /// and the position handler reads both back after raising the event.
        /// </summary>
        public class TSelectChildTable : EventArgs
        {
            private bool _cancel;
            private DataTable _table;
            private string _sql;

            /// <summary>
            /// Cancel starts as false, so the child table is loaded unless a handler sets it.
            /// </summary>
            public TSelectChildTable(string sql, DataTable table)
            {
                _sql = sql;
                _table = table;
            }

            public bool Cancel
            {
                get { return _cancel; }
                set { _cancel = value; }
            }

            public DataTable Table
            {
                get { return _table; }
            }

            public string Sql
            {
                get { return _sql; }
                set { _sql = value; }
            }
        }

        /// <summary>
        /// All other tables, systableren... from designer.
        /// </summary>
        Dictionary<string, BindingSource> _bindingSources = new Dictionary<string, BindingSource>();
        /// <summary>
        /// Snapshots of Tables and Relations, rebuilt from scratch on each collection change and
        /// exposed through TablesDesigner and RelationsDesigner.
        /// </summary>
        List<DataTable> _tablesDesigner = new List<DataTable>();
        List<DataRelation> _relationsDesigner = new List<DataRelation>();

        /// <summary>
        /// static dictionary of all dataadapter at the dataset. This is used for updating from designer.
        /// </summary>
        private static Dictionary<string, DbDataAdapter> _dataAdapters = new Dictionary<string, DbDataAdapter>(StringComparer.CurrentCultureIgnoreCase);

        /// <summary>
        /// If true details of master dataset will be filled. Otherwise not.
        /// </summary>
        private bool _fillDetailsOnPosition = true;

        #endregion

        #region Events and Handlers

        /// <summary>
        /// Raised only at the end of the first Fill that creates the master BindingSource, after
        /// the master rows are loaded, so handlers can attach controls to BindingSourceMaster.
        /// </summary>
        public event EventHandler OnBindingSourceMasterBound;

        /// <summary>
        /// Raised after each run of the position handler from its finally block, so it also fires
        /// when loading the details throws.
        /// </summary>
        public event EventHandler OnBindinSourceMasterPositionChanged;

        /// <summary>
        /// Raised for each child relation before its rows are loaded, carrying the generated SQL
        /// and the child table.
        /// </summary>
        public event EventHandler<TSelectChildTable> OnBeforeSelectChildTable;

        /// <summary>
        /// Raised after ReloadData has refilled the master and its details.
        /// </summary>
        public event EventHandler OnReloadData;

        #endregion

        #region Init

        public C_DataSetMD()
            : base()
        {
            // Errors during setup are passed to C_Exception.ShowException instead of leaving the
            // constructor.
            try
            {
                Init();
            }
            catch (Exception exception)
            {
                C_Exception.ShowException(exception, true);
            }
        }

        /// <summary>
        /// Konstruktor for designer.
        /// </summary>
        /// <param name="container"></param>
        public C_DataSetMD(System.ComponentModel.IContainer container)
            : base()
        {
            try
            {
                // Adding this DataSet to the container lets the container dispose it along with
                // its other components.
                container.Add(this);
                Init();
            }
            catch (Exception exception)
            {
                C_Exception.ShowException(exception, true);
            }
        }

        /// <summary>
        /// Subscribes to changes of Tables and Relations so that the designer lists follow every
        /// later add or remove.
        /// </summary>
        private void Init()
        {
            InitializeComponent();

            this.Tables.CollectionChanged += new System.ComponentModel.CollectionChangeEventHandler(Tables_CollectionChanged);
            this.Relations.CollectionChanged += new System.ComponentModel.CollectionChangeEventHandler(Relations_CollectionChanged);
        }
        /// <summary>
        /// Fill overwrites this value with its own connection argument.
        /// </summary>
        public DbConnection DbConnection
        {
            get { return _dbConnection; }
            set { _dbConnection = value; }
        }

        /// <summary>
        /// The list is rebuilt from all current relations rather than applying only the single
        /// change described by e.
        /// </summary>
        void Relations_CollectionChanged(object sender, System.ComponentModel.CollectionChangeEventArgs e)
        {
            _relationsDesigner.Clear();
            foreach (DataRelation dataRelation in this.Relations)
            {
                _relationsDesigner.Add(dataRelation);
            }
        }

        void Tables_CollectionChanged(object sender, System.ComponentModel.CollectionChangeEventArgs e)
        {
            try //nicht unbedingt notwenig, aber im runtimemodus nicht erforderlich
            {
                _tablesDesigner.Clear();
                foreach (DataTable dataTable in this.Tables)
                {
                    _tablesDesigner.Add(dataTable);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// True after Fill and false after FillMD; the position handler loads details only while it
        /// is true. Setting it back to true after FillMD makes the next position change replace the
        /// FillMD details with those of the current row only.
        /// </summary>
        public bool FillDetailsOnPosition
        {
            get { return _fillDetailsOnPosition; }
            set { _fillDetailsOnPosition = value; }
        }

        public DataRowView DataRowViewMaster
        {
            get { return _dataRowViewMaster; }
            set { _dataRowViewMaster = value; }
        }

        public DbDataAdapter DbDataAdapterMaster
        {
            get { return _dbDataAdapterMaster; }
        }

        /// <summary>
        /// The setter replaces the static cache for every instance; a dictionary passed in keeps
        /// its own key comparer instead of the case-insensitive one created here.
        /// </summary>
        public Dictionary<string, DbDataAdapter> DataAdapters
        {
            get { return C_DataSetMD._dataAdapters; }
            set { C_DataSetMD._dataAdapters = value; }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Null until a Fill finds a master table.
        /// </summary>
        public DataTable TableMaster
        {
            get { return _tableMaster; }
        }


        /// <summary>
        /// Null until the first Fill that finds a master table; OnBindingSourceMasterBound
        /// announces when it is ready.
        /// </summary>
        public BindingSource BindingSourceMaster
        {
            get { return _bindingSourceMaster; }
        }

        #endregion


        #region Fill
        /// <summary>
        /// Fill data detected automatically from foreign key from uneven tables as details of sql.
        /// </summary>
        /// <param name="sqlMaster"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public void FillMD(DbConnection dbConnection, string sqlMaster, List<DbParameter> parameters = null)
        {
            // The other overload loads the details itself and leaves their loading on a position
            // change switched off until a later Fill.
            _fillDetailsOnPosition = false;
            try
            {
                // The other overload is called once per detected master, each time with one
                // C_TableDetail per child relation of that master and the master's name set
                // explicitly.
                List<DataTable> masterTables = DetectMasterTables();
                foreach (DataTable table in masterTables)
                {
                    if (masterTables.Count > 0)
                    {
                        List<C_TableDetail> detailTables = new List<C_TableDetail>();
                        // Only the first column pair of each relation is used. Each relation of the
                        // current master table becomes one of its details.
                        foreach (DataRelation relation in table.ChildRelations)
                        {
                            //note at relation.ChildTable.TableName I had a bug because it wasn't yet proofed if there are many columns.
                            C_TableDetail tableDetail = new C_TableDetail(relation.ChildTable.TableName, relation.ParentColumns[0].ColumnName, relation.ChildColumns[0].ColumnName, null, null, table.TableName);
                            detailTables.Add(tableDetail);
                        }
                        FillMD(dbConnection, sqlMaster, detailTables, parameters);
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Fills the master through Fill, then replaces each listed detail table's rows with the
        /// rows that belong to any row of the master query, not only to the current one. The where
        /// clause of sqlMaster is cut out and reused in each detail query, so the details follow
        /// the same filter as the master.
        /// </summary>
        public virtual void FillMD(DbConnection dbConnection, string sqlMaster, List<C_TableDetail> detailTables, List<DbParameter> parameters = null)
        {
            DbTransaction dbTransaction = null;
            try
            {
                this.Clear();

                #region Get where clause from sql.
                string sqlWhereMaster = null;
                try
                {
                    if (!string.IsNullOrEmpty(sqlMaster))
                    {
                        // Worked example: for "Select * From Orders where Id = @id order by Date"
                        // the text from " where " up to " order by " is taken, giving " where Id =
                        // @id". The search ignores case and uses the first occurrence in the text.
                        int index = sqlMaster.IndexOf(" where ", StringComparison.CurrentCultureIgnoreCase);
                        if (index > 0)
                        {
                            int indexOrderBy = sqlMaster.IndexOf(" order by ", StringComparison.CurrentCultureIgnoreCase);
                            if (indexOrderBy < 0)
                            {
                                sqlWhereMaster = sqlMaster.Substring(index);
                            }
                            else
                            {
                                // If " order by " stands before " where ", the length is negative
                                // and Substring throws; the empty catch then leaves sqlWhereMaster
                                // null, and the IN form below is used.
                                sqlWhereMaster = sqlMaster.Substring(index, indexOrderBy - index);
                            }
                        }
                    }
                }
                catch
                { }
                #endregion

                // Fill stores the connection, SQL and parameters for ReloadData, fills the master
                // and runs the position handler once, which may load the current row's details
                // before they are replaced below.
                Fill(dbConnection, sqlMaster, parameters);
                // Fill has loaded the current master's details; each detail table is cleared and
                // filled with its own query below, and a position change no longer reloads them.
                _fillDetailsOnPosition = false;

                foreach (C_TableDetail tableDetail in detailTables)
                {
                    // A detail whose table is not part of this DataSet is skipped without an
                    // error.
                    if (Tables.Contains(tableDetail.TableNameDetail))
                    {
                        string sql = null;

                        string tableMaster = tableDetail.TableNameMaster;
                        // With no master name given, the master chosen by Fill is used in the
                        // join.
                        if (string.IsNullOrEmpty(tableMaster))
                        {
                            tableMaster = _tableMaster.TableName;
                        }

                        if (!string.IsNullOrEmpty(sqlWhereMaster))
                        {
                            // Example with master Orders, detail Items, FieldNameMaster Id and
                            // FieldNameDetail OrderId: "Select Items.* From Items join Orders On
                            // Orders.Id = Items.OrderId where Id = @id".
                            sql = string.Format(
                             "\r\n" + 
                            @"Select {1}.* From {1} join {0} On {0}.{2} = {1}.{3} {4}" + 
                            "\r\n",
                             tableMaster,
                             tableDetail.TableNameDetail,
                             tableDetail.FieldNameMaster,
                             tableDetail.FieldNameDetail,
                             sqlWhereMaster);
                        }
                        else
                        {
                            // If no where clause was found, the master field of the rows that
                            // sqlMaster returns is taken inside IN (...).
                            sql = string.Format(
                             "\r\n" + 
                            @"Select {1}.* From {1} join {0} On {0}.{2} = {1}.{3} WHERE {0}.{2} in (Select {2} From ({4}) {0})" + 
                            "\r\n",
                             tableMaster,
                             tableDetail.TableNameDetail,
                             tableDetail.FieldNameMaster,
                             tableDetail.FieldNameDetail,
                             sqlMaster);
                        }

                        // SqlWhere is joined to the filter with And, then SqlOrderBy is appended.
                        if (!string.IsNullOrEmpty(tableDetail.SqlWhere))
                        {
                            sql += string.Format(" And {0} ", tableDetail.SqlWhere);
                        }

                        if (!string.IsNullOrEmpty(tableDetail.SqlOrderBy))
                        {
                            sql += string.Format(" Order By {0} ", tableDetail.SqlOrderBy);
                        }

                        // The adapter is taken from the shared cache; its select text is replaced
                        // and it gets copies of the master's parameters, which the where text uses.
                        DbDataAdapter dataAdapter = GetOrCreateDataAdapter(dbConnection, tableDetail.TableNameDetail, dbTransaction);
                        dataAdapter.SelectCommand.CommandText = sql;
                        // With null parameters the cached command keeps whatever parameters an
                        // earlier call left on it.
                        if (parameters != null)
                        {
                            dataAdapter.SelectCommand.Parameters.Clear();
                            foreach (var item in parameters)
                            {
                                // New parameter objects with the same name and value are made
                                // here, because Fill has already added the caller's own objects to
                                // the master adapter's command.
                                dataAdapter.SelectCommand.Parameters.Add(C_DataModul.CreateDbParameter(dbConnection, item.ParameterName, item.Value));
                            }
                        }
                        this.Tables[tableDetail.TableNameDetail].Clear();
                        // Adapter Fill adds rows to the emptied table, so any rows the position
                        // handler loaded earlier are gone.
                        dataAdapter.Fill(this.Tables[tableDetail.TableNameDetail]);
                    }
                }
            }
            catch
            {
                try
                {
                    if (dbTransaction != null && dbTransaction.Connection != null)
                    {
                        dbTransaction.Rollback();
                    }
                }
                catch
                { }
                throw;
            }
        }

        /// <summary>
        /// Repeats the last Fill with its stored connection, SQL and parameters, and does nothing
        /// before a Fill with non-empty SQL has run. Because it calls Fill, the details go back to
        /// loading by position even after FillMD.
        /// </summary>
        public virtual void ReloadData()
        {
            if (_dbConnection != null && !string.IsNullOrEmpty(_sqlMaster))
            {
                this.Fill(_dbConnection, _sqlMaster, _parameters);
                if (OnReloadData != null)
                {
                    OnReloadData(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Fill non unsigned tables. columns of foreign keys = columns of primary keys of parent table.
        /// </summary>
        /// <param name="sql"></param>
        public virtual void Fill(DbConnection dbConnection, string sqlMaster, List<DbParameter> parameters = null)
        {
            // Turning position loading on here undoes FillMD's setting; FillMD switches it off
            // again after this call returns.
            _fillDetailsOnPosition = true;
            _dbConnection = dbConnection;
            _sqlMaster = sqlMaster;
            _parameters = parameters;

            List<DataTable> masterTables = DetectMasterTables();
            // With no relations and no tables, DetectMasterTables returns an empty list, and Fill
            // then only keeps the stored settings.
            if (masterTables.Count > 0)
            {
                _tableMaster = masterTables[0];

                bool fillingForfirstTime = false;
                if (_bindingSourceMaster == null)
                {
                    // The BindingSource is bound to the master table object found by this first
                    // Fill.
                    _bindingSourceMaster = new BindingSource(this.Tables[_tableMaster.TableName], null);
                    fillingForfirstTime = true;
                }

                try
                {
                    // The handler is detached so that position changes caused by Clear and the
                    // adapter Fill do not load details for a half-filled master. A new delegate
                    // for the same method and target removes the earlier one, and removing one
                    // that is not attached does nothing.
                    _bindingSourceMaster.PositionChanged -= new EventHandler(_bindingSourceMaster_PositionChanged);

                    // Only the master is recorded, keyed by table name, and the first
                    // BindingSource stored under a name is kept.
                    if (!_bindingSources.ContainsKey(_tableMaster.TableName))
                    {
                        //Zur History
                        _bindingSources.Add(_tableMaster.TableName, _bindingSourceMaster);
                    }
                }
                catch
                { }
                
                _dbDataAdapterMaster = GetOrCreateDataAdapter(_dbConnection, _tableMaster.TableName, null);
                // Clear empties every table of the DataSet, the details included, before the
                // master is loaded.
                this.Clear();

                _dbDataAdapterMaster.SelectCommand.CommandText = sqlMaster;
                // The caller's parameter objects are added to the cached command directly; with
                // null, the parameters from an earlier call stay on it.
                if (parameters != null)
                {
                    _dbDataAdapterMaster.SelectCommand.Parameters.Clear();
                    foreach (var item in parameters)
                    {
                        _dbDataAdapterMaster.SelectCommand.Parameters.Add(item);
                    }
                }
                _dbDataAdapterMaster.Fill(this.Tables[_tableMaster.TableName]);

                if (fillingForfirstTime)
                {
                    if (OnBindingSourceMasterBound != null)
                    {
                        OnBindingSourceMasterBound(this, new EventArgs());
                    }
                }

                // The handler is reattached once and then called directly, so the details of the
                // row that is current after the load are fetched even if no position change was
                // raised.
                _bindingSourceMaster.PositionChanged += new EventHandler(_bindingSourceMaster_PositionChanged);
                _bindingSourceMaster_PositionChanged(_bindingSourceMaster, new EventArgs());
            }
        }

        /// <summary>
        /// Uses the connection kept from the last Fill or set through DbConnection.
        /// </summary>
        public void FillTable(string tableName, string sql, List<DbParameter> parameters = null)
        {
            this.FillTable(_dbConnection, tableName, sql, parameters);
        }

        /// <summary>
        /// Replaces a table's rows with the result of sql through that table's cached adapter. The
        /// table must already exist here: the DataTableCollection indexer returns null for an
        /// unknown name, and Clear then throws. If no adapter can be created, nothing is done.
        /// </summary>
        public void FillTable(DbConnection dbConnection, string tableName, string sql, List<DbParameter> parameters = null)
        {
            DbDataAdapter dataAdapter = GetOrCreateDataAdapter(dbConnection, tableName, null);
            if (dataAdapter != null)
            {
                DataTable table = this.Tables[tableName];
                table.Clear();
                dataAdapter.SelectCommand.CommandText = sql;
                if (parameters != null)
                {
                    dataAdapter.SelectCommand.Parameters.Clear();
                    foreach (var item in parameters)
                    {
                        dataAdapter.SelectCommand.Parameters.Add(item);
                    }
                }
                dataAdapter.Fill(table);
            }
        }

        /// <summary>
        /// Searches parent tables in the DataRelation.
        /// </summary>
        /// <returns></returns>
        private List<DataTable> DetectMasterTables()
        {
            // Each relation removes its child table from the list and adds its parent table unless
            // that is itself a child, so a table in the middle of a chain is no master. A table
            // that is the parent of several relations is added once for each of them.
            List<DataTable> parentTables = new List<DataTable>();
            // Worked trace for relations A→B and B→C: the first removes B and adds A, which has no
            // parent relation; the second removes C and skips B, which has one. The result is [A]
            // whichever order the relations come in.
            foreach (DataRelation dataRelation in this.Relations)
            {
                try
                {
                    //In order that the child table will not be added to the parent table.
                    parentTables.Remove(dataRelation.ChildTable);
                }
                catch { }

                try
                {
                    if (dataRelation.ParentTable.ParentRelations.Count == 0)
                    {
                        parentTables.Add(dataRelation.ParentTable);
                    }
                }
                catch
                { }
            }
            // Without any relation, the first table becomes the master; with no tables at all, the
            // indexer throws and the empty catch leaves the list empty.
            if (parentTables.Count <= 0)
            {
                try
                {
                    parentTables.Add(this.Tables[0]);
                }
                catch
                {
                }
            }
            return parentTables;
        }

        /// <summary>
        /// Runs on each PositionChanged of the master BindingSource and also directly from Fill. It
        /// records the current master row and, while details are enabled, refills each direct child
        /// table of the master with the rows whose child column equals the current row's parent
        /// column.
        /// </summary>
        private void _bindingSourceMaster_PositionChanged(object sender, EventArgs e)
        {
            try
            {
                // An empty master list is reset so that bound controls show no stale row. The reset
                // can raise PositionChanged again, so this handler is detached meanwhile.
                if (_bindingSourceMaster != null && _bindingSourceMaster.Count == 0)
                {
                    _bindingSourceMaster.PositionChanged -= new EventHandler(_bindingSourceMaster_PositionChanged);
                    _bindingSourceMaster.ResetBindings(false);
                    _bindingSourceMaster.PositionChanged += new EventHandler(_bindingSourceMaster_PositionChanged);
                }
            }
            catch
            { }

            try //so dass die anderen Events auch geworfen werden, wenn ein Fehler auftritt.
            {
                try //so dass der Fehler verdeckt wird.
                {
                    _dataRowViewMaster = _bindingSourceMaster.Current as DataRowView;
                    // Details are loaded only while _fillDetailsOnPosition is true and a current
                    // row exists. An empty master list skips them. Only the master table's own
                    // child tables are loaded, as the current row holds their parent values.
                    if (_fillDetailsOnPosition && _dataRowViewMaster != null)
                    {
                        foreach (DataRelation dataRelation in _tableMaster.ChildRelations)
                        {
                            try
                            {
                                DataTable tableChild = dataRelation.ChildTable;
                                DbDataAdapter dataAdapter = null;
                                try //errors while building the query are thrown on, so no stale command fills the table
                                {
                                    // Example with child Items and relation column pair Orders.Id
                                    // to Items.OrderId: "Select * From Items Where OrderId =
                                    // @OrderId ", where @OrderId receives the current row's Id
                                    // value. Only the first column pair of the relation is used.
                                    string sql = "Select * From " + tableChild.TableName;
                                
                                    dataAdapter = GetOrCreateDataAdapter(_dbConnection, tableChild.TableName, null);
                                    string parentColumnName = dataRelation.ParentColumns[0].ColumnName;
                                    string childColumnName = dataRelation.ChildColumns[0].ColumnName;

                                    sql += string.Format(" Where {0} = @{0} ", childColumnName);

                                    TSelectChildTable eventArgs = new TSelectChildTable(sql, tableChild);
                                    if (OnBeforeSelectChildTable != null)
                                    {
                                        // A handler may return any SQL; the parameter named after
                                        // the child column is still set on the command, whether or
                                        // not the new text uses it.
                                        OnBeforeSelectChildTable(this, eventArgs);
                                        sql = eventArgs.Sql;
                                    }

                                    // Cancel leaves the child table as it is.
                                    if (!eventArgs.Cancel)
                                    {
                                        dataAdapter.SelectCommand.CommandText = sql;
                                        // The cached adapter keeps this parameter between calls,
                                        // so later positions only change its value instead of
                                        // adding a second parameter.
                                        if (!dataAdapter.SelectCommand.Parameters.Contains("@" + childColumnName))
                                        {
                                            DbParameter parameter = C_DataModul.CreateDbParameter(_dbConnection, "@" + childColumnName, this._dataRowViewMaster[parentColumnName]);
                                            dataAdapter.SelectCommand.Parameters.Add(parameter);
                                        }
                                        else
                                        {
                                            dataAdapter.SelectCommand.Parameters["@" + childColumnName].Value = this._dataRowViewMaster[parentColumnName];
                                        }
                                    }
                                    else
                                    {
                                        // continue moves on to the next relation, and the outer
                                        // finally still raises the position event once at the end.
                                        continue;
                                    }
                                }
                                catch
                                {
                                    throw;
                                }
                                // Exceptions from building the query, and from Clear and Fill
                                // here, are thrown.
                                this.Tables[tableChild.TableName].Clear();
                                dataAdapter.Fill(this.Tables[tableChild.TableName]);
                            }
                            catch
                            {
                                throw;
                            }
                        }
                    }
                }
                catch
                {
                    throw;
                }
            }
            finally
            {
                // Runs whether or not loading the details threw, so listeners see every position
                // change; an exception from loading still propagates after the event.
                if (OnBindinSourceMasterPositionChanged != null)
                {
                    OnBindinSourceMasterPositionChanged(this, new EventArgs());
                }
            }
        }
        #endregion

        #region Update

        /// <summary>
        /// Returns the cached adapter for tableName, or creates one from a "Where 0=1" query, which
        /// selects no rows but gives the table's columns. The default cache ignores case, so
        /// "Orders" and "orders" share one adapter. An existing adapter is returned unchanged,
        /// whatever connection or transaction is passed in. When CreateDataAdapter returns null,
        /// nothing is cached and the next call tries again.
        /// </summary>
        public static DbDataAdapter GetOrCreateDataAdapter(DbConnection dbConnection, string tableName, DbTransaction dbTransaction)
        {
            DbDataAdapter da = null;
            if (!C_DataSetMD._dataAdapters.ContainsKey(tableName))
            {
                //Sql, der den Field-Typ:
                string sqlFieldType = string.Format("Select * From {0} Where 0=1", tableName);
                da = C_DataModul.CreateDataAdapter(sqlFieldType, dbConnection, true, dbTransaction);
                if (da != null)
                {
                    C_DataSetMD._dataAdapters.Add(tableName, da);
                }
            }
            else
            {
                da = C_DataSetMD._dataAdapters[tableName];
            }
            return da;
        }

        /// <summary>
        /// Saves every table of this DataSet in one transaction on dbConnection.
        /// </summary>
        public int Update(DbConnection dbConnection)
        {
            return Update(dbConnection, this);
        }
        /// <summary>
        /// BeginTransaction needs an open connection. On success the transaction is committed and
        /// AcceptChanges then marks every row of dataSet as unchanged. On failure it is rolled back
        /// and the error is thrown on, while the rows keep their pending changes, so a second call
        /// sends them again. The transaction is disposed in both cases.
        /// </summary>
        public int Update(DbConnection dbConnection, DataSet dataSet)
        {
            int result = -1;

            DbTransaction dbTransaction = dbConnection.BeginTransaction();
            try
            {
                result = this.Update(dbConnection, dataSet, dbTransaction);
                dbTransaction.Commit();
                dataSet.AcceptChanges();
            }
            catch (Exception ex)
            {
                try
                {
                    dbTransaction.Rollback();
                }
                catch
                { }
                throw ex;
            }
            finally
            {
                try
                {
                    dbTransaction.Dispose();
                }
                catch
                { }
            }
            return result;
        }

        /// <summary>
        /// Tables are saved one after another in the order of dataSet.Tables, and the counts of
        /// affected rows are added up; the first table that fails stops the loop and its exception
        /// is thrown on.
        /// </summary>
        public int Update(DbConnection dbConnection, DataSet dataSet, DbTransaction dbTransaction)
        {
            int result = -1;
            try
            {
                int total = 0;
                foreach (DataTable table in dataSet.Tables)
                {
                    total += Update(dbConnection, table, dbTransaction);
                }
                result = total;
            }
            catch
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// The adapter is looked up by table.TableName, and its schema query is built from that
        /// name, so the name must match a table in the database. With a null transaction the same
        /// steps run, and null is passed to SetTransactionToDataAdapter.
        /// </summary>
        public int Update(DbConnection dbConnection, DataTable table, DbTransaction dbTransaction = null)
        {
            int result = 0;
            try
            {
                DbDataAdapter dataAdapter = GetOrCreateDataAdapter(dbConnection, table.TableName, dbTransaction);
                C_DataModul.SetTransactionToDataAdapter(dataAdapter, dbTransaction);

                C_DataModul.FillNullParameters(dataAdapter.SelectCommand);
                C_DataModul.FillNullParameters(dataAdapter.InsertCommand);
                C_DataModul.FillNullParameters(dataAdapter.UpdateCommand);
                C_DataModul.FillNullParameters(dataAdapter.DeleteCommand);

                // GetChanges returns null when there is nothing to save, and the result is then 0.
                // Update works on that copy, so the row states in the original table are not
                // accepted by this call; Update with the connection alone accepts them after the
                // commit.
                DataTable changes = table.GetChanges();
                if (changes != null)
                {
                    result += dataAdapter.Update(changes);
                }
            }
            catch
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// Saves a single row through the adapter cached for tableName, which is taken as given
        /// rather than read from the row's table. Unlike Update for a table, the row itself is
        /// passed, so by default the adapter accepts its changes on success; a row with no changes
        /// counts as 0.
        /// </summary>
        public int UpdateRow(DbConnection dbConnection, DataRow dataRow, string tableName, DbTransaction dbTransaction = null)
        {
            int result = 0;
            try
            {
                DataRow[] dataRows = new DataRow[] { dataRow };
                DbDataAdapter dataAdapter = GetOrCreateDataAdapter(dbConnection, tableName, dbTransaction);
                C_DataModul.SetTransactionToDataAdapter(dataAdapter, dbTransaction);

                result += dataAdapter.Update(dataRows);
            }
            catch(Exception exception)
            {
                throw exception;
            }
            return result;
        }



        /// <summary>
        /// Sum of this  and datatables used by the designerside in runtime quasi identically
        /// </summary>
        [Browsable(true), Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), ListBindable(true)]
        public List<DataTable> TablesDesigner
        {
            // The same list object is returned on every call and is rebuilt in place whenever
            // Tables changes.
            get { return _tablesDesigner; }
        }

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Bindable(true)]
        public List<DataRelation> RelationsDesigner
        {
            get { return _relationsDesigner; }
        }

        #endregion

        #region Component

        /// <summary>
        /// Disposes the components container, if one exists, before the DataSet itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// BeginInit and EndInit are called as a pair with nothing between them.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion

        #region Sub-Classes

        /// <summary>
        /// Describes one detail table for FillMD: the detail table, the join column in the master
        /// and in the detail, an optional extra condition and ordering, and the master table, where
        /// null means the master chosen by Fill.
        /// </summary>
        public class C_TableDetail
        {
            private string _tableNameMaster;
            private string _tableNameDetail;
            private string _fieldNameMaster;
            private string _fieldNameDetail;
            private string _sqlWhere;
            private string _sqlOrderBy;

            /// <summary>
            /// The third argument is the detail column, and addWhere becomes SqlWhere; both
            /// SqlWhere and SqlOrderBy are inserted into the query as plain SQL text, after " And "
            /// and " Order By " respectively.
            /// </summary>
            public C_TableDetail(string tableNameChild, string fieldNameMaster, string fieldNameChild, string addWhere = null, string sqlOrderBy = null, string tableNameMaster = null)
            {
                _tableNameMaster = tableNameMaster;
                _tableNameDetail = tableNameChild;
                _fieldNameMaster = fieldNameMaster;
                _fieldNameDetail = fieldNameChild;
                _sqlWhere = addWhere;
                _sqlOrderBy = sqlOrderBy;
            }

            public string TableNameMaster
            {
                get { return _tableNameMaster; }
                set { _tableNameMaster = value; }
            }

            public string TableNameDetail
            {
                get { return _tableNameDetail; }
                set { _tableNameDetail = value; }
            }

            public string FieldNameMaster
            {
                get { return _fieldNameMaster; }
                set { _fieldNameMaster = value; }
            }

            public string FieldNameDetail
            {
                get { return _fieldNameDetail; }
                set { _fieldNameDetail = value; }
            }

            public string SqlWhere
            {
                get { return _sqlWhere; }
                set { _sqlWhere = value; }
            }

            public string SqlOrderBy
            {
                get { return _sqlOrderBy; }
                set { _sqlOrderBy = value; }
            }
        }

        #endregion
    }
}
