/*
 * Static helpers for reading DataRow and DataRowView fields as strings, selecting ComboBox items
 * by value, parsing Guids, extracting text between markers and regex replacement. The methods
 * share no state. The DataRow and ComboBox helpers differ from their Global_Fun counterparts in
 * how deleted rows and KeyValuePair items are treated.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Collections;
using System.Text.RegularExpressions;

public static class Global_FunLib
{

    #region DataRow

    /// <summary>
    /// A deleted row's Current version can't be read, so the Original version is used instead, and
    /// any exception from that read leaves null. A missing column or DBNull also gives null.
    /// </summary>
    public static string GetFieldValueString(DataRow row, string fieldName)
    {
        string retStr = null;
        if (row.Table.Columns.Contains(fieldName))
        {
            if (row.RowState == DataRowState.Deleted)
            {
                try
                {
                    if (row[fieldName, DataRowVersion.Original] != DBNull.Value)
                        retStr = row[fieldName, DataRowVersion.Original].ToString();
                }
                catch { }
            }
            else if (row[fieldName] != DBNull.Value)
                retStr = row[fieldName].ToString();
        }
        return retStr;
    }

    /// <summary>
    /// Gives null for a null view, a missing column or DBNull.
    /// </summary>
    public static string GetFieldValueString(DataRowView row, string fieldName)
    {
        string retStr = null;
        if ((row != null) && (row.Row.Table.Columns.Contains(fieldName)))
        {
 
            if (row[fieldName] != DBNull.Value)
                retStr = row[fieldName].ToString();
 
        }
        return retStr;
    }
     

    #endregion

    #region Combobox

    /// <summary>
    /// Same selection rule as Global_Fun.FindByValue, except that only exact
    /// KeyValuePair&lt;string, string&gt; items take the first branch, and their Value is compared
    /// with Equals, so case matters.
    /// </summary>
    public static void FindByValue(ComboBox comboBox, object value)
    {
        comboBox.SelectedIndex = -1;

        int i = 0;
        foreach (Object item in comboBox.Items)
        {
            if (item.GetType() == typeof(KeyValuePair<string, string>))
            {

                KeyValuePair<string, string> kv = (KeyValuePair<string, string>)item;
                if (kv.Value.Equals(value))
                {
                    comboBox.SelectedIndex = i;
                    break;
                }
            }
            else  if (item.GetType() == typeof(DictionaryEntry))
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

    /// <summary>
    /// Parses o.ToString() as a Guid; null or unparsable input such as "abc" gives Guid.Empty.
    /// </summary>
    public static Guid GuidFromObject(Object o)
    {
        Guid value = Guid.Empty;
        if (o != null)
        {
            try
            {
                value = new Guid(o.ToString());
            }
            catch { };
        }

        return value;
    }

    #endregion Combobox

    #region TextBox

    /// <summary>
    /// Returns the text after startString up to the next endString, both matched case-insensitively
    /// in the current culture, or up to the end when endString is absent. Returns defaultValue when
    /// startString is absent. ("Name: Bob; Age: 5", "name:", ";") gives " Bob".
    /// </summary>
    public static string GetValueFromString(String sourceString, string startString, string endString, string defaultValue = null)
    {
        string returnValue = defaultValue;
        int start = sourceString.IndexOf(startString, StringComparison.CurrentCultureIgnoreCase);
        if (start >= 0)
        {
            int end = sourceString.IndexOf(endString, start + startString.Length, StringComparison.CurrentCultureIgnoreCase);
            if (end < 0)
                end = sourceString.Length;
            if (end > start)
                returnValue = sourceString.Substring(start + startString.Length, end - start - startString.Length);
        }

        return returnValue;
    }

    #endregion



    /// <summary>
    /// In the specified input string, replaces strings that match a regular expression pattern 
    /// with a specified replacement string. Specified options modify the matching operation.
    /// </summary>
    /// <param name="source">The original string.</param>
    /// <param name="patern">egular expression pattern to match against.</param>
    /// <param name="value">The string to replace all occurrences of pattern.</param>
    /// <param name="regexOptions">Bitwise combination of the enumeration values that provide options for matching.</param>
    /// <returns>If the regular expression pattern is not matched in the current instance, the method returns the current instance unchanged.</returns>
    public static string Replace(string source, string patern, string value, RegexOptions regexOptions)
    {

        // A null source is returned as null without reaching Regex.Replace.
        string s = source;
        if (s != null)
            s =  Regex.Replace(source, patern, value, regexOptions);
        return s;
    }




}
