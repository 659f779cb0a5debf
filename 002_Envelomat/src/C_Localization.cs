/*
 * Looks up strings by name in the program's resource manager, for the current UI culture or for a
 * given culture; missing names give null.
 */
using System.Text;
using System.Globalization;
using System.Resources;

public static class C_Localization
{
    public static string GetResouceString(string name)
    {
        return Envelomat.Properties.Resources.ResourceManager.GetString(name);
    }

    public static string GetResouceString(string name, CultureInfo culture)
    {
        return Envelomat.Properties.Resources.ResourceManager.GetString(name, culture);
    }
}
