using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Envelomat;
using Xunit;

[Collection("Program")]
public class AddressTests
{
    private static C_CheckRow Row(FormEnvelope screen, int field)
    {
        return (C_CheckRow)screen.addressBox.Controls["Recipient_Field" + field];
    }

    private static void Press(C_CheckRow row, Keys key)
    {
        Ui.Raise(row.textBoxRow, "OnKeyDown", new KeyEventArgs(key));
        Application.DoEvents();
    }

    /// <summary>
    /// Opens the row's menu with a right click on the control and clicks its item, as the user does
    /// (on the text box Mono opens its own text menu instead).
    /// </summary>
    private static void Menu(Control control, int item)
    {
        ContextMenuStrip menu = control.ContextMenuStrip;
        Control source = null;
        Timer timer = new Timer { Interval = 200 };
        timer.Tick += (sender, e) =>
        {
            if (menu.Visible)
            {
                timer.Stop();
                source = menu.SourceControl;
                menu.Items[item].PerformClick();
            }
        };
        timer.Start();
        Point point = control.PointToScreen(new Point(control.Width / 2, control.Height / 2));
        Process.Start("xdotool", "mousemove " + point.X + " " + point.Y + " click 3").WaitForExit();
        Ui.Pump(1000);
        timer.Stop();
        Assert.Same(control, source);
    }

    [Fact]
    public void KeysMoveBetweenActiveRowsTopDownAndPastTheLastToTheNextControl()
    {
        FormEnvelope screen = DesignerTests.OpenSample();
        Row(screen, 2).Checked = false;
        Assert.Equal(Color.LightGray, Row(screen, 2).textBoxRow.BackColor);
        Assert.True(Row(screen, 1).Top < Row(screen, 2).Top);

        Row(screen, 1).Focus();
        Press(Row(screen, 1), Keys.Return);
        Assert.True(Row(screen, 3).ContainsFocus);
        Press(Row(screen, 3), Keys.Up);
        Assert.True(Row(screen, 1).ContainsFocus);
        Press(Row(screen, 1), Keys.PageDown);
        Assert.True(Row(screen, 5).ContainsFocus);
        Press(Row(screen, 5), Keys.Back);
        Assert.True(Row(screen, 4).ContainsFocus);
        Press(Row(screen, 4), Keys.PageUp);
        Assert.True(Row(screen, 1).ContainsFocus);
        Press(Row(screen, 5), Keys.Down);
        Assert.True(screen.printDesigner.ContainsFocus);
    }

    [Fact]
    public void PasteSplitsValuesOverTheActiveRowsAndSavesEachRecordAfterAsking()
    {
        FormEnvelope screen = DesignerTests.OpenSample();
        Row(screen, 2).Checked = false;
        Clipboard.SetText("Jane Doe|1 Main Street;12345 Town\tCountry");
        Press(Row(screen, 1), Keys.Shift | Keys.Insert);
        Assert.Equal(new[] { "Jane Doe", "", "1 Main Street", "12345 Town", "Country" }, Enumerable.Range(1, 5).Select(i => Row(screen, i).EditText));
        Assert.Equal("Jane Doe", DesignerTests.Element(screen, "Recipient_Field1").Text);

        List<string> saved = new List<string>();
        Row(screen, 1).OnSaveRow += (sender, e) => saved.Add(Row(screen, 1).EditText + "/" + Row(screen, 3).EditText);
        Clipboard.SetText("Max|Street 1\r\nAnna|Road 2");
        Ui.WithModal(() => Press(Row(screen, 1), Keys.Shift | Keys.Insert), box => box.DialogResult = DialogResult.Yes);
        Assert.Equal(new[] { "Max/Street 1", "Anna/Road 2" }, saved);

        Clipboard.SetText("-");
        Menu(Row(screen, 1).labelRow, 1);
        Assert.Equal("Anna|Road 2", Clipboard.GetText());
    }
}
