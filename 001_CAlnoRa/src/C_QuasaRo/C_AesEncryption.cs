using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace C_QuasaRo
{
    /// <summary>
    /// AES with a key shared by every installation, so a text encrypted on one machine (the admin's
    /// corporate code) is decrypted on another. The output is Base64 and never holds '#'.
    /// </summary>
    public static class C_AesEncryption
    {
        private static readonly byte[] _key = new Rfc2898DeriveBytes("C_AlnoRa corporate activation",
            Encoding.UTF8.GetBytes("C_QuasaRo.Salt"), 1000).GetBytes(32);

        /// <summary>The random IV is written in front of the cipher text.</summary>
        public static string Encrypt(string text)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = _key;
                aes.GenerateIV();
                using (MemoryStream ms = new MemoryStream())
                {
                    ms.Write(aes.IV, 0, aes.IV.Length);
                    using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] bytes = Encoding.UTF8.GetBytes(text);
                        cs.Write(bytes, 0, bytes.Length);
                    }
                    return Convert.ToBase64String(ms.ToArray());
                }
            }
        }

        public static string Decrypt(string cipherText)
        {
            byte[] data = Convert.FromBase64String(cipherText);
            using (Aes aes = Aes.Create())
            {
                aes.Key = _key;
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    byte[] plain = decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }
    }
}
