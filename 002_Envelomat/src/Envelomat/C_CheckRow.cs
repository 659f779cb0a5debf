using System;
using System.Windows.Forms;
using System.Drawing;

namespace Envelomat
{
    public partial class C_CheckRow : UserControl
    {
        /// <summary>
        /// Raised once per pasted record when the user chooses to paste all records.
        /// </summary>
        public event EventHandler OnSaveRow;

        public event KeyEventHandler OnKeyDownEvent;

        string _labelText = string.Empty;

        string _editText = string.Empty;

        /// <summary>
        /// Text written back on key release after a paste, or null to leave the box unchanged.
        /// </summary>
        string _clipboardValue;

        public C_CheckRow()
        {
            this.InitializeComponent();
        }

        [System.ComponentModel.Bindable(true)]
        [System.ComponentModel.Browsable(true)]
        public string LabelText
        {
            get
            {
                return _labelText;
            }
            set
            {
                this._labelText = value;
                labelRow.Text = value;
            }
        }

        /// <summary>
        /// Value of checkbox
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Bindable(true)]
        public bool Checked
        {
            get { return checkBoxRow.Checked; }
            set { checkBoxRow.Checked = value; }
        }

        [System.ComponentModel.Bindable(true)]
        [System.ComponentModel.Browsable(true)]
        public string EditText
        {
            get
            {
                // Returns what the user typed, not the last assigned value kept in _editText.
                return textBoxRow.Text;
            }
            set
            {
                _editText = value;
                textBoxRow.Text = value;
            }
        }

        private void C_CheckRow_Paint(object sender, PaintEventArgs e)
        {
            // The label is public and can be changed directly. Each repaint sets it back to
            // LabelText.
            labelRow.Text = _labelText;
        }
        
        private void textBoxRow_KeyDown(object sender, KeyEventArgs e)
        {
            // clear saved clipboardvalue
            _clipboardValue = null;

            // The host sees every key first. Setting Handled stops all of this row's own handling,
            // paste included.
            if (OnKeyDownEvent != null)
            {
                OnKeyDownEvent(sender, e);

                // no further action required?
                if (e.Handled)
                {
                    return;
                }
            }

            if ((e.Control && e.KeyCode == Keys.V) | (e.Shift && e.KeyCode == Keys.Insert))
            {
                // if the CTRL key is pressed while typing V then a paste will be made
                bool firstField = e.Control && (e.KeyCode == Keys.V);
                bool handled = false;
                // Ctrl+V sets firstField, so the TextBox's own paste fills this row. Shift+Insert
                // and the menu let Paste write this row itself.
                this.Paste(sender, ref firstField, ref handled);
                if (handled)
                {
                    // supresses the character "V" typed
                    e.Handled = true;
                }
            }


            // if there is an attempt to select the next field using one of the keys "enter", "tab", "down" or "PageDown"
            if (e.KeyCode == Keys.Return | e.KeyCode == Keys.Tab | e.KeyCode==Keys.Down | e.KeyCode==Keys.Next && this.Parent!=null)
            {
                // focus the next visible C_CheckRow
                bool isFocused = false;
                // Reached only with a parent, because | binds tighter than && in the condition
                // above. The next row is at the lower index in the parent's Controls.
                int controlIndex = this.Parent.Controls.IndexOf(this);
                while (controlIndex >= 0)
                {                
                  controlIndex--;
                  if (controlIndex >= 0)
                  {
                     C_CheckRow row = this.Parent.Controls[controlIndex] as C_CheckRow;
                     if (row != null && row.Visible && row.checkBoxRow.Checked)
                     {
                         isFocused = true;
                         this.Parent.Controls[controlIndex].Focus();
                         // For PageDown the loop keeps going, so focus ends on the last active
                         // row.
                         if (e.KeyCode != Keys.Next)
                             break;
                     }
                  }
                }
                // no other C_CheckRow found -> set focus to next control of C_AddressBox
                if (!isFocused)
                {
                    // Runs when no active row was found. Focus then goes to the address box's
                    // NextControl if one is set.
                    C_AddressBox actControl = this.Parent as C_AddressBox;
                    if (actControl != null && actControl.NextControl!=null)
                        actControl.NextControl.Focus();
                }

                // supresses the character "tab", "return", "down" typed
                e.Handled = true;
            }

            // if there is an attempt to select the previous field using one of the keys "up" or "PageUp"
            if (e.KeyCode == Keys.Up | e.KeyCode == Keys.Prior && this.Parent != null)
            {
                // focus the previous visible C_CheckRow
                int controlIndex = this.Parent.Controls.IndexOf(this);
                // The previous row is at the higher index. For PageUp focus ends on the first
                // active row.
                while (controlIndex < this.Parent.Controls.Count)
                {
                    controlIndex++;
                    if (controlIndex < this.Parent.Controls.Count)
                    {
                        C_CheckRow row = this.Parent.Controls[controlIndex] as C_CheckRow;
                        if (row != null && row.Visible && row.checkBoxRow.Checked)
                        {
                            this.Parent.Controls[controlIndex].Focus();
                            if (e.KeyCode != Keys.Prior)
                                break;
                        }
                    }
                }

                // supresses the key "up", "PageUp" typed
                e.Handled = true;
            }

            if (e.KeyCode == Keys.Back)
            {
                // if the edited field is empty, the backspace key is used to select the next previous field
                if (string.IsNullOrEmpty(textBoxRow.Text))
                {

                    if (this.Parent != null)
                    {
                        int controlIndex = this.Parent.Controls.IndexOf(this);

                        while (controlIndex < this.Parent.Controls.Count)
                        {
                            controlIndex++;
                            if (controlIndex < this.Parent.Controls.Count)
                            {
                                C_CheckRow row = this.Parent.Controls[controlIndex] as C_CheckRow;
                                if (row != null && row.Visible && row.checkBoxRow.Checked)
                                {
                                    this.Parent.Controls[controlIndex].Focus();
                                    row.textBoxRow.SelectionStart = row.textBoxRow.Text.Length;          // set the cursor at the end of the text
                                    row.textBoxRow.SelectionLength = 0;
                                    // KeyCode is Back here, so this stops at the first active row
                                    // above.
                                    if (e.KeyCode != Keys.Prior)
                                        break;
                                }
                            }
                        }
                        e.Handled = true;
                        return;
                    }
                }

                // The caret is at the start of a non-empty row, so Backspace moves to the end of
                // the previous active row.
                if (textBoxRow.SelectionStart == 0 && this.Parent!=null)
                {
                    // if the cursor is at the beginning use backspace as shift-tab
                    int controlIndex = this.Parent.Controls.IndexOf(this);
                    while (controlIndex < this.Parent.Controls.Count)
                    {
                        controlIndex++;
                        if (controlIndex < this.Parent.Controls.Count)
                        {
                            C_CheckRow row = this.Parent.Controls[controlIndex] as C_CheckRow;
                            if (row != null && row.Visible && row.checkBoxRow.Checked)
                            {
                                this.Parent.Controls[controlIndex].Focus();
                                row.textBoxRow.SelectionStart = row.textBoxRow.Text.Length;          // set the cursor at the end of the text
                                row.textBoxRow.SelectionLength = 0;
                                break;
                            }
                        }
                    }
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Handles clipboard paste to textfields
        ///  - multiple values can be pasted at once.
        ///  - list of tab-, colon-, pipe-character separated values can be pasted at once. 
        ///  - linebreaks indicate ending value records.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="firstField"></param>
        /// <param name="handled"></param>
        private void Paste(object sender, ref bool firstField, ref bool handled)
        {
            // Any exception ends the paste silently. Rows already written keep their values. This
            // includes a row without a parent, since Parent is used unchecked.
            try
            {
                bool saveAll = false;

                // if we have anything in clipboard to paste
                if (Clipboard.ContainsText())
                {
                    // find current position inside parent control
                    int controlIndex = this.Parent.Controls.IndexOf(this);

                    // get clipboard-text
                    string pasteText = Clipboard.GetText();

                    string seperator = "|";
                    string[] possibleSeperators = { "|", ";", "\t" };

                    // seperator inside clippboard-text found?
                    bool foundSeperator = false;
                    // Every "|", ";" or tab becomes "|". Only CRLF separates records, so
                    // "Max|Street 1\r\nAnna;Road 2" gives two records, "Max|Street 1" and
                    // "Anna|Road 2". Empty lines are dropped.
                    foreach (string s in possibleSeperators)
                    {
                        if (pasteText.IndexOf(s) >= 0)
                        {
                            foundSeperator = true;
                            pasteText = pasteText.Replace(s, seperator);
                        }
                    }

                    // no clipboard-seperators found -> replace lineseperator by the default
                    if (!foundSeperator)
                    { 
                        // With no separator present, every line break becomes "|". A plain
                        // multi-line clipboard therefore becomes one record spread over the
                        // following rows.
                        pasteText = pasteText.Replace("\r\n", "\n");
                        pasteText = pasteText.Replace("\n", seperator);
                    }

                    // split lines from clipboardtext
                    string[] lines = pasteText.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

                    // are there lines inside clipboardtext? -> ask whether to paste and save all of them
                    if (lines.Length > 1)
                    {
                        // Yes pastes every record and raises OnSaveRow after each one. No keeps
                        // only the first record. Cancel pastes nothing.
                        DialogResult paste = MessageBox.Show(Properties.Resources.ClipboardMultiline, Properties.Resources.ConfirmationTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Information);
                        switch (paste)
                        {
                            case DialogResult.Cancel:                       // stop inserting
                                return;

                            case DialogResult.No:                           // only paste first clipboard-line
                                Array.Resize(ref lines, 1);
                                break;

                            case DialogResult.Yes:                          // paste all clipboard-lines and save them automatically
                                saveAll = true;
                                break;
                        }
                    }

                    int saveIndex = 0;

                    // paste all selected lines
                    bool firstLine = true;

                    foreach (string line in lines)
                    {
                        // find current position inside parent control
                        controlIndex = this.Parent.Controls.IndexOf(this);

                        // clear all text first if paste is applied to multiple records in order to find leftovers
                        if (!firstLine)
                        {
                            // From the second record on, every row is blanked, hidden and
                            // unchecked ones included. This keeps values of the previous record
                            // out of rows the new record does not reach.
                            foreach (Control control in this.Parent.Controls)
                            {
                                C_CheckRow row = control as C_CheckRow;
                                if (row != null)
                                    row.textBoxRow.Text = "";
                            }
                        }
                        C_CheckRow actRow = this.Parent.Controls[controlIndex] as C_CheckRow;

                        // seperator found in current line -> paste the values to the following rows
                        if (line.IndexOf(seperator) >= 0)
                        {
                            handled = true;

                            // get value array of splitted clipboard- text according to the different seperators
                            string[] values = line.Split(new string[] { seperator }, StringSplitOptions.None);
                            // firstField is passed by ref. For Ctrl+V the current row is left
                            // alone, because the TextBox pastes and KeyUp rewrites it. After the
                            // first value it is false, so every later value and record is written
                            // directly.
                            for (int index = 0; index < values.Length; index++)
                            {
                                // trim the values
                                if (values[index] != null)
                                    values[index] = values[index].Trim();

                                // save first value to restore it after the key is released
                                if (index == 0)
                                {
                                    try
                                    {
                                        // This row's previous text followed by the first value,
                                        // e.g. "No. " + "12" gives "No. 12". KeyUp puts it back
                                        // into the text box.
                                        _clipboardValue = actRow.textBoxRow.Text + values[0];
                                    }
                                    catch { }
                                }

                                // insert value into the current textfield first
                                if (!firstField)
                                    actRow.textBoxRow.Text = values[index];

                                // next row -> first checked
                                bool rowChecked = false;
                                while (!rowChecked)
                                {
                                    // The next row is at the lower index. Hidden and unchecked
                                    // rows are skipped.
                                    controlIndex--;
                                    if (controlIndex < 0)
                                        break;

                                    actRow = this.Parent.Controls[controlIndex] as C_CheckRow;
                                    rowChecked = actRow.Visible;

                                    // is row visible and checked?
                                    if (rowChecked)
                                        rowChecked = actRow.checkBoxRow.Checked;
                                }
                                // When no active row is left, the remaining values of this record
                                // are dropped.
                                if (controlIndex < 0)
                                    break;

                                // paste values not to the current row first but to the next field down
                                firstField = false;

                            }
                        }
                        else
                        {
                            // insert value into the current textfield directly
                            try
                            {
                                // A value without a separator goes into this row at the caret,
                                // replacing any selection.
                                actRow.textBoxRow.SelectedText = line;                   // insert text at current position in paste-target-textbox
                                actRow.textBoxRow.SelectionStart -= line.Length;         // select the inserted text
                                actRow.textBoxRow.SelectionLength = line.Length;
                            }
                            catch { }
                            handled = true;
                        }

                        // save changed values -> only if we have some values at the end of the lines
                        if (handled)
                        {
                            if (saveAll && OnSaveRow != null)
                            {
                                if (saveIndex < lines.Length)
                                {
                                    // Raised once per record after its values are in the rows and
                                    // before the next record blanks them. A handler must read the
                                    // rows before it returns.
                                    OnSaveRow(this, new EventArgs());
                                }
                                saveIndex++;
                            }
                        }
                        firstLine = false;
                    }
                }
            }
            catch
            { }
        }

        private void textBoxRow_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter has already moved focus in KeyDown. Dropping the character keeps it from
            // reaching the single-line box.
            if (e.KeyChar == '\r')
                e.Handled = true;
        }

        private void checkBoxRow_CheckedChanged(object sender, EventArgs e)
        {
            // switch the field on/off
            if (!checkBoxRow.Checked)
            {
                textBoxRow.BackColor = System.Drawing.Color.LightGray;
            }
            else
            {
                // Color.Empty returns the box to its default background.
                textBoxRow.BackColor = System.Drawing.Color.Empty;
            }
        }

        private void textBoxRow_KeyUp(object sender, KeyEventArgs e)
        {
            // after shift-insert or ctrl+v replace the text by the saved clipboard value
            if ((e.Control && e.KeyCode == Keys.V) | (e.Shift && e.KeyCode == Keys.Insert))
            {
                // KeyDown clears this on every key. Only a paste from the same keystroke replaces
                // the whole clipboard text the TextBox inserted.
                if (_clipboardValue != null)
                    ((TextBox)sender).Text = _clipboardValue;
            }
        }

        private void textBoxRow_TextChanged(object sender, EventArgs e)
        {

        }

        private void toolStripMenuItemPaste_Click(object sender, EventArgs e)
        {
            // With firstField false, the first value is written into the row the menu was opened
            // on.
            bool firstField = false;
            bool handled = false;

            ToolStripItem toolstrip = sender as ToolStripItem;
            if (toolstrip != null && toolstrip.Owner != null)
            {
                ContextMenuStrip menu = toolstrip.Owner as ContextMenuStrip;
                if (menu != null)
                    this.Paste(menu.SourceControl, ref firstField, ref handled);
            }
        }

        /// <summary>
        /// if no text is selected copy first selected textbox else copy selected text only.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void copyToolStripMenuItemCopy_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripItem toolstrip = sender as ToolStripItem;
                if (toolstrip != null && toolstrip.Owner != null)
                {
                    ContextMenuStrip menu = toolstrip.Owner as ContextMenuStrip;
                    if (menu != null)
                    {
                        C_CheckRow head = null;
                        try
                        {
                            // The menu is shared by the label, checkbox and text box. The label
                            // and checkbox sit in the row, the text box two levels down (text
                            // box, panel, row).
                            head = (menu.SourceControl.Parent as C_CheckRow) ?? (menu.SourceControl.Parent.Parent as C_CheckRow);
                        }
                        catch
                        { }

                        if(head!=null)
                        {
                        // if no text is selected copy first selected textbox
                            if (string.IsNullOrEmpty(head.textBoxRow.SelectedText))
                            {
                                C_AddressBox box = head.Parent as C_AddressBox;
                                if (box != null)
                                {
                                    string text = null;
                                    // Walks from the highest index down, the same order Up and
                                    // Down use, so rows come out top to bottom joined by "|". This
                                    // is the format Paste splits.
                                    for (int index = box.Controls.Count - 1; index >= 0; index--)
                                    {
                                        C_CheckRow row = box.Controls[index] as C_CheckRow;
                                        if (row != null && row.Visible && row.checkBoxRow.Checked)
                                            text += string.Format("{0}|", row.textBoxRow.Text);
                                    }
                                    if (text != null)
                                    {
                                        // Trailing empty rows vanish here. For example,
                                        // "Max|Street 1||" becomes "Max|Street 1".
                                        text = text.TrimEnd(new char[] { '|', ';', '\n', '\r' });
                                        Clipboard.SetText(text);
                                    }
                                }
                            }
                            else
                                // copy selected text only
                                Clipboard.SetText(head.textBoxRow.SelectedText);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                C_Exception.ShowException(ex, true);
            }
        }
    }
}
