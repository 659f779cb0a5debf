using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Envelomat;
using Microsoft.Win32;
using Xunit;

/// <summary>
/// Settings kept in the registry (HKCU for user values, HKLM for machine values, control positions
/// and the Run entry), the language, the print counter and the other settings helpers. The
/// registry path is named after the entry assembly, Envelomat.Tests, and each test removes what it
/// writes.
/// </summary>
[Collection("Program")]
public class SettingsTests
{
    private const string RunPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
    private static readonly string AppName = Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location);

    [Fact]
    public void MachineValuesAreReadBackTypedOrAsTheDefault()
    {
        try
        {
            Assert.Null(C_Functions.SetValue("H10Int", 42));
            Assert.Null(C_Functions.SetValue("H10Bool", true));
            Assert.Null(C_Functions.SetValue("H10Text", "abc"));
            Assert.Equal(42, C_Functions.GetIntegerValue("H10Int", 5));
            Assert.True(C_Functions.GetBooleanValue("H10Bool", false));
            Assert.Equal("abc", C_Functions.GetValue("H10Text", null));
            Assert.Equal(0, C_Functions.GetIntegerValue("H10Text", 5));
            Assert.Equal(5, C_Functions.GetIntegerValue("H10Missing", 5));
            Assert.False(C_Functions.GetBooleanValue("H10Missing", false));
            // A null value deletes the setting; deleting a missing one returns the exception.
            Assert.Null(C_Functions.SetValue("H10Int", null));
            Assert.Equal(5, C_Functions.GetIntegerValue("H10Int", 5));
            Assert.NotNull(C_Functions.SetValue("H10Int", null));
        }
        finally
        {
            C_Functions.SetValue("H10Bool", null);
            C_Functions.SetValue("H10Text", null);
        }
    }

    [Fact]
    public void GetValueGivesTheDefaultWhenTheRegistryCannotBeRead()
    {
        // A key name over 255 characters makes the registry throw inside GetValue.
        FieldInfo company = typeof(C_Functions).GetField("_companyName", BindingFlags.NonPublic | BindingFlags.Static);
        object saved = company.GetValue(null);
        company.SetValue(null, new string('x', 300));
        try
        {
            Assert.Equal("d", C_Functions.GetValue("H10Missing", "d"));
            Assert.Equal(5, C_Functions.GetIntegerValue("H10Missing", 5));
            Assert.True(C_Functions.GetBooleanValue("H10Missing", true));
        }
        finally
        {
            company.SetValue(null, saved);
        }
    }

    [Fact]
    public void UserValuesAreReadBackTypedOrAsTheDefault()
    {
        string[] names = { "H10Int", "H10Long", "H10Double", "H10Bool", "H10Strings" };
        try
        {
            Assert.Null(C_Functions.SetUserValue("H10Int", 42));
            Assert.Null(C_Functions.SetUserValue("H10Long", 1L << 40));
            Assert.Null(C_Functions.SetUserValue("H10Double", 2.5));
            Assert.Null(C_Functions.SetUserValue("H10Bool", true));
            Assert.Null(C_Functions.SetUserStrings("H10Strings", new[] { "a", "b" }, "|"));
            Assert.Equal(42, C_Functions.GetUserValueInteger("H10Int", 5));
            Assert.Equal("42", C_Functions.GetUserValueString("H10Int", null));
            Assert.Equal(1L << 40, C_Functions.GetUserValueLong("H10Long", 5));
            Assert.Equal(2.5, C_Functions.GetUserValueDouble("H10Double", 5));
            Assert.True(C_Functions.GetUserValueBoolean("H10Bool", false));
            Assert.Equal(new[] { "a", "b" }, C_Functions.GetUserValueStrings("H10Strings", "", "|"));
            // Missing values give the default; a stored text that is no boolean does too.
            Assert.Equal(5, C_Functions.GetUserValueInteger("H10Missing", 5));
            Assert.Equal(new[] { "x", "y" }, C_Functions.GetUserValueStrings("H10Missing", "x;y"));
            Assert.False(C_Functions.GetUserValueBoolean("H10Strings", false));
            // A null value deletes the setting; deleting a missing one returns the exception.
            Assert.Null(C_Functions.SetUserValue("H10Int", null));
            Assert.Equal(5, C_Functions.GetUserValueInteger("H10Int", 5));
            Assert.NotNull(C_Functions.SetUserValue("H10Int", null));
        }
        finally
        {
            foreach (string name in names)
                C_Functions.SetUserValue(name, null);
        }
    }

    [Fact]
    public void ControlPositionIsSavedAndLoadedByControlName()
    {
        string controls = "Software\\" + Application.CompanyName + "\\" + AppName + "\\Controls\\";
        Rectangle screen = Screen.PrimaryScreen.Bounds;
        try
        {
            Panel saved = new Panel { Name = "H10Saved", Bounds = new Rectangle(10, 20, 30, 40) };
            Assert.Null(C_Functions.SaveControlPosition(saved));
            Panel loaded = new Panel { Name = "H10Saved" };
            Assert.Null(C_Functions.LoadControlPosition(loaded));
            Assert.Equal(saved.Bounds, loaded.Bounds);

            // Nothing stored: at the right screen edge, at the top, its own width, screen height less 40.
            Panel fresh = new Panel { Name = "H10Fresh", Width = 50 };
            Assert.Null(C_Functions.LoadControlPosition(fresh));
            Assert.Equal(new Rectangle(screen.Width - 50, 0, 50, screen.Height - 40), fresh.Bounds);
        }
        finally
        {
            Registry.LocalMachine.DeleteSubKeyTree(controls + "H10Saved", false);
            Registry.LocalMachine.DeleteSubKeyTree(controls + "H10Fresh", false);
        }
    }

    [Fact]
    public void WindowsStartUpAddsAndRemovesTheRunEntry()
    {
        WithRunKey(() =>
        {
            Assert.Null(C_Functions.SetWindowsStartUp(true));
            Assert.True(C_Functions.GetWindowsStartUp());
            Assert.Equal(Assembly.GetEntryAssembly().Location, RunValue(AppName));
            Assert.Null(C_Functions.SetWindowsStartUp(false));
            Assert.False(C_Functions.GetWindowsStartUp());
        });
    }

    [Fact]
    public void SetWindowsStartUpRemovesEveryEntryNamedAfterTheProgram()
    {
        WithRunKey(() =>
        {
            using (RegistryKey run = Registry.LocalMachine.OpenSubKey(RunPath, true))
            {
                run.SetValue(AppName + " old", "old.exe");
                run.SetValue("H10Other", "other.exe");
            }
            Assert.Null(C_Functions.SetWindowsStartUp(false));
            Assert.Null(RunValue(AppName + " old"));
            Assert.Equal("other.exe", RunValue("H10Other"));
        });
    }

    [Fact]
    public void GridPositionReturnsToTheSavedRowAndSortAfterAReload()
    {
        using (Form form = new Form())
        {
            DataGridView grid = new DataGridView { Dock = DockStyle.Fill };
            form.Controls.Add(grid);
            grid.DataSource = Numbers();
            form.Show();
            grid.Sort(grid.Columns["id"], System.ComponentModel.ListSortDirection.Descending);
            grid.CurrentCell = grid.Rows[17].Cells[1];
            C_Functions.C_GridPosition position = new C_Functions.C_GridPosition(grid, "id", 1);

            grid.DataSource = Numbers();
            DataGridViewRow row = position.LoadGridPosition(true);

            Assert.Equal(12L, row.Cells["id"].Value);
            Assert.Equal(17, row.Index);
            Assert.Equal(SortOrder.Descending, grid.SortOrder);
            Assert.Equal(row.Index, grid.CurrentCell.RowIndex);
        }
    }

    [Fact]
    public void ContrastAndShadeColoursFollowTheChannels()
    {
        Assert.Equal(Color.White, C_Functions.GetContrastColorBW(Color.FromArgb(200, 100, 30)));
        Assert.Equal(Color.Black, C_Functions.GetContrastColorBW(Color.FromArgb(200, 200, 30)));
        Assert.Equal(Color.FromArgb(128, 200, 255, 0), C_Functions.GetColorShade(Color.FromArgb(128, 100, 200, 0)));
    }

    [Fact]
    public void GetContrastColorKeepsTheAlphaOfTheColour()
    {
        Assert.Equal(Color.FromArgb(255, 0, 255, 255), C_Functions.GetContrastColor(Color.FromArgb(255, 200, 100, 30)));
    }

    [Fact]
    public void AddRemoveStatValueRemovesAFlagWhereverItStands()
    {
        Assert.Equal(",P,X,", C_Functions.AddRemoveStatValue(",P,", "x", true));
        Assert.Equal(",X,", C_Functions.AddRemoveStatValue(",P,X,", "P", false));
        Assert.Equal(",P,", C_Functions.AddRemoveStatValue(",P,X,", "X", false));
        Assert.Null(C_Functions.AddRemoveStatValue(",P,", "P", false));
    }

    [Fact]
    public void SetLanguageTakesTheCultureFromTheLanguageUserValue()
    {
        object language = C_Functions.GetUserValue("Language", null);
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        CultureInfo uiCulture = Thread.CurrentThread.CurrentUICulture;
        try
        {
            // 2 is Slovak, 1 English, anything else English too.
            foreach (string[] pair in new[] { new[] { "2", "sk-SK" }, new[] { "1", "en-US" }, new[] { "2", "sk-SK" }, new[] { "x", "en-US" } })
            {
                C_Functions.SetUserValue("Language", pair[0]);
                C_Language.SetLanguage();
                Assert.Equal(pair[1], Application.CurrentCulture.Name);
                Assert.Equal(pair[1], Thread.CurrentThread.CurrentCulture.Name);
                Assert.Equal(pair[1], Thread.CurrentThread.CurrentUICulture.Name);
            }
        }
        finally
        {
            C_Functions.SetUserValue("Language", language);
            Application.CurrentCulture = culture;
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = uiCulture;
        }
    }

    [Fact]
    public void PrintCounterSavesAndLoadsBothCounts()
    {
        object status = C_Functions.GetUserValue("Status", null);
        try
        {
            new C_PrintCounter { Print = 7, Preview = 3 }.Save();
            Assert.Equal("7;3", C_Functions.GetUserValueString("Status", null));
            C_PrintCounter loaded = new C_PrintCounter();
            loaded.Load();
            Assert.Equal("Preview=3, Print=7", loaded.ToString());

            // A malformed value leaves the counts as they were.
            C_Functions.SetUserValue("Status", "bad");
            loaded.Load();
            Assert.Equal("Preview=3, Print=7", loaded.ToString());
        }
        finally
        {
            C_Functions.SetUserValue("Status", status);
        }
    }

    [Fact]
    public void AutoBackupDefaultsAreOffAskFirstAndKeepTwenty()
    {
        C_AutoBackup backup = new C_AutoBackup();
        Assert.Equal(new object[] { false, true, false, true, 20 },
            new object[] { backup.Enabled, backup.ShowQuestion, backup.OnePerDay, backup.DeleteOld, backup.BackupLimit });
    }

    [Fact]
    public void LocalizationReadsTheProgramResources()
    {
        string allLanguages = C_Localization.GetResouceString("AllLanguages");
        Assert.False(string.IsNullOrEmpty(allLanguages));
        Assert.Equal(allLanguages, C_Localization.GetResouceString("AllLanguages", new CultureInfo("sk-SK")));
        Assert.Null(C_Localization.GetResouceString("H10NoSuchName"));
    }

    private static DataTable Numbers()
    {
        DataTable table = new DataTable();
        table.Columns.Add("id", typeof(long));
        table.Columns.Add("name");
        for (long i = 0; i < 30; i++)
            table.Rows.Add(i, "row " + i);
        return table;
    }

    /// <summary>
    /// Runs the test with the Run key in place (Mono's registry has none), then removes the values
    /// the test added and the keys it had to create. Keys are opened only briefly: under Mono,
    /// closing one handle of a key (as the helpers do) invalidates every other open handle of it.
    /// </summary>
    private static void WithRunKey(Action test)
    {
        string created = null;
        string[] parts = RunPath.Split('\\');
        for (int i = 1; i <= parts.Length && created == null; i++)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(string.Join("\\", parts, 0, i)))
                if (key == null)
                    created = string.Join("\\", parts, 0, i);
        }
        string[] before;
        using (RegistryKey run = Registry.LocalMachine.CreateSubKey(RunPath))
            before = run.GetValueNames();
        try
        {
            test();
        }
        finally
        {
            using (RegistryKey run = Registry.LocalMachine.OpenSubKey(RunPath, true))
                foreach (string name in run.GetValueNames().Except(before))
                    run.DeleteValue(name);
            if (created != null)
                Registry.LocalMachine.DeleteSubKeyTree(created, false);
        }
    }

    private static object RunValue(string name)
    {
        using (RegistryKey run = Registry.LocalMachine.OpenSubKey(RunPath))
            return run.GetValue(name);
    }
}
