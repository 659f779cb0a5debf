using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// All tests share one collection, so they run one after another with one licence web service
/// stand-in started on the address of the program's settings.
/// </summary>
[CollectionDefinition("Program")]
public class ProgramCollection : ICollectionFixture<StandInServer>
{
}

public class StandInServer : IDisposable
{
    public static readonly string ReportFolder = Path.Combine(Path.GetTempPath(), "envelomat-reports-" + Guid.NewGuid().ToString("N"));
    private readonly Process _process;

    public StandInServer()
    {
        Uri address = new Uri(ConfigurationManager.AppSettings["InternetTimeUrl"]);
        _process = Process.Start(new ProcessStartInfo("mono", "LicenseServer.exe " + address.Port + " \"" + ReportFolder + "\"")
        {
            UseShellExecute = false,
            WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory
        });
        for (int i = 0; i < 100 && !_process.HasExited; i++)
        {
            try
            {
                WebRequest.Create(address).GetResponse().Close();
                return;
            }
            catch (WebException)
            {
                Thread.Sleep(100);
            }
        }
        throw new InvalidOperationException("The licence web service stand-in did not start.");
    }

    public void Dispose()
    {
        _process.Kill();
    }
}

public static class Ui
{
    /// <summary>
    /// Runs the action while a timer hands the first window it opens to inspect and closes it
    /// (inspect may answer it through DialogResult instead), so modal dialogs and message boxes do
    /// not block. Returns the window, or null when none opened.
    /// </summary>
    public static Form WithModal(Action action, Action<Form> inspect = null)
    {
        List<Form> known = Application.OpenForms.Cast<Form>().ToList();
        Form opened = null;
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 300 };
        timer.Tick += (sender, e) =>
        {
            Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !known.Contains(f) && f.Visible);
            if (form != null && opened == null)
            {
                opened = form;
                timer.Stop();
                if (inspect != null)
                {
                    inspect(form);
                }
                if (form.DialogResult == DialogResult.None)
                {
                    form.Close();
                }
            }
        };
        timer.Start();
        try
        {
            action();
        }
        finally
        {
            timer.Stop();
        }
        return opened;
    }

    /// <summary>
    /// Calls the control's protected On... method, as the framework does for that event.
    /// </summary>
    public static void Raise(Control control, string method, EventArgs e)
    {
        typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
    }

    /// <summary>
    /// Runs the program's message loop (Application.Run, which gives the controls their
    /// PreviewKeyDown and dialog keys, unlike DoEvents) while the command's keys or clicks arrive.
    /// </summary>
    public static void RunWhile(string xdotool)
    {
        ApplicationContext context = new ApplicationContext();
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
        Process process = null;
        timer.Tick += (sender, e) =>
        {
            if (process == null)
            {
                process = Process.Start("xdotool", xdotool);
            }
            else if (process.HasExited)
            {
                timer.Stop();
                context.ExitThread();
            }
        };
        timer.Start();
        Application.Run(context);
        Pump(100);
    }

    /// <summary>
    /// Lets the message loop run for the given time.
    /// </summary>
    public static void Pump(int milliseconds)
    {
        DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
        while (DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }
}
