/*
 * Builds the list of envelope templates a user can choose from, and turns a stored template's
 * layout rows into printable designer elements. GetEnvelopeTemplates combines nine built-in ISO
 * C-series sizes with the XML files in a folder. Each template is wrapped in a C_TemplateItem,
 * which either writes or parses the "name~~WxH" name-and-size form, with an optional "U__" prefix
 * marking user templates. LoadTemplate fetches a template's table from C_DataContainer and passes
 * each row to CreateDesignerElement. CreateDesignerElement uses ValueStr to rewrite list
 * separators and decimal points, so that strings saved under another culture still convert. The
 * loaded table and its element list stay on the instance until the next load replaces them.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Data;

namespace Envelomat
{
    public class C_EnvelopeTemplate
    {
        /// <summary>
        /// Elements built from the last loaded table. Each LoadTemplate call replaces this with a
        /// new list, so a list obtained earlier from PrintObjects keeps the old elements.
        /// </summary>
        List<C_DesignerElement> _printObjects = new List<C_DesignerElement>();
        /// <summary>
        /// Table of the last loaded template. It is null before any load, and after a load whose
        /// content fetch returns null or throws.
        /// </summary>
        private DataTable _tableDesigner = null;
        /// <summary>
        /// Returns the templates keyed by display Name. The built-in sizes are added before the
        /// folder is read, so they are returned even if the folder scan fails.
        /// </summary>
        public Dictionary<string, C_TemplateItem> GetEnvelopeTemplates(string templatesPath)
        {
            Dictionary<string, C_TemplateItem> envelopeTemplatesList = new Dictionary<string, C_TemplateItem>();

            //examine and gather internal templates with defaultname and ISO envelope standards
            C_TemplateItem newItem = null;
            // C0 size in millimetres. Each step makes the new width the old height and the new
            // height half the old width, using integer division: 1297x917, 917x648, 648x458,
            // 458x324, 324x229, 229x162, 162x114, 114x81, 81x57 for C0 to C8.
            Size envelopeSizeMillimeter = new Size(1297, 917);
            for (int i = 0; i <= 8; i++)
            {
                newItem = new C_TemplateItem("C" + i.ToString(), envelopeSizeMillimeter);
                envelopeTemplatesList.Add(newItem.Name, newItem);
                envelopeSizeMillimeter = new Size(envelopeSizeMillimeter.Height, envelopeSizeMillimeter.Width / 2);
            }

            try
            {
                //examine and gather user templates in the folder using xml files, skipping default models already obtained
                string[] userTemplates = Directory.GetFiles(templatesPath, "*.XML");
                foreach (string tplFileName in userTemplates)
                {
                    // The name without extension is parsed as a template, for example
                    // "U__Invitation~~220x110".
                    string fileName = Path.GetFileNameWithoutExtension(tplFileName);
                    try
                    {
                        C_TemplateItem tempItem = new C_TemplateItem(fileName);
                        bool ignoreResult = false;
                        // A file is skipped when its FileName matches one already listed. A file
                        // named "C4~~324x229.xml" therefore does not duplicate the built-in C4.
                        foreach (KeyValuePair<string, C_TemplateItem> entry in envelopeTemplatesList)
                        {
                            if (entry.Value.FileName == tempItem.FileName)
                            {
                                ignoreResult = true;
                                break;
                            }
                        }
                        if (!ignoreResult)
                        {
                            try
                            {
                                // Add throws when the Name is already a key, or when it is null. A
                                // null Name comes from a non-user file without a parseable "~~WxH"
                                // part. Such a file is dropped silently.
                                envelopeTemplatesList.Add(tempItem.Name, tempItem);
                            }
                            catch { }
                        }
                    }
                    catch { }
                }
            }
            catch (Exception exc)
            {
                // Folder-level errors, such as a missing directory, are passed to
                // C_Exception.ShowException. The entries gathered so far are still returned.
                C_Exception.ShowException(exc, true);
            }
            return envelopeTemplatesList;
        }

        /// <summary>
        /// Example: "C5" with 229x162 gives "C5 229x162 mm 9.02x6.38" followed by the Inch resource
        /// text. The inch figures always use a dot, whatever the culture.
        /// </summary>
        public static string CreateEnvelopeName(string name, SizeF envelopeSize)
        {
            SizeF envelopeSizeInches = new SizeF(envelopeSize.Width / 25.4f, envelopeSize.Height / 25.4f);
            string envelopeName = name + " " + envelopeSize.Width.ToString() + "x" + envelopeSize.Height.ToString() + " mm " + envelopeSizeInches.Width.ToString("0.00").Replace(',', '.') + "x" + envelopeSizeInches.Height.ToString("0.00").Replace(',', '.') + " " + Properties.Resources.Inch;
            return envelopeName;
        }

        public List<C_DesignerElement> PrintObjects
        {
            get
            {
                return _printObjects;
            }
        }

        public DataTable TableDesigner
        {
            get
            {
                return _tableDesigner;
            }
            set
            {
                _tableDesigner = value;
            }
        }

        /// <summary>
        /// Returns null for a null row; otherwise it loads the underlying DataRow.
        /// </summary>
        public DataTable LoadTemplate(DataRowView templateRow, Dictionary<string, string> _fields, decimal _printScale)
        {
            if (templateRow != null)
            {
                return LoadTemplate(templateRow.Row, _fields, _printScale);
            }
            return null;
        }

        /// <summary>
        /// Resets the table and element list first, so a failed load never leaves the previous
        /// template's elements in place.
        /// </summary>
        public DataTable LoadTemplate(DataRow templateRow, Dictionary<string, string> _fields, decimal _printScale)
        {
            _tableDesigner = null;
            _printObjects = new List<C_DesignerElement>();

            try
            {
                _tableDesigner = C_DataContainer.GetTemplateContent(templateRow);
                if (_tableDesigner != null)
                {
                    C_DesignerElement item = null;
                    foreach (DataRow designerRow in _tableDesigner.Rows)
                    {
                        try
                        {
                            // The element is created through the instance held at
                            // Program.FormMain.EnvelopeTemplate, but it is added to this
                            // instance's list.
                            item = Program.FormMain.EnvelopeTemplate.CreateDesignerElement(_fields, _printScale, designerRow);

                            // A row whose element creation throws is left out, and the remaining
                            // rows still load.
                            _printObjects.Add(item);
                        }
                        catch { }
                    }
                }
            }
            catch
            {
                // Errors from fetching the content reach the caller, leaving TableDesigner null
                // and PrintObjects empty.
                throw;
            }
            return _tableDesigner;
        }

        /// <summary>
        /// Builds one element from a layout row. It never throws: if a conversion fails, the
        /// element is returned with only the properties set before the failure.
        /// </summary>
        public C_DesignerElement CreateDesignerElement(Dictionary<string, string> _fields, decimal _printScale, DataRow row)
        {
            C_DesignerElement item = new C_DesignerElement();

            try
            {
                C_PropertySet propertySet = item.PropertySet;
                item.PrintScale = _printScale;
                item.Fields = _fields;
                // The separator the converter puts between the two coordinates of an empty Point,
                // left over after trimming zeros and spaces.
                string defaultDelimiter = C_Converter.ConvertToString(new Point()).Trim(new char[] { '0', ' ' });
                string locationStr = Global_Fun.GetFieldValueString(row, "Location");
                // Trimming digits and spaces from both ends leaves the separator the row was saved
                // with. For example, "10; 20" gives ";".
                string currentDataDelimiter = locationStr.Trim(new char[] { ' ', '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' });

                // Values such as "-5;10" leave more than one character ("-5;"). In that case ";"
                // is tried as the separator, then ","; if both conversions fail, the trimmed text
                // is kept as it is.
                if (currentDataDelimiter.Length != 1)
                {
                    try
                    {
                        Point pt = (Point)C_Converter.ConvertFromString(typeof(Point), locationStr.Replace(";", defaultDelimiter));
                        try
                        {
                            char c = currentDataDelimiter.Replace(";", "")[0];
                            c.ToString();
                        }
                        catch { }
                        currentDataDelimiter = ";";
                    }
                    catch
                    {
                        try
                        {
                            Point pt = (Point)C_Converter.ConvertFromString(typeof(Point), locationStr.Replace(",", defaultDelimiter));
                            try
                            {
                                char c = currentDataDelimiter.Replace(",", "")[0];
                                c.ToString();
                            }
                            catch { }
                            currentDataDelimiter = ",";
                        }
                        catch { }
                    }
                }
                // The same detected separator is used for Location, Size and Font, so all three
                // are assumed to have been saved with it.
                locationStr = ValueStr(locationStr, currentDataDelimiter, defaultDelimiter);
                // If this conversion or any later unguarded one throws, the outer catch returns
                // the element with every property after that point unset.
                propertySet.Location = (Point)C_Converter.ConvertFromString(typeof(Point), locationStr);
                string sizeStr = Global_Fun.GetFieldValueString(row, "Size");
                sizeStr = ValueStr(sizeStr, currentDataDelimiter, defaultDelimiter);
                // Converted as an integer Size and then widened, so fractional sizes are not kept.
                // PrintSize and Size start out equal.
                propertySet.PrintSize = (SizeF)(Size)C_Converter.ConvertFromString(typeof(Size), sizeStr);
                propertySet.Size = propertySet.PrintSize;

                propertySet.Text = Global_Fun.GetFieldValueString(row, "Text");
                try
                {
                    string fontResult = Global_Fun.GetFieldValueString(row, "Font");
                    fontResult = ValueStr(fontResult, currentDataDelimiter, defaultDelimiter);
                    try
                    {
                        // A font that cannot be converted leaves the element's existing font in
                        // place.
                        propertySet.Font = (Font)C_Converter.ConvertFromString(typeof(Font), fontResult);
                    }
                    catch //catch the font errors...                        
                    {
                    }
                }
                catch
                {
                }
                propertySet.BackColor = (Color)C_Converter.ConvertFromString(typeof(Color), Global_Fun.GetFieldValueString(row, "BackColor"));
                propertySet.ForeColor = (Color)C_Converter.ConvertFromString(typeof(Color), Global_Fun.GetFieldValueString(row, "ForeColor"));
                propertySet.FieldId = Global_Fun.GetFieldValueString(row, "FieldId");
                propertySet.PrintFormat = Global_Fun.GetFieldValueString(row, "PrintFormat");
                propertySet.ImageBase64 = Global_Fun.GetFieldValueString(row, "Image");

                object resultObj = C_Converter.ConvertFromString(typeof(ContentAlignment), Global_Fun.GetFieldValueString(row, "TextAlign"));
                // TextAlign and RightToLeft are changed only when the converter returns a value,
                // so a null result keeps their current settings.
                if (resultObj != null)
                {
                    propertySet.TextAlign = (ContentAlignment)resultObj;
                }
                resultObj = C_Converter.ConvertFromString(typeof(RightToLeft), Global_Fun.GetFieldValueString(row, "RightToLeft"));
                if (resultObj != null)
                {
                    propertySet.RightToLeft = (RightToLeft)resultObj;
                }
            }
            catch (Exception)
            {

            }

            return item;
        }

        /// <summary>
        /// Replaces dataDelimiter with currentDelimiter and normalises decimal points. Example with
        /// a culture that uses "." for decimals: "10,20" with "," and ";" becomes "10{0}20" and
        /// then "10;20".
        /// </summary>
        public string ValueStr(string original, string dataDelimiter, string currentDelimiter)
        {
            string valueStr = original;
            try
            {
                // The "{0}" token protects the separator from the decimal-point replacements
                // below. An empty dataDelimiter makes Replace throw, and the original string is
                // then returned.
                string afterDataDelimiterToken = original.Replace(dataDelimiter, "{0}");
                string numberDecimalSeparator = Application.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                // When the target separator is a comma, decimals are forced to "." so the two
                // cannot be confused.
                if (currentDelimiter == ",") numberDecimalSeparator = ".";
                valueStr = afterDataDelimiterToken.Replace(".", numberDecimalSeparator);
                if (currentDelimiter != ",")
                {
                    valueStr = valueStr.Replace(",", numberDecimalSeparator);
                }
                // If Format throws, for example on braces in the text, the returned string still
                // contains the "{0}" tokens.
                valueStr = string.Format(valueStr, currentDelimiter);
            }
            catch
            {
            }
            return valueStr;
        }

        /// <summary>
        /// Copies the matching files flat into destDir, creating destDir if it does not exist.
        /// </summary>
        public void CopyFiles(string sourceDir, string destDir, string searchPatern = "*.*", bool overWrite = true)
        {
            // A missing sourceDir throws out of the method before anything is copied.
            string[] sourceFiles = Directory.GetFiles(sourceDir, searchPatern);

            if (!Directory.Exists(destDir)) Directory.CreateDirectory(destDir);

            foreach (string theFile in sourceFiles)
            {
                string fileName = Path.GetFileName(theFile);
                string destFile = destDir + "\\" + fileName;
                try
                {
                    // A file that fails to copy is skipped, and the rest are still copied.
                    File.Copy(theFile, destFile, overWrite);
                }
                catch
                {
                }
            }
        }

        public void Update(DataTable xmlTemplate, string oldFileName)
        {
            C_TemplateItem tmplItem = new C_TemplateItem(oldFileName);
        }
    }

    /// <summary>
    /// One template entry. _fileName is held without the "U__" prefix when it is parsed from a file
    /// name; FileName and Name add the user markers back when they are read.
    /// </summary>
    public class C_TemplateItem
    {
        private string _fileName;
        private string _name;
        private bool _isUserTemplate;
        private string _templateName;
        private SizeF _size = new SizeF();
        private System.Data.DataRow _templateRow = null;
        private string _userTemplatePrefix = "U__";
        /// <summary>
        /// Example: "C4" with 324x229 gives _fileName "C4~~324x229" and _templateName "C4".
        /// </summary>
        public C_TemplateItem(string templateName, SizeF envelopeSize)
        {
            _size = envelopeSize;
            // "/" is replaced by "^" because a slash is a path separator and cannot appear in a
            // file name.
            _fileName = string.Format("{0}~~{1}x{2}", templateName.Replace("/", "^"), _size.Width.ToString().Replace(',', '.'), _size.Height.ToString().Replace(',', '.'));
            _isUserTemplate = templateName.StartsWith(_userTemplatePrefix);
            this._name = C_EnvelopeTemplate.CreateEnvelopeName(templateName, this._size);
            int index = _fileName.IndexOf("~~");
            if (index >= 0)
            {
                _templateName = _fileName.Substring(0, index);
            }
        }

        /// <summary>
        /// Example: "U__Invitation~~220x110" gives a user template named "Invitation", sized
        /// 220x110, with _name "Invitation 220x110 mm 8.66x4.33" plus the Inch text. Without "~~"
        /// or a valid size, _name stays null and the size stays 0x0.
        /// </summary>
        public C_TemplateItem(string fileName)
        {
            _fileName = fileName.Replace("/", "^");
            _isUserTemplate = _fileName.StartsWith(_userTemplatePrefix);
            if (_isUserTemplate)
            {
                _fileName = _fileName.Substring(_userTemplatePrefix.Length);
            }
            // Only the first "~~" splits the name from the size.
            int index = _fileName.IndexOf("~~");
            if (index >= 0)
            {
                _templateName = _fileName.Substring(0, index);
                string sizeString = _fileName.Substring(index + 2);
                // Needs exactly two parts. A value like "220x110x5" leaves the size and name
                // unset.
                string[] sizeItems = sizeString.Split(new char[] { 'x', 'X' });
                if (sizeItems.Length == 2)
                {
                    float width = 0;
                    float height = 0;
                    // Both "." and "," are mapped to the culture's decimal separator, so "12.5"
                    // and "12,5" parse the same under any culture.
                    if (float.TryParse(sizeItems[0].Replace(".", Application.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(",", Application.CurrentCulture.NumberFormat.NumberDecimalSeparator), out width) &&
                        float.TryParse(sizeItems[1].Replace(".", Application.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(",", Application.CurrentCulture.NumberFormat.NumberDecimalSeparator), out height))
                    {
                        _size = new SizeF(width, height);
                        _name = C_EnvelopeTemplate.CreateEnvelopeName(this._templateName, this._size);
                    }
                }
            }
        }

        /// <summary>
        /// A null row leaves every field at its default.
        /// </summary>
        public C_TemplateItem(DataRowView row)
        {
            CreateTemplateItem(row);
        }

        public C_TemplateItem(DataRow row)
        {
            CreateTemplateItem(row);
        }

        private void CreateTemplateItem(DataRowView row)
        {
            if (row != null)
            {
                CreateTemplateItem(row.Row);
            }
        }

        /// <summary>
        /// Reads the Temp_ columns of a stored template row, and keeps the row for TemplateRow. The
        /// file name, display name and template name all take the Temp_Name value.
        /// </summary>
        private void CreateTemplateItem(DataRow row)
        {
            _templateRow = row;
            string rowValue = Global_FunLib.GetFieldValueString(row, "Temp_Name");
            _fileName = rowValue;
            _name = rowValue;
            _templateName = rowValue;
            _isUserTemplate = Global_FunLib.GetFieldValueString(row, "Temp_User") == "1";
            float width = 0;
            float height = 0;
            string widthStr = Global_FunLib.GetFieldValueString(row, "Temp_Width");
            string heightStr = Global_FunLib.GetFieldValueString(row, "Temp_Height");
            // Both values must be present and parse; otherwise the size stays 0x0.
            if (!string.IsNullOrEmpty(widthStr) & !string.IsNullOrEmpty(heightStr) &&
                float.TryParse(widthStr.Replace(".", Application.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(",", Application.CurrentCulture.NumberFormat.NumberDecimalSeparator), out width) &&
                float.TryParse(heightStr.Replace(".", Application.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(",", Application.CurrentCulture.NumberFormat.NumberDecimalSeparator), out height))
            {
                _size = new SizeF(width, height);
            }
        }

        /// <summary>
        /// Set only by the DataRow and DataRowView constructors; otherwise it is null.
        /// </summary>
        public DataRow TemplateRow
        {
            get
            {
                return _templateRow;
            }
        }

        public string TemplateName
        {
            get
            {
                return _templateName;
            }
        }

        public bool IsUserTemplate
        {
            get
            {
                return _isUserTemplate;
            }
            set
            {
                _isUserTemplate = value;
            }
        }

        public SizeF Size
        {
            get
            {
                return _size;
            }
        }

        /// <summary>
        /// Adds the "U__" prefix back for user templates, so a name parsed from a user file
        /// round-trips to the same file name.
        /// </summary>
        public string FileName
        {
            get
            {
                string result = _fileName;
                if (_isUserTemplate)
                {
                    result = _userTemplatePrefix + _fileName;
                }
                return result;
            }
        }

        /// <summary>
        /// User templates are shown with the UserTemplate resource text in front. Because of this,
        /// even a user template with a null _name gets a non-null Name.
        /// </summary>
        public string Name
        {
            get
            {
                string result = _name;
                if (IsUserTemplate)
                {
                    result = Properties.Resources.UserTemplate + " " + _name;
                }
                return result;
            }
        }
    }
}
