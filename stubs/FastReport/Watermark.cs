// Stand-in for the FastReport report engine: the text drawn large and light across a page.
using System.Drawing;

namespace FastReport
{
    /// <summary>
    /// A text drawn large and light across a page while Enabled.
    /// </summary>
    public class Watermark
    {
        public Font Font { get; set; } = new Font("Arial", 60);

        public string Text { get; set; } = "";

        public bool Enabled { get; set; }
    }
}
