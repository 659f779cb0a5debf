using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Envelomat
{
    /// <summary>
    /// Address entry: one C_CheckRow per address field, named by the field key, the first field at
    /// the top. A lower child index is lower on screen, the order the rows' keys move in.
    /// </summary>
    public class C_AddressBox : Panel
    {
        /// <summary>
        /// Takes the focus when the user moves on past the last active row.
        /// </summary>
        public Control NextControl { get; set; }

        /// <summary>
        /// Field key and caption of each row.
        /// </summary>
        public void SetFields(Dictionary<string, string> fields)
        {
            Controls.Clear();
            int tabIndex = fields.Count;
            foreach (KeyValuePair<string, string> field in fields.Reverse())
            {
                Controls.Add(new C_CheckRow { Name = field.Key, LabelText = field.Value, Dock = DockStyle.Top, TabIndex = --tabIndex });
            }
        }
    }
}
