using System;
using System.IO;
using System.Linq;

/// <summary>
/// Runs the xunit console runner inside this process, so the tests see this program as the entry
/// assembly, with its .config and its folder, as the program itself would.
/// </summary>
public static class TestMain
{
    public static int Main(string[] args)
    {
        string runner = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "xunit.console.exe");
        return AppDomain.CurrentDomain.ExecuteAssembly(runner, new[] { typeof(TestMain).Assembly.Location, "-noappdomain" }.Concat(args).ToArray());
    }
}
