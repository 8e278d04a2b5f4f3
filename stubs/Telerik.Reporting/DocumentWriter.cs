// Stand-in for Telerik Reporting (outside code, a report renderer that can't be had): the plain
// renderer behind ReportProcessor. No layout engine: it runs each report's data phase and writes
// the values of the visible items as text lines, section by section; a table gives one line per
// rendered row with its cells separated by tabs, its body repeated for the rows of its
// DataSource along its row groups.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Telerik.Reporting.Processing
{
    /// <summary>The data an expression sees: the current row (for Fields.X) and the rows of the scope (for SUM and the like).</summary>
    internal class DataScope
    {
        public DataScope(IList<object> Rows, object Current)
        {
            this.Rows = Rows;
            this.Current = Current;
        }

        public IList<object> Rows { get; private set; }
        public object Current { get; private set; }

        public static DataScope Of(IList<object> Rows)
        {
            return new DataScope(Rows, Rows.Count > 0 ? Rows[0] : null);
        }

        /// <summary>The rows of a data source: a data set's first table, a table, a view, a list; any other object is one row.</summary>
        public static List<object> RowsOf(object Source)
        {
            List<object> Rows = new List<object>();
            if (Source == null)
                return Rows;
            if (Source is DataSet)
            {
                DataSet Ds = (DataSet)Source;
                if (Ds.Tables.Count > 0)
                    Rows.AddRange(Ds.Tables[0].Rows.Cast<object>());
            }
            else if (Source is DataTable)
                Rows.AddRange(((DataTable)Source).Rows.Cast<object>());
            else if (Source is string || Source is DataRow)
                Rows.Add(Source);
            else if (Source is IListSource)
                Rows.AddRange(((IListSource)Source).GetList().Cast<object>());
            else if (Source is IEnumerable)
                Rows.AddRange(((IEnumerable)Source).Cast<object>());
            else
                Rows.Add(Source);
            return Rows;
        }

        /// <summary>A field of a row by name: a column of a data row, a key of a dictionary, or a property (type descriptors included).</summary>
        public static object FieldOf(object Row, string Name)
        {
            object Value;
            if (Row == null)
                return null;
            if (Row is DataRow)
            {
                DataRow Dr = (DataRow)Row;
                if (!Dr.Table.Columns.Contains(Name))
                    throw new ArgumentException("The data has no field " + Name + ".");
                Value = Dr[Name];
            }
            else if (Row is DataRowView)
                return FieldOf(((DataRowView)Row).Row, Name);
            else if (Row is IDictionary<string, object>)
            {
                IDictionary<string, object> Dict = (IDictionary<string, object>)Row;
                string Key = Dict.Keys.FirstOrDefault(K => string.Equals(K, Name, StringComparison.OrdinalIgnoreCase));
                if (Key == null)
                    throw new ArgumentException("The data has no field " + Name + ".");
                Value = Dict[Key];
            }
            else if (Row is IDictionary)
            {
                IDictionary Dict = (IDictionary)Row;
                if (!Dict.Contains(Name))
                    throw new ArgumentException("The data has no field " + Name + ".");
                Value = Dict[Name];
            }
            else
            {
                PropertyDescriptor Prop = TypeDescriptor.GetProperties(Row).Find(Name, true);
                if (Prop == null)
                    throw new ArgumentException("The data has no field " + Name + ".");
                Value = Prop.GetValue(Row);
            }
            return Value is DBNull ? null : Value;
        }
    }

    internal static class DocumentWriter
    {
        private const string ErrorText = "#ERROR";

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
                WriteReport(Definition, Sb);
            }
            return Sb.ToString();
        }

        private static void WriteReport(Telerik.Reporting.Report Definition, StringBuilder Sb)
        {
            List<object> Rows = DataScope.RowsOf(Definition.DataSource);
            DataScope All = DataScope.Of(Rows);
            WriteSections<PageHeaderSection>(Definition, All, Sb);
            WriteSections<ReportHeaderSection>(Definition, All, Sb);
            foreach (DetailSection Detail in Definition.Items.OfType<DetailSection>().Where(S => S.Visible))
            {
                if (Rows.Count == 0)
                    WriteItems(Detail.Items, All, Sb);
                foreach (object Row in Rows)
                    WriteItems(Detail.Items, new DataScope(new List<object> { Row }, Row), Sb);
            }
            WriteSections<ReportFooterSection>(Definition, All, Sb);
            WriteSections<PageFooterSection>(Definition, All, Sb);
        }

        private static void WriteSections<T>(Telerik.Reporting.Report Definition, DataScope Scope, StringBuilder Sb) where T : ReportSectionBase
        {
            foreach (T Section in Definition.Items.OfType<T>().Where(S => S.Visible))
                WriteItems(Section.Items, Scope, Sb);
        }

        private static void WriteItems(ItemCollection Items, DataScope Scope, StringBuilder Sb)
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
                    string Text = TextOf(Item, Scope);
                    if (Text != "")
                        Sb.AppendLine(Text);
                }
                else
                    WriteItems(Item.Items, Scope, Sb);
            }
        }

        /// <summary>The text an item shows in this scope: its value, evaluated and formatted.</summary>
        private static string TextOf(ReportItemBase Item, DataScope Scope)
        {
            if (Item == null || !Item.Visible)
                return "";
            if (Item is TextBox)
            {
                TextBox Box = (TextBox)Item;
                return FormatValue(Evaluate(Box.Value, Scope), Box.Format);
            }
            if (Item is HtmlTextBox)
                return FormatValue(Evaluate(((HtmlTextBox)Item).Value, Scope), "");
            if (Item is PictureBox)
                return Convert.ToString(((PictureBox)Item).Value);
            return "";
        }

        private static object Evaluate(string Value, DataScope Scope)
        {
            try
            {
                return Expression.Evaluate(Value, Scope);
            }
            catch (Exception)
            {
                return ErrorText;
            }
        }

        private static string FormatValue(object Value, string Format)
        {
            if (Value == null)
                return "";
            if (string.IsNullOrEmpty(Format))
                return Convert.ToString(Value, CultureInfo.CurrentCulture);
            try
            {
                return string.Format(CultureInfo.CurrentCulture, Format, Value);
            }
            catch (FormatException)
            {
                return Convert.ToString(Value, CultureInfo.CurrentCulture);
            }
        }

        private class HeaderCell
        {
            public string Text;
        }

        private static void WriteTable(Telerik.Reporting.Table Definition, StringBuilder Sb)
        {
            Table Rendered = new Table(Definition);
            List<object> Rows = DataScope.RowsOf(Definition.DataSource);
            int HeaderColumns = HeaderDepth(Definition.RowGroups);
            int BodyColumns = Math.Max(Math.Max(Definition.Body.Columns.Count, Definition.Body.ColumnCount), Definition.ColumnGroups.Count);
            DataScope All = DataScope.Of(Rows);

            if (Definition.ColumnGroups.Count > 0 || Definition.Corner.ColumnCount > 0)
            {
                List<string> Cells = new List<string>();
                for (int c = 0; c < HeaderColumns; c++)
                    Cells.Add(TextOf(Definition.Corner.GetCellContent(0, c), All));
                for (int c = 0; c < BodyColumns; c++)
                    Cells.Add(c < Definition.ColumnGroups.Count ? TextOf(Definition.ColumnGroups[c].ReportItem, All) : "");
                WriteRow(Cells, Rendered, Sb);
            }

            if (Definition.RowGroups.Count == 0)
            {
                // Without row groups every body row is a detail row.
                foreach (object Row in Rows)
                    for (int r = 0; r < Definition.Body.Rows.Count; r++)
                        WriteBodyRow(Definition, r, new DataScope(new List<object> { Row }, Row), new List<HeaderCell>(), HeaderColumns, BodyColumns, Rendered, Sb);
            }
            else
            {
                int Leaf = 0;
                WriteGroups(Definition, Definition.RowGroups, Rows, new List<HeaderCell>(), ref Leaf, HeaderColumns, BodyColumns, Rendered, Sb);
            }
            Definition.RaiseItemDataBound(Rendered);
        }

        /// <summary>The most group header cells on any path from a top row group to a leaf.</summary>
        private static int HeaderDepth(IEnumerable<TableGroup> Groups)
        {
            int Depth = 0;
            foreach (TableGroup Group in Groups)
                Depth = Math.Max(Depth, (Group.ReportItem != null ? 1 : 0) + HeaderDepth(Group.ChildGroups));
            return Depth;
        }

        private static int LeafCount(TableGroup Group)
        {
            if (Group.ChildGroups.Count == 0)
                return 1;
            return Group.ChildGroups.Sum(Child => LeafCount(Child));
        }

        /// <summary>
        /// Writes the row groups: a static group (no groupings) once for the rows in scope, a
        /// detail group (a grouping without expression) once per row, any other group once per
        /// distinct value of its grouping expressions. Each leaf group writes the body row of its
        /// position among the leaves.
        /// </summary>
        private static void WriteGroups(Telerik.Reporting.Table Definition, IEnumerable<TableGroup> Groups, List<object> Rows, List<HeaderCell> Headers, ref int Leaf, int HeaderColumns, int BodyColumns, Table Rendered, StringBuilder Sb)
        {
            foreach (TableGroup Group in Groups)
            {
                int FirstLeaf = Leaf;
                foreach (List<object> Instance in InstancesOf(Group, Rows))
                {
                    Leaf = FirstLeaf;
                    List<HeaderCell> InstanceHeaders = new List<HeaderCell>(Headers);
                    DataScope Scope = DataScope.Of(Instance);
                    if (Group.ReportItem != null)
                        InstanceHeaders.Add(new HeaderCell { Text = TextOf(Group.ReportItem, Scope) });
                    if (Group.ChildGroups.Count == 0)
                    {
                        WriteBodyRow(Definition, Leaf, Scope, InstanceHeaders, HeaderColumns, BodyColumns, Rendered, Sb);
                        Leaf++;
                    }
                    else
                        WriteGroups(Definition, Group.ChildGroups, Instance, InstanceHeaders, ref Leaf, HeaderColumns, BodyColumns, Rendered, Sb);
                }
                Leaf = FirstLeaf + LeafCount(Group);
            }
        }

        private static List<List<object>> InstancesOf(TableGroup Group, List<object> Rows)
        {
            List<List<object>> Instances = new List<List<object>>();
            if (Group.Groupings.Count == 0)
            {
                Instances.Add(Rows);
                return Instances;
            }
            if (Group.Groupings.Any(G => string.IsNullOrWhiteSpace(G.Expression)))
            {
                foreach (object Row in Rows)
                    Instances.Add(new List<object> { Row });
                return Instances;
            }
            Dictionary<string, List<object>> ByKey = new Dictionary<string, List<object>>();
            foreach (object Row in Rows)
            {
                DataScope Scope = new DataScope(new List<object> { Row }, Row);
                string Key = string.Join("\u0001", Group.Groupings.Select(G => Convert.ToString(Evaluate(G.Expression, Scope), CultureInfo.InvariantCulture)));
                List<object> Instance;
                if (!ByKey.TryGetValue(Key, out Instance))
                {
                    Instance = new List<object>();
                    ByKey.Add(Key, Instance);
                    Instances.Add(Instance);
                }
                Instance.Add(Row);
            }
            return Instances;
        }

        private static void WriteBodyRow(Telerik.Reporting.Table Definition, int RowIndex, DataScope Scope, List<HeaderCell> Headers, int HeaderColumns, int BodyColumns, Table Rendered, StringBuilder Sb)
        {
            List<string> Cells = new List<string>();
            // A group header cell shows on the first row of its group instance only.
            foreach (HeaderCell Header in Headers)
            {
                Cells.Add(Header.Text);
                Header.Text = "";
            }
            while (Cells.Count < HeaderColumns)
                Cells.Add("");
            for (int c = 0; c < BodyColumns; c++)
                Cells.Add(TextOf(Definition.Body.GetCellContent(RowIndex, c), Scope));
            WriteRow(Cells, Rendered, Sb);
        }

        private static void WriteRow(List<string> Cells, Table Rendered, StringBuilder Sb)
        {
            Rendered.Rows.Add(Cells.ToArray());
            Sb.AppendLine(string.Join("\t", Cells));
        }
    }
}
