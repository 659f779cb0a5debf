// Stand-in for the FastReport report engine: the descriptive data of a report.
namespace FastReport
{
    /// <summary>
    /// Descriptive data of a report.
    /// </summary>
    public class ReportInfo
    {
        /// <summary>The report's name; the preview window shows it as its title.</summary>
        public string Name { get; set; } = "";
    }
}
