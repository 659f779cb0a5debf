/*
 * A Label used as a movable, resizable element on a design surface, whose position and size live
 * in its C_PropertySet rather than in the control's own bounds. A left press records the screen
 * position and the PropertySet location and size, each mouse move applies the screen delta divided
 * by PrintScale to those recorded values, and the release ends the drag. Arrow keys nudge the
 * location by one unit, Shift with an arrow resizes, and Delete removes the element after
 * confirmation. When focused, the element draws a border and eight handles, and GetHandles is
 * shared by drawing and hit testing so the two agree.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Envelomat
{
    public class C_DesignerElement : System.Windows.Forms.Label
    {
        /// <summary>
        /// Each value is an index both into the array from GetHandles and into _cursors, so the
        /// order must stay in step with both; None is 8, the SizeAll cursor.
        /// </summary>
        private enum Direction
        {
            NW = 0,
            N = 1,
            NE = 2,
            W = 3,
            E = 4,
            SW = 5,
            S = 6,
            SE = 7,
            None = 8
        }

        /// <summary>
        /// Side of a handle in pixels; the hit test widens it by one on each side, so a handle
        /// reacts over 9 by 9 pixels.
        /// </summary>
        private const int DRAG_HANDLE_SIZE = 7;
        private C_PropertySet _propertySet;
        private System.Collections.Generic.Dictionary<string, string> _fields = new System.Collections.Generic.Dictionary<string, string>();
        /// <summary>
        /// Divisor from print units to screen pixels; NewSize, NewLocation and dragging treat 0 as
        /// no scaling.
        /// </summary>
        private decimal _printScale = (decimal)1.0;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemBringToFront;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSendToBack;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDelete;
        private System.Windows.Forms.ToolTip toolTip;

        /// <summary>
        /// Indexed by (int)Direction: opposite corners share a diagonal cursor, N and S share the
        /// vertical one, W and E the horizontal one.
        /// </summary>
        private static readonly Cursor[] _cursors = { Cursors.SizeNWSE, Cursors.SizeNS, Cursors.SizeNESW, Cursors.SizeWE,
            Cursors.SizeWE, Cursors.SizeNESW, Cursors.SizeNS, Cursors.SizeNWSE, Cursors.SizeAll };
        /// <summary>
        /// The drag fields are set together in OnMouseDown; each move is computed from this
        /// snapshot rather than from the previous move, so rounding does not accumulate.
        /// </summary>
        private Direction _dragDirection = Direction.None;
        private bool _dragging;
        private Point _dragStart;
        private Point _dragLocation;
        private SizeF _dragSize;

        public C_DesignerElement()
        {
            InitializeComponent();
            // A label takes no focus by default; the selected element needs it for its keys and
            // handles.
            SetStyle(ControlStyles.Selectable, true);
            // SizeChanged can fire during InitializeComponent before this is assigned, which is
            // why that handler checks _propertySet for null.
            _propertySet = new C_PropertySet(this);
        }

        void C_DesignerElement_MouseClick(object sender, MouseEventArgs e)
        {
            this.OnMouseClick(e);
        }

        void C_DesignerElement_MouseDown(object sender, MouseEventArgs e)
        {
            this.OnMouseDown(e);
        }

        void C_DesignerElement_MouseEnter(object sender, EventArgs e)
        {
            this.OnMouseEnter(e);
        }

        void C_DesignerElement_MouseLeave(object sender, EventArgs e)
        {
            this.OnMouseLeave(e);
        }

        void C_DesignerElement_MouseMove(object sender, MouseEventArgs e)
        {
            this.OnMouseMove(e);
        }

        void C_DesignerElement_MouseUp(object sender, MouseEventArgs e)
        {
            this.OnMouseUp(e);
        }

        [System.ComponentModel.Browsable(true)]
        public decimal PrintScale
        {
            get { return _printScale; }
            set
            {
                _printScale = value;
                // Forwarded so the element and its PropertySet always use the same scale.
                PropertySet.PrintScale = _printScale;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public C_PropertySet PropertySet
        {
            get { return _propertySet; }
        }

        [System.ComponentModel.Browsable(false)]
        public System.Collections.Generic.Dictionary<string, string> Fields
        {
            get { return _fields; }
            set
            {
                _fields = value;
                _propertySet.Fields = value;
            }
        }

        /// <summary>
        /// Rescales from PropertySet.Image, the source picture, rather than from the current
        /// bitmap, so repeated resizes do not lose quality; a zero width or height is skipped
        /// because a Bitmap cannot have one, and any exception leaves the previous image in place.
        /// </summary>
        private void C_DesignerElement_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.Image != null && this._propertySet != null)
                {
                    if (this.Size.Width > 0 & this.Size.Height > 0)
                    {
                        System.Drawing.Bitmap result = new System.Drawing.Bitmap(this._propertySet.Image, this.Size);
                        System.Drawing.Image previous = this.Image;
                        this.Image = result;
                        previous.Dispose();
                        Invalidate();
                    }
                }
            }
            catch { }
        }

        private void toolStripMenuItemSendToBack_Click(object sender, EventArgs e)
        {
            // Higher child indexes lie further back, so the last index puts the element behind all
            // its siblings.
            Parent.Controls.SetChildIndex(this, Parent.Controls.Count - 1);
        }

        private void toolStripMenuItemDelete_Click(object sender, EventArgs e)
        {
            Delete();
        }

        /// <summary>
        /// The element is only removed from its parent's controls after Yes; nothing here disposes
        /// it.
        /// </summary>
        public void Delete()
        {
            if (MessageBox.Show(Envelomat.Properties.Resources.DeleteConfirmation, Envelomat.Properties.Resources.ConfirmationTitle,
                                  MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                Parent.Controls.Remove(this);
            }
        }

        private void toolStripMenuItemBringToFront_Click(object sender, EventArgs e)
        {
            // Index 0 is the front-most child.
            Parent.Controls.SetChildIndex(this, 0);
        }

        private void C_DesignerElement_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Divides the print size by the scale with Math.Round on decimals, which rounds halves to
        /// even: 200 by 100 at scale 2 gives 100 by 50, and a width of 5 gives 2.5, which rounds to
        /// 2.
        /// </summary>
        public Size NewSize(Size printSize, decimal printScale)
        {
            if (printScale == 0) return printSize;
            return new Size((int)Math.Round(printSize.Width / printScale), (int)Math.Round(printSize.Height / printScale));
        }

        public Point NewLocation(Point printLocation, decimal printScale)
        {
            // A zero scale becomes 1, so the point comes back unchanged, as NewSize does.
            if (printScale == 0) printScale = 1;
            return new Point((int)Math.Round(printLocation.X / printScale), (int)Math.Round(printLocation.Y / printScale));
        }

        private void labelTitle_Resize(object sender, EventArgs e)
        {
            try
            {
                if (this.PropertySet != null && this.PropertySet.Image != null)
                {
                    Bitmap result = new Bitmap(PropertySet.Image, Size);
                    this.Image = result;
                }
                else
                {
                    this.Image = null;
                }
            }
            catch
            {
                this.Image = null;
            }
        }

        private void C_DesignerElement_Paint(object sender, PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Handles appear only on the focused element; the Selectable style set in the
            // constructor is what lets it take focus.
            if (this.Focused)
            {
                DrawControlBorder(this, e.Graphics);
            }
        }

        public void DrawControlBorder(object sender, Graphics g)
        {
            Control panel = (Control)sender;
            try
            {
                Pen p1 = Pens.DimGray;
                // DrawRectangle covers width plus one pixel, so subtracting one keeps the right
                // and bottom edges inside the control.
                Rectangle outterRect = new Rectangle(new Point(0, 0), new Size(Width - 1, Height - 1));
                g.DrawRectangle(p1, outterRect);

                int size = DRAG_HANDLE_SIZE;

                // Four corner handles and four midpoints; the midpoints use integer halves, so a
                // 7-pixel handle is shifted by 3.
                foreach (Rectangle handle in GetHandles(outterRect, size))
                {
                    g.DrawRectangle(p1, handle);
                }
            }
            catch { }
        }

        /// <summary>
        /// The 8 drag handles in the order of Direction.
        /// </summary>
        private static Rectangle[] GetHandles(Rectangle outterRect, int size)
        {
            // Example: a control 101 pixels wide gives a 100-pixel rectangle, centerX = 50 - 3 =
            // 47 and right = 93, so the east handles span pixels 93 to 100.
            int centerX = outterRect.Left + outterRect.Width / 2 - size / 2;
            int centerY = outterRect.Top + outterRect.Height / 2 - size / 2;
            int right = outterRect.Width - size;
            int bottom = outterRect.Height - size;
            return new Rectangle[]
            {
                new Rectangle(outterRect.Left, outterRect.Top, size, size), new Rectangle(centerX, outterRect.Top, size, size),
                new Rectangle(right, outterRect.Top, size, size), new Rectangle(outterRect.Left, centerY, size, size),
                new Rectangle(right, centerY, size, size), new Rectangle(outterRect.Left, bottom, size, size),
                new Rectangle(centerX, bottom, size, size), new Rectangle(right, bottom, size, size)
            };
        }

        /// <summary>
        /// The handle under the point (the drawn square and its edge), or None for the inside.
        /// </summary>
        private Direction GetDirection(Point point)
        {
            // Built from the same rectangle as in DrawControlBorder so the hit areas match the
            // drawn squares.
            Rectangle[] handles = GetHandles(new Rectangle(0, 0, Width - 1, Height - 1), DRAG_HANDLE_SIZE);
            for (int i = 0; i < handles.Length; i++)
            {
                // The first match wins, so on a very small element, where handles overlap, the
                // lower Direction value takes precedence, for example NW over N.
                if (Rectangle.Inflate(handles[i], 1, 1).Contains(point))
                {
                    return (Direction)i;
                }
            }
            return Direction.None;
        }

        /// <summary>
        /// A press on a handle starts a resize, anywhere else a move; both go through PropertySet
        /// in millimetres, measured from where the drag began.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                _dragDirection = GetDirection(e.Location);
                _dragging = true;
                // Screen coordinates are used because the control itself moves during the drag,
                // and client coordinates would shift with it.
                _dragStart = Control.MousePosition;
                _dragLocation = PropertySet.Location;
                _dragSize = PropertySet.Size;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!_dragging)
            {
                Cursor = _cursors[(int)GetDirection(e.Location)];
                return;
            }
            // Example: at PrintScale 2, moving the mouse 10 pixels right gives dx = 5.
            decimal scale = PrintScale == 0 ? 1 : PrintScale;
            int dx = (int)Math.Round((Control.MousePosition.X - _dragStart.X) / scale);
            int dy = (int)Math.Round((Control.MousePosition.Y - _dragStart.Y) / scale);
            Direction d = _dragDirection;
            if (d == Direction.None)
            {
                PropertySet.Location = new Point(_dragLocation.X + dx, _dragLocation.Y + dy);
                return;
            }
            // Edges on the dragged side follow the mouse while the opposite edge stays put: for W
            // with dx = -4, left is -4 and width grows by 4; for SE, location is unchanged and
            // width and height grow by dx and dy.
            int left = (d == Direction.NW || d == Direction.W || d == Direction.SW) ? dx : 0;
            int top = (d == Direction.NW || d == Direction.N || d == Direction.NE) ? dy : 0;
            int width = (d == Direction.NE || d == Direction.E || d == Direction.SE) ? dx : -left;
            int height = (d == Direction.SW || d == Direction.S || d == Direction.SE) ? dy : -top;
            PropertySet.Size = new SizeF(_dragSize.Width + width, _dragSize.Height + height);
            PropertySet.Location = new Point(_dragLocation.X + left, _dragLocation.Y + top);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Any button's release ends the drag, not only the left button's.
            _dragging = false;
            base.OnMouseUp(e);
        }

        private void C_DesignerElement_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Shift+Delete and Alt+Delete are ignored here.
            if (!e.Shift && !e.Alt && e.KeyCode == Keys.Delete) Delete();
            // Arrows are input keys of the element, so the form does not also move the focus on.
            e.IsInputKey = e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right;
            
            // Without Shift an arrow moves the element by one unit; with Shift it changes the
            // size, cutting the fractional part off both dimensions.
            if (!e.Shift)
            {
                if (e.KeyCode == Keys.Up) { PropertySet.Location = new Point(PropertySet.Location.X, PropertySet.Location.Y - 1); }
                if (e.KeyCode == Keys.Down) { PropertySet.Location = new Point(PropertySet.Location.X, PropertySet.Location.Y + 1); }
                if (e.KeyCode == Keys.Left) { PropertySet.Location = new Point(PropertySet.Location.X - 1, PropertySet.Location.Y); }
                if (e.KeyCode == Keys.Right) { PropertySet.Location = new Point(PropertySet.Location.X + 1, PropertySet.Location.Y); }
            }
            else
            {
                if (e.KeyCode == Keys.Down) { PropertySet.Size = new Size((int)PropertySet.Size.Width, (int)PropertySet.Size.Height + 1); }
                // Shrinking stops at 5: a height of 6 becomes 5, and 5 stays 5.
                if (e.KeyCode == Keys.Up) { if (PropertySet.Size.Height > 5) PropertySet.Size = new Size((int)PropertySet.Size.Width, (int)PropertySet.Size.Height - 1); }
                if (e.KeyCode == Keys.Right) { PropertySet.Size = new Size((int)PropertySet.Size.Width + 1, (int)PropertySet.Size.Height); }
                if (e.KeyCode == Keys.Left) { if (PropertySet.Size.Width > 5) PropertySet.Size = new Size((int)PropertySet.Size.Width - 1, (int)PropertySet.Size.Height); }
            }
        }

        private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the context menu and the tooltip.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(C_DesignerElement));
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemBringToFront = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSendToBack = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemBringToFront,
            this.toolStripMenuItemSendToBack,
            this.toolStripMenuItemDelete});
            this.contextMenuStrip.Name = "contextMenuStrip";
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
            // 
            // toolStripMenuItemBringToFront
            // 
            this.toolStripMenuItemBringToFront.Name = "toolStripMenuItemBringToFront";
            resources.ApplyResources(this.toolStripMenuItemBringToFront, "toolStripMenuItemBringToFront");
            this.toolStripMenuItemBringToFront.Click += new System.EventHandler(this.toolStripMenuItemBringToFront_Click);
            // 
            // toolStripMenuItemSendToBack
            // 
            this.toolStripMenuItemSendToBack.Name = "toolStripMenuItemSendToBack";
            resources.ApplyResources(this.toolStripMenuItemSendToBack, "toolStripMenuItemSendToBack");
            this.toolStripMenuItemSendToBack.Click += new System.EventHandler(this.toolStripMenuItemSendToBack_Click);
            // 
            // toolStripMenuItemDelete
            // 
            this.toolStripMenuItemDelete.Name = "toolStripMenuItemDelete";
            resources.ApplyResources(this.toolStripMenuItemDelete, "toolStripMenuItemDelete");
            this.toolStripMenuItemDelete.Click += new System.EventHandler(this.toolStripMenuItemDelete_Click);
            // 
            // C_DesignerElement
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.ContextMenuStrip = this.contextMenuStrip;
            resources.ApplyResources(this, "$this");
            this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.C_DesignerElement_KeyDown);
            this.SizeChanged += new System.EventHandler(this.C_DesignerElement_SizeChanged);
            this.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.C_DesignerElement_PreviewKeyDown);
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
