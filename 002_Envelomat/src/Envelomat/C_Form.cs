/*
 * A base Windows Forms form that, once shown, recolors its controls with the shared foreground and
 * background pair held in C_DataContainer. The static SetColorLine walks the control tree
 * recursively. It restyles buttons, grid selections and button or image columns, the selected-item
 * colors of C_CheckedListBox and C_ListBox, and link colors. Any control, grid or column whose Tag
 * reads "staticcolor" in any letter case is skipped, and a tagged container's children are skipped
 * too. Construction and Shown errors go to C_Exception.ShowException, while recoloring errors are
 * swallowed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Envelomat
{
    public class C_Form : System.Windows.Forms.Form
    {
        private IContainer components;

        /// <summary>
        /// If InitializeComponent throws, the exception is passed to C_Exception.ShowException and
        /// the object is still constructed rather than the error propagating.
        /// </summary>
        public C_Form()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception Ex)
            {
                C_Exception.ShowException(Ex, true);
            }
        }

        /// <summary>
        /// Accepts any control, not only a C_Form, and applies the colors currently stored in
        /// C_DataContainer.
        /// </summary>
        public static void SetColorLine(Control parentControl)
        {
            SetColorLine(parentControl, C_DataContainer.ColorLineForeColor, C_DataContainer.ColorLineBackColor);
        }

        public static void SetColorLine(Control parentControl, Color foreColor, Color backColor)
        {
            try
            {
                // Returns before touching anything when the control is in design mode, so the
                // designer never shows recolored controls.
                if (C_DesignMode.Extensions.IsInDesignMode(parentControl))
                {
                    return;
                }

                foreach (Control Cntrl in parentControl.Controls)
                {
                    try
                    {
                        // The Tag is compared through ToString().ToLower(), so "StaticColor" and
                        // "STATICCOLOR" opt out just as "staticcolor" does.
                        if (Cntrl.Tag == null || Cntrl.Tag.ToString().ToLower() != "staticcolor")
                        {
                            // Plain buttons take both colors, but C_ColorButton instances are left
                            // alone; the non-short-circuit & still evaluates both tests.
                            if (Cntrl is Button & (!(Cntrl is C_ColorButton)))
                            {
                                Cntrl.BackColor = backColor;
                                Cntrl.ForeColor = foreColor;
                            }

                            if (Cntrl is DataGridView)
                            {
                                DataGridView Gv = Cntrl as DataGridView;
                                if (Gv != null)
                                {
                                    if (Gv.Tag == null || Gv.Tag.ToString().ToLower() != "staticcolor")
                                    {
                                        // Selection highlight is a very light tint of backColor,
                                        // with its text color derived from that tint by
                                        // C_Functions.GetContrastColorBW using 127.
                                        var ColorSelectionBack = ControlPaint.LightLight(backColor);
                                        var ColorSelectionFore = C_Functions.GetContrastColorBW(ColorSelectionBack, 127);

                                        // The same selection colors go into three styles: row
                                        // defaults, grid defaults and the row template, which
                                        // WinForms uses for rows added later.
                                        Gv.RowsDefaultCellStyle.SelectionBackColor = ColorSelectionBack;
                                        Gv.RowsDefaultCellStyle.SelectionForeColor = ColorSelectionFore;

                                        Gv.DefaultCellStyle.SelectionBackColor = ColorSelectionBack;
                                        Gv.DefaultCellStyle.SelectionForeColor = ColorSelectionFore;

                                        Gv.RowTemplate.DefaultCellStyle.SelectionBackColor = ColorSelectionBack;
                                        Gv.RowTemplate.DefaultCellStyle.SelectionForeColor = ColorSelectionFore;

                                        foreach (DataGridViewColumn Col in Gv.Columns)
                                        {
                                            if (Col.Tag == null || Col.Tag.ToString().ToLower() != "staticcolor")
                                            {
                                                // Button and image columns also get the full color
                                                // pair; every non-static column gets the selection
                                                // colors.
                                                if (Col is DataGridViewButtonColumn | Col is DataGridViewImageColumn)
                                                {
                                                    Col.DefaultCellStyle.BackColor = backColor;
                                                    Col.DefaultCellStyle.ForeColor = foreColor;
                                                }

                                                Col.DefaultCellStyle.SelectionBackColor = ColorSelectionBack;
                                                Col.DefaultCellStyle.SelectionForeColor = ColorSelectionFore;
                                            }
                                        }
                                    }
                                }
                            }

                            if (Cntrl is C_CheckedListBox)
                            {
                                C_CheckedListBox c = Cntrl as C_CheckedListBox;
                                if (c != null)
                                {
                                    c.BackColorSelected = backColor;
                                    c.ForeColorSelected = foreColor;
                                }
                            }

                            if (Cntrl is C_ListBox)
                            {
                                C_ListBox c = Cntrl as C_ListBox;
                                if (c != null)
                                {
                                    c.BackColorSelected = backColor;
                                    c.ForeColorSelected = foreColor;
                                }
                            }

                            if (Cntrl is LinkLabel)
                            {
                                LinkLabel c = Cntrl as LinkLabel;
                                if (c != null)
                                {
                                    // Only LinkColor changes, and it takes backColor, not
                                    // foreColor.
                                    c.LinkColor = backColor;
                                }
                            }
                        }
                    }
                    catch
                    {
                    }

                    // The recursion sits outside the per-control try, so children are still
                    // visited when styling their parent threw; static-tagged containers are not
                    // entered.
                    if (Cntrl.HasChildren)
                    {
                        if (Cntrl.Tag == null || Cntrl.Tag.ToString().ToLower() != "staticcolor")
                        {
                            SetColorLine(Cntrl, foreColor, backColor);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Closing is delegated to C_FormManager.FormClose with true and null.
        /// </summary>
        public void FormClose()
        {
            C_FormManager.FormClose(true, null);
        }

        /// <summary>
        /// Colors are applied on Shown, after the form's controls exist, so children added in
        /// derived forms are included.
        /// </summary>
        private void C_Form_Shown(object sender, EventArgs e)
        {
            try
            {
                SetColorLine();
            }
            catch (Exception Ex)
            {
                C_Exception.ShowException(Ex, true);
            }
        }

        /// <summary>
        /// Instance entry point that recolors this form with the stored colors; any exception is
        /// discarded.
        /// </summary>
        public void SetColorLine()
        {
            try
            {
                SetColorLine(this, C_DataContainer.ColorLineForeColor, C_DataContainer.ColorLineBackColor);
            }
            catch
            {
            }
        }

        private void C_Form_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Loads resources, sets a fixed near-white background of RGB 253,253,253 and wires the
        /// Shown and FormClosed handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(C_Form));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(253, 253, 253);
            this.Name = "C_Form";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.C_Form_FormClosed);
            this.Shown += new System.EventHandler(this.C_Form_Shown);
            this.ResumeLayout(false);
        }
    }
}
