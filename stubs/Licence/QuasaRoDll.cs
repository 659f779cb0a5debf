// Stand-in for the outside licence module Usd.QuasaRoDll. It loads no licence module and decodes
// nothing, so every activation, licence-file copy and licence check through C_QuasaRoClientPublic
// is refused.
using System;
using System.IO;

namespace Usd
{
    public static class QuasaRoDll
    {
        /// <summary>Path of the licence module's file number index (2 = the licence file).</summary>
        public static string GetFileName(byte index)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "QuasaRo", "QuasaRo" + index + ".dat");
        }

        public static byte[] Decode(byte[] source, byte circle)
        {
            return null;
        }

        public static byte[] ReadAsDefault()
        {
            return null;
        }

        public static void SetTick(long ticks, int kind)
        {
        }
    }
}
