using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Envelomat
{
    /// <summary>
    /// The envelope screen: the template list, the address entry and the designer showing the
    /// chosen envelope with its elements.
    /// </summary>
    public class FormEnvelope : C_Form
    {
        /// <summary>
        /// The address fields: key and caption. The designer's elements bind to the keys.
        /// </summary>
        public static readonly Dictionary<string, string> AddressFields = new Dictionary<string, string>
        {
            { "Recipient_Field1", "Name" }, { "Recipient_Field2", "Company" }, { "Recipient_Field3", "Street" },
            { "Recipient_Field4", "Postcode and city" }, { "Recipient_Field5", "Country" }
        };

        public C_ListBox listBoxTemplates;
        public C_AddressBox addressBox;
        public C_PrintDesigner printDesigner;

        public FormEnvelope()
        {
            Text = "Envelope";
            printDesigner = new C_PrintDesigner { Dock = DockStyle.Fill };
            listBoxTemplates = new C_ListBox { Dock = DockStyle.Fill, DisplayMember = "Name" };
            addressBox = new C_AddressBox { Dock = DockStyle.Bottom, Height = 15 * AddressFields.Count + 4, NextControl = printDesigner };
            Panel panelLeft = new Panel { Dock = DockStyle.Left, Width = 320 };
            panelLeft.Controls.Add(listBoxTemplates);
            panelLeft.Controls.Add(addressBox);
            Controls.Add(printDesigner);
            Controls.Add(panelLeft);
            // The envelope is fitted to the designer's area again whenever that area changes.
            printDesigner.panelBorder.SizeChanged += (sender, e) => printDesigner.SetWorkSpaceSize();

            addressBox.SetFields(AddressFields);
            foreach (C_CheckRow row in addressBox.Controls)
            {
                row.textBoxRow.TextChanged += (sender, e) => ShowAddress();
                row.checkBoxRow.CheckedChanged += (sender, e) => ShowAddress();
            }

            DataTable templates = new DataTable("Templates");
            templates.Columns.AddRange(new DataColumn[] { new DataColumn("Name"), new DataColumn("Temp_Name"),
                new DataColumn("Temp_User"), new DataColumn("Temp_Width"), new DataColumn("Temp_Height") });
            foreach (C_TemplateItem item in Program.FormMain.EnvelopeTemplate.GetEnvelopeTemplates(C_DataContainer.TemplatesPath).Values)
            {
                templates.Rows.Add(item.Name, item.TemplateName, item.IsUserTemplate ? "1" : "0", item.Size.Width, item.Size.Height);
            }
            listBoxTemplates.SelectedIndexChanged += listBoxTemplates_SelectedIndexChanged;
            listBoxTemplates.DataSource = templates;
        }

        /// <summary>
        /// Shows the chosen template on the default printer's paper, with its elements bound to
        /// the address fields.
        /// </summary>
        private void listBoxTemplates_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                printDesigner.c_DesignerPanel.Controls.Clear();
                DataRowView template = listBoxTemplates.SelectedItem as DataRowView;
                if (template == null)
                {
                    return;
                }
                printDesigner.labelTitle.Text = template["Name"].ToString();
                printDesigner.PrinterSettings = new PrinterSettings();
                printDesigner.PrintSize = Size.Round(new C_TemplateItem(template).Size);
                printDesigner.Fields = AddressFields;
                Program.FormMain.EnvelopeTemplate.LoadTemplate(template, AddressFields, printDesigner.PrintScale);
                foreach (C_DesignerElement element in Program.FormMain.EnvelopeTemplate.PrintObjects)
                {
                    printDesigner.c_DesignerPanel.Controls.Add(element);
                }
                ShowAddress();
            }
            catch (Exception ex)
            {
                C_Exception.ShowException(ex, true);
            }
        }

        /// <summary>
        /// Elements bound to a field show its entered text, or its caption while it is empty; a
        /// field that is switched off shows nothing.
        /// </summary>
        private void ShowAddress()
        {
            foreach (C_DesignerElement element in printDesigner.c_DesignerPanel.Controls)
            {
                C_CheckRow row = string.IsNullOrEmpty(element.PropertySet.FieldId) ? null : addressBox.Controls[element.PropertySet.FieldId] as C_CheckRow;
                if (row != null)
                {
                    element.PropertySet.Text = !row.Checked ? "" : row.EditText != "" ? row.EditText : element.PropertySet.FieldTitle;
                }
            }
        }
    }
}
