// Stand-in for the FastReport report engine: the engine's settings.
namespace FastReport.Utils
{
    /// <summary>
    /// The engine's settings.
    /// </summary>
    public static class Config
    {
        public static DesignerSettings DesignerSettings { get; } = new DesignerSettings();
    }
}
