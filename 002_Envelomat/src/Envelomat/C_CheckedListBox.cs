#region Using directives

using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlTypes;

#endregion

namespace Envelomat
{
	public class C_CheckedListBox : CheckedListBox
	{
		private System.ComponentModel.IContainer components;
		private Color _backColorSelected = Color.Empty;
		private Color _foreColorSelected = Color.Empty;

		public C_CheckedListBox()
		{
			InitializeComponent();
		}
		public C_CheckedListBox(System.ComponentModel.IContainer container)
		{
			container.Add(this);
			InitializeComponent();
		}
		[System.ComponentModel.Bindable(true), System.ComponentModel.Browsable(true)]
		public Color ForeColorSelected
		{
			get { return _foreColorSelected; }
			set { _foreColorSelected = value; }
		}
		[System.ComponentModel.Bindable(true), System.ComponentModel.Browsable(true)]
		public Color BackColorSelected
		{
			get { return _backColorSelected; }
			set { _backColorSelected = value; }
		}
		protected override void OnDrawItem(DrawItemEventArgs e)
		{

			Color cf = e.ForeColor;

			Color cb = e.BackColor;

			// Only selected rows are custom drawn; Color.Empty in either colour keeps the system
			// colour for that part.
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
			{
				if (_backColorSelected != Color.Empty)
				{
					cb = _backColorSelected;
				}
				if (_foreColorSelected != Color.Empty)
				{
					cf = _foreColorSelected;
				}
				string txt = Items[e.Index].ToString();
				try
				{
					// For data-bound items the display text comes from the DisplayMember column,
					// with DBNull shown as empty; a failing lookup keeps the plain ToString text.
					DataRowView drw = Items[e.Index] as DataRowView;
					if(drw!=null)
					{
						if( drw[this.DisplayMember]!=DBNull.Value)
						 txt =  drw[this.DisplayMember].ToString();
						else
							txt = "";
					}
				}
				catch{}
				// Skips a square as wide as the row height on the left, so the check box drawn by
				// the base stays visible.
				var rectangle = new System.Drawing.Rectangle(e.Bounds.X + e.Bounds.Height , e.Bounds.Top, e.Bounds.Width-e.Bounds.Height, e.Bounds.Height);

				// The base draws first, and the custom background and text are then painted over
				// it.
				base.OnDrawItem(e);
				using (SolidBrush backBrush = new SolidBrush(cb))
				{
					e.Graphics.FillRectangle(backBrush, rectangle);
				}
				using (SolidBrush foreBrush = new SolidBrush(cf))
				{
					e.Graphics.DrawString(txt, e.Font, foreBrush, rectangle, StringFormat.GenericDefault);
				}

				e.DrawFocusRectangle();
			}
			else base.OnDrawItem(e);
		}

		#region Component Designer generated code

		/// <summary>
		/// Dispose resources
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
