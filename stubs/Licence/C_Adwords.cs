// Stand-in for the ad component C_Adwords (an outside ad service): it shows no ads.
using System.ComponentModel;
using C_QuasaRo;

namespace C_AlnoRa
{
    public class C_Adwords : Component
    {
        public C_Adwords(IContainer container)
        {
            container.Add(this);
        }

        public bool Enabled { get; set; }

        public C_AppInfo.TStatValue StatValue { get; set; }

        public void ShowAdwords(bool show)
        {
        }

        public void ShowAdwords(bool show, int count)
        {
        }
    }
}
