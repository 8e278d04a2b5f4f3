// Stand-in for Telerik Reporting (outside code, a report renderer that can't be had): the plain
// renderer behind ReportProcessor. No layout engine and no expression engine: it runs each
// report's data phase and writes the values of the visible items as they hold them, one text
// line each, section by section; a table gives a line of its column headers and a line per body
// row, its cells separated by tabs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Telerik.Reporting.Processing
{
    internal static class DocumentWriter
    {
        public static string Write(IReportDocument Document)
        {
            StringBuilder Sb = new StringBuilder();
            bool First = true;
            if (Document == null)
                return "";
            foreach (Telerik.Reporting.Report Definition in Document.Reports)
            {
                if (Definition == null)
                    continue;
                if (!First)
                    Sb.Append('\f').AppendLine();
                First = false;
                Definition.RunDataPhase(new Report(Definition));
                foreach (ReportSectionBase Section in Definition.Items.OfType<ReportSectionBase>().Where(S => S.Visible))
                    WriteItems(Section.Items, Sb);
            }
            return Sb.ToString();
        }

        private static void WriteItems(ItemCollection Items, StringBuilder Sb)
        {
            foreach (ReportItemBase Item in Items)
            {
                if (!Item.Visible)
                    continue;
                if (Item is Telerik.Reporting.Table)
                    WriteTable((Telerik.Reporting.Table)Item, Sb);
                else if (Item is Telerik.Reporting.Shape)
                    Item.RaiseItemDataBound(new Shape((Telerik.Reporting.Shape)Item));
                else if (Item is TextBox || Item is HtmlTextBox || Item is PictureBox)
                {
                    string Text = TextOf(Item);
                    if (Text != "")
                        Sb.AppendLine(Text);
                }
                else
                    WriteItems(Item.Items, Sb);
            }
        }

        private static string TextOf(ReportItemBase Item)
        {
            if (Item == null || !Item.Visible)
                return "";
            if (Item is TextBox)
                return ((TextBox)Item).Value ?? "";
            if (Item is HtmlTextBox)
                return ((HtmlTextBox)Item).Value ?? "";
            if (Item is PictureBox)
                return Convert.ToString(((PictureBox)Item).Value);
            return "";
        }

        private static void WriteTable(Telerik.Reporting.Table Definition, StringBuilder Sb)
        {
            Table Rendered = new Table(Definition);
            int Columns = Math.Max(Definition.Body.Columns.Count, Definition.Body.ColumnCount);
            if (Definition.ColumnGroups.Count > 0)
                WriteRow(Definition.ColumnGroups.Select(G => TextOf(G.ReportItem)).ToList(), Rendered, Sb);
            for (int r = 0; r < Definition.Body.Rows.Count; r++)
                WriteRow(Enumerable.Range(0, Columns).Select(c => TextOf(Definition.Body.GetCellContent(r, c))).ToList(), Rendered, Sb);
            Definition.RaiseItemDataBound(Rendered);
        }

        private static void WriteRow(List<string> Cells, Table Rendered, StringBuilder Sb)
        {
            Rendered.Rows.Add(Cells.ToArray());
            Sb.AppendLine(string.Join("\t", Cells));
        }
    }
}
