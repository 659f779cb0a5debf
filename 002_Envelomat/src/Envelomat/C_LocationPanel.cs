/*
 * A panel that centers itself horizontally in its parent, shifted by HorizontalMove, while keeping
 * its vertical position. It re-centers when its parent changes, on every paint, whenever
 * HorizontalMove is set and when Locate is set to true. With Locate false it stays where it was
 * placed.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace Envelomat
{
    public partial class C_LocationPanel : System.Windows.Forms.Panel
    {
        bool _locate = true;
        int _horizontalMove;
        private IContainer components;

        public C_LocationPanel()
        {
            InitializeComponent();
        }

        public C_LocationPanel(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }
        [Browsable(true)]
        public bool Locate
        {
            get
            {
                return _locate;
            }
            set
            {
                _locate = value;
                if (value == true)
                {
                    SetPosition();
                }
            }
        }
        [Browsable(true)]
        public int HorizontalMove
        {
            get
            {
                return _horizontalMove;
            }
            set
            {
                _horizontalMove = value;
                SetPosition();
            }
        }
        private void C_LocationPanel_LocationChanged(object sender, EventArgs e)
        {
        }
        private void SetPosition()
        {
            try
            {
                // Without a parent there is nothing to center against, so the position is left
                // alone.
                if (_locate & this.Parent != null)
                {
                    // Example: a parent 740 wide, a panel 201 wide and a move of 10 give 370 - 100
                    // + 10 = 280, since integer division drops the half.
                    this.Location = new System.Drawing.Point((this.Parent.Width / 2) - (this.Width / 2) + _horizontalMove, this.Location.Y);
                }
            }
            catch { }
        }

        private void C_LocationPanel_Paint(object sender, PaintEventArgs e)
        {
            SetPosition();
        }

        private void C_LocationPanel_ParentChanged(object sender, EventArgs e)
        {
            SetPosition();
        }
    }
}
