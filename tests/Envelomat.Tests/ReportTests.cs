using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Envelomat;
using FastReport;
using FastReport.Utils;
using Xunit;

[Collection("Program")]
public class ReportTests
{
    private const string ReportText = "<Report><ReportPage Name=\"Page1\"><PageFooterBand Width=\"718\" Height=\"30\"/></ReportPage></Report>";

    private static DataTable Orders()
    {
        DataTable table = new DataTable("Orders");
        table.Columns.Add("Id", typeof(int));
        table.Columns.Add("Name");
        table.Rows.Add(1, "First order");
        table.Rows.Add(2, "Second order");
        return table;
    }

    [Fact]
    public void PrintReportPreviewsTheDataWithCopyrightAndWatermarkAndPrintsAPdf()
    {
        C_FastReport.DemoText = "DEMO";
        try
        {
            Dictionary<string, object> data = new Dictionary<string, object> { { "Orders", Orders() } };
            Form preview = Ui.WithModal(() => C_FastReport.PrintReport("Orders report", ReportText, true, true, data));
            Assert.Equal("Orders report", preview.Text);

            string pdfFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "PDF");
            Directory.CreateDirectory(pdfFolder);
            int before = Directory.GetFiles(pdfFolder, "*.pdf").Length;
            Assert.Null(Ui.WithModal(() => C_FastReport.PrintReport("Orders report", ReportText, false, true, data)));
            for (int i = 0; i < 100 && Directory.GetFiles(pdfFolder, "*.pdf").Length == before; i++)
            {
                Thread.Sleep(100);
            }
            Assert.Equal(before + 1, Directory.GetFiles(pdfFolder, "*.pdf").Length);
        }
        finally
        {
            C_FastReport.DemoText = null;
        }
    }

    [Fact]
    public void CopyrightGrowsEveryFooterByTheTextHeightAndSitsAtItsBottom()
    {
        Report report = new Report();
        report.LoadFromString("<Report><ReportPage><PageFooterBand Width=\"700\" Height=\"30\"/></ReportPage><ReportPage/></Report>");
        C_FastReport.AddCopyright(report, "Printed by Envelomat");
        foreach (ReportPage page in report.Pages)
        {
            TextObject text = (TextObject)page.PageFooter.Objects.Single();
            Assert.Equal("Printed by Envelomat", text.Text);
            Assert.Equal(page.PageFooter.Height - text.Height, text.Top);
            Assert.Equal(page.PageFooter.Width, text.Width);
            Assert.True(page.PageFooter.Visible);
        }
        Assert.Equal(30 + report.Pages[0].PageFooter.Objects[0].Height, report.Pages[0].PageFooter.Height);
    }

    [Fact]
    public void OnlyDataSetsTablesViewsAndRelationsAreRegistered()
    {
        DataSet dataSet = new DataSet();
        DataTable orders = Orders();
        DataTable lines = new DataTable("Lines");
        lines.Columns.Add("OrderId", typeof(int));
        dataSet.Tables.Add(orders);
        dataSet.Tables.Add(lines);
        DataRelation relation = dataSet.Relations.Add(orders.Columns["Id"], lines.Columns["OrderId"]);
        Report report = new Report();
        C_FastReport.RegisterData(report, new Dictionary<string, object>
        {
            { "Set", dataSet }, { "Table", orders }, { "View", orders.DefaultView }, { "Relation", relation }, { "Text", "no data" }, { "Nothing", null }
        });
        Assert.Same(dataSet, report.GetDataSource("Set"));
        Assert.Same(orders, report.GetDataSource("Table"));
        Assert.Same(orders.DefaultView, report.GetDataSource("View"));
        Assert.Same(relation, report.GetDataSource("Relation"));
        Assert.Null(report.GetDataSource("Text"));
        Assert.Null(report.GetDataSource("Nothing"));
    }

    [Fact]
    public void DemoTextSizeBelowSixteenGivesForty()
    {
        int saved = C_FastReport.DemoTextSize;
        C_FastReport.DemoTextSize = 15;
        Assert.Equal(40, C_FastReport.DemoTextSize);
        C_FastReport.DemoTextSize = 16;
        Assert.Equal(16, C_FastReport.DemoTextSize);
        C_FastReport.DemoTextSize = saved;
    }

    [Fact]
    public void InitLoadsTheLocaleOfTheProgramsLocalizationFolder()
    {
        new C_FastReport().InitFR();
        Assert.Equal("Slovak", Res.LocaleName);
    }
}
