/*
 * Extends the WinForms TabControl for step-by-step use: page changes not started by Back or Next
 * are cancelled unless EnableTabCaptions is set. Every page added is recorded in _pageControls
 * with a C_TabPage holding its order index. The entry stays after the page is removed, which lets
 * HideTabPage and ShowTabPage take a page out and put it back at its old position. WndProc
 * intercepts TCM_ADJUSTRECT to enlarge the page area over the border and, at run time, over the
 * tab strip.
 */
using System;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Envelomat
{
	/// <summary>
	/// Summary description for C_TabPage.
	/// </summary>
    public class C_TabPage
    {
        /// <summary>
        /// orderIndex is the position the page had when added. ShowTabPage re-inserts the page in
        /// that order among the pages still shown.
        /// </summary>
        public C_TabPage(int orderIndex, System.Windows.Forms.TabPage tabPage)
		{
            _orderIndex = orderIndex;
            _tabPage = tabPage;
        }

        /// <summary>
        /// This is set from C_TabControl's running add count, and only OrderIndexOfSelectedPage
        /// changes it afterwards.
        /// </summary>
        private int _orderIndex;
        private System.Windows.Forms.TabPage _tabPage;

        /// <summary>
        /// C_TabControl clears this when the page leaves TabPages and sets it again when the page
        /// returns. Hidden pages stay registered.
        /// </summary>
        private bool _visible = true;
        public bool Visible
        {
            set{_visible = value;}
            get{return _visible;}
        }
        public int OrderIndex
        {
            set{_orderIndex = value;}
            get{return _orderIndex;}
        }
        public System.Windows.Forms.TabPage TabPage
        {
            get{return _tabPage;}
            set{_tabPage = value;}
        }
    }
}

namespace Envelomat
{
	/// <summary>
	/// Summary description for C_TabControl.
	/// </summary>
	public class C_TabControl : TabControl
	{
		private System.ComponentModel.IContainer components;

        private const int TCM_FIRST = 0x1300;
        /// <summary>
        /// TCM_ADJUSTRECT is 0x1328, the Win32 tab control message that converts between the
        /// control's window rectangle and its page display rectangle.
        /// </summary>
        private const int TCM_ADJUSTRECT = (TCM_FIRST + 40);
        /// <summary>
        /// Matches the Win32 RECT layout so the message's lParam can be read and written in place.
        /// </summary>
        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        /// <summary>
        /// Pixels added on each side of the page area when ShowBoder is false. The default of 4
        /// matches the DefaultValue attribute.
        /// </summary>
        private int _borderSize = 4;
        private bool _showBoder = true;

        public C_TabControl()
        {
            InitializeComponent();
        }

        public C_TabControl(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if(!_showBoder)
            {
                try
                {
                    if(m.Msg == TCM_ADJUSTRECT)
                    {
                        // The rect is widened before the default handler adjusts it, so the page
                        // area ends up BorderSize larger on every side. With 4, a rect of
                        // 0,0,200,100 becomes -4,-4,204,104. Writing it back to lParam is what
                        // lets the handler see the change.
                        RECT rect = (RECT) m.GetLParam(typeof (RECT));
                        rect.Left -= _borderSize;
                        rect.Right += _borderSize;
                        rect.Top -= _borderSize;
                        rect.Bottom += _borderSize;
                        System.Runtime.InteropServices.Marshal.StructureToPtr(rect, m.LParam, true);
                    }
                }
                catch{}
            }
            // At run time with captions hidden, the message is answered without the default
            // handler. The rectangle is left as passed, already widened if the border is off, so
            // the pages cover the tab strip. The designer still shows the tabs.
            if(!_showTabCaptions)
                if(m.Msg == TCM_ADJUSTRECT && !this.DesignMode)
                {
                    m.Result = (System.IntPtr)1;
                    return;
                }
            base.WndProc(ref m);
        }

        #region Properties

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(true)]
        public bool ShowBoder
        {
            get{return _showBoder;}
            set
            {
                _showBoder = value;
                this.Invalidate();
            }
        }

        private bool _showTabCaptions;
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(false)]
        public bool ShowTabCaptions
        {
            get { return _showTabCaptions; }
            set { _showTabCaptions = value;}
        }

        private bool _enableTabCaptions;
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(false)]
        public bool EnableTabCaptions
        {
            // When true, OnSelecting lets clicks on tab captions change the page; otherwise only
            // Back and Next can.
            get { return _enableTabCaptions; }
            set { _enableTabCaptions = value; }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(4)]
        public int BorderSize
        {
            get{return _borderSize;}
            set
            {
                _borderSize = value;
                this.Invalidate();
            }
        }

        [System.ComponentModel.Browsable(true)]
        public int OrderIndexOfSelectedPage
        {
            get
            {
                // SelectedTab is the key into _pageControls. The result is -1 when no page is
                // selected.
                if(SelectedIndex >= 0 & _pageControls.Count > SelectedIndex)
                    return  ((C_TabPage)_pageControls[SelectedTab]).OrderIndex;
                else
                    return -1;
            }
            set
            {
                // Changing the order index here moves where ShowTabPage later puts this page back
                // and where other pages land relative to it.
                if(SelectedIndex >= 0 & _pageControls.Count > SelectedIndex)
                    ((C_TabPage)_pageControls[SelectedTab]).OrderIndex = value;
            }
        }

        #endregion

        #region TabPage sichtbar/unsichtbar Handling

        public void HideTabPage(System.Windows.Forms.TabPage tabPage) 
        {
            // Removing the page fires OnControlRemoved, which marks it invisible but keeps its
            // entry, so ShowTabPage can restore it.
            if(TabPages.Contains(tabPage))
                TabPages.Remove(tabPage); 
        }

        public void ShowTabPage(System.Windows.Forms.TabPage tabPage) 
        {
            // _pageControls keeps removed pages, so this works only for pages that were once
            // added. The page goes in after the shown pages whose OrderIndex is not higher.
            if(_pageControls.Contains(tabPage)) 
            {
                // Counts the shown pages whose OrderIndex is not above this page's, which assumes
                // the shown pages are already in order. With A=0, B=1, C=2 and B hidden, showing B
                // counts only A, so B is inserted at 1, between A and C.
                int index = 0;
                foreach(System.Windows.Forms.TabPage page in TabPages)
                    if(((C_TabPage)_pageControls[page]).OrderIndex <= ((C_TabPage)_pageControls[tabPage]).OrderIndex)
                        index += 1;
                TabPages.Insert(index, tabPage);
            }
        }

        #endregion

        /// <summary>
        /// Running count of every page addition, re-additions included. A new page takes the
        /// current count as its OrderIndex.
        /// </summary>
        private int orderIndex;
        private OrderedDictionary _pageControls = new OrderedDictionary();
        /// <summary>
        /// A new page gets a C_TabPage with the current count. A page coming back keeps its first
        /// OrderIndex and is only marked visible again.
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded (e);
            //
            if(!_pageControls.Contains(e.Control))
                _pageControls.Add(e.Control, new C_TabPage(orderIndex, e.Control as System.Windows.Forms.TabPage));
            else
                ((C_TabPage)_pageControls[(System.Windows.Forms.TabPage)e.Control]).Visible = true;
            orderIndex += 1;
        }

        /// <summary>
        /// Marks the page hidden before the base handler runs. The entry is never removed, so the
        /// page keeps its order index.
        /// </summary>
        protected override void OnControlRemoved(ControlEventArgs e)
        {
            ((C_TabPage)_pageControls[(System.Windows.Forms.TabPage)e.Control]).Visible = false;
            base.OnControlRemoved (e);
        }

        #region OnTabIndexChanged, OnSelecting

        protected override void OnTabIndexChanged(EventArgs e)
        {
            base.OnTabIndexChanged (e);
        }

        /// <summary>
        /// One-shot permission that Back and Next set for the page change they trigger.
        /// </summary>
        private bool _enableStep;
        /// <summary>
        /// Changing SelectedIndex raises Selecting. The flag is cleared after every check, so each
        /// Back or Next allows exactly one change.
        /// </summary>
        protected override void OnSelecting(System.Windows.Forms.TabControlCancelEventArgs e)
        {
            //Wenn ab jetz eine Step möglich ist, dann sofort zurücksetzen
            if(!_enableStep & !_enableTabCaptions) 
                e.Cancel = true;
            _enableStep = false;
            //
            base.OnSelecting (e);
        }

        #endregion

        #region Step

        public bool Back()
        {
            if(SelectedIndex > 0)
            {
                // The flag must be set before SelectedIndex changes, or OnSelecting would cancel
                // the step.
                _enableStep = true;
                SelectedIndex -= 1;
                return true;
            }
            else
                return false;
        }
        public bool Next()
        {
            // Returns false on the last page; with three pages, SelectedIndex 2 is the end.
            if(SelectedIndex < TabCount-1)
            {
                _enableStep = true;
                SelectedIndex += 1;
                return true;
            }
            else
                return false;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
	}
}
