using System;
using System.Windows.Forms;

namespace C_AlnoRa
{
    public static class FormErrorMessage
    {
        /// <summary>
        /// Shows the message of the exception followed by those of its inner exceptions.
        /// </summary>
        public static void ShowExeption(Exception exception)
        {
            string message = exception.Message;
            for (Exception inner = exception.InnerException; inner != null; inner = inner.InnerException)
            {
                message += "\r\n\r\n" + inner.Message;
            }
            MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
