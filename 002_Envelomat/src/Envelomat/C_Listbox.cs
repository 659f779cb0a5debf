/*
 * An owner-drawn list box that paints selected rows in its own colors and takes each row's text
 * from bound data where it can. Its setup switches to fixed-height owner drawing, so OnDrawItem
 * paints every row. ForeColorSelected and BackColorSelected apply to selected rows only when set;
 * leaving them as Color.Empty keeps the colors the draw event supplies.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace Envelomat
{
    public class C_ListBox : System.Windows.Forms.ListBox
    {
        private System.ComponentModel.IContainer components;
        private Color _backColorSelected = Color.Empty;
        private Color _foreColorSelected = Color.Empty;

        public C_ListBox()
        {
            this.InitializeComponent();
        }
        public C_ListBox(System.ComponentModel.IContainer container)
        {
            // The control is added to the container first, so it is disposed together with the
            // container.
            container.Add(this);
            this.InitializeComponent();
        }

        [System.ComponentModel.Bindable(true)]
        [System.ComponentModel.Browsable(true)]
        public Color ForeColorSelected
        {
            get
            {
                return _foreColorSelected;
            }
            set
            {
                this._foreColorSelected = value;
            }
        }
        
        [System.ComponentModel.Bindable(true)]
        [System.ComponentModel.Browsable(true)]
        public Color BackColorSelected
        {
            get
            {
                return _backColorSelected;
            }
            set
            {
                _backColorSelected = value;
            }
        }

        /// <summary>
        /// The row text is chosen in steps, with each later step overriding the one before. First
        /// comes the item's ToString, then the DisplayMember column for a DataRowView with DBNull
        /// shown blank, then the DisplayMember property read by reflection for an item of generic
        /// type. Example: a KeyValuePair&lt;int,string&gt; item with DisplayMember "Value" draws
        /// its string.
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            //https://msdn.microsoft.com/en-us/library/k75df0fy.aspx, https://msdn.microsoft.com/en-us/library/3c38wf01.aspx

            //kvoli DesignMode je lepsie nastavenie ForeColor cez properties

            try
            {
                // A negative index, as passed when the list has no items, draws nothing.
                if (e.Index < 0)
                {
                    return;
                }

                Color foreColor = e.ForeColor;
                Color backColor = e.BackColor;
                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                {
                    if (_backColorSelected != Color.Empty)
                    {
                        backColor = _backColorSelected;
                    }
                    if (_foreColorSelected != Color.Empty)
                    {
                        foreColor = _foreColorSelected;
                    }
                }

                string s = "";
                if (this.Items.Count > e.Index)
                {
                    // An error while reading the text keeps what was found so far, such as the
                    // ToString result.
                    try
                    {
                        s = this.Items[e.Index].ToString();

                        //toto napr.zabrani DataRowView aby zobrazovalo len text z DispalyMember
                        DataRowView v = this.Items[e.Index] as DataRowView;
                        if (v != null)
                        {
                            if (v[this.DisplayMember] != System.DBNull.Value)
                            {
                                s = v[this.DisplayMember].ToString();
                            }
                            else
                            {
                                s = "";
                            }
                        }

                        #region vyuzitie na DataSource=List<T>. neni potrebne, je mozne naplnit polozky v init bez pouzitia DataSource
                        //pouzitie needava ak sa naplni zoznam s DataSource. len pri list<t>
                        if (this.Items[e.Index].GetType().IsGenericType)
                        {
                            try
                            {
                                object o = this.Items[e.Index];
                                if (o.GetType().IsGenericType)
                                {
                                    s = o.GetType().GetProperty(this.DisplayMember).GetValue(o, null).ToString();
                                }
                            }
                            catch { }
                        }
                        #endregion
                    }
                    catch { }
                }
                Rectangle r = e.Bounds;

                // Handlers of the DrawItem event run first and are then painted over by the fill
                // and text. The focus rectangle is drawn last, on top.
                base.OnDrawItem(e);
                using (SolidBrush backBrush = new SolidBrush(backColor))
                {
                    e.Graphics.FillRectangle(backBrush, r);
                }
                using (SolidBrush foreBrush = new SolidBrush(foreColor))
                {
                    e.Graphics.DrawString(s, e.Font, foreBrush, r, StringFormat.GenericDefault);
                }
                e.DrawFocusRectangle();
            }
            catch { }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // C_ListBox
            // 
            this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ResumeLayout(false);
        }
    }
}
