using System.Windows.Forms;

namespace Envelomat
{
    /// <summary>
    /// A button that keeps its own colours when C_Form colours the screen.
    /// </summary>
    public class C_ColorButton : Button
    {
    }
}
