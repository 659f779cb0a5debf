// Stand-in for the FastReport report engine: a text placed on a band.
using System.Drawing;
using System.Threading;

namespace FastReport
{
    /// <summary>
    /// A text placed on a band.
    /// </summary>
    public class TextObject : ReportComponentBase
    {
        private static int _lastNumber;

        public Color FillColor { get; set; } = Color.Transparent;

        public Color TextColor { get; set; } = Color.Black;

        public Font Font { get; set; } = new Font("Arial", 10);

        public string Text { get; set; } = "";

        /// <summary>
        /// Gives the object a name unique within the process: Text1, Text2 and so on.
        /// </summary>
        public void CreateUniqueName()
        {
            Name = "Text" + Interlocked.Increment(ref _lastNumber);
        }
    }
}
