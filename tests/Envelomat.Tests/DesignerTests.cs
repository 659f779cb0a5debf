using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Envelomat;
using Xunit;

[Collection("Program")]
public class DesignerTests
{
    /// <summary>
    /// The envelope screen of a started program.
    /// </summary>
    internal static FormEnvelope OpenEnvelopeScreen()
    {
        Program.Start();
        Program.FormMain.Show();
        Ui.Pump(300);
        return (FormEnvelope)Program.FormMain.panelContent.Controls[0];
    }

    /// <summary>
    /// Chooses the template of that name in the screen's list.
    /// </summary>
    internal static void SelectTemplate(FormEnvelope screen, string name)
    {
        DataTable templates = (DataTable)screen.listBoxTemplates.DataSource;
        screen.listBoxTemplates.SelectedIndex = templates.Rows.IndexOf(templates.Select("Temp_Name = '" + name + "'").Single());
    }

    /// <summary>
    /// The envelope screen of a started program with the sample template chosen.
    /// </summary>
    internal static FormEnvelope OpenSample()
    {
        FormEnvelope screen = OpenEnvelopeScreen();
        SelectTemplate(screen, "Sample");
        Ui.Pump(300);
        return screen;
    }

    internal static C_DesignerElement Element(FormEnvelope screen, string fieldId)
    {
        return screen.printDesigner.c_DesignerPanel.Controls.Cast<C_DesignerElement>().Single(e => e.PropertySet.FieldId == fieldId);
    }

    /// <summary>
    /// Puts the mouse on the point of the element and lets the message loop see it there.
    /// </summary>
    private static void MoveMouse(Control control, Point point)
    {
        Cursor.Position = control.PointToScreen(point);
        Ui.Pump(100);
    }

    [Fact]
    public void SampleTemplateOpensToScaleWithItsElementsBoundToTheAddress()
    {
        FormEnvelope screen = OpenSample();
        Assert.Equal(5, screen.printDesigner.c_DesignerPanel.Controls.Count);
        Assert.Equal(new Size(220, 110), screen.printDesigner.PrintSize);

        C_DesignerElement name = Element(screen, "Recipient_Field1");
        Assert.Equal(new Point(110, 50), name.PropertySet.Location);
        Assert.Equal(new SizeF(95, 8), name.PropertySet.Size);
        Assert.Equal(new Font("Arial", 11).Name, name.PropertySet.Font.Name);
        Assert.Equal(11f, name.PropertySet.Font.Size);
        Assert.True(name.PropertySet.Font.Bold);
        Assert.Equal(screen.printDesigner.PrintScale, name.PrintScale);
        Assert.Equal((int)Math.Round(110 * screen.printDesigner.PrintScale), name.Left);
        Assert.Equal("Name", name.Text);

        ((C_CheckRow)screen.addressBox.Controls["Recipient_Field1"]).EditText = "Jane Doe";
        Assert.Equal("Jane Doe", name.Text);
        Assert.Equal("Envelomat Software, 1 Sample Street, 12345 Sample Town", Element(screen, "").Text);
    }

    [Fact]
    public void TemplateRowsOfOtherListSeparatorsLoadAndTemplateFilesCopy()
    {
        Program.Start();
        C_EnvelopeTemplate template = Program.FormMain.EnvelopeTemplate;
        Assert.Equal("1.5,2", template.ValueStr("1.5;2", ";", ","));
        DataTable rows = new DataTable();
        rows.Columns.Add("Location");
        rows.Columns.Add("Size");
        rows.Rows.Add("12;34", "50;10");
        rows.Rows.Add("12, 34", "50, 10");
        foreach (DataRow row in rows.Rows)
        {
            C_DesignerElement element = template.CreateDesignerElement(FormEnvelope.AddressFields, 2m, row);
            Assert.Equal(new Point(12, 34), element.PropertySet.Location);
            Assert.Equal(new SizeF(50, 10), element.PropertySet.Size);
        }

        string copy = Path.Combine(Path.GetTempPath(), "envelomat-templates-" + Guid.NewGuid().ToString("N"));
        template.CopyFiles(C_DataContainer.TemplatesPath, copy, "*.XML");
        Assert.True(File.Exists(Path.Combine(copy, "U__Sample~~220x110.XML")));
        Directory.Delete(copy, true);
    }

    [Fact]
    public void ResizeThroughThePropertySetSurvivesARescale()
    {
        FormEnvelope screen = OpenSample();
        C_DesignerElement name = Element(screen, "Recipient_Field1");
        name.PropertySet.Size = new SizeF(60, 20);
        screen.printDesigner.PrintScale = screen.printDesigner.PrintScale;
        Assert.Equal(new SizeF(60, 20), name.PropertySet.Size);
    }

    [Fact]
    public void ElementListNamesEveryElementAlsoStaticTextsAndSharedFields()
    {
        FormEnvelope screen = OpenSample();
        C_DesignerPanel panel = screen.printDesigner.c_DesignerPanel;
        panel.Controls.Add(new C_DesignerElement());
        panel.Controls.Add(new C_DesignerElement { PropertySet = { FieldId = "Recipient_Field1" } });
        ComboBox list = (ComboBox)screen.printDesigner.Controls.Find("comboBoxFields", true).Single();
        Assert.Equal(7, list.Items.Count);

        list.SelectedIndex = 6;
        Assert.Same(panel.Controls[6], panel.SelectedControl);
        Assert.Same(panel.SelectedControl.PropertySet, screen.printDesigner.propertyGrid.SelectedObject);
    }

    [Fact]
    public void ClickSelectsDragMovesAndAHandleResizesInMillimetres()
    {
        FormEnvelope screen = OpenSample();
        C_DesignerElement name = Element(screen, "Recipient_Field1");
        decimal scale = name.PrintScale;
        int step = (int)Math.Ceiling(10 * scale);

        Point inside = new Point(name.Width / 4, name.Height / 2);
        MoveMouse(name, inside);
        Ui.Raise(name, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, inside.X, inside.Y, 0));
        Assert.Same(name, screen.printDesigner.c_DesignerPanel.SelectedControl);
        MoveMouse(name, new Point(inside.X + step, inside.Y));
        Ui.Raise(name, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, inside.X + step, inside.Y, 0));
        Ui.Raise(name, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, inside.X + step, inside.Y, 0));
        Point moved = name.PropertySet.Location;
        Assert.InRange(moved.X, 119, 121);
        Assert.Equal(50, moved.Y);

        Point corner = new Point(name.Width - 3, name.Height - 3);
        MoveMouse(name, corner);
        Ui.Raise(name, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, corner.X, corner.Y, 0));
        MoveMouse(name, new Point(corner.X + step, corner.Y + step));
        Ui.Raise(name, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, corner.X + step, corner.Y + step, 0));
        Ui.Raise(name, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, corner.X, corner.Y, 0));
        Assert.Equal(moved, name.PropertySet.Location);
        Assert.InRange(name.PropertySet.Size.Width, 104, 106);
        Assert.InRange(name.PropertySet.Size.Height, 17, 19);
    }

    [Fact]
    public void KeysMoveResizeAndDeleteTheSelectedElementAfterTheConfirmation()
    {
        FormEnvelope screen = OpenSample();
        C_DesignerPanel panel = screen.printDesigner.c_DesignerPanel;
        C_DesignerElement name = Element(screen, "Recipient_Field1");
        Point[] others = panel.Controls.Cast<C_DesignerElement>().Where(e => e != name).Select(e => e.PropertySet.Location).ToArray();
        panel.SelectedControl = name;
        Cursor.Position = name.PointToScreen(new Point(name.Width / 2, name.Height / 2));
        Ui.RunWhile("key --delay 100 Right Right shift+Down");
        Assert.Equal(new Point(112, 50), name.PropertySet.Location);
        Assert.Equal(new SizeF(95, 9), name.PropertySet.Size);
        Assert.Equal(others, panel.Controls.Cast<C_DesignerElement>().Where(e => e != name).Select(e => e.PropertySet.Location));
        Assert.True(name.Focused);

        Ui.WithModal(() => Ui.Raise(name, "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.Delete)));
        Assert.Same(panel, name.Parent);
        Ui.WithModal(() => Ui.Raise(name, "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.Delete)), box => box.DialogResult = DialogResult.Yes);
        Assert.Null(name.Parent);
        Assert.Equal(4, panel.Controls.Count);
        Assert.Null(panel.SelectedControl);
    }
}
