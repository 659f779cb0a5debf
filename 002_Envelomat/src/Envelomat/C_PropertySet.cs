/*
 * Wraps a Windows Forms control and exposes its print settings to a property grid, keeping size
 * and location in units the summaries describe as millimeters and writing them to the control as
 * pixels. Size, location and font are stored unscaled here and pushed to the parent multiplied by
 * a print scale, and reading Size divides the parent's pixel size back. Text is passed through
 * PrintFormat before it is shown, and images round-trip through PNG bytes or Base64 text for
 * serialization. The Fields dictionary supplies the keys that StringListConverter offers as
 * drop-down choices for FieldId, and FieldTitle looks the chosen key up in it.
 */
using System;
using System.Collections.Generic;
using C_AlnoRa;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Drawing.Design;
using System.IO;

namespace Envelomat
{
    /// <summary>
    /// Set of properties for controls.
    /// </summary>
    [Serializable]
    public class C_PropertySet
    {
        #region Privat Fields
        /// <summary>
        /// Every setter writes to this control, and several properties only take effect when it is
        /// a C_DesignerElement.
        /// </summary>
        private Control _parent;
        private string _fieldId;
        private string _imageBase64;
        private string _text;
        private Font _font;
        private Image _image;
        /// <summary>
        /// With the default format, Text is shown unchanged; the PrintFormat setter restores this
        /// value whenever it is given null or an empty string.
        /// </summary>
        private string _printFormat = "{0}";
        /// <summary>
        /// Keys are the field ids offered in the FieldId drop-down, and values are the captions
        /// that FieldTitle returns.
        /// </summary>
        private Dictionary<string, string> _fields = new Dictionary<string, string>();

        private ContentAlignment _textAlign = ContentAlignment.TopLeft;
        private RightToLeft _rightToLeft = RightToLeft.Inherit;

        /// <summary>
        /// Multiplier from stored units to control pixels, read by SetFont, which treats zero as 1.
        /// </summary>
        private decimal _printScale = 1;
        private SizeF _printSize = new Size();
        private PointF _printLocation = new Point();
        #endregion

        #region Construction
        /// <summary>
        /// Set of properties for controls.
        /// </summary>
        /// <param name="parent"> Parent control.</param>
        public C_PropertySet(Control parent)
        {
            _parent = parent;
            // Keeps the unscaled font; parent must not be null, since its Font is read here.
            _font = parent.Font;
            _parent.SizeChanged += new EventHandler(_parent_SizeChanged);
        }

        private void _parent_SizeChanged(object sender, EventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// "Image" property converted to byte array.
        /// </summary>
        [Browsable(false)]
        public byte[] ImageArray
        {
            get
            {
                // Stays null when there is no image or PNG encoding fails, because the exception
                // is swallowed.
                byte[] imgarr = null;
                if (Image != null)
                {
                    try
                    {
                        MemoryStream ms = new MemoryStream();
                        Image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                        imgarr = ms.ToArray();
                        ms.Close();
                    }
                    catch { }
                }
                return imgarr;
            }
            set
            {
                // A null array leaves the current image in place rather than clearing it, and
                // bytes that fail to decode are ignored in the same way.
                if (value != null)
                {
                    try
                    {
                        // The stream is not closed because an image made by Image.FromStream needs
                        // its source stream for as long as the image is used.
                        MemoryStream ms = new MemoryStream(value);
                        this.Image = Image.FromStream(ms);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Location of printed object in millimeters.
        /// </summary>
        [Browsable(false)]
        public PointF PrintLocation
        {
            get { return _printLocation; }
            set { _printLocation = value; }
        }

        /// <summary>
        /// Size of printed object in millimeters.
        /// </summary>
        [Browsable(false)]
        public SizeF PrintSize
        {
            get { return _printSize; }
            set { _printSize = value; }
        }

        /// <summary>
        /// Scale of printed object.
        /// </summary>
        [Browsable(false)]
        public decimal PrintScale
        {
            get { return _printScale; }
            set
            {
                // Reapplies the stored size, location and font so the control is redrawn at the
                // new scale; the Size and Location setters take their multiplier from the parent
                // C_DesignerElement's PrintScale, while SetFont uses this field.
                _printScale = value;
                this.Size = _printSize;
                this.Location = Point.Ceiling(_printLocation);
                SetFont(this.Font);
            }
        }

        [Browsable(false)]
        public string ImageBase64
        {
            get
            {
                // Same PNG encoding as ImageArray, returned as Base64 text; null when there is no
                // image or encoding fails.
                string imgarr = null;
                if (Image != null)
                {
                    try
                    {
                        MemoryStream ms = new MemoryStream();
                        Image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                        imgarr = Convert.ToBase64String(ms.ToArray());
                        ms.Close();
                    }
                    catch { }
                }
                return imgarr;
            }
            set
            {
                _imageBase64 = value;
                if (value != null)
                {
                    try
                    {
                        byte[] imgarr = Convert.FromBase64String(value);
                        MemoryStream ms = new MemoryStream(imgarr);
                        this.Image = Image.FromStream(ms);
                    }
                    catch { }
                }
            }
        }

        [Browsable(false)]
        public Dictionary<string, string> Fields
        {
            get { return _fields; }
            set
            {
                // Rebuilds the dictionary in place, so the object returned by the getter stays the
                // same instance; a null argument throws inside the loop, and the outer catch
                // leaves only the empty entry.
                try
                {
                    _fields.Clear();
                    // The empty key gives FieldId an empty choice, which means the static Text is
                    // printed.
                    _fields.Add("", "");
                    foreach (KeyValuePair<string, string> field in value)
                    {
                        try
                        {
                            // Only keys containing "field" in any case are kept, so
                            // "Sender_Field1" passes and "Name" is dropped; a duplicate key throws
                            // on Add and only that entry is skipped.
                            if (field.Key.IndexOf("field", StringComparison.CurrentCultureIgnoreCase) >= 0)
                            {
                                _fields.Add(field.Key, field.Value);
                            }
                        }
                        catch { }
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Alignment of text.
        /// </summary>
        [Category("Property")]
        [Description("Choice alignment of text.")]
        public ContentAlignment TextAlign
        {
            get
            {
                // Falls back to TopLeft when the parent is not a C_DesignerElement; otherwise the
                // control's current value is returned.
                ContentAlignment val = ContentAlignment.TopLeft;
                C_DesignerElement ctrl = _parent as C_DesignerElement;
                if (ctrl != null)
                {
                    val = ctrl.TextAlign;
                }
                return val;
            }
            set
            {
                _textAlign = value;
                C_DesignerElement ctrl = _parent as C_DesignerElement;
                if (ctrl != null)
                {
                    ctrl.TextAlign = value;
                }
            }
        }

        /// <summary>
        /// Printing from right to left.
        /// </summary>
        [Description("Choice of printing from right to left.")]
        [Category("Property")]
        public RightToLeft RightToLeft
        {
            get
            {
                // Falls back to Inherit when the parent is not a C_DesignerElement, otherwise
                // reports the control's value.
                RightToLeft val = RightToLeft.Inherit;
                C_DesignerElement ctrl = _parent as C_DesignerElement;
                if (ctrl != null)
                {
                    val = ctrl.RightToLeft;
                }
                return val;
            }
            set
            {
                _rightToLeft = value;
                C_DesignerElement ctrl = _parent as C_DesignerElement;
                if (ctrl != null)
                {
                    ctrl.RightToLeft = value;
                }
            }
        }

        /// <summary>
        /// Choice of font.
        /// </summary>
        [Category("Property")]
        [Description("Choice of font.")]
        public Font Font
        {
            get { return _font; }
            set
            {
                _font = value;
                SetFont(value);
            }
        }

        /// <summary>
        /// Scales the font for display as size times scale times 0.24, so a 10-point font at scale
        /// 4 becomes 9.6 on the control, with family, style and unit kept.
        /// </summary>
        private void SetFont(Font value)
        {
            decimal sc = _printScale;
            // A zero scale would give a zero size, which the Font constructor rejects, so 1 is
            // used instead.
            if (sc == 0) { sc = 1; }
            Font font = new Font(value.FontFamily,  value.Size * (float)sc * 0.24f, value.Style, value.Unit);
            _parent.Font = font;
        }

        /// <summary>
        /// Choice of background color.
        /// </summary>
        [Category("Property")]
        [Description("Choice of background color.")]
        public Color BackColor
        {
            get { return _parent.BackColor; }
            set { _parent.BackColor = value; }
        }

        /// <summary>
        /// Choice of foreground color.
        /// </summary>
        [Category("Property")]
        [Description("Choice of foreground color.")]
        [DefaultValue(typeof(Color), "Black")]
        public Color ForeColor
        {
            get { return _parent.ForeColor; }
            set { _parent.ForeColor = value; }
        }

        /// <summary>
        /// Static text. If "FieldId" property is empty, this text will be printed.
        /// </summary>
        [Category("Property")]
        [Description("Static text. If \"FieldId\" property is empty, this text will be printed.")]
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                // _text always holds the raw value; only the control shows the formatted form.
                _text = value;
                C_DesignerElement ctrl = _parent as C_DesignerElement;
                if (ctrl != null)
                {
                    try
                    {
                        if (!string.IsNullOrEmpty(this.PrintFormat))
                        {
                            // The text fills the {0} slot, so format "To: {0}" with text "A" shows
                            // "To: A".
                            ctrl.Text = string.Format(this.PrintFormat, value);
                        }
                        else
                        {
                            ctrl.Text = value;
                        }
                    }
                    catch (Exception)
                    {
                        // A format that string.Format rejects, such as a named placeholder like
                        // "{Sender_Field1}" or an index above 0, leaves the raw text shown.
                        ctrl.Text = _text;
                    }
                }
            }
        }

        /// <summary>
        /// Field caption.
        /// </summary>
        [ReadOnly(true)]
        [Category("Property")]
        [Description("Field caption. (Read only property.)")]
        public string FieldTitle
        {
            get
            {
                string text = null;
                try
                {
                    // A key missing from Fields throws KeyNotFoundException, which is caught, so
                    // the result is null, just as it is for a null FieldId.
                    if (_fields != null && _fields.Count > 0 && this.FieldId != null)
                    {
                        text = _fields[_fieldId];
                    }
                }
                catch (Exception) { }
                return text;
            }
        }

        /// <summary>
        /// Print format.
        /// </summary>
        [Category("Property")]
        [Description("Example of the Printing format: \"{Sender_Field1} {Sender_Field2}\".\r\nWhere Sender_Field1 and Sender_Field2 are fields from addressbook.\r\nMore info about string formating:\r\n http://msdn.microsoft.com/en-us/library/txafckwd")]
        [DefaultValue("{0}")]
        public string PrintFormat
        {
            get
            {
                return _printFormat;
            }
            set
            {
                _printFormat = value;

                if (string.IsNullOrEmpty(value))
                {
                    _printFormat = "{0}";
                }
                // Running the Text setter again re-renders the control with the new format.
                this.Text = _text;
            }
        }

        /// <summary>
        /// Size of printed object in millimeters.
        /// </summary>
        [Category("Property")]
        [Description("Size of printed object in mm.")]
        public SizeF Size
        {
            get
            {
                decimal sc = 1;
                C_DesignerElement ce = _parent as C_DesignerElement;
                if (ce != null)
                {
                    sc = ce.PrintScale;
                }

                // Divides the control's pixel size by the parent's PrintScale and rounds half to
                // even, so 402 px at scale 4 gives 100.5 and then 100.
                SizeF size = new SizeF(
                        (float)Math.Round((decimal)_parent.Size.Width / sc),
                        (float)Math.Round((decimal)_parent.Size.Height / sc));
                return size;
            }
            set
            {
                decimal sc = 1;
                C_DesignerElement ce = _parent as C_DesignerElement;
                if (ce != null)
                {
                    sc = ce.PrintScale;
                }

                // Dimensions below 3 are raised to 3 before they are stored and scaled, so a width
                // of 2.5 at scale 4 becomes 3 and then 12 pixels.
                if (value.Width < 3)
                {
                    value.Width = 3;
                }
                if (value.Height < 3)
                {
                    value.Height = 3;
                }
                _printSize = value;

                SizeF size = new SizeF(
                    (float)Math.Round(value.Width * (float)sc),
                    (float)Math.Round(value.Height * (float)sc));
                // ToSize truncates, but both values were already rounded to whole numbers.
                _parent.Size = size.ToSize();
            }
        }

        /// <summary>
        /// Location of printed object in millimeters.
        /// </summary>
        [Category("Property")]
        [Description("Location of printed object in mm.")]
        public Point Location
        {
            get
            {
                // Returns the stored location rounded up to whole units; the setter stores whole
                // points, so fractions can only come from PrintLocation.
                return Point.Ceiling(_printLocation);
            }
            set
            {
                decimal sc = 1;
                try
                {
                    C_DesignerElement ce = _parent as C_DesignerElement;
                    if (ce != null)
                    {
                        sc = ce.PrintScale;
                    }

                    _printLocation = value;
                    Point loc = new Point(
                        (int)Math.Round(value.X * (float)sc),
                        (int)Math.Round(value.Y * (float)sc));
                    // The control is placed at the value times the scale, so (10, 20) at scale 4
                    // becomes (40, 80); any exception leaves the old position.
                    _parent.Location = loc;
                }
                catch { }
            }
        }

        /// <summary>
        /// Printed image.
        /// </summary>
        [Category("Property")]
        [Description("Background image of printed object.")]
        [DefaultValue(typeof(Image), null)]
        public Image Image
        {
            get { return _image; }
            set
            {
                _image = value;
                C_DesignerElement ctrl = _parent as C_DesignerElement;
                if (ctrl != null)
                {
                    // A copy resized to the control's current pixel size is shown, while the
                    // unresized original stays in _image and is what ImageArray and ImageBase64
                    // encode.
                    Bitmap image = value != null ? new Bitmap(value, ctrl.Size) : null;
                    ctrl.Image = image;                    
                    ctrl.Invalidate();
                }
            }
        }

        /// <summary>
        /// Field identificator.
        /// </summary>
        [Category("Property")]
        [Description("Select the field of address book for print. Leave empty, if you want to print static text.")]
        [Browsable(true)]
        [TypeConverter(typeof(StringListConverter))]
        public string FieldId
        {
            get { return _fieldId; }
            set
            {
                _fieldId = value;
            }
        }
    }

    /// <summary>
    /// Supplies the FieldId drop-down in a property grid from the keys of the edited instance's
    /// Fields.
    /// </summary>
    public class StringListConverter : TypeConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Exclusive values mean only listed keys can be chosen, with no free typing.
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Stays null when the grid's instance is not a C_PropertySet, and null is then passed
            // to the collection.
            string[] arr = null;
            C_PropertySet ps = context.Instance as C_PropertySet;
            if (ps != null)
            {
                arr = new string[ps.Fields.Count];
                int i = 0;
                foreach (KeyValuePair<string, string> item in ps.Fields)
                {
                    arr[i] = item.Key.ToString();
                    i++;
                }
            }
            return new StandardValuesCollection(arr);
        }
    }
}
