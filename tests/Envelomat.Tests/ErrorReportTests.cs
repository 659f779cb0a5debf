using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using C_QuasaRo;
using Envelomat;
using Xunit;

[Collection("Program")]
public class ErrorReportTests : IDisposable
{
    private static readonly string Today = DateTime.Now.ToString("yyMMdd");

    public ErrorReportTests()
    {
        C_ExceptionSender.SetUserValue("ExLog", null);
    }

    public void Dispose()
    {
        C_ExceptionSender.SetUserValue("ExLog", null);
    }

    private static C_ExceptionSender NewSender()
    {
        return new C_ExceptionSender(new C_AppInfo.TStatValue { Code = "ENV", ApplicationVersion = "2.1.0.0", Hid = "0A1B2C3D" });
    }

    /// <summary>
    /// The reports the stand-in keeps, decoded with the program's own decoder: input key and the
    /// report's row.
    /// </summary>
    private static Tuple<string, DataRow>[] Reports()
    {
        return Directory.GetFiles(StandInServer.ReportFolder).Select(file =>
        {
            XElement report = XElement.Load(file);
            DataSet dataSet = new DataSet();
            dataSet.ReadXml(new StringReader(Global_Fun_Web.UfDecodeStr(report.Element("Message").Value)));
            return Tuple.Create(Global_Fun_Web.UfDecodeStr(report.Element("InputKey").Value), dataSet.Tables["TabEx"].Rows[0]);
        }).ToArray();
    }

    [Fact]
    public void AReportReachesTheStandInWithTheProgramsCodeVersionAndHardwareId()
    {
        C_ExceptionSender sender = NewSender();
        Assert.True(sender.Send(new InvalidDataException("The template file is unreadable.")));
        sender.WaitToSent();

        Tuple<string, DataRow> report = Reports().Single(r => r.Item2["Message"].ToString().Contains("The template file is unreadable."));
        Assert.Equal("0A1B2C3D", report.Item1);
        Assert.StartsWith("A=\"ENV\",V=\"2.1.0.0\",C=\"" + Environment.MachineName + "\",H=\"0A1B2C3D\",", report.Item2["Source"].ToString());
        Assert.Contains("CU=\"", report.Item2["Data"].ToString());
    }

    [Fact]
    public void SixReportsADayGoOutAndTheSeventhIsRefusedAlsoAfterARestartUntilTheNextDay()
    {
        C_ExceptionSender sender = NewSender();
        for (int i = 0; i < 6; i++)
        {
            Assert.True(sender.Send(new Exception("Daily limit " + i)));
            sender.WaitToSent();
        }
        Assert.False(sender.Send(new Exception("Daily limit 6")));
        Assert.Equal(Today + ",6", C_ExceptionSender.GetUserValueString("ExLog", null));
        Assert.False(NewSender().Send(new Exception("Daily limit 7")));
        Assert.Equal(6, Reports().Count(r => r.Item2["Message"].ToString().Contains("Daily limit ")));

        C_ExceptionSender.SetUserValue("ExLog", DateTime.Now.AddDays(-1).ToString("yyMMdd") + ",6");
        C_ExceptionSender nextDay = NewSender();
        Assert.True(nextDay.Send(new Exception("Next day")));
        nextDay.WaitToSent();
        Assert.Equal(Today + ",1", C_ExceptionSender.GetUserValueString("ExLog", null));
    }

    [Fact]
    public void ASenderRunningPastMidnightCountsTheNewDayFromOne()
    {
        string zone = Environment.GetEnvironmentVariable("TZ");
        try
        {
            // Mono takes the local time from TZ: UTC-12 to UTC+14 moves the clock past midnight.
            SetTimeZone("Etc/GMT+12");
            C_ExceptionSender.SetUserValue("ExLog", DateTime.Now.ToString("yyMMdd") + ",5");
            C_ExceptionSender sender = NewSender();
            SetTimeZone("Etc/GMT-14");
            Assert.True(sender.Send(new Exception("After midnight")));
            sender.WaitToSent();
            Assert.Equal(DateTime.Now.ToString("yyMMdd") + ",1", C_ExceptionSender.GetUserValueString("ExLog", null));
        }
        finally
        {
            SetTimeZone(zone);
        }
    }

    private static void SetTimeZone(string zone)
    {
        Environment.SetEnvironmentVariable("TZ", zone);
        TimeZoneInfo.ClearCachedData();
    }

    [Fact]
    public void AnUnreadableTemplateIsShownToTheUser()
    {
        string broken = Path.Combine(C_DataContainer.TemplatesPath, "U__Broken~~100x50.XML");
        File.WriteAllText(broken, "<Template><Element>");
        try
        {
            FormEnvelope screen = DesignerTests.OpenEnvelopeScreen();
            System.Windows.Forms.Form message = Ui.WithModal(() => DesignerTests.SelectTemplate(screen, "Broken"));
            Assert.Equal(System.Windows.Forms.Application.ProductName, message.Text);
            Assert.Empty(screen.printDesigner.c_DesignerPanel.Controls);
        }
        finally
        {
            File.Delete(broken);
        }
    }
}
