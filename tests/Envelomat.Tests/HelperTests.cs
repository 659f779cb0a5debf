using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Envelomat;
using Xunit;
using ZenvoLix;

/// <summary>
/// Text and file helpers (Global_Fun, Global_FunLib, Global_Fun_Web, C_Serialization,
/// C_CsvAnalyzer, C_Converter) and the parts of C_OleDb that need no OLE DB provider. No test
/// constructs an OleDbConnection: under Mono that ends the process.
/// </summary>
[Collection("Program")]
public class HelperTests
{
    [Fact]
    public void GlobalFunAndGlobalFunWebReplaceAndExtractText()
    {
        int position;
        Assert.Equal("a-b-c", Global_Fun.ReplaceStr("aXbxc", "x", "-", StringComparison.OrdinalIgnoreCase));
        Assert.Equal("a-b-c", Global_Fun_Web.ReplaceStr("aXbxc", "x", "-", StringComparison.OrdinalIgnoreCase));
        Assert.Equal("bye, bye!", Global_Fun.ReplaceStrEx("Hello, hello!", "HELLO", "bye"));
        Assert.Equal("bye, bye!", Global_Fun_Web.ReplaceStrEx("Hello, hello!", "HELLO", "bye"));
        Assert.Equal("val", Global_Fun.Hodnota("x<b>val</b>y", "<b>", "</b>", StringComparison.Ordinal, out position));
        Assert.Equal(8, position);
        Assert.Equal("val", Global_Fun_Web.Hodnota("x<b>val</b>y", "<b>", "</b>", StringComparison.Ordinal, out position));
        Assert.Equal(8, position);
        Assert.Equal("value", Global_Fun.Hodnota("key=value", "key=", null, StringComparison.Ordinal));
        Assert.Null(Global_Fun_Web.Hodnota("key=value", "other=", null, StringComparison.Ordinal));
        Assert.Equal("", Global_Fun.Hodnota("x<b></b>y", "<b>", "</b>", StringComparison.Ordinal));
        Assert.Equal("", Global_Fun_Web.Hodnota("x<b></b>y", "<b>", "</b>", StringComparison.Ordinal));
        Assert.Null(Global_Fun.Hodnota("x<b>", "<b>", "</b>", StringComparison.Ordinal));
        Assert.Null(Global_Fun_Web.Hodnota("x<b>", "<b>", "</b>", StringComparison.Ordinal));
        Assert.Equal("bc", Global_Fun.SubString("abc", 1, 10));
        Assert.Equal("bc", Global_Fun_Web.SubString("abcdef", 1, 2));
        Assert.Equal("&lt;a href=&quot;x&quot;&gt;&amp;&lt;/a&gt;", Global_Fun.HtmlXmlEncode("<a href=\"x\">&</a>"));

        bool unsecure;
        Assert.Equal("<img _src_ = 'x'> source", Global_Fun.GetSecureHtml("<img src = 'x'> source", out unsecure));
        Assert.True(unsecure);
        Assert.Equal("<img _src_='x'>", Global_Fun_Web.GetSecureHtml("<img src='x'>", out unsecure));
        // a text ending in "src" is searched to its end; script tags and event handlers are renamed like src
        string html = "<p onclick='go()'>a</p><script>b</script> src", secured = null;
        Assert.True(Task.Run(() => secured = Global_Fun.GetSecureHtml(html, out unsecure)).Wait(5000));
        Assert.Equal("<p _onclick_='go()'>a</p><_script_>b</_script_> src", secured);
        Assert.True(unsecure);
        Assert.True(Task.Run(() => secured = Global_Fun_Web.GetSecureHtml(html, out unsecure)).Wait(5000));
        Assert.Equal("<p _onclick_='go()'>a</p><_script_>b</_script_> src", secured);
        Assert.True(unsecure);
        Assert.Equal("Grüße", Global_Fun.Convert("Grüße", Encoding.UTF8, Encoding.Unicode));
        Assert.Equal("Grüße", Global_Fun_Web.Convert("Grüße", Encoding.UTF8, Encoding.Unicode));
    }

    [Fact]
    public void GlobalFunAndGlobalFunWebEncodeAndDecodeRoundTrip()
    {
        string text = "Envelomat Žilina 2026";
        Assert.Equal(text, Global_Fun.UfDecodeStr(Global_Fun.UfEncodeStrPwd(text, "secret")));
        Assert.Equal(text, Global_Fun.UfDecodeStr(Global_Fun.UfEncodeStrLen(text, 8)));
        Assert.Equal(text, Global_Fun_Web.UfDecodeStr(Global_Fun_Web.UfEncodeStrPwd(text, "secret")));
        Assert.Equal(text, Global_Fun_Web.UfDecodeStr(Global_Fun_Web.UfEncodeStrLen(text, 8)));
        Assert.Equal("Envelomat 2026", Global_Fun.DecodeStr(Global_Fun.EncodeStr("Envelomat 2026", "key"), "key"));
        Assert.Equal("Envelomat 2026", Global_Fun_Web.DecodeStr(Global_Fun_Web.EncodeStr("Envelomat 2026", "key"), "key"));
        Assert.Null(Global_Fun.DecodeStr("00", "key"));
        Assert.Equal("", Global_Fun_Web.UfDecodeStr("0000"));
    }

    [Fact]
    public void GlobalFunWebParsesPairsAndDataSets()
    {
        var pairs = Global_Fun_Web.ParseString("a=1; b=\"x=y\"");
        Assert.Equal("1", pairs["a"]);
        Assert.Equal("x=y", pairs["b"]);

        ComboBox comboBox = new ComboBox();
        var items = (System.Collections.ArrayList)Global_Fun_Web.SetDataSourceItems(comboBox, "One=1;Two=2=b");
        Assert.Equal(new[] { "One:1", "Two:2=b" }, items.Cast<Global_Fun_Web.C_NameValues.C_NameValueItem>().Select(item => item.Name + ":" + item.Value));
        Assert.Equal("Name", comboBox.DisplayMember);

        DataSet dataSet = new DataSet("DATASET");
        dataSet.Tables.Add("ROW").Columns.Add("name");
        dataSet.Tables[0].Rows.Add("Ann");
        DataSet read = Global_Fun_Web.XmlStringToDataSet(Global_Fun_Web.DataSetToXmlString(dataSet));
        Assert.Equal("Ann", Global_Fun_Web.GetFieldValueString(read.Tables["ROW"].Rows[0], "name"));
        Assert.Equal("Ann", Global_Fun_Web.GetFieldValueString(read.Tables["ROW"].DefaultView[0], "name"));
    }

    [Fact]
    public void GlobalFunLibReadsFieldsGuidsAndComboValues()
    {
        DataTable table = new DataTable();
        table.Columns.Add("name");
        table.Rows.Add("Ann");
        table.Rows.Add(DBNull.Value);
        table.AcceptChanges();
        table.Rows[0].Delete();
        Assert.Equal("Ann", Global_FunLib.GetFieldValueString(table.Rows[0], "NAME"));
        Assert.Null(Global_FunLib.GetFieldValueString(table.Rows[1], "name"));
        Assert.Null(Global_FunLib.GetFieldValueString(table.Rows[1], "other"));
        Assert.Null(Global_Fun.GetFieldValueString(table.Rows[0], "name"));

        Guid guid = Guid.NewGuid();
        Assert.Equal(guid, Global_FunLib.GuidFromObject(guid.ToString()));
        Assert.Equal(Guid.Empty, Global_FunLib.GuidFromObject("no guid"));
        Assert.Equal("a_b_c", Global_FunLib.Replace("a1b22c", "[0-9]+", "_", RegexOptions.None));
        Assert.Equal("John", Global_FunLib.GetValueFromString("name=John;age=5", "NAME=", ";"));
        Assert.Equal("none", Global_FunLib.GetValueFromString("age=5", "name=", ";", "none"));

        ComboBox comboBox = new ComboBox();
        comboBox.Items.Add(new KeyValuePair<string, string>("One", "1"));
        comboBox.Items.Add(new KeyValuePair<string, string>("Two", "2"));
        Global_FunLib.FindByValue(comboBox, "2");
        Assert.Equal(1, comboBox.SelectedIndex);
        Global_Fun.FindByValue(comboBox, "1");
        Assert.Equal(0, comboBox.SelectedIndex);
    }

    [Fact]
    public void GetValueFromStringWithoutAnEndStringKeepsTheLastCharacter()
    {
        Assert.Equal("John", Global_FunLib.GetValueFromString("name=John", "name=", ";"));
    }

    [Fact]
    public void GenPictureReturnsTheDrawnImage()
    {
        foreach (Image image in new[] { Global_Fun.GenPicture("AB", new Point(40, 120)), Global_Fun_Web.GenPicture("AB", new Point(40, 120)) })
        {
            Bitmap bitmap = new Bitmap(image);
            bool drawn = false;
            for (int x = 0; x < bitmap.Width && !drawn; x++)
                for (int y = 0; y < bitmap.Height && !drawn; y++)
                    drawn = (bitmap.GetPixel(x, y).ToArgb() & 0xFFFFFF) != 0;
            Assert.True(drawn, "the picture is blank");
        }
    }

    [Fact]
    public void SerializeAndDeserializeRoundTrip()
    {
        DataSet dataSet = new DataSet("DATASET");
        dataSet.Tables.Add("ROW").Columns.Add("name");
        dataSet.Tables[0].Rows.Add("Ann");
        Assert.Equal("Ann", C_Serialization.DeserialiseDataSet(C_Serialization.Serialize(dataSet)).Tables["ROW"].Rows[0]["name"]);
        Assert.Equal(new List<int> { 1, 2 }, (List<int>)C_Serialization.Deserialize(C_Serialization.Serialize(new List<int> { 1, 2 }), typeof(List<int>)));
        Assert.Null(C_Serialization.Deserialize(null));
    }

    [Fact]
    public void DeserializeNetReadsWhatSerializeNetWrites()
    {
        Assert.Equal(new List<int> { 1, 2 }, (List<int>)C_Serialization.DeserializeNet(C_Serialization.SerializeNet(new List<int> { 1, 2 }), typeof(List<int>)));

        DataSet dataSet = new DataSet("DATASET");
        dataSet.Tables.Add("ROW").Columns.Add("name");
        dataSet.Tables[0].Rows.Add("Ann");
        DataSet read = (DataSet)C_Serialization.DeserializeNet(C_Serialization.SerializeNet(dataSet));
        Assert.Equal("Ann", read.Tables["ROW"].Rows[0]["name"]);
    }

    [Fact]
    public void CsvAnalyzerDetectsDelimitersQuotesAndEncoding()
    {
        Assert.Equal(";", C_CsvAnalyzer.AutoDetectDelimiter("id;name;city\r\n1;Ann;Bratislava\r\n2;Bob;Praha"));
        Assert.Equal("\t", C_CsvAnalyzer.AutoDetectDelimiter("id\tname\r\n1\tAnn"));
        Assert.Null(C_CsvAnalyzer.AutoDetectDelimiter("abc\r\ndef"));
        Assert.True(C_CsvAnalyzer.HasQuotes("\"a\",1\r\n\"b\",2\r\n\"c\",3"));
        Assert.False(C_CsvAnalyzer.HasQuotes("\"a\",1\r\nb,2\r\nc,3"));

        string path = Path.GetTempFileName();
        try
        {
            File.WriteAllText(path, "a,b\r\nc,d\r\ne,f", new UTF8Encoding(true));
            Assert.Equal(Encoding.UTF8.WebName, C_CsvAnalyzer.DetectEncoding(path, Encoding.ASCII).WebName);
            Assert.Equal("a,b\r\nc,d\r\n", C_CsvAnalyzer.ReadTextLines(path, Encoding.UTF8, 2));
            Assert.Equal(",", C_CsvAnalyzer.AutoDetectDelimiter(path, Encoding.UTF8));
            File.WriteAllText(path, "a,b", new UTF8Encoding(false));
            Assert.Equal(Encoding.ASCII.WebName, C_CsvAnalyzer.DetectEncoding(path, Encoding.ASCII).WebName);
        }
        finally
        {
            File.Delete(path);
        }

        using (StreamReader reader = new StreamReader(C_CsvAnalyzer.StreamFromString("Grüße", Encoding.UTF8)))
            Assert.Equal("Grüße", reader.ReadToEnd());
    }

    [Fact]
    public void CsvAnalyzerSplitsLinesEndingInLineFeed()
    {
        Assert.True(C_CsvAnalyzer.HasQuotes("\"a\",1\n\"b\",2\n\"c\",3"));
        Assert.Equal(";", C_CsvAnalyzer.AutoDetectDelimiter("name;city;note\nJohn Smith;Big Town;a b\nAnn Lee;Old Town;c d"));
    }

    [Fact]
    public void ConverterUsesEnglishFormatsWhateverTheCulture()
    {
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Assert.Equal("1.5", C_Converter.ConvertToString(1.5));
            Assert.Equal(1.5, C_Converter.ConvertFromString(typeof(double), "1.5"));
            Assert.Equal(new Point(1, 2), C_Converter.ConvertFromString(typeof(Point), C_Converter.ConvertToString(new Point(1, 2))));
            Assert.Null(C_Converter.ConvertToString(null));
            Assert.Null(C_Converter.ConvertFromString(typeof(double), null));
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }

    [Fact]
    public void OleDbHelpersThatNeedNoProvider()
    {
        Assert.Equal("/data/db.mdf", C_OleDb.GetDataPath("Data Source=.;AttachDbFilename=/data/db.mdf"));
        Assert.Equal("SELECT MSysObjects.Name AS table_name FROM MSysObjects WHERE Type=1 AND Flags=0", C_OleDb.GetTablesSql(C_OleDb.DbTypeEnum.Access));
        Assert.Null(C_OleDb.GetTablesSql(C_OleDb.DbTypeEnum.Dbf));
        Assert.Null(C_OleDb.GetTablesSql(C_OleDb.DbTypeEnum.Paradox));

        // Commands are made for OleDb connections only; adapters for OleDb and SqlClient.
        using (SqlConnection connection = new SqlConnection())
        {
            Assert.Null(C_OleDb.CreateDbCommand("SELECT 1", connection));
            var adapter = Assert.IsType<SqlDataAdapter>(C_OleDb.CreateDataAdapter("SELECT * FROM t", connection, false, true));
            Assert.Equal("SELECT * FROM t", adapter.SelectCommand.CommandText);
            Assert.Null(adapter.InsertCommand);
        }
        Assert.Null(C_OleDb.CreateDataAdapter("SELECT 1", null, false));
    }
}
