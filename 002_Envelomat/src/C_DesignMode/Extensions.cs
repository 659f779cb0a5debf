using System.ComponentModel;
using System.Windows.Forms;

namespace C_DesignMode
{
    public static class Extensions
    {
        /// <summary>
        /// True while the control or one of its parents is hosted by a designer.
        /// </summary>
        public static bool IsInDesignMode(this Control control)
        {
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                return true;
            }
            for (Control c = control; c != null; c = c.Parent)
            {
                if (c.Site != null && c.Site.DesignMode)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
