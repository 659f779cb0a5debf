using System.Linq;
using System.Windows.Forms;
using Envelomat;
using Xunit;

[Collection("Program")]
public class StartTests
{
    [Fact]
    public void StartOpensTheEnvelopeScreenInTheContentPanel()
    {
        Program.Start();
        Program.FormMain.Show();
        Application.DoEvents();
        Assert.IsType<FormEnvelope>(Assert.Single(Program.FormMain.panelContent.Controls.Cast<Control>()));
    }
}
