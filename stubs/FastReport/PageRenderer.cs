// Stand-in for the FastReport report engine: draws one report page, for the window and the printer.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace FastReport
{
    /// <summary>
    /// Draws a report page: the registered data as text lines, the footer's texts at the bottom
    /// and the watermark across the page.
    /// </summary>
    internal static class PageRenderer
    {
        /// <summary>An A4 page in pixels at 96 dpi.</summary>
        public static readonly Size PageSize = new Size(794, 1123);

        /// <summary>The part of an A4 page inside 10 mm margins, in pixels at 96 dpi.</summary>
        public static readonly Rectangle ContentBounds = new Rectangle(38, 38, 718, 1047);

        /// <summary>
        /// Draws the page into the bounds (in the Graphics' page units), scaled so that the
        /// footer's width fills their width.
        /// </summary>
        public static void DrawPage(Report report, ReportPage page, Graphics graphics, RectangleF bounds)
        {
            PageFooterBand footer = page.PageFooter;
            float pageWidth = footer.Width > 0 ? footer.Width : ContentBounds.Width;
            // Page units per report unit (a report unit is a pixel at 96 dpi).
            float scale = bounds.Width / pageWidth;
            float footerTop = footer.Visible ? bounds.Bottom - footer.Height * scale : bounds.Bottom;

            if (page.Watermark.Enabled && !string.IsNullOrEmpty(page.Watermark.Text))
            {
                DrawWatermark(page.Watermark, graphics, bounds, scale);
            }
            DrawData(report, graphics, bounds, footerTop, scale);
            if (footer.Visible)
            {
                DrawFooter(footer, graphics, bounds.Left, footerTop, scale);
            }
        }

        private static void DrawWatermark(Watermark watermark, Graphics graphics, RectangleF bounds, float scale)
        {
            Matrix oldTransform = graphics.Transform;
            using (Font font = ScaleFont(watermark.Font, scale))
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(215, 215, 215)))
            using (StringFormat format = new StringFormat())
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                graphics.TranslateTransform(bounds.Left + bounds.Width / 2, bounds.Top + bounds.Height / 2);
                graphics.RotateTransform((float)(-Math.Atan2(bounds.Height, bounds.Width) * 180 / Math.PI));
                graphics.DrawString(watermark.Text, font, brush, 0, 0, format);
            }
            graphics.Transform = oldTransform;
            oldTransform.Dispose();
        }

        private static void DrawData(Report report, Graphics graphics, RectangleF bounds, float bottom, float scale)
        {
            using (Font titleFont = ScaleFont("Arial", 10, FontStyle.Bold, scale))
            using (Font font = ScaleFont("Arial", 9, FontStyle.Regular, scale))
            using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
            {
                // One line each, cut to the page's width.
                format.Trimming = StringTrimming.EllipsisCharacter;
                float indent = 16 * scale;
                float y = bounds.Top;
                foreach (KeyValuePair<string, object> source in report.DataSources)
                {
                    foreach (string line in GetLines(source.Key, source.Value))
                    {
                        bool title = !line.StartsWith("  ");
                        Font lineFont = title ? titleFont : font;
                        float lineHeight = lineFont.Size * lineFont.FontFamily.GetLineSpacing(lineFont.Style) / lineFont.FontFamily.GetEmHeight(lineFont.Style);
                        if (title && y > bounds.Top)
                        {
                            y += lineHeight / 2;
                        }
                        if (y + lineHeight > bottom)
                        {
                            return;
                        }
                        float left = title ? bounds.Left : bounds.Left + indent;
                        graphics.DrawString(title ? line : line.Substring(2), lineFont, Brushes.Black,
                            new RectangleF(left, y, bounds.Right - left, lineHeight), format);
                        y += lineHeight;
                    }
                }
            }
        }

        private static void DrawFooter(PageFooterBand footer, Graphics graphics, float left, float top, float scale)
        {
            foreach (ReportComponentBase component in footer.Objects)
            {
                TextObject text = component as TextObject;
                if (text == null || !text.Visible)
                {
                    continue;
                }
                RectangleF rectangle = new RectangleF(left + text.Left * scale, top + text.Top * scale,
                    text.Width * scale, text.Height * scale);
                if (text.FillColor.A > 0)
                {
                    using (SolidBrush fill = new SolidBrush(text.FillColor))
                    {
                        graphics.FillRectangle(fill, rectangle);
                    }
                }
                using (Font font = ScaleFont(text.Font, scale))
                using (SolidBrush brush = new SolidBrush(text.TextColor))
                {
                    graphics.DrawString(text.Text, font, brush, rectangle);
                }
            }
        }

        private static Font ScaleFont(Font font, float scale)
        {
            return ScaleFont(font.Name, font.SizeInPoints, font.Style, scale);
        }

        /// <summary>
        /// A font sized in page units (GraphicsUnit.World) to match the scaled page: under Mono,
        /// a font sized in points comes out a third too large on a printer page.
        /// </summary>
        private static Font ScaleFont(string familyName, float sizeInPoints, FontStyle style, float scale)
        {
            return new Font(familyName, sizeInPoints * 96 / 72 * scale, style, GraphicsUnit.World);
        }

        /// <summary>
        /// The text lines of one data source: a title line, then lines indented by two spaces.
        /// </summary>
        private static IEnumerable<string> GetLines(string name, object data)
        {
            List<string> lines = new List<string>();
            if (data is DataSet)
            {
                foreach (DataTable table in ((DataSet)data).Tables)
                {
                    AddTableLines(lines, name + "." + table.TableName, table.Columns, table.Rows.Cast<DataRow>());
                }
            }
            else if (data is DataTable)
            {
                DataTable table = (DataTable)data;
                AddTableLines(lines, name, table.Columns, table.Rows.Cast<DataRow>());
            }
            else if (data is DataView)
            {
                DataView view = (DataView)data;
                if (view.Table == null)
                {
                    lines.Add(name);
                }
                else
                {
                    AddTableLines(lines, name, view.Table.Columns, view.Cast<DataRowView>().Select(rowView => rowView.Row));
                }
            }
            else if (data is DataRelation)
            {
                DataRelation relation = (DataRelation)data;
                lines.Add(name);
                lines.Add("  " + relation.ParentTable.TableName + " (" + JoinColumns(relation.ParentColumns) + ") -> "
                    + relation.ChildTable.TableName + " (" + JoinColumns(relation.ChildColumns) + ")");
            }
            return lines;
        }

        private static void AddTableLines(List<string> lines, string title, DataColumnCollection columns, IEnumerable<DataRow> rows)
        {
            lines.Add(title);
            lines.Add("  " + JoinColumns(columns.Cast<DataColumn>()));
            foreach (DataRow row in rows)
            {
                lines.Add("  " + string.Join(" | ", row.ItemArray.Select(value => Convert.ToString(value))));
            }
        }

        private static string JoinColumns(IEnumerable<DataColumn> columns)
        {
            return string.Join(" | ", columns.Select(column => column.ColumnName));
        }
    }
}
