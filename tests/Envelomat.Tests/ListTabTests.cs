using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Envelomat;
using Xunit;

[Collection("Program")]
public class ListTabTests
{
    private static C_TabControl NewTabs(Form form, params string[] names)
    {
        C_TabControl tabs = new C_TabControl { Dock = DockStyle.Fill };
        foreach (string name in names)
        {
            tabs.TabPages.Add(new TabPage(name) { Name = name });
        }
        form.Controls.Add(tabs);
        form.Show();
        Application.DoEvents();
        return tabs;
    }

    private static string[] PageNames(TabControl tabs)
    {
        return tabs.TabPages.Cast<TabPage>().Select(p => p.Name).ToArray();
    }

    [Fact]
    public void TabsMoveOnlyByNextAndBackAndHiddenPagesComeBackInTheirPlace()
    {
        using (Form form = new Form())
        {
            C_TabControl tabs = NewTabs(form, "A", "B", "C");

            tabs.SelectedIndex = 2;
            Assert.Equal(0, tabs.SelectedIndex);
            Assert.True(tabs.Next());
            Assert.Equal("B", tabs.SelectedTab.Name);
            Assert.True(tabs.Next());
            Assert.False(tabs.Next());
            Assert.True(tabs.Back());
            Assert.Equal("B", tabs.SelectedTab.Name);

            TabPage b = tabs.TabPages["B"];
            tabs.HideTabPage(b);
            Assert.Equal(new[] { "A", "C" }, PageNames(tabs));
            tabs.ShowTabPage(b);
            Assert.Equal(new[] { "A", "B", "C" }, PageNames(tabs));

            // Shown again while pages before them are still hidden (an index past the last page
            // throws in .NET; Mono 6.8 adds the page at the end).
            TabPage a = tabs.TabPages["A"];
            TabPage c = tabs.TabPages["C"];
            tabs.HideTabPage(b);
            tabs.HideTabPage(c);
            tabs.ShowTabPage(c);
            Assert.Equal(new[] { "A", "C" }, PageNames(tabs));
            tabs.HideTabPage(a);
            tabs.ShowTabPage(b);
            Assert.Equal(new[] { "B", "C" }, PageNames(tabs));
            tabs.ShowTabPage(a);
            Assert.Equal(new[] { "A", "B", "C" }, PageNames(tabs));
        }
    }

    [Fact]
    public void TheOrderIndexOfTheSelectedFirstPageDecidesWhereItComesBack()
    {
        using (Form form = new Form())
        {
            C_TabControl tabs = NewTabs(form, "A", "B", "C");
            Assert.Equal(0, tabs.SelectedIndex);
            Assert.Equal(0, tabs.OrderIndexOfSelectedPage);

            tabs.OrderIndexOfSelectedPage = 2;
            TabPage a = tabs.TabPages["A"];
            tabs.HideTabPage(a);
            tabs.ShowTabPage(a);
            Assert.Equal(new[] { "B", "C", "A" }, PageNames(tabs));
        }
    }

    [Fact]
    public void TheOrderIndexIsTheSelectedPagesAfterEarlierPagesAreHidden()
    {
        using (Form form = new Form())
        {
            C_TabControl tabs = NewTabs(form, "A", "B", "C");
            tabs.HideTabPage(tabs.TabPages["A"]);
            Assert.Equal("B", tabs.SelectedTab.Name);
            Assert.Equal(1, tabs.OrderIndexOfSelectedPage);

            tabs.OrderIndexOfSelectedPage = 2;
            TabPage b = tabs.TabPages["B"];
            tabs.HideTabPage(b);
            tabs.ShowTabPage(b);
            Assert.Equal(new[] { "C", "B" }, PageNames(tabs));
        }
    }

    /// <summary>
    /// Draws the item through the list's own OnDrawItem, as selected, on a white bitmap.
    /// </summary>
    private static Bitmap DrawSelected(ListBox list, int index, Rectangle bounds)
    {
        Bitmap bitmap = new Bitmap(bounds.Right + 10, bounds.Bottom + 10);
        using (Graphics graphics = Graphics.FromImage(bitmap))
        {
            graphics.Clear(Color.White);
            MethodInfo onDrawItem = list.GetType().GetMethod("OnDrawItem", BindingFlags.NonPublic | BindingFlags.Instance);
            onDrawItem.Invoke(list, new object[] { new DrawItemEventArgs(graphics, list.Font, bounds, index, DrawItemState.Selected) });
        }
        return bitmap;
    }

    /// <summary>
    /// The picture the rule asks for: the area filled with the back colour and the text in the
    /// fore colour, on white.
    /// </summary>
    private static Bitmap Expected(Size size, Rectangle area, string text, Font font, Color fore, Color back)
    {
        Bitmap bitmap = new Bitmap(size.Width, size.Height);
        using (Graphics graphics = Graphics.FromImage(bitmap))
        {
            graphics.Clear(Color.White);
            graphics.FillRectangle(new SolidBrush(back), area);
            graphics.DrawString(text, font, new SolidBrush(fore), area, StringFormat.GenericDefault);
        }
        return bitmap;
    }

    /// <summary>
    /// The first pixel of the area where the two bitmaps differ, or null.
    /// </summary>
    private static Point? FirstDifference(Bitmap actual, Bitmap expected, Rectangle area)
    {
        for (int y = area.Top; y < area.Bottom; y++)
        {
            for (int x = area.Left; x < area.Right; x++)
            {
                if (actual.GetPixel(x, y).ToArgb() != expected.GetPixel(x, y).ToArgb())
                {
                    return new Point(x, y);
                }
            }
        }
        return null;
    }

    [Fact]
    public void ListsDrawTheSelectedRowInTheirColoursWithItsDisplayMemberText()
    {
        DataTable table = new DataTable();
        table.Columns.Add("Id", typeof(int));
        table.Columns.Add("Name");
        table.Rows.Add(1, "First");
        table.Rows.Add(2, "Second");
        table.Rows.Add(3, DBNull.Value);
        Color fore = Color.Yellow;
        Color back = Color.DarkGreen;
        using (Form form = new Form { ClientSize = new Size(400, 200) })
        {
            C_ListBox list = new C_ListBox { DisplayMember = "Name", ValueMember = "Id", DataSource = table, ForeColorSelected = fore, BackColorSelected = back, Width = 180 };
            C_CheckedListBox checkedList = new C_CheckedListBox { DisplayMember = "Name", ValueMember = "Id", DataSource = table, ForeColorSelected = fore, BackColorSelected = back, Left = 200, Width = 180 };
            form.Controls.Add(list);
            form.Controls.Add(checkedList);
            form.Show();
            Application.DoEvents();

            // A row in a second column of a multi-column list, which starts at X = 100.
            Rectangle bounds = new Rectangle(100, 4, 90, list.ItemHeight);
            Bitmap drawn = DrawSelected(list, 1, bounds);
            Assert.Null(FirstDifference(drawn, Expected(drawn.Size, bounds, "Second", list.Font, fore, back), new Rectangle(Point.Empty, drawn.Size)));
            drawn = DrawSelected(list, 2, bounds);
            Assert.Null(FirstDifference(drawn, Expected(drawn.Size, bounds, "", list.Font, fore, back), new Rectangle(Point.Empty, drawn.Size)));

            // The checked list leaves a square as wide as the row height for the check box.
            bounds = new Rectangle(100, 4, 90, checkedList.ItemHeight);
            Rectangle text = new Rectangle(bounds.X + bounds.Height, bounds.Y, bounds.Width - bounds.Height, bounds.Height);
            drawn = DrawSelected(checkedList, 1, bounds);
            Bitmap expected = Expected(drawn.Size, text, "Second", checkedList.Font, fore, back);
            Assert.Null(FirstDifference(drawn, expected, text));
            Assert.Null(FirstDifference(drawn, expected, new Rectangle(0, 0, bounds.X, drawn.Height)));
        }
    }
}
