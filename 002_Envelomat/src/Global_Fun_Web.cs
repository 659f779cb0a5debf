using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Drawing.Imaging;
using System.Web;
using System.Data;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Specialized;

public static class Global_Fun_Web
{
    /// <summary>
    /// When false, the Uf encode and decode methods return their input unchanged. The flag is
    /// static, so it applies to every caller.
    /// </summary>
    public static bool coding = true;

    #region Obrázek s textem

    /// <summary>
    /// Vygeneruje obrázek zadaného rozšířeni s daným textem
    /// </summary>
    /// <param name="text"></param>
    /// <param name="size">Velikost obrázku</param>
    public static System.Drawing.Image GenPicture(string text, System.Drawing.Point size)
    {
        string[] fonts =
        {
        "Verdana", "Arial", "Courier", "Times New Roman"
    };

        System.Drawing.Brush[] colors =
        {
            System.Drawing.Brushes.SeaShell, 
            System.Drawing.Brushes.Red, 
            System.Drawing.Brushes.LightPink, 
            System.Drawing.Brushes.GreenYellow, 
            System.Drawing.Brushes.YellowGreen
    };

        MemoryStream memStr = new MemoryStream();
        // size.Y is used as the width and size.X as the height in this method.
        Bitmap bmp = new Bitmap(size.Y, size.X);
        bmp.Save(memStr, System.Drawing.Imaging.ImageFormat.Bmp);
        memStr.Flush();
        bmp.Dispose();
        memStr.Position = 0;

        // The stream stays open because Image.FromStream needs it for the lifetime of the image.
        Image img = Image.FromStream(memStr);


        Graphics graph = Graphics.FromImage(img);
        int offset = 0;

        Random random = new Random();

        for (int i = 0; i < 10; ++i)
        {// generate random strip lines                     
            Pen linePen = new Pen(colors[random.Next(colors.Length)], (float)1.5);
            graph.DrawLine(linePen, random.Next(size.Y / 4), random.Next(size.X), size.Y - random.Next(size.Y / 4), size.X - random.Next(size.X));
            linePen.Dispose();
        }

        foreach (char ch in text)
        {
            // The font height is half the image height. Each glyph is drawn at a random vertical
            // offset from -4 up to a quarter of the height.
            Font font = new Font(fonts[random.Next(fonts.Length)], size.X * 0.5f, System.Drawing.FontStyle.Bold);

            // write charachter
            graph.DrawString(ch.ToString(), font, colors[random.Next(colors.Length)], 1 + offset, random.Next(size.X / 4) - 4);

            // get offset for next character
            SizeF chSize = graph.MeasureString(ch.ToString(), font);
            offset += (int)chSize.Width + 1;
            font.Dispose();
        }

        memStr = new MemoryStream();
        img.Save(memStr, System.Drawing.Imaging.ImageFormat.Bmp);
        memStr.Flush();
        graph.Dispose();
        img.Dispose();
        memStr.Position = 0;

        // The drawn image is copied into a new stream, so the returned image no longer depends on
        // graph or img.
        return Image.FromStream(memStr);
    }

    /// <summary>
    /// Vygeneruje náhodný text zadané délky
    /// </summary>
    /// <param name="length">Počet znaků</param>
    public static string GenText(int length)
    {
        string text = "";
        // create some sample text
        System.Random random = new Random();
        for (int i = 0; i < length; i++)
        {
            // random.Next(23) gives 0..22, so only letters A through W appear.
            text += (char.ConvertFromUtf32(65 + random.Next(23)));
        }

        return text;
    }

    #endregion

    /// <summary>
    /// Vrátí celou cestu  k resource souboru
    /// </summary>
    /// <param name="rootPath"></param>
    /// <param name="fileName"></param>
    /// <param name="culture"></param>
    /// <returns></returns>
    public static string GetResourceFilePath(string rootPath, string fileName, string culture)
    {
        // rootPath must end with a separator. The culture subfolder is tried first, then rootPath
        // itself; null is returned when neither file exists.
        string resFileName = rootPath + culture + "\\" + fileName;
        if (System.IO.File.Exists(resFileName))
        {
            return resFileName;
        }

        resFileName = System.IO.Path.GetFullPath(rootPath + fileName);

        if (System.IO.File.Exists(resFileName))
        {
            return resFileName;
        }

        return null;
    }

    #region String 

    /// <summary>
    /// Vystřídá jeden text ve stringu za jiný
    /// </summary>
    /// <param name="text">Text ve kterém se má střídat</param>
    /// <param name="name">Puvodní text</param>
    /// <param name="value">Nový text</param>
    /// <param name="stringComparison">Typ porovnání</param>
    /// <returns></returns>
    public static string ReplaceStr(string text, string name, string value, StringComparison stringComparison)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }
        int pos = text.IndexOf(name, stringComparison);

        while (pos >= 0)
        {
            text = text.Remove(pos, name.Length);
            text = text.Insert(pos, value);
            // The search resumes after the inserted value, so a value that contains name is not
            // replaced again.
            pos = text.IndexOf(name, pos + value.Length, stringComparison);
        }

        return text;
    }

    public static string ReplaceStrEx(string original, string pattern, string replacement)
    {
        int count = 0;
        
        int start = 0;
        int index;
        int free;
        int position;
        // Matching is case-insensitive through upper-cased copies, while the output text is copied
        // from the original.
        string iOrig = original.ToUpper();
        string iPattern = pattern.ToUpper();
        
        // This is the extra room needed if the pattern occurred back to back everywhere. For
        // example, length 10, pattern 2 and replacement 5 give 10/2*3 = 15, so the buffer is 25. A
        // shorter replacement gives a negative value, clamped to 0.
        int size = original.Length / pattern.Length * (replacement.Length - pattern.Length);
        char[] buffer = new char[original.Length + Math.Max(0, size)];


        for (free = start; (index = iOrig.IndexOf(iPattern, free)) != -1; free = index + pattern.Length)
        {
            for (position = free; position < index; position++)
                buffer[count++] = original[position];

            for (position = 0; position < replacement.Length; position++)
                buffer[count++] = replacement[position];
        }

        // free stays 0 only when no match was found, so the input is returned as is.
        if (free == 0)
            return original;

        for (position = free; position < original.Length; position++)
            buffer[count++] = original[position];

        return new String(buffer, 0, count);
    }

    public static string Hodnota(string text, string preFix, string postFix, StringComparison stringComparison)
    {
        int pos = 0;
        return Hodnota(text, preFix, postFix, stringComparison, out pos);
    }

    /// <summary>
    /// Vyhledej hodnotu ve stringu
    /// </summary>
    /// <param name="text">Text v kterém se hodnota hledá</param>
    /// <param name="preFix">Retězec předce hodnotou</param>
    /// <param name="postFix">Retězec za hodnotou</param>
    /// <param name="stringComparison">Typ porovnání</param>
    /// <returns></returns>
    /// <remarks>var datab = Global.Hodnota("xxx<udj>moje hodnota</udj>www";</remarks>
    public static string Hodnota(string text, string preFix, string postFix, StringComparison stringComparison, out int possition)
    {
        if (string.IsNullOrEmpty(text))
        {
            possition = -1;
            return null;
        }
        int pos = text.IndexOf(preFix, stringComparison);

        int posEnd = text.Length;
        // With a null postFix the value runs to the end of the text. A missing postFix makes
        // posEnd -1, so null is returned.
        if (postFix != null && pos >= 0)
        {
            posEnd = text.IndexOf(postFix, (pos + preFix.Length), stringComparison);
        }
        if (pos >= 0 && posEnd > pos)
        {
            pos += preFix.Length;
            // possition points one past the postfix start. It is text.Length when nothing is
            // found, and -1 for null or empty text.
            possition = posEnd + 1;
            return (text.Substring(pos, posEnd - pos));
        }
        else
        {
            possition = text.Length;
            return null;
        }
    }

    #endregion

    #region Kódovací funkce s bezpečným paswordem

    /// <summary>
    /// Zakóduje řetězec pro nulovou radu s bezpečny heslem
    /// Kodování je navžume spojené s UfDecodeStr funkcí
    /// </summary>
    /// <param name="str">zdrojový řetězec</param>
    /// <returns></returns>
    public static string UfEncodeStrLen(string str, int len)
    {
        string password = "";

        System.Random random = new Random();

        // Each character is in 0..255, so the byte casts in UfEncodeStrPwd keep it whole. len must
        // be at least 1, because the encoder indexes pwd[p], and below 256 for the length header
        // to decode.
        for (int i = 0; i < len; i++)
        {
            password += (char)random.Next(256);
        }

        return UfEncodeStrPwd(str, password);
    }

    /// <summary>
    /// Zakóduje řetězec pro nulovou radu s bezpečným heslem
    /// Kodování je navžume spojené s UfDecodeStr funkcí
    /// </summary> 
    /// <param name="str">zdrojový řetezec</param>
    /// <returns></returns>
    public static string UfEncodeStrPwd(string str, string password)
    {
        if (str == null)        
            return null;

        if (!coding)
            return str;

       
        string str1 = "";
        byte[] str1s;
        
        byte p = 0;// Ukazatel na poslední znak v hesle
        byte length;// Lengh hesla 

        byte add = 23;
        byte mult = 253;

        string pwd = password;
        // Password

        Random random = new Random();
        p = (byte)random.Next(pwd.Length);

        // Pozice v hesle v 
        length = (byte)random.Next(256);

        // Kodovaci délka hesla (náhodna cislice pro prvním znakem) 
        // Pridame 1 ke kodovaci delce pro kontrolu dekodování
        //Kodová délka hesla pro prvním znakem
        str1 = length.ToString("X2") + ((byte)(1 + length + add)).ToString("X2") + ((byte)(p + mult)).ToString("X2") + ((byte)(pwd.Length + length + add + mult)).ToString("X2");

        //heslo
        for (int ii = 0; ii < pwd.Length; ii++)
        {
            str1 = str1 + ((byte)(pwd[ii] + (length + add + ii * mult))).ToString("X2");
        }

        int qq = str1.Length;

        str1s = System.Text.Encoding.UTF8.GetBytes(str);

        foreach (byte ss in str1s)
        {
            char ch = (char)ss;      
            // Each input byte's hex pair starts at string index qq, because qq begins at the
            // header plus password length and grows by 2 per byte. The decoder uses that same
            // index as jj, so the two must stay in step. All sums wrap modulo 256 through the byte
            // cast.
            str1 = str1 + ((byte)(ch + pwd[p] + length + mult + add * p * qq)).ToString("X2");
            p++;
            qq += 2;
            if (p >= pwd.Length)
                p = 0;
        }

        return str1;
    }


    /// <summary>
    /// Dekodování řetězce
    /// </summary>
    /// <param name="str">zdrojový řetězec</param>
    /// <returns></returns>
    public static string UfDecodeStr(string str)
    {
        if (str == null)
            return null;

        if (!coding)
            return str;

        string str1 = "";
        
        // Pwd pozice     
        byte pPwd = 0;
        // Náhodná hodnota kódování
        byte pStr = 0;

        // Pocet znaku hesla
        byte lengthPwd;

        byte add = 23;
        byte mult = 253;

        string pwd = "";
 
        //Kontrola velikosti retezce       
        if (str.Length <= 4)
        {
            return "";
        }
        byte.TryParse(str.Substring(0, 2), System.Globalization.NumberStyles.AllowHexSpecifier, null, out pStr);
        byte.TryParse(str.Substring(2, 2), System.Globalization.NumberStyles.AllowHexSpecifier, null, out lengthPwd);
        lengthPwd = (byte)(lengthPwd - pStr - add);
        // kontrolni velikost retezce
        if (lengthPwd != 1)
        {
            return "";
        }
        //Pozice v hesle
        byte.TryParse(str.Substring(4, 2), System.Globalization.NumberStyles.AllowHexSpecifier, null, out pPwd);
        pPwd = (byte)(pPwd - mult);
        //Pocet znaku hesla
        byte.TryParse(str.Substring(6, 2), System.Globalization.NumberStyles.AllowHexSpecifier, null, out lengthPwd);
        // The password length wraps modulo 256, so passwords of 256 characters or more are not
        // recovered correctly.
        lengthPwd = (byte)(lengthPwd - pStr - add - mult);
        //heslo
        byte byte1;
        for (int ii = 0; ii < lengthPwd; ii++)
        {
            byte.TryParse(str.Substring(8 + ii * 2, 2), System.Globalization.NumberStyles.AllowHexSpecifier, null, out byte1);          
            pwd = pwd + (char)(byte1 - (pStr + add + ii * mult));
        }
        //Pocet vstupnich znaku
        int k = 8 + pwd.Length * 2;
        byte[] ss = new byte[(str.Length - k) / 2];
        int ii2 = 0;
        for (int jj = k; jj < str.Length; jj += 2)
        {
            byte.TryParse(str.Substring(jj, 2), System.Globalization.NumberStyles.AllowHexSpecifier, null, out byte1);

            // This undoes the encoder's byte shift. jj is the hex index the encoder used as qq,
            // and pPwd cycles through the recovered password from the position stored in the
            // header.
            ss[ii2] = ((byte)(byte1 - (byte)((pwd[pPwd] + pStr + mult + add * pPwd * jj))));

            pPwd++;          
            if (pPwd >= pwd.Length)            
                pPwd = 0;
            ii2++;
        }

        str1 = System.Text.Encoding.UTF8.GetString(ss);
        
        return str1;
    }


    // Kódovací funkce, qvadrupled password - quick encoding procedure
    // Pokud je v textu znak s hodnotou 0, funkce neni bezpecna (nejde dekodovat)
    // Kodovaci funkce
    // password se nekoduje, kodujeme podle password
    // Kodovy return zacim A1 pro odliseni od kodovy funkce 
    public static string EncodeStr(string str, string password)
    {
        string str1 = "";

        byte i = 0;
        char[] Charstr;
        byte kk;

        i = 0;
        kk = 27;

        int qq = str1.Length;

        Charstr = str.ToCharArray();
        foreach (char Char1 in Charstr)
        {           
            // qq equals twice the character index, the same value DecodeStr gets from jj once the
            // "A1" prefix is stripped. Only characters up to 255 survive the byte cast.
            str1 = str1 + ((byte)(Char1 + password[i] + kk * i * qq)).ToString("X2");
            i++;
            qq += 2;
            if (i >= password.Length)
                i = 0;
        }

        str1 = "A1" + str1;

        return str1;
    }


    // Dekodovaci funkce
    // str Kódovaný return, password
    // Vrací in deko return
    // Dekodovaci funkce
    public static string DecodeStr(string str, string password)
    {
        string startStr = "A1";

        string str1 = "";

        byte p = 0;
        byte kk;

        //Kontrola hlavicky kodování

        if (!str.StartsWith(startStr))
        {
            return null;
        }

        str1 = "";
        str = str.Substring(2);


        p = 0;

        kk = 27;
        byte sTmp;


        int qq = 0;

        for (int jj = qq; jj < str.Length; jj += 2)
        {
            byte.TryParse(str.Substring(jj, 2), System.Globalization.NumberStyles.AllowHexSpecifier, null, out sTmp);

            // p restarts at 0 after the last password character, matching the encoder's cycle. An
            // empty password throws here.
            str1 = str1 + (char)((byte)(sTmp - (byte)(password[p] + (kk * p) * jj)));
            p++;
            if (p >= password.Length)
                p = 0;
        }

        return str1;
    }
    #endregion

    #region XML Security

    /// <summary>
    /// Funkce, která vyvrací bezpecnou kopii HTML
    /// </summary>
    /// <param name="sourceHtml"></param>
    /// <returns></returns>
    public static string GetSecureHtml(string sourceHtml, out bool foundUnsecureTag)
    {
        foundUnsecureTag = false;
        if (sourceHtml != null)
        {
            int startPos = 0;
            int pos = sourceHtml.IndexOf("src", startPos, StringComparison.InvariantCultureIgnoreCase);
            while (pos >= 0)
            {
                bool foundEquals = false;
                bool foundOtherThanSpaceAndEquals = false;
                // startPos moves past each "src", so the next search never finds the same
                // occurrence again.
                startPos = pos + 3;
                for (int i = pos + 3; i < sourceHtml.Length; i++)
                {
                    char ch = sourceHtml[i];
                    if (ch != ' ')
                    {
                        if (ch == '=')
                        {
                            foundUnsecureTag = true;
                            foundEquals = true;
                        }
                        else
                        {
                            foundOtherThanSpaceAndEquals = true;
                        }
                    }
                    startPos = i;

                    // Only the first character after the spaces decides: '=' marks an attribute to
                    // rename, and anything else leaves this "src" untouched.
                    if (foundEquals || foundOtherThanSpaceAndEquals)
                        break;
                }

                if (foundEquals)
                {
                    sourceHtml = sourceHtml.Remove(pos, 3);
                    // "src=" becomes "_src_=", so the attribute is no longer recognised as src.
                    sourceHtml = sourceHtml.Insert(pos, "_src_");
                }
                pos = sourceHtml.IndexOf("src", startPos, StringComparison.InvariantCultureIgnoreCase);
            }
            // script tags and event handler attributes (onclick= ...) are renamed the same way
            string secureHtml = Regex.Replace(sourceHtml, @"(?<=</?)script\b|(?<=<[^<>]*\s)on\w+(?=\s*=)", "_$0_", RegexOptions.IgnoreCase);
            // The flag is also set when the regex renamed a script tag or an on... event
            // attribute.
            foundUnsecureTag |= secureHtml != sourceHtml;
            sourceHtml = secureHtml;
        }
        return sourceHtml;
    }

    #endregion

    #region Konvertování stringů

    public static string Convert(string source, System.Text.Encoding srcEncoding, System.Text.Encoding dstEncoding)
    {
        Byte[] sourceBytes = srcEncoding.GetBytes(source);
        Byte[] dstBytes = System.Text.Encoding.Convert(srcEncoding, dstEncoding, sourceBytes);
        return dstEncoding.GetString(dstBytes);
    }

    #endregion

    #region Utils

    /// <summary>
    /// Null - bezpečné SubString() (pokud value je null, substring obvykle vrací System.Argument.Exception)
    /// </summary>
    public static string SubString(string value, int startIndex, int length)
    {
        if (value == null)
        {
            return value;
        }

        // When the range reaches or passes the end, the rest of the string from startIndex is
        // returned.
        if (startIndex + length < value.Length)
        {
            return value.Substring(startIndex, length);
        }
        else
        {
            return value.Substring(startIndex, value.Length - startIndex);
        }
    }

    /// <summary>
    /// Vrátí string z určeneho pole
    /// </summary>
    /// <param name="row"></param>
    /// <param name="fieldName"></param>
    /// <returns></returns>
    public static string GetFieldValueString(DataRow row, string fieldName)
    {
        string valueStr = null;
        // Returns null both for a missing column and for DBNull.
        if ((row.Table.Columns.Contains(fieldName)) && (row[fieldName] != System.DBNull.Value))
        {
            valueStr = row[fieldName].ToString();
        }
        return valueStr;
    }

    /// <summary>
    /// Vrátí string z určeneho pole
    /// </summary>
    /// <param name="row"></param>
    /// <param name="fieldName"></param>
    /// <returns></returns>
    public static string GetFieldValueString(DataRowView row, string fieldName)
    {
        string valueStr = null;
        if ((row.DataView.Table.Columns.Contains(fieldName)) && (row[fieldName] != System.DBNull.Value))
        {
            valueStr = row[fieldName].ToString();
        }
        return valueStr;
    }

    /// <summary>
    /// Vyroí z DataSet  XML
    /// </summary>
    /// <param name="dataSet"></param>
    /// <returns></returns>
    public static string DataSetToXmlString(DataSet dataSet)
    {
        string outStr = null;
        System.IO.StringWriter writer = new System.IO.StringWriter();

        dataSet.WriteXml(writer);

        outStr = writer.ToString();

        writer.Close();

        return outStr;
    }

    /// <summary>
    /// Vrací DataSet z XML stringu
    /// </summary>
    /// <param name="xmlString"></param>
    /// <returns></returns>
    public static DataSet XmlStringToDataSet(string xmlString)
    {
        System.IO.StringReader reader = new System.IO.StringReader(xmlString);
        DataSet ds = new DataSet("DATASET");
        
        ds.ReadXml(reader);

        reader.Close();

        return ds;
    }

    /// <summary>
    /// Parsuje string obsahující jednotlivé zaplom série dvojhice Atribut=Hodnota
    /// </summary>
    /// <param name="source">Zdrojový string</param>
    /// <returns>Návratová dictionary obsahující jednotlivé párvy atribut/hodnota</returns>
    public static StringDictionary ParseString(string source)
    {
        return ParseString(source, new char[] { ';' });
    }

    /// <summary>
    /// Parsuje string obsahující jednotlivé zaplom série dvojhice Atribut=Hodnota
    /// </summary>
    /// <param name="source">Zdrojový string</param>
    /// <param name="separators">Pole oddělovacích znaků - všechny mají stejný efekt</param>
    /// <returns>Návratová dictionary obsahující jednotlivé párvy atribut/hodnota</returns>
    public static StringDictionary ParseString(string source, char[] separators)
    {
        StringDictionary dictionary = new StringDictionary();
        // Appending a separator turns a null source into a string that splits to nothing, giving
        // an empty dictionary.
        source = source + separators[0];
        string[] sourceItems = source.Split(separators, StringSplitOptions.RemoveEmptyEntries);

        foreach (string item in sourceItems)
        {
            string[] keyValue = item.Split(new char[] { '=' }, StringSplitOptions.None);
            if (keyValue != null && keyValue.Length > 0)
            {
                string key = null;
                key = keyValue[0].Trim();
                string value = null;
                // Later '=' signs are rejoined into the value. A key without '=' gets a null
                // value.
                for (int i = 1; i < keyValue.Length; i++)
                {
                    if (i > 1)
                    {
                        value += "=";
                    }

                    value += keyValue[i];
                }
                if (value != null)
                {
                    // Only leading and trailing double quotes are removed.
                    value = value.Trim(new char[] { '"' });
                }

                // StringDictionary stores keys lower-cased, so keys differing only in case count
                // as duplicates, and Add throws on a duplicate key.
                dictionary.Add(key, value);
            }
        }

        return dictionary;
    }

    #endregion

    #region Nastavování comboboxu
    /// <summary>
    /// Vyplní combobox Namy Value daty z stringu
    /// </summary>
    /// <param name="toComboBox">combobox, který se vyplňuje</param>
    /// <param name="itemsStr">Prvky comboboxu v tvaru jméno = hodnota oddělené středníky</param>
    /// <returns>objekt datové struktury použité pro combobox</returns>
    public static object SetDataSourceItems(System.Windows.Forms.ComboBox toComboBox, string itemsStr)
    {
        object dataSource = null;
        C_NameValues dic = new C_NameValues(itemsStr);
        if (toComboBox != null)
        {
            toComboBox.DataSource = dic.DataSource;
            // These names must match the C_NameValueItem property names.
            toComboBox.DisplayMember = "Name";
            toComboBox.ValueMember = "Value";
        }
        // The list is returned even when no combobox is given.
        dataSource = dic.DataSource;

        return dataSource;
    }
    #endregion


    #region CLASS: Name - Value
    /// <summary>
    /// Třída obsahuje kolekci položek, které obsahují název a hodnotu položky. Tyto objekty se ukládají
    /// do kolekce DataSource a lze je přímo použít DataSource pro DataBinding.
    /// </summary>
    public class C_NameValues
    {
        private ArrayList _dataSource;
        public class C_NameValueItem
        {
            private string _name;
            private object _value;

            public C_NameValueItem(string name, object value)
            {
                _name = name;
                _value = value;
            }

            /// <summary>
            /// Název položky
            /// </summary>
            public string Name
            {
                get { return _name; }
                set { _name = value; }
            }

            /// <summary>
            /// Hodnota položky
            /// </summary>
            public object Value
            {
                get { return _value; }
                set { _value = value; }
            }
        }

        /// <summary>
        /// Naplní třídu daty ze stringu, který obsahuje jméno = hodnota.
        /// </summary>
        /// <param name="itemsStr">Prvky comboboxu v tvaru jméno = hodnota oddělené středníky</param>
        public C_NameValues(string itemsStr)
        {
            _dataSource = new ArrayList();
            if (itemsStr != null)
            {
            // Empty entries are kept, so a trailing ';' adds an item with an empty name and a null
            // value. Names are not trimmed.
            string[] opts = itemsStr.Split(new char[] { ';' });
            foreach (string opt in opts)
            {
                string[] name_value = opt.Split(new char[] { '=' });
                if (name_value != null && name_value.Length > 0)
                {
                    object value = null;
                    if (name_value.Length > 1)
                    {
                        for (int ii = 1; ii < name_value.Length; ii++)
                        {
                            if (ii > 1)
                            {
                                value += "=";
                            }
                            value += name_value[ii];
                        }
                    }
                    C_NameValueItem item = new C_NameValueItem(name_value[0], value);
                    _dataSource.Add(item);
                }
            }
            }
        }


        /// <summary>
        /// Vypnaleno třída DataSource pro použití například v comboboxu
        /// </summary>
        public ArrayList DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; }
        }
    }
    #endregion
}
