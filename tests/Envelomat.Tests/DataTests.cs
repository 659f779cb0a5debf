using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using ElvaLin;
using Envelomat;
using Mono.Data.Sqlite;
using Xunit;

[Collection("Program")]
public class DataTests : IDisposable
{
    private readonly string _folder = Path.Combine(Path.GetTempPath(), "DataTests" + Guid.NewGuid().ToString("N"));
    private readonly SqliteConnection _connection;

    /// <summary>
    /// A SQLite file with orders 1 A, 2 B, 3 C (Note x), 4 D (Note x, no lines) and lines
    /// 10 (order 1, a), 20 (2, b), 21 (2, no text), 30 (3, c).
    /// </summary>
    public DataTests()
    {
        // The adapters are cached statically by table name, and each test has its own database.
        new C_DataSetMD().DataAdapters.Clear();
        Directory.CreateDirectory(_folder);
        _connection = new SqliteConnection("Data Source=" + Path.Combine(_folder, "test.db") + ";Version=3");
        _connection.Open();
        Execute("Create Table Orders (Id Integer Primary Key, Name Text, Note Text)");
        Execute("Create Table Lines (Id Integer Primary Key, OrderId Integer, Text Text)");
        foreach (object[] order in new[] { new object[] { 1, "A", null }, new object[] { 2, "B", null }, new object[] { 3, "C", "x" }, new object[] { 4, "D", "x" } })
        {
            Execute("Insert Into Orders Values (@p0, @p1, @p2)", order);
        }
        foreach (object[] line in new[] { new object[] { 10, 1, "a" }, new object[] { 20, 2, "b" }, new object[] { 21, 2, null }, new object[] { 30, 3, "c" } })
        {
            Execute("Insert Into Lines Values (@p0, @p1, @p2)", line);
        }
    }

    public void Dispose()
    {
        new C_DataSetMD().DataAdapters.Clear();
        _connection.Dispose();
        Directory.Delete(_folder, true);
    }

    private object Execute(string sql, params object[] values)
    {
        using (SqliteCommand command = new SqliteCommand(sql, _connection))
        {
            for (int i = 0; i < values.Length; i++)
            {
                command.Parameters.Add(new SqliteParameter("@p" + i, values[i] ?? DBNull.Value));
            }
            return command.ExecuteScalar();
        }
    }

    /// <summary>
    /// Orders and Lines with their primary keys, and the relation Orders.Id - Lines.OrderId.
    /// </summary>
    private static C_DataSetMD NewDataSet()
    {
        C_DataSetMD dataSet = new C_DataSetMD();
        DataTable orders = dataSet.Tables.Add("Orders");
        orders.Columns.Add("Id", typeof(long));
        orders.Columns.Add("Name", typeof(string));
        orders.Columns.Add("Note", typeof(string));
        orders.PrimaryKey = new[] { orders.Columns["Id"] };
        DataTable lines = dataSet.Tables.Add("Lines");
        lines.Columns.Add("Id", typeof(long));
        lines.Columns.Add("OrderId", typeof(long));
        lines.Columns.Add("Text", typeof(string));
        lines.PrimaryKey = new[] { lines.Columns["Id"] };
        dataSet.Relations.Add(orders.Columns["Id"], lines.Columns["OrderId"]);
        return dataSet;
    }

    /// <summary>
    /// "Id column" of each current row, ordered by Id.
    /// </summary>
    private static string Rows(DataTable table, string column)
    {
        return string.Join(",", table.Select("", "Id").Select(row => row["Id"] + " " + row[column]));
    }

    [Fact]
    public void FillLoadsTheDetailsOfEachMasterPositionAndUpdateSavesBothTables()
    {
        C_DataSetMD dataSet = NewDataSet();
        DataTable orders = dataSet.Tables["Orders"], lines = dataSet.Tables["Lines"];
        dataSet.Fill(_connection, "Select * From Orders");
        Assert.Equal("10 a", Rows(lines, "Text"));
        dataSet.BindingSourceMaster.Position = 1;
        Assert.Equal("20 b,21 ", Rows(lines, "Text"));

        orders.Rows.Find(1L)["Name"] = "A2";
        orders.Rows.Find(4L).Delete();
        orders.Rows.Add(5L, "E");
        lines.Rows.Find(20L)["Text"] = "b2";
        lines.Rows.Find(21L).Delete();
        lines.Rows.Add(50L, 5L, "e");
        Assert.Equal(6, dataSet.Update(_connection));
        Assert.Equal(0, dataSet.Update(_connection));

        dataSet.ReloadData();
        Assert.Equal("1 A2,2 B,3 C,5 E", Rows(orders, "Name"));
        dataSet.FillTable("Lines", "Select * From Lines", new List<DbParameter>());
        Assert.Equal("10 a,20 b2,30 c,50 e", Rows(lines, "Text"));
    }

    [Fact]
    public void OnBeforeSelectChildTableChangesOrCancelsTheDetailSelect()
    {
        C_DataSetMD dataSet = NewDataSet();
        bool cancel = false;
        dataSet.OnBeforeSelectChildTable += (sender, e) => { e.Sql += " And Text is not null"; e.Cancel = cancel; };
        dataSet.Fill(_connection, "Select * From Orders");
        dataSet.BindingSourceMaster.Position = 1;
        Assert.Equal("20 b", Rows(dataSet.Tables["Lines"], "Text"));

        // A cancelled select leaves the lines as they are, with their unsaved change.
        dataSet.Tables["Lines"].Rows.Find(20L)["Text"] = "b2";
        cancel = true;
        dataSet.BindingSourceMaster.Position = 2;
        Assert.Equal("20 b2", Rows(dataSet.Tables["Lines"], "Text"));
    }

    [Fact]
    public void FillMDFiltersTheDetailsByTheMasterWhereAndTheirOwnSqlWhere()
    {
        // The first master is order 2: its line 21 fails the detail's SqlWhere, and its line 20
        // would show twice in Lines without a primary key if anything else loaded it too.
        C_DataSetMD dataSet = NewDataSet();
        dataSet.Tables["Lines"].PrimaryKey = null;
        dataSet.FillMD(_connection, "Select * From Orders where Orders.Id < @id order by Orders.Id desc",
            new List<C_DataSetMD.C_TableDetail> { new C_DataSetMD.C_TableDetail("Lines", "Id", "OrderId", "Lines.Text is not null") },
            new List<DbParameter> { new SqliteParameter("@id", 3) });
        Assert.Equal("1 A,2 B", Rows(dataSet.Tables["Orders"], "Name"));
        Assert.Equal("10 a,20 b", Rows(dataSet.Tables["Lines"], "Text"));

        dataSet.BindingSourceMaster.Position = 1;
        Assert.False(dataSet.FillDetailsOnPosition);
        Assert.Equal("10 a,20 b", Rows(dataSet.Tables["Lines"], "Text"));
    }

    [Fact]
    public void FillMDWithoutWhereLoadsAllDetailsAlsoWhenTheDetailHasAColumnNamedLikeTheMasterField()
    {
        // Lines has an Id column, as the master field Orders.Id, and the master query returns all columns.
        C_DataSetMD dataSet = NewDataSet();
        dataSet.FillMD(_connection, "Select * From Orders");
        Assert.Equal("10 1,20 2,21 2,30 3", Rows(dataSet.Tables["Lines"], "OrderId"));
    }

    [Fact]
    public void FillMDWithAThreeLevelChainJoinsOnlyTheMastersOwnDetailsToIt()
    {
        // Part 1 hangs on line 1, which is not loaded; joined to the orders by its LineId it would
        // come with order 1.
        Execute("Create Table Parts (Id Integer Primary Key, LineId Integer)");
        Execute("Insert Into Parts Values (1, 1)");
        C_DataSetMD dataSet = NewDataSet();
        DataTable parts = dataSet.Tables.Add("Parts");
        parts.Columns.Add("Id", typeof(long));
        parts.Columns.Add("LineId", typeof(long));
        dataSet.Relations.Add(dataSet.Tables["Lines"].Columns["Id"], parts.Columns["LineId"]);
        dataSet.FillMD(_connection, "Select * From Orders where Orders.Note is null");
        Assert.Equal("1 A,2 B", Rows(dataSet.Tables["Orders"], "Name"));
        Assert.Equal("10 a,20 b,21 ", Rows(dataSet.Tables["Lines"], "Text"));
        Assert.Equal(0, parts.Rows.Count);
    }

    [Fact]
    public void FillWithoutMasterRowsLeavesAnEmptyMaster()
    {
        C_DataSetMD dataSet = NewDataSet();
        dataSet.Fill(_connection, "Select * From Orders where Orders.Id > 4");
        Assert.Equal(0, dataSet.BindingSourceMaster.Count);
    }

    [Fact]
    public void UpdateRollsBackBothTablesWhenOneRowFails()
    {
        C_DataSetMD dataSet = NewDataSet();
        dataSet.Fill(_connection, "Select * From Orders");
        dataSet.Tables["Orders"].Rows.Find(1L)["Name"] = "A2";
        // Line 20 is in the database (order 2) but not loaded, so its insert fails after the orders are saved.
        dataSet.Tables["Lines"].Rows.Add(20L, 1L, "x");
        Assert.ThrowsAny<DbException>(() => dataSet.Update(_connection));
        Assert.Equal("A", Execute("Select Name From Orders Where Id = @p0", 1));
    }

    [Fact]
    public void ImportTablesTakeColumnTypesAndStringLengthsFromTheParameters()
    {
        SqlParameterCollection parameters = new SqlCommand().Parameters;
        parameters.Add(new SqlParameter("@Name", SqlDbType.NVarChar, 40, "Name"));
        parameters.Add(new SqlParameter("@Count", SqlDbType.Int, 4, "Count"));
        parameters.Add(new SqlParameter("@Memo", SqlDbType.NText, 0, "Memo"));
        // The type mapper has no .NET type for Variant, which then becomes a Guid column.
        parameters.Add(new SqlParameter("@Any", SqlDbType.Variant, 0, "Any"));
        DataTable table = C_DataSetImport.CreateTableUser(parameters);
        Assert.Equal(new[] { "Name String 40", "Count Int32 -1", "Memo String -1", "Any Guid -1" },
            table.Columns.Cast<DataColumn>().Select(column => column.ColumnName + " " + column.DataType.Name + " " + column.MaxLength));
    }
}
