// Stand-in for the FastReport report engine: the settings of the report designer.
using FastReport.Design;

namespace FastReport.Utils
{
    /// <summary>
    /// The settings of the report designer. This stand-in has no designer, so the events are
    /// never raised.
    /// </summary>
    public class DesignerSettings
    {
        // Never raised, which the compiler would warn about.
#pragma warning disable CS0067
        public event OpenSaveDialogEventHandler CustomSaveDialog;

        public event OpenSaveReportEventHandler CustomSaveReport;
#pragma warning restore CS0067
    }
}
