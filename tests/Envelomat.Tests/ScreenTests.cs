using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Envelomat;
using Xunit;

[Collection("Program")]
public class ScreenTests
{
    /// <summary>
    /// A screen that notes what the content panel held while it was being created.
    /// </summary>
    public class SecondScreen : C_Form
    {
        public static Control[] PanelWhileCreated;

        public bool KeepOpen;

        public SecondScreen()
        {
            Text = "Second";
            PanelWhileCreated = Program.FormMain.panelContent.Controls.Cast<Control>().ToArray();
            FormClosing += (sender, e) => e.Cancel = KeepOpen;
        }
    }

    /// <summary>
    /// Starts the program with an empty screen stack, so only its envelope screen is on it.
    /// </summary>
    private static FormEnvelope StartProgram()
    {
        C_FormManager.FormStack.Clear();
        Program.Start();
        Program.FormMain.Show();
        Application.DoEvents();
        return Assert.IsType<FormEnvelope>(Assert.Single(C_FormManager.FormStack));
    }

    private static Control Shown()
    {
        return Assert.Single(Program.FormMain.panelContent.Controls.Cast<Control>());
    }

    [Fact]
    public void ASecondScreenOpensOverTheEnvelopeScreenInThePathAndClosesBackToIt()
    {
        FormEnvelope envelope = StartProgram();
        Assert.Same(envelope, Shown());
        Assert.Equal("Envelope", Program.FormMain.labelPath.Text);

        Form second = C_FormManager.CreateForm(typeof(SecondScreen), C_DataContainer.ColorLineForeColor, C_DataContainer.ColorLineBackColor);
        FormLoadWait wait = Assert.IsType<FormLoadWait>(Assert.Single(SecondScreen.PanelWhileCreated));
        Assert.True(wait.IsDisposed);
        Assert.Same(second, Shown());
        Assert.True(second.Visible);
        Assert.Equal(new Form[] { second, envelope }, C_FormManager.FormStack.ToArray());
        Assert.Equal("Envelope • Second", C_FormManager.GetPath(0));
        Assert.Equal("Envelope • Second", Program.FormMain.labelPath.Text);
        Assert.Equal("Envelope", C_FormManager.GetPath(1));
        Assert.Same(envelope, C_FormManager.GetTopForm());

        ((C_Form)second).FormClose();
        Assert.True(second.IsDisposed);
        Assert.Same(envelope, Shown());
        Assert.Same(envelope, Assert.Single(C_FormManager.FormStack));
        Assert.Equal("Envelope", Program.FormMain.labelPath.Text);

        C_FormManager.FormClose();
        Assert.Same(envelope, Assert.Single(C_FormManager.FormStack));
        Assert.False(envelope.IsDisposed);
    }

    [Fact]
    public void OnlyTheTopScreenIsClosedAndOnlyWhenItsClosingIsNotCancelled()
    {
        FormEnvelope envelope = StartProgram();
        SecondScreen second = (SecondScreen)C_FormManager.CreateForm(typeof(SecondScreen), C_DataContainer.ColorLineForeColor, C_DataContainer.ColorLineBackColor);

        second.KeepOpen = true;
        C_FormManager.FormClose();
        Assert.Equal(new Form[] { second, envelope }, C_FormManager.FormStack.ToArray());
        Assert.Same(second, Shown());
        Assert.Equal("Envelope • Second", Program.FormMain.labelPath.Text);

        second.KeepOpen = false;
        C_FormManager.FormClose(true, envelope);
        Assert.Equal(new Form[] { second, envelope }, C_FormManager.FormStack.ToArray());
        Assert.Same(second, Shown());
        Assert.False(envelope.IsDisposed);

        C_FormManager.FormClose(true, second);
        Assert.True(second.IsDisposed);
        Assert.Same(envelope, Shown());
        Assert.Equal("Envelope", Program.FormMain.labelPath.Text);
    }

    [Fact]
    public void ScreensTakeTheThemeColoursExceptColorButtonsAndStaticColorControls()
    {
        Color fore = Color.Yellow;
        Color back = Color.DarkGreen;
        using (C_Form form = new C_Form())
        {
            Button button = new Button();
            C_ColorButton colorButton = new C_ColorButton { BackColor = Color.Red, ForeColor = Color.Blue };
            Button staticButton = new Button { Tag = "StaticColor", BackColor = Color.Red, ForeColor = Color.Blue };
            DataGridView grid = new DataGridView();
            grid.Columns.Add(new DataGridViewButtonColumn { Name = "Go" });
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Name" });
            C_ListBox list = new C_ListBox();
            C_CheckedListBox checkedList = new C_CheckedListBox();
            LinkLabel link = new LinkLabel { Text = "link" };
            Button inner = new Button();
            Panel panel = new Panel { Controls = { inner } };
            Button staticInner = new Button { BackColor = Color.Red, ForeColor = Color.Blue };
            C_ListBox staticList = new C_ListBox();
            Panel staticPanel = new Panel { Tag = "staticcolor", Controls = { staticInner, staticList } };
            form.Controls.AddRange(new Control[] { button, colorButton, staticButton, grid, list, checkedList, link, panel, staticPanel });

            C_Form.SetColorLine(form, fore, back);
            Assert.Equal(new[] { back, fore }, new[] { button.BackColor, button.ForeColor });
            Assert.Equal(new[] { back, fore }, new[] { inner.BackColor, inner.ForeColor });
            Assert.Equal(new[] { Color.Red, Color.Blue }, new[] { colorButton.BackColor, colorButton.ForeColor });
            Assert.Equal(new[] { Color.Red, Color.Blue }, new[] { staticButton.BackColor, staticButton.ForeColor });
            Assert.Equal(new[] { Color.Red, Color.Blue }, new[] { staticInner.BackColor, staticInner.ForeColor });

            // The selection is the theme back colour lightened; (49, 255, 49) averages 117, below
            // 127, so its text is white.
            Color selection = ControlPaint.LightLight(back);
            DataGridViewCellStyle go = grid.Columns["Go"].DefaultCellStyle;
            DataGridViewCellStyle name = grid.Columns["Name"].DefaultCellStyle;
            Assert.Equal(new[] { back, fore, selection, Color.White }, new[] { go.BackColor, go.ForeColor, go.SelectionBackColor, go.SelectionForeColor });
            Assert.Equal(new[] { Color.Empty, Color.Empty, selection, Color.White }, new[] { name.BackColor, name.ForeColor, name.SelectionBackColor, name.SelectionForeColor });
            Assert.Equal(selection, grid.RowsDefaultCellStyle.SelectionBackColor);

            Assert.Equal(new[] { back, fore }, new[] { list.BackColorSelected, list.ForeColorSelected });
            Assert.Equal(new[] { back, fore }, new[] { checkedList.BackColorSelected, checkedList.ForeColorSelected });
            Assert.Equal(Color.Empty, staticList.BackColorSelected);
            Assert.Equal(back, link.LinkColor);

            form.Show();
            Application.DoEvents();
            Assert.Equal(new[] { C_DataContainer.ColorLineBackColor, C_DataContainer.ColorLineForeColor }, new[] { button.BackColor, button.ForeColor });
        }
    }

    private static Rectangle MaximizedBounds(Form form)
    {
        return (Rectangle)typeof(Form).GetProperty("MaximizedBounds", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    [Fact]
    public void ADialogAnswersOkOrCancelAndMaximizesIntoTheContentPanel()
    {
        StartProgram();
        FormMain main = Program.FormMain;
        using (C_FormDialog dialog = new C_FormDialog { StartPosition = FormStartPosition.Manual, Size = new Size(300, 200) })
        {
            dialog.Location = new Point(main.Left + 50, main.Top + 50);
            Assert.Equal(main.panelContent.RectangleToScreen(main.panelContent.ClientRectangle), MaximizedBounds(dialog));
            dialog.Location = new Point(main.Right + 10, main.Top + 50);
            Assert.Equal(Screen.PrimaryScreen.WorkingArea, MaximizedBounds(dialog));
            dialog.Location = new Point(main.Left + 50, main.Top + 50);
            main.Size = new Size(main.Width - 100, main.Height - 100);
            Application.DoEvents();
            Assert.Equal(main.panelContent.RectangleToScreen(main.panelContent.ClientRectangle), MaximizedBounds(dialog));

            bool buttonsVisible = false;
            Color[] buttonColours = null;
            DialogResult result = DialogResult.None;
            Ui.WithModal(() => result = dialog.ShowDialog(), opened =>
            {
                C_FormDialog shown = (C_FormDialog)opened;
                buttonsVisible = shown.buttonOk.Visible && shown.buttonCancel.Visible;
                buttonColours = new[] { shown.buttonOk.BackColor, shown.buttonCancel.BackColor, shown.panelBorder.BackColor };
                shown.buttonOk.PerformClick();
            });
            Assert.Equal(DialogResult.OK, result);
            Assert.True(buttonsVisible);
            Assert.All(buttonColours, colour => Assert.Equal(C_DataContainer.ColorLineBackColor, colour));

            Ui.WithModal(() => result = dialog.ShowDialog(), opened => ((C_FormDialog)opened).buttonCancel.PerformClick());
            Assert.Equal(DialogResult.Cancel, result);
        }
    }
}
