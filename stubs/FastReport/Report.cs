// Stand-in for the FastReport report engine: a report built from report XML, with its data,
// shown in a plain window or printed on the default printer.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;

namespace FastReport
{
    /// <summary>
    /// A report: its pages, the data registered by name and its descriptive data.
    /// </summary>
    public class Report : System.ComponentModel.Component
    {
        private readonly List<KeyValuePair<string, object>> _dataSources = new List<KeyValuePair<string, object>>();

        public List<ReportPage> Pages { get; } = new List<ReportPage>();

        public ReportInfo ReportInfo { get; } = new ReportInfo();

        /// <summary>Kept only; the registered data are always shown as they are.</summary>
        public bool AutoFillDataSet { get; set; } = true;

        /// <summary>The report XML last given to LoadFromString.</summary>
        internal string ReportText { get; private set; }

        /// <summary>The registered data in the order they were registered.</summary>
        internal List<KeyValuePair<string, object>> DataSources
        {
            get { return _dataSources; }
        }

        /// <summary>
        /// Reads report XML: one page per ReportPage element anywhere in it, its footer size taken
        /// from a PageFooterBand child; text without a ReportPage element gives one empty page.
        /// </summary>
        public void LoadFromString(string text)
        {
            if (text == null)
            {
                throw new ArgumentNullException(nameof(text));
            }
            XmlDocument document = new XmlDocument();
            document.LoadXml(text);

            ReportText = text;
            Pages.Clear();
            foreach (XmlElement element in document.GetElementsByTagName("ReportPage"))
            {
                ReportPage page = new ReportPage();
                foreach (XmlNode child in element.ChildNodes)
                {
                    XmlElement footer = child as XmlElement;
                    if (footer != null && footer.Name == "PageFooterBand")
                    {
                        page.PageFooter.Width = ReadFloat(footer, "Width", page.PageFooter.Width);
                        page.PageFooter.Height = ReadFloat(footer, "Height", page.PageFooter.Height);
                        page.PageFooter.Visible = footer.GetAttribute("Visible") != "false";
                        break;
                    }
                }
                Pages.Add(page);
            }
            if (Pages.Count == 0)
            {
                Pages.Add(new ReportPage());
            }
        }

        public void RegisterData(DataSet data, string name)
        {
            AddDataSource(data, name);
        }

        public void RegisterData(DataTable data, string name)
        {
            AddDataSource(data, name);
        }

        public void RegisterData(DataView data, string name)
        {
            AddDataSource(data, name);
        }

        public void RegisterData(DataRelation data, string name)
        {
            AddDataSource(data, name);
        }

        /// <summary>
        /// The data registered under the name, or null if none is.
        /// </summary>
        public object GetDataSource(string name)
        {
            foreach (KeyValuePair<string, object> pair in _dataSources)
            {
                if (pair.Key == name)
                {
                    return pair.Value;
                }
            }
            return null;
        }

        /// <summary>
        /// Shows the pages in a modal window titled with the report's name.
        /// </summary>
        public void Show()
        {
            using (Form form = new Form())
            {
                form.Text = ReportInfo.Name;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.Size = new Size(PageRenderer.PageSize.Width + 60, Math.Min(PageRenderer.PageSize.Height + 60, Screen.PrimaryScreen.WorkingArea.Height));

                FlowLayoutPanel pagesPanel = new FlowLayoutPanel();
                pagesPanel.Dock = DockStyle.Fill;
                pagesPanel.AutoScroll = true;
                pagesPanel.FlowDirection = FlowDirection.TopDown;
                pagesPanel.WrapContents = false;
                pagesPanel.BackColor = Color.DarkGray;
                foreach (ReportPage page in Pages)
                {
                    Panel pagePanel = new Panel();
                    pagePanel.Size = PageRenderer.PageSize;
                    pagePanel.Margin = new Padding(10);
                    pagePanel.BackColor = Color.White;
                    pagePanel.Paint += (sender, e) => PageRenderer.DrawPage(this, page, e.Graphics, PageRenderer.ContentBounds);
                    pagesPanel.Controls.Add(pagePanel);
                }
                form.Controls.Add(pagesPanel);
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Prints the pages on the default printer without a dialog, one printed page per report page.
        /// </summary>
        public void Print()
        {
            if (Pages.Count == 0)
            {
                return;
            }
            using (PrintDocument document = new PrintDocument())
            {
                int pageIndex = 0;
                document.DocumentName = ReportInfo.Name;
                document.PrintController = new StandardPrintController();
                // About 10 mm on every side, in hundredths of an inch.
                document.DefaultPageSettings.Margins = new Margins(40, 40, 40, 40);
                document.PrintPage += (sender, e) =>
                {
                    // Drawn in points: under Mono, text on a printer page ignores the default unit
                    // (hundredths of an inch) and lands apart from the rest of the drawing.
                    e.Graphics.PageUnit = GraphicsUnit.Point;
                    Rectangle margins = e.MarginBounds;
                    RectangleF bounds = new RectangleF(margins.X * 0.72f, margins.Y * 0.72f, margins.Width * 0.72f, margins.Height * 0.72f);
                    PageRenderer.DrawPage(this, Pages[pageIndex], e.Graphics, bounds);
                    pageIndex++;
                    e.HasMorePages = pageIndex < Pages.Count;
                };
                document.Print();
            }
        }

        private void AddDataSource(object data, string name)
        {
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }
            // A name registered again gets the new data in its old place.
            for (int i = 0; i < _dataSources.Count; i++)
            {
                if (_dataSources[i].Key == name)
                {
                    _dataSources[i] = new KeyValuePair<string, object>(name, data);
                    return;
                }
            }
            _dataSources.Add(new KeyValuePair<string, object>(name, data));
        }

        private static float ReadFloat(XmlElement element, string attribute, float defaultValue)
        {
            float value;
            if (float.TryParse(element.GetAttribute(attribute), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            return defaultValue;
        }
    }
}
