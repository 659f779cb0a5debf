/*
 * Lays out a scaled envelope design surface inside a user control and keeps its printer margins,
 * unit choice and field list in step with the embedded designer panel. Assigning PrinterSettings
 * reads the page's printable area into _borders, always in millimetres, and fills four spinners in
 * the chosen unit. SetWorkSpaceSize then fits the surface to PrintSize, derives the pixel scale
 * and turns the margins into panel padding. Spinner edits, unit changes and every Paint of the
 * control write back into _borders or rerun that layout. Two flags, _enableSelectUnit and
 * _enableSelectControl, mute the change handlers while the code itself writes spinners or combo
 * boxes, which stops feedback loops.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Envelomat
{
    public partial class C_PrintDesigner : UserControl
    {

        /// <summary>
        /// The unit list and event hookups come after InitializeComponent because they target
        /// controls it creates. _enableSelectUnit is set only at the end, so binding the unit list
        /// runs no handler while _printerSettings is still null.
        /// </summary>
        public C_PrintDesigner()
        {
            InitializeComponent();
            try
            {
                Graphics graphics = CreateGraphics();

                dpiX = graphics.DpiX;
                dpiY = graphics.DpiY;
                graphics.Dispose();
            }
            catch (Exception ex)
            {
                C_Exception.ShowException(ex, true);
            }


            try
            {
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                dictionary.Add(Properties.Resources.unit_mm, "mm");
                dictionary.Add(Properties.Resources.unit_inch, "inch");
                comboBoxUnit.DataSource = new BindingSource(dictionary, null);
                comboBoxUnit.DisplayMember = "Key";
                comboBoxUnit.ValueMember = "Value";
                // Restores the saved unit. A stored value that matches neither item leaves
                // SelectedValue null, which the next check turns into "mm".
                comboBoxUnit.SelectedValue = C_Functions.GetUserValueString("BorderUnit", "mm"); ;
                if (comboBoxUnit.SelectedValue == null)
                {
                    comboBoxUnit.SelectedValue = "mm";
                }

                // Adding or removing any child of the designer panel rebuilds the field list, so
                // the combo box mirrors the panel's current elements.
                c_DesignerPanel.ControlAdded += new ControlEventHandler(c_DesignerPanel_ControlAdded);
                c_DesignerPanel.ControlRemoved += new ControlEventHandler(c_DesignerPanel_ControlRemoved);
                _enableSelectUnit = true;
            }
            catch (Exception ex)
            {
                C_Exception.ShowException(ex, true);
            }

           


          
        }

        private void c_DesignerPanel_ControlRemoved(object sender, ControlEventArgs e)
        {
            SetFieldsComboBox();

            
        }
        private void c_DesignerPanel_ControlAdded(object sender, ControlEventArgs e)
        {
            SetFieldsComboBox();
        }
        PrinterSettings _printerSettings;
        /// <summary>
        /// A non-null value reloads the margins from its DefaultPageSettings and lays the surface
        /// out again. Null is stored but leaves the current margins and layout untouched.
        /// </summary>
        public PrinterSettings PrinterSettings
        { 
            get
            {
                return _printerSettings;
            }
            set
            {
                _printerSettings = value;
                if (_printerSettings != null)
                {
                    ShowBorder(_printerSettings.DefaultPageSettings);
                    SetWorkSpaceSize();
                }

              
            }
        }

        /// <summary>
        /// Converts the printable-area offsets of pageSettings, given in hundredths of an inch,
        /// into the four margins. _borders holds them in millimetres, while the spinners show the
        /// selected unit, clamped at zero. For portrait paper (taller than wide) the offsets are
        /// rotated a quarter turn: left comes from PrintableArea.Y, top from PrintableArea.X, right
        /// from the height remainder and bottom from the width remainder. Any failure zeroes
        /// everything and hides the margin panel.
        /// </summary>
        void ShowBorder(PageSettings pageSettings)
        {
            try
            {
                // Keeps the spinner ValueChanged handler from recomputing _borders and relaying
                // out while the spinners are filled one by one.
                _enableSelectUnit = false;
                string borderUnit = "mm";
                ShowPaperDetails(_printerSettings.DefaultPageSettings);
                if (pageSettings.PaperSize.Height > pageSettings.PaperSize.Width)
                {
                    this._borders = new RectangleF(
                        (float)this.Inch100ToUnit(pageSettings.PrintableArea.Y, borderUnit),
                        (float)this.Inch100ToUnit(pageSettings.PrintableArea.X, borderUnit),
                         (float)this.Inch100ToUnit(pageSettings.PaperSize.Height - this._printerSettings.DefaultPageSettings.PrintableArea.Bottom, borderUnit),
                         (float)this.Inch100ToUnit(pageSettings.PaperSize.Width - this._printerSettings.DefaultPageSettings.PrintableArea.Right, borderUnit));


                    // Example: a PrintableArea.X of 25 shows as 6.35 in mm or 0.25 in inch. A
                    // negative remainder is clamped to 0 by the third argument.
                    this.numericUpDownTop.Value = this.Inch100ToUnit(pageSettings.PrintableArea.X, comboBoxUnit.SelectedValue.ToString(), 0m);
                    this.numericUpDownBottom.Value = this.Inch100ToUnit(pageSettings.PaperSize.Width - this._printerSettings.DefaultPageSettings.PrintableArea.Right, comboBoxUnit.SelectedValue.ToString(), 0m);
                    this.numericUpDownLeft.Value = this.Inch100ToUnit(pageSettings.PrintableArea.Y, comboBoxUnit.SelectedValue.ToString(), 0m);
                    this.numericUpDownRight.Value = this.Inch100ToUnit(pageSettings.PaperSize.Height - this._printerSettings.DefaultPageSettings.PrintableArea.Bottom, comboBoxUnit.SelectedValue.ToString(), 0m);
                }
                else
                {
                    this._borders = new RectangleF(
                        (float)this.Inch100ToUnit(pageSettings.PrintableArea.X, borderUnit),
                        (float)this.Inch100ToUnit(pageSettings.PrintableArea.Y, borderUnit),
                        (float)this.Inch100ToUnit(pageSettings.PaperSize.Width - this._printerSettings.DefaultPageSettings.PrintableArea.Right, borderUnit),
                        (float)this.Inch100ToUnit(pageSettings.PaperSize.Height - this._printerSettings.DefaultPageSettings.PrintableArea.Bottom, borderUnit));


                    this.numericUpDownLeft.Value = this.Inch100ToUnit(pageSettings.PrintableArea.X, comboBoxUnit.SelectedValue.ToString(), 0m);
                    this.numericUpDownRight.Value = this.Inch100ToUnit(pageSettings.PaperSize.Width - this._printerSettings.DefaultPageSettings.PrintableArea.Right, comboBoxUnit.SelectedValue.ToString(), 0m);
                    this.numericUpDownTop.Value = this.Inch100ToUnit(pageSettings.PrintableArea.Y, comboBoxUnit.SelectedValue.ToString(), 0m);
                    this.numericUpDownBottom.Value = this.Inch100ToUnit(pageSettings.PaperSize.Height - this._printerSettings.DefaultPageSettings.PrintableArea.Bottom, comboBoxUnit.SelectedValue.ToString(), 0m);
                }
                panelEnvelopeBorderMain.Visible = true;
                _enableSelectUnit = true;
            }
            catch(Exception ex)
            {
                _borders = new RectangleF(0, 0, 0, 0);
                numericUpDownLeft.Value = 0;
                numericUpDownRight.Value = 0;
                numericUpDownTop.Value = 0;
                numericUpDownBottom.Value = 0;
                panelEnvelopeBorderMain.Visible = false;
                _enableSelectUnit = true;
                C_Exception.ExceptionSave(ex);
            }

        }

        /// <summary>
        /// The label shows paper name, kind and a resource-formatted size, height before width, in
        /// the selected unit. Any failure, such as no unit being selected, blanks it.
        /// </summary>
        void ShowPaperDetails(PageSettings pageSettings)
        {
            string pz = "";

            try
            {
                pz = string.Format(Properties.Resources.PaperSizeFormat, new object[]
                {
                            Inch100ToUnit((float)pageSettings.PaperSize.Height, comboBoxUnit.SelectedValue.ToString(), decimal.MinValue),
                            Inch100ToUnit((float)pageSettings.PaperSize.Width, comboBoxUnit.SelectedValue.ToString(), decimal.MinValue),
                            comboBoxUnit.SelectedValue.ToString()
                });
                labelPaper.Text = string.Format("{1} [{2}] {0}", pz, pageSettings.PaperSize.PaperName, pageSettings.PaperSize.Kind);
            }
            catch
            {
                labelPaper.Text = "";
            }
        }

      /// <summary>
      /// Converts hundredths of an inch to millimetres for "mm" and to inches for any other string,
      /// then raises the result to minValue. Example: 850 gives 215.9 in mm and 8.5 in inch. A
      /// value too large for decimal falls to 0. The default minValue sets no lower bound.
      /// </summary>
      public  decimal Inch100ToUnit(float value, string unit, decimal minValue = decimal.MinValue)
        {
            decimal result = 0;
            try
            {
                if (unit == "mm")
                {
                    result = (decimal)(value * 25.4 / 100d);
                }
                else
                {
                    result = (decimal)(value / 100d);
                }
            }
            catch
            {
                result = 0;
            }
            try
            {
                if(result < minValue)
                {
                    result = minValue;
                }
            }
            catch
            {

            }
            return result;
        }
        Dictionary<string, string> _fields = new Dictionary<string, string>();
        /// <summary>
        /// Hidden from the property grid. Setting it also hands the same dictionary to the designer
        /// panel, and any error there is ignored.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, string> Fields
        {
            get
            {
                return _fields;
            }
            set
            {
                _fields = value;
                try
                {
                    c_DesignerPanel.Fields = value;
                }
                catch { }
            }
        }

        /// <summary>
        /// Hidden from the property grid. Assigning any non-empty size reruns SetWorkSpaceSize,
        /// while the default (0,0) is stored without a layout.
        /// </summary>
        Size _printSize = new Size();
        [Browsable(false)]
        public Size PrintSize
        {
            get
            {
                return _printSize;
            }
            set
            {
                _printSize = value;
                try
                {
                    if (_printSize != default(Size))
                    {
                        SetWorkSpaceSize();
                    }
                }
                catch
                {

                }
            }
        }
        /// <summary>
        /// Fits panelDesignerMain, which holds the title label plus the page surface, inside
        /// panelBorder at the page's aspect ratio and centres it. The free area is panelBorder less
        /// 14 pixels of width and less 4 pixels plus the title height. Example: a free area of
        /// 600x300 with a PrintSize of 220x110 gives printRatio 2 and areaRatio 2, so the width
        /// branch sets width 600 and height 300 plus the title. A zero PrintSize height divides by
        /// zero, and the empty catch leaves the previous layout in place.
        /// </summary>
        public void SetWorkSpaceSize()
        {
            try
            {

                Size size = Size.Subtract(panelBorder.Size, new Size(14, 4 + labelTitle.Height));
                decimal printRatio = (decimal)_printSize.Width / (decimal)_printSize.Height;
                decimal areaRatio = (decimal)size.Width / (decimal)size.Height;
                panelDesignerMain.Top = 0;
                if (printRatio >= areaRatio)
                {
                    panelDesignerMain.Width = size.Width;
                    panelDesignerMain.Height = (int)((decimal)panelDesignerMain.Width / printRatio) + labelTitle.Height;
                }
                else
                {
                    panelDesignerMain.Height = size.Height + labelTitle.Height;
                    panelDesignerMain.Width = (int)Math.Round((decimal)size.Height * printRatio);
                }


                panelDesignerMain.Left = panelBorder.Width / 2 - panelDesignerMain.Width / 2;
                panelDesignerMain.Top = panelBorder.Height / 2 - panelDesignerMain.Height / 2;

                // This is pixels per PrintSize unit. The padding calls pass "mm" because _borders
                // is kept in millimetres, so each margin becomes millimetres times this scale.
                decimal scale = (decimal)panelDesigner.Width / (decimal)_printSize.Width;





                try
                {
                    string borderUnit = comboBoxUnit.SelectedValue.ToString();
                }
                catch
                {

                }





                panelDesigner.Padding = new Padding(
                        this.GetPadding(this._borders.Left, scale, "mm"),
                        this.GetPadding(this._borders.Top, scale, "mm"),
                         this.GetPadding(this._borders.Width, scale, "mm"),
                         this.GetPadding(this._borders.Height, scale, "mm"));

                // The scale is read again from panelDesigner.Width after the first padding
                // assignment, and the padding is set once more. The final margins and PrintScale
                // therefore use the width as it stands at that point.
                scale = (decimal)panelDesigner.Width / (decimal)_printSize.Width;

                panelDesigner.Padding = new Padding(
                        this.GetPadding(this._borders.Left, scale, "mm"),
                        this.GetPadding(this._borders.Top, scale, "mm"),
                         this.GetPadding(this._borders.Width, scale, "mm"),
                         this.GetPadding(this._borders.Height, scale, "mm"));

                // Pushes the scale to the designer panel so its elements use the same pixels per
                // unit.
                PrintScale = scale;
                // Centres the top margin label within the top padding strip and places the bottom
                // label midway through the bottom strip, below the designer panel.
                this.labelBorderTop.Location = new Point(this.labelBorderTop.Location.X, this.panelDesigner.Padding.Top / 2 - this.labelBorderTop.Height / 2);
                this.labelBorderBottom.Location = new Point(this.labelBorderBottom.Location.X, this.c_DesignerPanel.Height + (this.panelDesigner.Padding.Top + this.panelDesigner.Padding.Bottom / 2 - this.labelBorderBottom.Height / 2));


            }
            catch
            {
            }
        }


             /// <summary>
             /// Uses the current PrintScale.
             /// </summary>
             public int GetPadding(decimal borderInUnit,string unit)
            {
                return GetPadding(borderInUnit, PrintScale, unit);
            }
        /// <summary>
        /// Text that does not parse as a decimal counts as a zero margin.
        /// </summary>
        public int GetPadding(string borderInUnit, decimal printScale, string unit)
        {
            decimal border = 0;
            decimal.TryParse(borderInUnit, out border);
            return GetPadding(border, printScale, unit);
        }

         public int GetPadding(float borderInUnit, decimal printScale, string unit = "mm")
        {
            return GetPadding((decimal)borderInUnit, printScale, unit);
        }
        /// <summary>
        /// Multiplies the margin by the scale, and for "inch" in any letter case also by 25.4, so
        /// inches are turned into millimetres first. Rounding uses Math.Round's default
        /// round-half-to-even mode. Example: 0.25 inch at scale 2 gives 12.7, which rounds to 13
        /// pixels. A null unit ends in the catch and returns 0.
        /// </summary>
        public int GetPadding(decimal borderInUnit, decimal printScale, string unit)
        {
            int result = 0;
            try
            {
                    decimal pixels = borderInUnit * printScale;
                    unit = unit.ToLower();
                    if(unit == "inch")
                    {
                        pixels *= 25.4m;
                    }
                    result = (int)Math.Round(pixels);
          
            }
            catch
            {
                result = 0;
            }
            return result;
        }

        private decimal _printScale = 1m;
        /// <summary>
        /// Setting it forwards the value to the designer panel so both hold the same scale.
        /// </summary>
        public decimal PrintScale
        {
            get
            {
                return _printScale;
            }
            set
            {
                _printScale = value;
                c_DesignerPanel.PrintScale = _printScale;
            }
        }
        /// <summary>
        /// Reassigning PrintSize reruns SetWorkSpaceSize on every repaint. This is how the surface
        /// follows size changes, since the SizeChanged handlers are empty.
        /// </summary>
        private void C_PrintDesigner_Paint(object sender, PaintEventArgs e)
        {
            PrintSize = PrintSize;
        }

        private void c_DesignerPanel_Click(object sender, EventArgs e)
        {

        }

        private void panelBorder_Click(object sender, EventArgs e)
        {

        }

        private void panelMain_Click(object sender, EventArgs e)
        {

        }

        private void C_PrintDesigner_Click(object sender, EventArgs e)
        {

        }

        private void panelMain_SizeChanged(object sender, EventArgs e)
        {

        }

        private void C_PrintDesigner_SizeChanged(object sender, EventArgs e)
        {

        }

        private void panelBorder_SizeChanged(object sender, EventArgs e)
        {

        }

        private void c_DesignerPanel_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Rebuilds comboBoxFields from the designer panel's children, keyed by display name with
        /// the element as the value. _enableSelectControl is off while the data source is swapped,
        /// so selection events raised meanwhile leave the panel's selection alone. The finally
        /// turns it back on even after an error. A generated name that equals an earlier field
        /// title makes Add throw, and that element is left out. A child that is not a
        /// C_DesignerElement makes the loop's cast throw to the outer catch, leaving the list
        /// empty.
        /// </summary>
        void SetFieldsComboBox()
        {
            try
            {
                _enableSelectControl = false;
                comboBoxFields.DataSource = null;

                Dictionary<string, C_DesignerElement> Fields = new Dictionary<string, C_DesignerElement>();
                int index = 0;
                foreach (C_DesignerElement element in c_DesignerPanel.Controls)
                {
                    index++;
                    try
                    {
                        if (!string.IsNullOrEmpty(element.PropertySet.FieldTitle) && !Fields.ContainsKey(element.PropertySet.FieldTitle))
                        {
                            Fields.Add(element.PropertySet.FieldTitle, element);
                        }
                        else
                        {
                            // Static texts and further elements on a field already listed are named
                            // from their 1-based position among all children, so their names shift
                            // when an earlier element is removed.
                            Fields.Add(string.Format(Properties.Resources.ObjectName, index), element);
                        }
                    }
                    catch { }
                }

                comboBoxFields.DataSource = new BindingSource(Fields, null);
                comboBoxFields.DisplayMember = "Key";
                comboBoxFields.ValueMember = "Value";

            }
            catch
            {

            }
            finally
            {
                _enableSelectControl = true;
            }

        }

        /// <summary>
        /// Moves the designer panel's selection to the element picked in the list. It acts only
        /// when the change comes from the user, not from SetFieldsComboBox or from the
        /// panel-to-list sync below.
        /// </summary>
        private void comboBoxFields_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (_enableSelectControl)
                {
                    if (comboBoxFields != null)
                    {
                        if (comboBoxFields.SelectedValue is C_DesignerElement)
                        {
                            if (c_DesignerPanel != null)
                            {
                                c_DesignerPanel.SelectedControl = comboBoxFields.SelectedValue as C_DesignerElement;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Mirrors a selection made on the designer panel into the list. The flag is cleared first
        /// because writing SelectedValue raises SelectedIndexChanged, which would otherwise set
        /// SelectedControl again and raise this event anew.
        /// </summary>
        private void c_DesignerPanel_OnSelectedControl(object sender, EventArgs e)
        {
            try
            {
                _enableSelectControl = false;
                if (sender is C_DesignerElement)
                {
                    if (comboBoxFields != null)
                    {
                        try
                        {
                            if (comboBoxFields.Items.Count > 0)
                            {
                                comboBoxFields.SelectedValue = sender;
                            }
                        }
                        catch { }
                    }
                }
            }
            catch (Exception ex)
            {
                C_Exception.ShowException(ex, true);
            }
            finally
            {
                _enableSelectControl = true;
            }
        }

        /// <summary>
        /// Persists the chosen unit, refreshes the paper label and rewrites the spinners from the
        /// millimetre margins, dividing by 25.4 for inches (6.35 mm shows as 0.25). Each spinner
        /// write raises ValueChanged, which converts back to millimetres and lays out again before
        /// the final SetWorkSpaceSize.
        /// </summary>
        private void comboBoxUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_enableSelectUnit)
            {
                if (comboBoxUnit.SelectedValue != null)
                {
                    C_Functions.SetUserValue("BorderUnit", comboBoxUnit.SelectedValue.ToString().ToLower());
                    ShowPaperDetails(_printerSettings.DefaultPageSettings);
                    string unit = comboBoxUnit.SelectedValue.ToString().ToLower();
                    if (unit == "inch")
                    {
                        numericUpDownLeft.Value = (decimal)(this._borders.Left / 25.4);
                        numericUpDownTop.Value = (decimal)(this._borders.Top / 25.4);
                        numericUpDownRight.Value = (decimal)(this._borders.Width / 25.4);
                        numericUpDownBottom.Value = (decimal)(this._borders.Height / 25.4);
                    }
                    else
                    {
                        numericUpDownLeft.Value = (decimal)this._borders.Left;
                        numericUpDownTop.Value = (decimal)this._borders.Top;
                        numericUpDownRight.Value = (decimal)this._borders.Width;
                        numericUpDownBottom.Value = (decimal)this._borders.Height;
                    }
                    SetWorkSpaceSize();
                }
            }
        }

        private void c_DesignerPanel_Load(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// Stays false until the end of the constructor and again inside ShowBorder, so the unit
        /// and spinner handlers ignore changes made by code.
        /// </summary>
        bool _enableSelectUnit = false;
        /// <summary>
        /// Starts false, so list selections are ignored until SetFieldsComboBox has run once.
        /// </summary>
        bool _enableSelectControl;

        /// <summary>
        /// Holds margins in millimetres, not a position and size: X is left, Y top, Width right and
        /// Height bottom.
        /// </summary>
        RectangleF _borders = RectangleF.Empty;

        /// <summary>
        /// Screen resolution, read once in the constructor.
        /// </summary>
        float dpiX;
        float dpiY;

        /// <summary>
        /// Shared by all four spinners. It converts the edited value to millimetres (inch times
        /// 25.4, so 0.25 becomes 6.35), replaces only the matching side of _borders, then lays the
        /// surface out again. Errors are shown to the user.
        /// </summary>
        private void numericUpDownLeft_ValueChanged(object sender, EventArgs e)
        {
            if (_enableSelectUnit)
            {
                try
                {
                    NumericUpDown s = sender as NumericUpDown;

                    float border = (float)s.Value;
                    string unit = comboBoxUnit.SelectedValue.ToString().ToLower();
                    if (unit == "inch")
                    {
                        border = border * 25.4f;
                    }
                    if (sender == numericUpDownLeft)
                    {
                        this._borders = new RectangleF(border, this._borders.Top, this._borders.Width, this._borders.Height);
                    }

                    if (sender == numericUpDownTop)
                    {
                        this._borders = new RectangleF(this._borders.Left, border, this._borders.Width, this._borders.Height);
                    }

                    if (sender == numericUpDownRight)
                    {
                        this._borders = new RectangleF(this._borders.Left, this._borders.Top, border, this._borders.Height);
                    }

                    if (sender == numericUpDownBottom)
                    {
                        this._borders = new RectangleF(this._borders.Left, this._borders.Top, this._borders.Width, border);
                    }
                    SetWorkSpaceSize();
                }
                catch (Exception er)
                {
                    C_Exception.ShowException(er, true);
                }
            }
        }

        private void c_DesignerPanel_KeyDown(object sender, KeyEventArgs e)
        {

        }

        private void C_PrintDesigner_KeyDown(object sender, KeyEventArgs e)
        {

        }
        /// <summary>
        /// Asks the element picked in the list to delete itself. If that removes it from the
        /// designer panel, ControlRemoved rebuilds the list. Nothing happens when no element is
        /// selected.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (comboBoxFields.SelectedValue is C_DesignerElement)
                {
                    C_DesignerElement d = comboBoxFields.SelectedValue as C_DesignerElement;
                    d.Delete();
                }
            }
            catch
            {

            }
        }
    }
}
