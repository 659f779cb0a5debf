using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C_AlnoRa;
using C_QuasaRo;
using Envelomat;
using Xunit;

[Collection("Program")]
public class LicenceTests
{
    private const string Body = "ABCDEFGHJKLMNPQRS";

    private static C_AppInfo.TStatValue NewStatValue()
    {
        C_AppInfo.TStatValue statValue = new C_AppInfo.TStatValue { CompanyName = "Envelomat Software", ApplicationVersion = "1.0.0.0", Code = "ENV" };
        statValue.UsClientPublic = new C_QuasaRoClientPublic(statValue, statValue.Code, "http://shop.vendor.example/envelomat");
        return statValue;
    }

    /// <summary>
    /// The checksum of the key body: each character offset by 7, times 55, summed in a byte.
    /// </summary>
    private static string ValidKey(string body)
    {
        byte crc = 0;
        foreach (char c in body)
        {
            crc = (byte)(crc + (byte)((c + 7) * 55));
        }
        return "U" + crc.ToString("X2") + body;
    }

    private static T Find<T>(Control form, string name) where T : Control
    {
        return (T)form.Controls.Find(name, true).Single();
    }

    private static void PressKeys(Control form, params Keys[] keys)
    {
        foreach (Keys key in keys)
        {
            Ui.Raise(form, "OnKeyDown", new KeyEventArgs(key));
        }
    }

    [Fact]
    public void ActivationTakesTypedAndPastedKeysOnlyWithTheirChecksumAndTheStandInRefusesThem()
    {
        using (FormActivation form = new FormActivation(NewStatValue(), true))
        {
            form.Show();
            Button activate = Find<Button>(form, "buttonActivate");
            string wrong = "U00" + Body;
            for (int i = 0; i < 5; i++)
            {
                Find<TextBox>(form, "textBoxCode" + (i + 1)).Text = wrong.Substring(i * 4, 4);
            }
            Assert.False(activate.Enabled);
            Assert.Null(form.LicenseKey);

            string key = ValidKey(Body);
            Clipboard.SetText(string.Join("-", Enumerable.Range(0, 5).Select(i => key.Substring(i * 4, 4))));
            PressKeys(form, Keys.Control | Keys.V);
            Assert.True(activate.Enabled);
            Assert.Equal(key, form.LicenseKey);

            PressKeys(form, Keys.Control | Keys.A, Keys.Control | Keys.I);
            FormInfo info = Application.OpenForms.OfType<FormInfo>().Single();
            Assert.Contains(Application.ExecutablePath, info.textBoxMessage.Text);
            info.Close();

            bool? cancelled = null;
            form.OnActivated += (sender, args) => cancelled = args.Cancel;
            Form message = Ui.WithModal(() => activate.PerformClick());
            Assert.True(cancelled);
            Assert.Null(message);
            Assert.Equal(DialogResult.None, form.DialogResult);
            Assert.True(form.Visible);
        }
    }

    [Fact]
    public void CorporateAndCustomActivationAreRefusedAndHelpOpens()
    {
        C_AppInfo.TStatValue statValue = NewStatValue();
        string key = ValidKey(Body);
        string today = DateTime.Now.ToString("yyyyMMdd");
        using (FormCorporate corporate = new FormCorporate(statValue, false))
        {
            corporate.Show();
            corporate.textBoxCode1.Text = "ue1#" + today.Substring(2) + "#" + C_AesEncryption.Encrypt(today + key);
            bool? cancelled = null;
            corporate.OnActivated += (sender, args) => cancelled = args.Cancel;
            Assert.Null(Ui.WithModal(() => Find<Button>(corporate, "buttonActivate").PerformClick()));
            Assert.True(cancelled);
            Assert.Equal(DialogResult.None, corporate.DialogResult);
        }
        using (FormCustomActivate custom = new FormCustomActivate(statValue, key))
        {
            custom.Show();
            custom.textBoxPath.Text = Path.GetTempPath();
            Assert.NotNull(Ui.WithModal(() => custom.buttonActivate.PerformClick()));
            Assert.Equal(DialogResult.None, custom.DialogResult);
        }
        using (FormActivation form = new FormActivation(statValue, true))
        {
            typeof(Form).GetMethod("OnHelpButtonClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { new System.ComponentModel.CancelEventArgs() });
            FormActivationHelp help = Application.OpenForms.OfType<FormActivationHelp>().Single();
            Assert.Contains("Envelomat", Find<Label>(help, "labelTop").Text);
            help.Close();
        }
    }

    [Fact]
    public void TheLicenceClientForwardsToTheStandInModuleWhichRefusesEverything()
    {
        C_AppInfo.TStatValue statValue = NewStatValue();
        C_QuasaRoClientPublic client = statValue.UsClientPublic;
        Assert.False(client.Activate(ValidKey(Body), statValue, null));
        Assert.False(client.CopyToRep(Path.GetTempFileName()));
        Assert.False(client.Test());
        Assert.Null(client.DoValidTable());
        Assert.Null(client.Instance);
    }

    [Fact]
    public void AdminCorporateCodeIsDecodedByTheCorporateDialogWhileItsDateHolds()
    {
        C_AppInfo.TStatValue statValue = NewStatValue();
        string key = ValidKey(Body);
        string code = null;
        using (FormActivation form = new FormActivation(statValue, true))
        {
            form.Show();
            for (int i = 0; i < 5; i++)
            {
                Find<TextBox>(form, "textBoxCode" + (i + 1)).Text = key.Substring(i * 4, 4);
            }
            Form admin = Ui.WithModal(() => PressKeys(form, Keys.Control | Keys.Alt | Keys.E, Keys.Control | Keys.Alt | Keys.L),
                opened => code = ((FormCorporate)opened).textBoxCode1.Text);
            Assert.IsType<FormCorporate>(admin);
        }
        Assert.StartsWith("ue1#" + DateTime.Now.ToString("yyMMdd") + "#", code);
        Assert.DoesNotContain("#", code.Substring(11));

        using (FormCorporate corporate = new FormCorporate(statValue, false))
        {
            corporate.textBoxCode1.Text = code;
            Assert.Equal(key, corporate.LicenseKey);
            Assert.True(Find<Button>(corporate, "buttonActivate").Enabled);

            string old = DateTime.Now.AddMonths(-4).ToString("yyyyMMdd");
            corporate.textBoxCode1.Text = "ue1#" + old.Substring(2) + "#" + C_AesEncryption.Encrypt(old + key);
            Assert.Equal("", corporate.LicenseKey);
            Assert.False(Find<Button>(corporate, "buttonActivate").Enabled);
        }
    }

    [Fact]
    public void CorporateShowDialogOpensTheCorporateDialog()
    {
        Form opened = Ui.WithModal(() => FormCorporate.ShowDialog(NewStatValue()));
        Assert.IsType<FormCorporate>(opened);
    }

    [Fact]
    public void LicenceTableIsValidOnlyWhileItsCodeMatchesTheOtherValues()
    {
        DataTable table = new DataTable("License");
        table.Columns.Add("Name");
        table.Columns.Add("Value");
        table.Rows.Add("Owner", "Tester");
        table.Rows.Add("Lic", "123-456");
        table.Rows.Add("Code", C_QuasaRoClientPublic.CheckDataTable(table));
        Assert.True(C_QuasaRoClientPublic.IsTableValid(table));

        string path = Path.GetTempFileName();
        new DataSet("DATASET") { Tables = { table } }.WriteXml(path);
        Assert.NotNull(C_QuasaRoClientPublic.ReadValidTable(path));

        table.Rows[0]["Value"] = "Somebody else";
        Assert.False(C_QuasaRoClientPublic.IsTableValid(table));
        table.WriteXml(path);
        Assert.Null(C_QuasaRoClientPublic.ReadValidTable(path));
    }

    [Fact]
    public void DoMethodCallsTheMethodOnATypeOfTheGivenAssembly()
    {
        Assembly assembly = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(new System.CodeDom.Compiler.CompilerParameters { GenerateInMemory = true },
            "public class Probe { public string LicenceProbe(string value) { return value + \"!\"; } }").CompiledAssembly;
        Assert.Equal("x!", NewStatValue().UsClientPublic.DoMethod(assembly, "LicenceProbe", new object[] { "x" }));
    }

    [Fact]
    public void AboutShowsTheStatValueAndClosesItselfInSplashMode()
    {
        C_AppInfo.TStatValue statValue = NewStatValue();
        FormAboutEnvelomat.ShowDialog(statValue, true, 300, null);
        FormAboutEnvelomat about = Application.OpenForms.OfType<FormAboutEnvelomat>().Single();
        Assert.Contains("1.0.0.0", about.labelDescription.Text);
        Assert.Contains("Envelomat Software", about.labelTitle.Text);
        Assert.False(about.linkLabelLicenseNumber.Visible);
        Ui.Pump(1500);
        Assert.True(about.IsDisposed || !about.Visible);
    }
}
