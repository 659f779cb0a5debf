using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Envelomat
{
    /// <summary>
    /// The envelope surface. Every child is a C_DesignerElement, which gets the panel's fields and
    /// scale; clicking an element selects it and shows its properties in the property grid.
    /// </summary>
    public class C_DesignerPanel : UserControl
    {
        private Dictionary<string, string> _fields = new Dictionary<string, string>();
        private decimal _printScale = 1m;
        private C_DesignerElement _selectedControl;

        public event EventHandler OnSelectedControl;

        [Browsable(false)]
        public Dictionary<string, string> Fields
        {
            get { return _fields; }
            set
            {
                _fields = value;
                foreach (C_DesignerElement element in Controls)
                {
                    element.Fields = value;
                }
            }
        }

        public decimal PrintScale
        {
            get { return _printScale; }
            set
            {
                _printScale = value;
                foreach (C_DesignerElement element in Controls)
                {
                    element.PrintScale = value;
                }
            }
        }

        public PropertyGrid PropertyGrid { get; set; }

        /// <summary>
        /// Selecting an element focuses it, so it draws its handles and takes the keys, and raises
        /// OnSelectedControl with the element as sender.
        /// </summary>
        [Browsable(false)]
        public C_DesignerElement SelectedControl
        {
            get { return _selectedControl; }
            set
            {
                C_DesignerElement previous = _selectedControl;
                _selectedControl = value;
                if (PropertyGrid != null)
                {
                    PropertyGrid.SelectedObject = value == null ? null : value.PropertySet;
                }
                if (previous != null)
                {
                    previous.Invalidate();
                }
                if (value != null)
                {
                    value.Focus();
                    value.Invalidate();
                    if (OnSelectedControl != null)
                    {
                        OnSelectedControl(value, new EventArgs());
                    }
                }
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            C_DesignerElement element = (C_DesignerElement)e.Control;
            element.Fields = _fields;
            element.PrintScale = _printScale;
            element.MouseDown += element_MouseDown;
            element.MouseUp += element_Changed;
            element.KeyUp += element_Changed;
            base.OnControlAdded(e);
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            e.Control.MouseDown -= element_MouseDown;
            e.Control.MouseUp -= element_Changed;
            e.Control.KeyUp -= element_Changed;
            if (e.Control == _selectedControl)
            {
                SelectedControl = null;
            }
            base.OnControlRemoved(e);
        }

        private void element_MouseDown(object sender, MouseEventArgs e)
        {
            SelectedControl = (C_DesignerElement)sender;
        }

        /// <summary>
        /// After a drag or a key the grid shows the element's new location and size.
        /// </summary>
        private void element_Changed(object sender, EventArgs e)
        {
            if (PropertyGrid != null)
            {
                PropertyGrid.Refresh();
            }
        }
    }
}
