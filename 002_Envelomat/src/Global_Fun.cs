/*
 * Static helpers used across the program: captcha image and text generation, resource-file lookup,
 * string replacement and extraction, two reversible hex encoders with their decoders, renaming of
 * script-related HTML, encoding conversion, and DataRow and ComboBox lookups. The only shared
 * state is the static coding flag, which UfEncodeStrPwd and UfDecodeStr both read. Output of
 * UfEncodeStrLen and UfEncodeStrPwd goes to UfDecodeStr, which reads the password back from the
 * string itself. EncodeStr output is reversed only by DecodeStr with the same password.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Data;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Globalization;
using System.Xml.Serialization;
using System.Collections;

public static class Global_Fun

{

  /// <summary>
  /// When false, UfEncodeStrPwd and UfDecodeStr pass strings through unchanged; it is process-wide,
  /// so the encoding side and the decoding side must see the same value.
  /// </summary>
  public static bool  coding = true ;
    #region "Generating captcha image"
    /// <summary>
    /// size.Y is the bitmap width and size.X its height: size (40, 120) gives a 120x40 image with
    /// letters of em size 20, placed at y from -4 to 5. Ten random lines are drawn first, then each
    /// character in a random font and brush, with x advancing by its measured width plus one. The
    /// returned image reads from a MemoryStream that stays open, as Image.FromStream requires.
    /// </summary>
    static public System.Drawing.Image GenPicture(string text, Point size)
    {
        string[] fonts = { "Verdana", "Arial", "Courier", "Times New Roman" };
                                           
        System.Drawing.Brush[] brushs ={ Brushes.SeaShell,Brushes.Red, 
                                                       Brushes.LightPink,Brushes.GreenYellow, Brushes.YellowGreen };

        MemoryStream stream = new MemoryStream();
        
        // first save an empty Bitmap into the MemoryStream
        Bitmap b = new Bitmap(size.Y, size.X);
        b.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);
        stream.Flush();
        b.Dispose();
        stream.Position = 0;

        // fill the stream with some info, otherwise the Image class won't accept as a valid format

        Image img = Image.FromStream(stream);
        Graphics g = Graphics.FromImage(img);

        

        int point = 0;
        Random rand = new Random();

        for (int i = 0; i < 10; i++)
        {
            Pen p = new Pen(brushs[rand.Next(brushs.Length)], 1.5f);
            g.DrawLine(p, rand.Next(size.Y / 4), rand.Next(size.X), size.Y - rand.Next(size.Y / 4), size.X - rand.Next(size.X));
            p.Dispose();
        }
        foreach (char c in text)
        {
            Font F = new System.Drawing.Font(fonts[rand.Next(fonts.Length)], size.X * 0.5f, FontStyle.Bold);
            g.DrawString(c.ToString(), F, brushs[rand.Next(brushs.Length)], 1 + point, rand.Next(size.X / 4) - 4);
            SizeF Si = g.MeasureString(c.ToString(), F);
            F.Dispose();
            
            point += (int)Si.Width+1;
        }

        // Re-encoding into a fresh stream keeps the returned image independent of img and its
        // stream, which are disposed next.
        stream = new MemoryStream();
        img.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);
        stream.Flush();
        g.Dispose();
        img.Dispose();
        stream.Position = 0;

        return Image.FromStream(stream);
    }


    static public string GenText(int length)
    {
        string text = "";
        System.Random rand = new System.Random();
        for (int i = 0; i < length; i++)
        {
            // 65 + Next(23) yields only 'A' to 'W'; X, Y and Z never appear.
            text += Char.ConvertFromUtf32(65 + rand.Next(23));
        }

        return text;

    }
    #endregion


    /// <summary>
    /// Tries the culture subfolder, then rootPath itself, and returns null if neither exists.
    /// rootPath is concatenated as is, so it must end with a separator: rootPath "res\", culture
    /// "de" and file "a.htm" try "res\de\a.htm", then the full path of "res\a.htm".
    /// </summary>
    static public string GetResourceFilePath(string rootPath, string fileName, string culture)
    {
        string result = rootPath + culture + @"\" + fileName;
        if (System.IO.File.Exists(result)) return result;
        result = Path.GetFullPath(rootPath + fileName);
        if (System.IO.File.Exists(result))
        {
            return result;
        }
        return null;
    }

    /// <summary>
    /// Null or empty text is returned as is. Each search resumes after the inserted value, so a
    /// value that contains name is not replaced again: ("aXbx", "x", "yy", OrdinalIgnoreCase) gives
    /// "ayybyy".
    /// </summary>
    public static string ReplaceStr(string text, string name, string value, StringComparison stringComparison)
    {
        if (string.IsNullOrEmpty(text))
            return text;
        for (int indx = text.IndexOf(name, stringComparison); indx >= 0; )
        {
            text = text.Remove(indx, name.Length);
            text = text.Insert(indx, value);
            indx = text.IndexOf(name, indx + value.Length, stringComparison);
        }

        return text;
    }


 
    
    /// <summary>
    /// Case-insensitive String.Replace(string patern, string replacement)
    /// </summary>
    /// <returns>The original string with replaced text</returns>
    public static string ReplaceStrEx(string original, string pattern, string replacement)
    {
        int start = 0, position0, count;
        // At most original.Length / pattern.Length matches fit, and each one grows the text by
        // replacement.Length - pattern.Length, so pattern must be non-empty. "abAB", "ab", "x"
        // gives inc -2, a 4-char buffer and the result "xx".
        int inc = (original.Length / pattern.Length) * (replacement.Length - pattern.Length);
        char[] chars = new char[original.Length + (inc > 0 ? inc : 0)];
        int indx;
        count = position0 = start;
        // Matches are found in upper-cased copies but characters are copied from original, so
        // indexes agree only while ToUpper keeps the length.
        string upperString = original.ToUpper();
        string upperPattern = pattern.ToUpper();
        for (; (indx = upperString.IndexOf(upperPattern, position0)) != -1; position0 = indx + pattern.Length)
        {
            for (int j = position0; j < indx; j++)
            {
                chars[count++] = original[j];
            }
            for (int j = 0; j < replacement.Length; j++)
            {
                chars[count++] = replacement[j];
            }
        }
        // position0 is still 0 only if nothing matched, because any match moves it past the
        // pattern.
        if (position0 == 0)
            return original;
        for (int j = position0; j < original.Length; j++)
        {
            chars[count++] = original[j];
        }
        return new string(chars, 0, count);
    }


    public static string Hodnota(string text, string preFix, string postFix, StringComparison stringComparison)
    {
        int indx = 0;
        return Hodnota(text, preFix, postFix, stringComparison, out indx);
    }

    /// <summary>
    /// Returns the text between the first preFix and the next postFix, or up to the end when
    /// postFix is null; returns null if either is missing. possition is -1 for null or empty text,
    /// indx2 + 1 on success and text.Length on failure. "a[b]c" with "[" and "]" gives indx1 1,
    /// indx2 3, "b" and possition 4.
    /// </summary>
    public static string Hodnota(string text, string preFix, string postFix, StringComparison stringComparison, out int possition)
    {

        if (string.IsNullOrEmpty(text))
        {
            possition = -1;
            return null;
        }
        int indx1 = text.IndexOf(preFix, stringComparison);
        int indx2 = text.Length;
        if (postFix != null && indx1 >= 0)
            indx2 = text.IndexOf(postFix, indx1 + preFix.Length, stringComparison);


        if (indx1 >= 0 && indx2 > indx1)
        {
            indx1 += preFix.Length;
            possition = indx2 + 1;
            return text.Substring(indx1, indx2 - indx1);
        }
        possition = text.Length;
        return null;
    }

    /// <summary>
    /// UfDecodeStr recovers the random password from the output, so the caller keeps nothing. len
    /// should lie between 1 and 255, because data bytes index into the password and its length is
    /// stored in one byte.
    /// </summary>
    public static string UfEncodeStrLen(string str, int len)
    {
        string passwd = "";
        Random rnd = new Random();
        for (int i = 0; i < len; i++)
        {
            passwd += (char)rnd.Next(256);
        }

        return UfEncodeStrPwd(str, passwd);
    }

    /// <summary>
    /// Every byte is written as two uppercase hex digits, and every sum wraps to 0-255. The output
    /// holds rnd; a marker 1 + rnd + 23; the start index into the password + 253; password length +
    /// rnd + 276; each password char + rnd + 23 + 253 * i; then the UTF-8 bytes of str. With rnd 16
    /// the marker is 40, so the output starts "1028".
    /// </summary>
    public static string UfEncodeStrPwd(string str, string password)
    {
        if (str == null)
            return null;
        if ( !coding )
           return str;

        string retString="";

        byte[] encHelper;
        byte pwdPos = 0;
        byte rnd;
        byte ch;
        byte add1 = 23;
        byte add2 = 253;

        Random rand = new Random();

        // náhodná startovací pozice pro šifru
        pwdPos = (byte)rand.Next(password.Length);
        // volba náhodné polohy pro náboj
        rnd = (byte)rand.Next(256);

        // kódovaní indikace náboje
        retString = string.Format("{0:X2}", rnd) + string.Format("{0:X2}", (byte)(1 + rnd + add1))
                     + string.Format("{0:X2}", (byte)(pwdPos + add2)) + string.Format("{0:X2}", (byte)(password.Length + rnd + add1 + add2));

        // kódování hesla do prefixu
        for (int i = 0; i < password.Length; i++)
        {
            retString += string.Format("{0:X2}", ((byte)(password[i] + (rnd + add1 + i * add2))));
        }

        // startRecord is the hex offset in the output of the byte being written. UfDecodeStr's
        // loop index i holds the same offset, so the 23 * pwdPos * offset term cancels on
        // decoding.
        int startRecord = retString.Length;//safe start position of data in retString

        // vlastní kódování do textu
        encHelper = Encoding.UTF8.GetBytes(str);

        foreach (byte q in encHelper)
        {
            ch = q;
            // The sum is cast to byte, so only the low byte of each password char matters here;
            // the password is walked cyclically from the random start.
            retString += string.Format("{0:X2}", ((byte)(ch + password[pwdPos] + rnd + add2 + add1 * pwdPos * startRecord)));
            pwdPos++;
            startRecord += 2;
       
            if (pwdPos >= password.Length)
                pwdPos = 0;
        }


        return retString;
    }

    /// <summary>
    /// Reads rnd, checks the marker, then recovers the start index, the password length and the
    /// password from the header. Returns "" for input of 4 chars or fewer, or when the marker is
    /// not 1: header "1028" gives 40 - 16 - 23 = 1. Hex pairs that fail to parse count as 0.
    /// </summary>
    public static string UfDecodeStr(string str)
    {
        if (str == null)
            return null;
        if (!coding)
            return str;
      
        string retString = "";
        byte encByte;
        byte pwdPos = 0;
        byte passwdLength = 0;
        byte rnd;
        byte add1 = 23;
        byte add2 = 253;
        string pswd = "";
        byte[] encHelper;


        if (str.Length <= 4) 
            return "";
        // detekce náboje ve zdroji uloženého řetězce
        byte.TryParse(str.Substring(0, 2), NumberStyles.AllowHexSpecifier, null, out rnd);
        byte.TryParse(str.Substring(2, 2), NumberStyles.AllowHexSpecifier, null, out pwdPos);
        pwdPos = (byte)(pwdPos - rnd - add1);
        // pokud náboj není nalezen, není verifikace aktivován, takže není co dekódovat
        if (pwdPos != 1) return "";
        // odkódování startu hashování textvé části
        byte.TryParse(str.Substring(4, 2), NumberStyles.AllowHexSpecifier, null, out pwdPos);
        pwdPos = (byte)(pwdPos - (add2));
        //odkódování délky hesla
        byte.TryParse(str.Substring(6, 2), NumberStyles.AllowHexSpecifier, null, out passwdLength);
        passwdLength = (byte)(passwdLength - rnd - add1 - add2);
         // odkodování hesla
        for (int i = 0; i < passwdLength; i++)
        {
            byte.TryParse(str.Substring(8 + i * 2, 2), NumberStyles.AllowHexSpecifier, null, out encByte);
            pswd += (char)(encByte - (rnd + add1 + i * add2));
        }

        // The data starts after 8 header chars plus two per password char, the same offset the
        // encoder had before its first data byte.
        int startRecord = 8 + (pswd.Length * 2); // start position of data in retString

        // vytvoření pole pro sestavení UTF8 řetězce s daty
        encHelper = new byte [ (str.Length - startRecord) / 2 ];
        int l = 0;
        // dekódování typ  textové části
        for (int i = startRecord; i < str.Length; i += 2)
        {
            byte.TryParse(str.Substring(i, 2), NumberStyles.AllowHexSpecifier, null, out encByte);
            encHelper[l] = (byte)(encByte - (byte)(pswd[pwdPos] + rnd + add2 + add1 * pwdPos * i));
            pwdPos++;
            if (pwdPos >= pswd.Length)
                pwdPos = 0;
            l++;
        }

        retString = Encoding.UTF8.GetString(encHelper);

    

        return retString;
    }

    /// <summary>
    /// Each char becomes byte(ch + password[pwdPos] + 27 * pwdPos * offset), where offset is its
    /// position in the hex part, behind an "A1" prefix; only the low byte of each char survives.
    /// "A" with password "k" gives 0x41 + 0x6B = 0xAC, so "A1AC". password must be non-empty
    /// whenever str is.
    /// </summary>
    public static string EncodeStr(string str, string password)
    {
        string retString = "";

        byte pwdPos = 0;
        Random Rnd = new Random();
        pwdPos = 0;
        byte add1 = 27;
        int Msglength = retString.Length;

        foreach (char ch in str)
        {
            retString += string.Format("{0:X2}", ((byte)(ch + password[pwdPos] + add1 * pwdPos * Msglength)));
            pwdPos++;
            Msglength += 2;
            if (pwdPos >= password.Length)
                pwdPos = 0;
        }

        return "A1"+retString;
    }


    /// <summary>
    /// Returns null without the "A1" prefix. After the prefix is stripped, i is the same offset the
    /// encoder used: "A1AC" with "k" gives 0xAC - 0x6B = 0x41, "A".
    /// </summary>
    public static string DecodeStr(string str, string password)
    {
        string retString = "A1"; // string indicator
        byte encByte;

        if (!str.StartsWith(retString))
            return null; // důvod - není ověřen kód

        retString = "";
        str = str.Substring(2); // odstraň prefix


        byte pwdPos = 0;
        Random Rnd = new Random();
        pwdPos = 0;
        byte add1 = 27;

        for (int i = 0; i < str.Length; i += 2)
        {

            byte.TryParse(str.Substring(i, 2), NumberStyles.AllowHexSpecifier, null, out encByte);
            retString += (char)((byte)(encByte - (byte)(password[pwdPos] + add1 * pwdPos * i)));
            pwdPos++;
            if (pwdPos >= password.Length)
                pwdPos = 0;
        }

        return retString;

    }



    #region HTML

    /// <summary>
    /// Renames markup rather than removing it. Each "src" whose next non-space char is "=" becomes
    /// "_src_", then the regex wraps script tag names and on... attributes inside tags in
    /// underscores. &lt;img SRC = "x" onclick="f()"&gt; becomes &lt;img _src_ = "x"
    /// _onclick_="f()"&gt;. foundUnsecureTag tells whether either step changed anything; null stays
    /// null with the flag false.
    /// </summary>
    public static string GetSecureHtml(string sourceHtml, out bool foundUnsecureTag)
    {
        foundUnsecureTag = false;
        if (sourceHtml != null)
        {
            int offset = 0;
            int index = sourceHtml.IndexOf("src", offset, StringComparison.InvariantCultureIgnoreCase);
            while (index >= 0)
            {
                bool foundStart = false;
                bool foundOther = false;
                offset = index + 3;
                // Any other char, as in "srcset", leaves that occurrence unchanged.
                for (int i = index + 3; i < sourceHtml.Length; i++)
                {
                    char c = sourceHtml[i];
                    if (c != ' ')
                        if (c == '=')
                        {
                            foundUnsecureTag = true;
                            foundStart = true;
                        }
                        else
                            foundOther = true;
                    offset = i;
                    if (foundStart | foundOther)
                        break;
                }

                if (foundStart)
                {
                    sourceHtml = sourceHtml.Remove(index, 3);//remove
                    sourceHtml = sourceHtml.Insert(index, "_src_");
                }

                // offset stays on the char that ended the scan. After a rename that position lies
                // past the 's' of "_src_", so the same occurrence is not found twice.
                index = sourceHtml.IndexOf("src", offset, StringComparison.InvariantCultureIgnoreCase);
            }
            // script tags and event handler attributes (onclick= ...) are renamed the same way
            string secureHtml = Regex.Replace(sourceHtml, @"(?<=</?)script\b|(?<=<[^<>]*\s)on\w+(?=\s*=)", "_$0_", RegexOptions.IgnoreCase);
            foundUnsecureTag |= secureHtml != sourceHtml;
            sourceHtml = secureHtml;
        }

        return sourceHtml;
    }


    #endregion


    /// <summary>
    /// Characters that either encoding can't represent come back as that encoding's fallback
    /// output.
    /// </summary>
    public static string Convert(string source, Encoding srcEncoding, Encoding dstEncoding)
    {
        byte[] srcBytes = srcEncoding.GetBytes(source);
        byte[] dstBytes = System.Text.Encoding.Convert(srcEncoding, dstEncoding, srcBytes);

        return dstEncoding.GetString(dstBytes);

    }

    /// <summary>
    /// Clamps to the end of value: ("abcdef", 4, 10) gives "ef". startIndex must not exceed
    /// value.Length.
    /// </summary>
    public static string SubString(string value, int startIndex, int length)
    {
        if (value == null) return value;
        if (startIndex + length < value.Length)
            return value.Substring(startIndex, length);
        else
            return value.Substring(startIndex, value.Length - startIndex);
    }

    /// <summary>
    /// Gives null for a null row, a missing column, a deleted row or DBNull.
    /// </summary>
    public static string GetFieldValueString(DataRow row, string fieldName)
    {
        string retStr = null;
        if ((row != null) && (row.Table.Columns.Contains(fieldName)) && (row.RowState != DataRowState.Deleted))
        {
            if (row[fieldName] != DBNull.Value)
                retStr = row[fieldName].ToString();
        }
        return retStr;
    }

    
    /// <summary>
    /// If nothing matches, SelectedIndex stays -1. Items whose type name is KeyValuePair`2 are cast
    /// to KeyValuePair&lt;string, string&gt; and compared by lower-cased Value, so case is ignored.
    /// DictionaryEntry items compare their Value with Equals, and other items compare themselves.
    /// </summary>
    public static void FindByValue(ComboBox comboBox, object value)
    {
        comboBox.SelectedIndex = -1;

        int i = 0;
        foreach (Object item in comboBox.Items)
        {
            if (item.GetType().Name == "KeyValuePair`2")
            {

                KeyValuePair<string, string> kv = (KeyValuePair<string, string>)item;
                if (kv.Value.ToString().ToLower() == value.ToString().ToLower())
                {
                    comboBox.SelectedIndex = i;
                    break;
                }
            }
            else if (item.GetType() == typeof(DictionaryEntry))
            {
                DictionaryEntry he = (DictionaryEntry)item;
                if (he.Value.Equals(value))
                {
                    comboBox.SelectedIndex = i;
                    break;
                }
            }
            else
            {
                if (item.Equals(value))
                {
                    comboBox.SelectedIndex = i;
                    break;
                }
            }
            i++;
        }
    }

    #region HTML translation

    /// <summary>
    /// &amp; is escaped first so that the &amp; of the later entities isn't escaped again; null or
    /// empty input is returned unchanged.
    /// </summary>
    public static string HtmlXmlEncode(string source)
    {
        string retString = source;
        retString = Global_Fun.ReplaceStr(retString, "&", "&amp;", StringComparison.CurrentCultureIgnoreCase);
        retString = Global_Fun.ReplaceStr(retString, "<", "&lt;", StringComparison.CurrentCultureIgnoreCase);
        retString = Global_Fun.ReplaceStr(retString, ">", "&gt;", StringComparison.CurrentCultureIgnoreCase);
        retString = Global_Fun.ReplaceStr(retString, "\"", "&quot;", StringComparison.CurrentCultureIgnoreCase);
        return retString;
    }

    #endregion



}
