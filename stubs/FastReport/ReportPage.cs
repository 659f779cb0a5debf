// Stand-in for the FastReport report engine: one page of a report.
using System;

namespace FastReport
{
    /// <summary>
    /// One page of a report, with its footer and watermark.
    /// </summary>
    public class ReportPage
    {
        private Watermark _watermark = new Watermark();

        public PageFooterBand PageFooter { get; } = new PageFooterBand();

        /// <summary>The page's watermark; never null.</summary>
        public Watermark Watermark
        {
            get { return _watermark; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }
                _watermark = value;
            }
        }
    }
}
