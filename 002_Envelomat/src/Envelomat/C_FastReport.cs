/*
 * Loads and prints FastReport report layouts with added decoration. InitFR points the library at
 * the Localization folder under the start path, loads a locale file from it and attaches two
 * designer save handlers. PrintReport builds a report from a layout string, registers named data
 * through RegisterData, stamps a gray footer line and, when DemoText is set, a bold watermark on
 * every page, then previews or prints it. DemoText and DemoTextSize are static, so one setting
 * applies to every later PrintReport call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using FastReport;
using FastReport.Design;
using FastReport.Utils;
using System.Windows.Forms;
using System.Drawing;

namespace Envelomat
{
    public class C_FastReport
    {
        public void InitFR()
        {
            Res.LocaleFolder = Application.StartupPath + @"\Localization";
            Res.LoadLocale(Res.LocaleFolder + @"\Slovak.frl");

            Config.DesignerSettings.CustomSaveDialog += new OpenSaveDialogEventHandler(DesignerSettings_CustomSaveDialog);
            Config.DesignerSettings.CustomSaveReport += new OpenSaveReportEventHandler(DesignerSettings_CustomSaveReport);
        }

        private void DesignerSettings_CustomSaveReport(object sender, OpenSaveReportEventArgs e)
        {
        }

        private void DesignerSettings_CustomSaveDialog(object sender, OpenSaveDialogEventArgs e)
        {
        }

        /// <summary>
        /// Registers each entry under its key; a null dictionary, the PrintReport default,
        /// registers nothing.
        /// </summary>
        public static void RegisterData(Report report, Dictionary<string, object> data)
        {
            if (data != null)
            {
                foreach (KeyValuePair<string, object> pair in data)
                {
                    RegisterData(report, pair.Value, pair.Key);
                }
            }
            
        }
        /// <summary>
        /// The four types are distinct classes, so an object matches at most one check; an object
        /// of any other type is skipped without a message. A registration error is shown through
        /// C_Exception and not rethrown.
        /// </summary>
        public static void RegisterData(Report report, object data, string name)
        {
            try
            {
                if (data is DataSet)
                {
                    report.RegisterData((DataSet)data, name);
                }
                if (data is DataTable)
                {
                    report.RegisterData((DataTable)data, name);
                }
                if (data is DataView)
                {
                    report.RegisterData((DataView)data, name);
                }
                if (data is DataRelation)
                {
                    report.RegisterData((DataRelation)data, name);
                }
            }
            catch (Exception ex)
            {
                C_Exception.ShowException(ex, true);
            }
        }

        private static string _demoText = null;
        public static string DemoText
        {
            get { return _demoText; }
            set { _demoText = value; }
        }

        private static int _demoTextSize = 32;
        public static int DemoTextSize
        {
            // A stored size under 16 reads back as 40, so setting 10 gives 40, while the default
            // 32 or a setting of 16 is returned unchanged.
            get { int size = _demoTextSize; if (size < 16) { size = 40; } return size; }
            set { _demoTextSize = value; }
        }

        public static void AddCopyright(Report report, string text)
        {
            foreach (ReportPage page in report.Pages)
            {
                TextObject c = new TextObject();
                c.CreateUniqueName();

                c.FillColor = Color.White;
                c.TextColor = Color.Gray;

                c.Font = new Font(c.Font.Name, 8);
                

                c.Text = text;
                c.Left = 0;
                c.Height = c.Font.Height;
                c.Width = page.PageFooter.Width;
                c.Visible = true;

                // The footer grows by the text height and the text goes into the new bottom strip:
                // a 20-high footer with a 12-high line becomes 32 high, with the text at top 20,
                // below the existing footer objects.
                page.PageFooter.Height += c.Height;
                c.Top = page.PageFooter.Height - c.Height;


                page.PageFooter.Visible = true;
                page.PageFooter.Objects.Add(c);
            }
        }
        public static void AddDemoText(Report report, string text, int fontSize)
        {
            foreach (ReportPage page in report.Pages)
            {
                Watermark water = new Watermark();
                // Only the font family is taken from the page's current watermark, because the
                // whole watermark object is then replaced.
                water.Font = new Font(page.Watermark.Font.FontFamily, fontSize, global::System.Drawing.FontStyle.Bold);
                water.Text = text;
                water.Enabled = true;
                page.Watermark = water;
            }
        }
        public static void PrintReport(string reportName, string reportString, bool preview, bool addCopyrightText = true, Dictionary<string, object> data = null)
        {
            try
            {
                

                Report report = new Report();
                report.LoadFromString(reportString);
                // The layout is loaded first because the footer and watermark steps walk the pages
                // it defines.
                RegisterData(report, data);
                if (addCopyrightText)
                {
                    AddCopyright(report, C_DataContainer.GetCopyrigtText(C_DataContainer.Language));
                }
                if (!string.IsNullOrEmpty(_demoText))
                {
                    // The text comes from the field, but the size goes through DemoTextSize so the
                    // under-16 rule applies.
                    AddDemoText(report, _demoText, DemoTextSize);
                }
                

                report.AutoFillDataSet = true;
                report.ReportInfo.Name = reportName;
                if (preview)
                {
                    report.Show();
                }
                else
                {
                    report.Print();
                }
                report.Dispose();
            }
            catch (Exception ex)
            {
                C_Exception.ShowException(ex, true);
            }
        }


    }
}
