/*
 * Keeps a stack of screen forms embedded in the main window's content panel, with the top of the
 * stack being the screen on show. OpenForm colors a form, usually pushes it, shows it through
 * FormShow and raises OnPathChanged. CreateForm builds a form by reflection behind a wait screen
 * and opens it, and FormClose pops the top and shows the one below. All state is static and shared
 * by the whole program.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace Envelomat
{
    public class C_FormManager
    {
        public static event EventHandler OnPathChanged;
        private static Stack<Form> _formStack = new Stack<Form>();
        public static Stack<Form> FormStack { get { return _formStack; } }
        public static void OpenForm(Form form, bool addToStack = true)
        {
            OpenForm(form, C_DataContainer.ColorLineForeColor, C_DataContainer.ColorLineBackColor, addToStack);
        }
        /// <summary>
        /// With addToStack false the form is shown but not pushed, as CreateForm does with its wait
        /// screen, so that screen never enters the stack or path.
        /// </summary>
        public static void OpenForm(Form form, Color colorLineForeColor, Color colorLineBackColor, bool addToStack = true)
        {
            C_Form.SetColorLine(form, colorLineForeColor, colorLineBackColor);
            if (addToStack)
	        {
                FormStack.Push(form);
	        }
            
            FormShow(form, true);
            if (OnPathChanged != null)
            {
                OnPathChanged(form, new EventArgs());
            }
        }
        /// <summary>
        /// With clearPanel, every control in the content panel is removed first; the previous
        /// screen leaves the panel but stays on the stack. Embedded forms return DialogResult.None
        /// at once, and only the modal path returns the form's result.
        /// </summary>
        public static DialogResult FormShow(Form form, bool clearPanel = true, bool showDialog = false)
        {
            DialogResult dialogResult = DialogResult.None;
            try 
            {
                if (clearPanel)
                {
                    Envelomat.Program.FormMain.panelContent.Controls.Clear();
                }
                
                form.WindowState = FormWindowState.Normal;
                if (showDialog)
                {
                    form.FormBorderStyle = FormBorderStyle.FixedDialog;
                    dialogResult = form.ShowDialog(Envelomat.Program.FormMain);
                }
                else
                {
                    form.FormBorderStyle = FormBorderStyle.None;
                    form.ShowInTaskbar = true;
                    // A form must stop being top-level before it can be given a parent control, so
                    // TopLevel is cleared before Parent is set.
                    form.TopLevel = false;
                    form.Parent = Envelomat.Program.FormMain.panelContent;
                    form.Size = Envelomat.Program.FormMain.panelContent.Size;
                    form.Dock = DockStyle.Fill;
                    form.Show();
                    Envelomat.Program.FormMain.Update(); 
                }
            }
	        catch (Exception ex)
	        {
                C_Exception.ShowException(ex, true);
	        }
            
            return dialogResult;
        }
        
        public static Form CreateForm(Type formType, Color colorLineForeColor, Color colorLineBackColor)
        {
            FormLoadWait waitForm; 
            waitForm = new FormLoadWait();
            return CreateForm(formType, colorLineForeColor, colorLineBackColor, waitForm);
        }
        /// <summary>
        /// The wait screen is shown first, and the target is built with its parameterless
        /// constructor. The wait screen is then closed in the finally block, with any error from
        /// that ignored, before the new form is opened and pushed.
        /// </summary>
        public static Form CreateForm(Type formType, Color colorLineForeColor, Color colorLineBackColor, Form waitForm = null)
        {
            
            Form form = null;
            try
            {
                if (waitForm != null)
                {
                    OpenForm(waitForm, colorLineForeColor, colorLineBackColor, false);
                }
                try
                {
                    // A creation failure is shown and leaves form null; then the screen below is
                    // shown again and null is returned.
                    form = C_FormManager.GetInstance<Form>(formType);
                }
                catch (Exception ex)
                {
                    C_Exception.ShowException(ex, true);
                }
            }
            finally 
            { 
                try
                {
                    waitForm.Close();
                }
                catch{}
            }
            
            if (form != null)
            {
                OpenForm(form, colorLineForeColor, colorLineBackColor, true);
            }
            else if (_formStack.Count > 0)
            {
                // The wait screen cleared the panel, so after a failed creation the current top is
                // shown again.
                FormShow(_formStack.Peek());
            }
            return form;
        }
        /// <summary>
        /// Ziska form na urovni TopLevel o uroven vyse (csUser -> csUserAdmin). Parametrom moze zmenit uroveň. Nula je TopLevel
        /// </summary>
        public static Form GetTopForm(int index = int.MinValue)
        {
            Form form = null;
            try
            {
                // ElementAt(0) is the top of the stack, so the default index 1 is the form just
                // below the current one.
                if (index == int.MinValue)
                {
                    index = 1;
                }
                // A negative index or one past the stack returns null; 0 is the current screen.
                if (index >= 0 && index < _formStack.Count)
                {
                    form = _formStack.ElementAt(index);
                }
            }
            catch { }

            return form;
        }

        public static T GetInstance<T>(string type)
        {
            return (T)Activator.CreateInstance(Type.GetType(type));
        }
        public static T GetInstance<T>(Type type)
        {
            return (T)Activator.CreateInstance(type);
        }


        /// <summary>
        /// Acts only while the stack holds more than one form, so the bottom screen is never
        /// popped. A given formToClose is popped only if it is the top; otherwise nothing is
        /// removed but the top is shown again. Example: with stack C, B, A from the top, C is
        /// closed and B shown.
        /// </summary>
        public static void FormClose(bool closeForm = true, Form formToClose = null)
        {
            try
            {
                if (_formStack.Count > 1)
                {
                    Form form = null;
                    if (formToClose != null)
                    {
                        if (formToClose == _formStack.First())
                        {
                            form = _formStack.Pop();
                        }
                    }
                    else
                    {
                        form = _formStack.Pop();
                    }

                    if (form != null)
                    {
                        if (closeForm)
                        {
                            try
                            {
                                form.Close();
                            }
                            catch { }

                            // A form still visible after Close, for instance because closing was
                            // cancelled, is pushed back and stays shown, with no path event.
                            if (form.Visible)
                            {
                                _formStack.Push(form); 
                                return;
                            }
                        }
                        //Ak sa nevykoná form.Close() nedodržuje sa stack. Pre istotu je forma aj tak pridaná nakoniec stack.
                        if (OnPathChanged != null)
                        {
                            OnPathChanged(form, new EventArgs());
                        }
                    }
                    try
                    {
                        if (_formStack.Count > 0)
                        {
                            form = _formStack.ElementAt(0);
                            FormShow(form);
                        }
                    }
                    catch { }
                }
            }
            catch { }

        }

        /// <summary>
        /// Joins window texts from the bottom of the stack up to levelFrom. Example: with texts C,
        /// B, A from the top, the default 1 gives "A • B" and leaves out the current screen, while
        /// 0 gives "A • B • C".
        /// </summary>
        public static string GetPath(int levelFrom = 1)
        {
            string value = "";
            char pathSeparator = '•';
            try
            {
                for (int i = _formStack.Count - 1; i >= levelFrom; i--)
                {
                    value += string.Format(" {0} {1}", pathSeparator, _formStack.ElementAt(i).Text);
                }

                value = value.Trim(' ');
                value = value.TrimStart(' ', pathSeparator);
            }
            catch {}
            
            return value;
        }

        public static void PathChanged()
        {
            if (OnPathChanged != null)
            {
                // The sender here is null, unlike the form passed by OpenForm and FormClose.
                OnPathChanged(null, new EventArgs());
            }
        }
    }
}
