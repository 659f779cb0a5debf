// Stand-in for the FastReport report engine: the band at the bottom of a page.
using System.Collections.ObjectModel;

namespace FastReport
{
    /// <summary>
    /// The band at the bottom of a page; its size is in report units (pixels at 96 dpi).
    /// </summary>
    public class PageFooterBand
    {
        public float Width { get; set; } = 718;

        public float Height { get; set; }

        public bool Visible { get; set; }

        /// <summary>The objects on the band; only TextObjects are drawn.</summary>
        public Collection<ReportComponentBase> Objects { get; } = new Collection<ReportComponentBase>();
    }
}
