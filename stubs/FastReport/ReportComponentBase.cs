// Stand-in for the FastReport report engine: the common part of the objects placed on a band.
namespace FastReport
{
    /// <summary>
    /// An object placed on a band; position and size are in report units (pixels at 96 dpi),
    /// relative to the band.
    /// </summary>
    public abstract class ReportComponentBase
    {
        public string Name { get; set; } = "";

        public float Left { get; set; }

        public float Top { get; set; }

        public float Width { get; set; }

        public float Height { get; set; }

        public bool Visible { get; set; } = true;
    }
}
