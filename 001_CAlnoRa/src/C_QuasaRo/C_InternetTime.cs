using System;
using System.Configuration;
using System.Net;

namespace C_QuasaRo
{
    /// <summary>
    /// Reads the time from the Date header of a web server, the address being the setting
    /// "InternetTimeUrl". A failed lookup gives DateTime.MinValue.
    /// </summary>
    public static class C_InternetTime
    {
        public static DateTime GetInternetDateTime(bool localTime)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(ConfigurationManager.AppSettings["InternetTimeUrl"]);
                request.Method = "HEAD";
                request.Timeout = 10000;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    DateTime time = DateTime.Parse(response.Headers["Date"], System.Globalization.CultureInfo.InvariantCulture,
                        System.Globalization.DateTimeStyles.AdjustToUniversal);
                    return localTime ? time.ToLocalTime() : time;
                }
            }
            catch
            {
                return DateTime.MinValue;
            }
        }
    }
}
