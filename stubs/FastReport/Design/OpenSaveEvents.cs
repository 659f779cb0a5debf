// Stand-in for the FastReport report engine: the designer's save events.
using System;

namespace FastReport.Design
{
    public delegate void OpenSaveDialogEventHandler(object sender, OpenSaveDialogEventArgs e);

    public delegate void OpenSaveReportEventHandler(object sender, OpenSaveReportEventArgs e);

    /// <summary>Data of the designer's event that replaces its save dialog.</summary>
    public class OpenSaveDialogEventArgs : EventArgs
    {
    }

    /// <summary>Data of the designer's event that replaces its saving of a report.</summary>
    public class OpenSaveReportEventArgs : EventArgs
    {
    }
}
