using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Envelomat;
using Microsoft.Win32;
using Xunit;

[Collection("Program")]
public class GridTests
{
    /// <summary>
    /// A grid 230 high with a 30 high header and 20 high rows: (230 - 30) / 20 - 1 = 9 rows a page.
    /// </summary>
    private static C_DataGridView NewGrid(Form form)
    {
        C_DataGridView grid = new C_DataGridView
        {
            AllowUserToAddRows = false,
            ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing,
            ColumnHeadersHeight = 30,
            RowTemplate = { Height = 20 },
            Width = 300,
            Height = 230
        };
        form.Controls.Add(grid);
        return grid;
    }

    private static DataSet NewDataSet(int first, int count)
    {
        DataSet dataSet = new DataSet();
        DataTable table = dataSet.Tables.Add("T");
        table.Columns.Add("Id", typeof(int));
        table.Columns.Add("Name");
        for (int i = first; i < first + count; i++)
        {
            table.Rows.Add(i, "Row " + i);
        }
        dataSet.AcceptChanges();
        return dataSet;
    }

    private static int[] ShownIds(DataGridView grid)
    {
        return grid.Rows.Cast<DataGridViewRow>().Select(r => (int)r.Cells["Id"].Value).ToArray();
    }

    private static int[] Range(int first, int count)
    {
        return Enumerable.Range(first, count).ToArray();
    }

    [Fact]
    public void APageShowsAsManyRowsAsTheHeightHoldsFromTheStartIndex()
    {
        using (Form form = new Form { ClientSize = new Size(400, 300) })
        {
            C_DataGridView grid = NewGrid(form);
            grid.DataMember = "T";
            grid.OnGetRecordCount += (sender, e) => e.RecordCount = 100;
            form.Show();
            grid.BindDataSource(NewDataSet(0, 100));
            Application.DoEvents();
            Assert.Equal(9, grid.RowsPerPage);

            grid.IndexStart = 30;
            Assert.Equal(Range(30, 9), ShownIds(grid));

            // (330 - 30) / 20 - 1 = 14 rows; the last page ends with the last record.
            grid.Height = 330;
            Assert.Equal(14, grid.RowsPerPage);
            Assert.Equal(Range(30, 14), ShownIds(grid));
            grid.IndexStart = 95;
            Assert.Equal(Range(86, 14), ShownIds(grid));
        }
    }

    [Fact]
    public void WithoutARecordCountHandlerTheTableGivesTheCountAndANewSourceReplacesTheOld()
    {
        using (Form form = new Form { ClientSize = new Size(400, 300) })
        {
            C_DataGridView grid = NewGrid(form);
            form.Show();
            grid.BindDataSource(new BindingSource(NewDataSet(0, 100).Tables["T"], null));
            grid.IndexStart = 30;
            Assert.Equal(100, grid.RecordCount);
            Assert.Equal(Range(30, 9), ShownIds(grid));

            // 20 rows: the page starting at 30 is clamped to 20 - 9 = 11.
            grid.DataSourceFull = new BindingSource(NewDataSet(200, 20).Tables["T"], null);
            Assert.Equal(20, grid.RecordCount);
            Assert.Equal(Range(211, 9), ShownIds(grid));
        }
    }

    [Fact]
    public void PagesBeyondTheDataSetComeFromOnLoadCacheInAWindowAroundThePage()
    {
        List<TEventCacheCopy> requests = new List<TEventCacheCopy>();
        using (Form form = new Form { ClientSize = new Size(400, 300) })
        {
            C_DataGridView grid = NewGrid(form);
            grid.DataMember = "T";
            grid.OnGetRecordCount += (sender, e) => e.RecordCount = 1000;
            grid.OnLoadCache += (sender, e) =>
            {
                requests.Add(new TEventCacheCopy { Start = e.StartIndex, End = e.EndIndex });
                e.DataTable = NewDataSet(e.StartIndex, Math.Min(e.EndIndex, 1000) - e.StartIndex).Tables[0];
            };
            form.Show();
            grid.BindDataSource(NewDataSet(0, 100));
            Application.DoEvents();
            Assert.Empty(requests);

            // 21 pages of 9 rows centred on 500: from 500 - 9 * 20 / 2 = 410 to 410 + 189.
            grid.IndexStart = 500;
            Assert.Equal(Range(500, 9), ShownIds(grid));
            Assert.Equal(new[] { new TEventCacheCopy { Start = 410, End = 599 } }, requests);

            grid.IndexStart = 420;
            Assert.Equal(Range(420, 9), ShownIds(grid));
            Assert.Single(requests);
        }
    }

    private struct TEventCacheCopy
    {
        public int Start;
        public int End;
    }

    [Fact]
    public void ARowDeletedOnThePageIsDeletedInTheDataSetAndStaysAway()
    {
        DataSet dataSet = NewDataSet(0, 100);
        using (Form form = new Form { ClientSize = new Size(400, 300) })
        {
            C_DataGridView grid = NewGrid(form);
            grid.DataMember = "T";
            grid.OnGetRecordCount += (sender, e) => e.RecordCount = 100;
            form.Show();
            grid.BindDataSource(dataSet);
            grid.IndexStart = 30;

            grid.BindingSourceSelectedPart.RemoveAt(2);
            Assert.Equal(DataRowState.Deleted, dataSet.Tables["T"].Rows[32].RowState);
            Assert.Equal(DataRowState.Unchanged, dataSet.Tables["T"].Rows[33].RowState);

            grid.IndexStart = 30;
            Assert.Equal(new[] { 30, 31, 33, 34, 35, 36, 37, 38 }, ShownIds(grid));

            // The next deletion passes the row deleted before on its way through the cache.
            grid.BindingSourceSelectedPart.RemoveAt(2);
            Assert.Equal(DataRowState.Deleted, dataSet.Tables["T"].Rows[33].RowState);
        }
    }

    [Fact]
    public void AFormSubscribedToCellPaintingIsCalledWhenTheGridPaints()
    {
        using (Form form = new Form { ClientSize = new Size(400, 300) })
        {
            C_DataGridView grid = NewGrid(form);
            grid.DataMember = "T";
            int painted = 0;
            grid.CellPainting += (sender, e) => painted++;
            form.Show();
            grid.BindDataSource(NewDataSet(0, 100));
            grid.Refresh();
            Assert.NotEqual(0, painted);
        }
    }

    /// <summary>
    /// Columns A, B, C, D as designed: 100 wide, B hidden.
    /// </summary>
    private static C_DataGridView NewLayoutGrid(Form form)
    {
        C_DataGridView grid = NewGrid(form);
        foreach (string name in new[] { "A", "B", "C", "D" })
        {
            grid.Columns.Add(name, name);
            grid.Columns[name].Width = 100;
        }
        grid.Columns["B"].Visible = false;
        return grid;
    }

    /// <summary>
    /// Width and visibility of each column, in column order.
    /// </summary>
    private static string Widths(DataGridView grid)
    {
        return string.Join(" ", grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Name + ":" + c.Width + (c.Visible ? "" : ":hidden")));
    }

    /// <summary>
    /// Runs the load and gives the display order its DisplayIndex assignments make when each one
    /// moves its column to that place and shifts the others, as DisplayIndex is documented to do.
    /// Mono 6.8 does not do that (it stores the number and re-sorts the columns, a tie going to
    /// the lower column index, so a column set to 0 lands behind the one already there), so the
    /// order is replayed from the assignments rather than read from the grid. The load sets each
    /// column's DisplayIndex and then its Width, so the width changes tell the assignment order.
    /// </summary>
    private static string LoadedOrder(DataGridView grid, C_DataGridView.C_ListColumns layout, Action load)
    {
        List<string> order = grid.Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex).Select(c => c.Name).ToList();
        List<string> assigned = new List<string>();
        DataGridViewColumnEventHandler record = (sender, e) => assigned.Add(e.Column.Name);
        grid.ColumnWidthChanged += record;
        load();
        grid.ColumnWidthChanged -= record;
        foreach (string name in assigned)
        {
            order.Remove(name);
            order.Insert(layout.ListColumns.Single(c => c.ColumnName == name).DisplayIndex, name);
        }
        return string.Join(",", order);
    }

    [Fact]
    public void ALayoutSavedAsXmlComesBackInItsOrderWithItsWidthsAndKeepsHiddenColumnsHidden()
    {
        // Saved as D, C, A, B; C was collapsed to 10, which comes back as the minimum 20.
        C_DataGridView.C_ListColumns layout = new C_DataGridView.C_ListColumns
        {
            ListColumns =
            {
                new C_DataGridView.C_GridColumn("A", 60, 2),
                new C_DataGridView.C_GridColumn("B", 70, 3),
                new C_DataGridView.C_GridColumn("C", 10, 1),
                new C_DataGridView.C_GridColumn("D", 90, 0)
            }
        };
        string xml = C_Serialization.Serialize(layout);
        using (Form form = new Form { ClientSize = new Size(1200, 300) })
        {
            C_DataGridView grid = NewLayoutGrid(form);
            form.Show();
            Application.DoEvents();
            Assert.Equal("D,C,A,B", LoadedOrder(grid, layout, () => C_DataGridView.LoadColumns(grid, xml)));
            Assert.Equal("A:60 B:70:hidden C:20 D:90", Widths(grid));
        }
    }

    private static void DeleteUserValue(string name)
    {
        C_Functions.SetUserValue(name, null);
        string company = Application.CompanyName;
        string app = System.IO.Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location);
        // "Settings\\" as C_Functions names it: Mono keeps a key per spelling, and one left behind
        // would write into the deleted folder at exit.
        foreach (string key in new[] { "Software\\" + company + "\\" + app + "\\Settings\\", "Software\\" + company + "\\" + app, "Software\\" + company })
        {
            using (RegistryKey opened = Registry.CurrentUser.OpenSubKey(key))
            {
                if (opened == null || opened.ValueCount > 0 || opened.SubKeyCount > 0)
                {
                    return;
                }
            }
            Registry.CurrentUser.DeleteSubKey(key);
        }
    }

    [Fact]
    public void ALayoutSavedUnderItsSettingsNameComesBackWhenItsScreenOpensAndResetBringsTheDesignedOneBack()
    {
        const string settingsName = "Envelomat.Tests.GridLayout";
        try
        {
            using (Form form = new Form { ClientSize = new Size(1200, 300) })
            {
                C_DataGridView saved = NewLayoutGrid(form);
                form.Show();
                Application.DoEvents();
                saved.Columns["A"].Width = 60;
                saved.Columns["B"].Width = 70;
                saved.Columns["C"].Width = 80;
                saved.Columns["D"].Width = 90;
                saved.Columns["D"].DisplayIndex = 1;
                saved.SettingsName = settingsName;
                saved.SaveColumns();
            }
            C_DataGridView.C_ListColumns layout = (C_DataGridView.C_ListColumns)C_Serialization.Deserialize(
                C_Functions.GetUserValueString(settingsName, null), typeof(C_DataGridView.C_ListColumns));
            string savedOrder = string.Join(",", layout.ListColumns.OrderBy(c => c.DisplayIndex).Select(c => c.ColumnName));
            Assert.NotEqual("A,B,C,D", savedOrder);

            // A screen with a grid of that name, opened as the program opens its screens.
            DesignerTests.OpenEnvelopeScreen();
            Form screen = new Form();
            C_DataGridView loaded = NewLayoutGrid(screen);
            loaded.SettingsName = settingsName;
            Assert.Equal(savedOrder, LoadedOrder(loaded, layout, () => C_FormManager.OpenForm(screen)));
            Assert.Equal("A:60 B:70:hidden C:80 D:90", Widths(loaded));

            loaded.ResetColumns();
            Assert.Equal("A,B,C,D", string.Join(",", loaded.Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex).Select(c => c.Name)));
            Assert.Equal("A:100 B:100:hidden C:100 D:100", Widths(loaded));
            Assert.Equal("", C_Functions.GetUserValueString(settingsName, null));
            C_FormManager.FormClose();
        }
        finally
        {
            DeleteUserValue(settingsName);
        }
    }
}
