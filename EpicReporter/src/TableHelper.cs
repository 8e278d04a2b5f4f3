using System.Runtime.CompilerServices;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using SL_EAL;

namespace EpicReporter
{
    /// <summary>
    /// Builds the tables DynamicTable lays out: an empty table with its detail row, then one
    /// column at a time, each with a header cell and a body cell bound to a field or a formula.
    /// Sizes are in the unit the table was created with.
    /// </summary>
    public static class TableHelper
    {
        private class TableLayout
        {
            public UnitType UnitType;
            public double HeaderHeight;
        }

        /// <summary>
        /// The unit and header height each created table was made with, for the columns added to
        /// it later.
        /// </summary>
        private static readonly ConditionalWeakTable<Table, TableLayout> Layouts = new ConditionalWeakTable<Table, TableLayout>();

        extension(Table)
        {
            /// <summary>
            /// Creates an empty table at (X, Y), Width wide, with one body row of RowHeight and a
            /// detail row group that repeats that row for each row of DataSource. Columns added
            /// later get headers of HeaderHeight.
            /// </summary>
            public static Table CreateTable(string Name, UnitType UnitType, double X, double Y, double Width, double HeaderHeight, double RowHeight, object DataSource)
            {
                Table Tab = new Table();
                Tab.Name = Name;
                Tab.Location = new PointU(new Unit(X, UnitType), new Unit(Y, UnitType));
                Tab.Size = new SizeU(new Unit(Width, UnitType), new Unit(HeaderHeight + RowHeight, UnitType));
                Tab.DataSource = DataSource;
                Tab.Body.Rows.Add(new TableBodyRow(new Unit(RowHeight, UnitType)));
                // A grouping without an expression makes the group repeat for every data row.
                TableGroup DetailGroup = new TableGroup();
                DetailGroup.Name = "DetailGroup";
                DetailGroup.Groupings.AddRange(new Grouping[] { new Grouping(null) });
                Tab.RowGroups.Add(DetailGroup);
                TableLayout Layout = new TableLayout();
                Layout.UnitType = UnitType;
                Layout.HeaderHeight = HeaderHeight;
                Layouts.AddOrUpdate(Tab, Layout);
                return Tab;
            }
        }

        /// <summary>Adds a column whose body cell shows the field ColumnName.</summary>
        public static Table WithColumn(this Table Tab, string Header, string ColumnName, double Width, EntityDataType DataType, bool WithLine, REAL.CustomAlignMent Alignment)
        {
            return AddColumn(Tab, Header, ColumnName, "=Fields." + ColumnName, Width, DataType, WithLine, Alignment);
        }

        /// <summary>
        /// Adds a column whose body cell shows the value of Formula for each row, e.g.
        /// "=Fields.Qty * Fields.Rate" (the leading "=" may be left out). ColumnName names the cell.
        /// </summary>
        public static Table WithColumnFormula(this Table Tab, string Header, string Formula, double Width, EntityDataType DataType, string ColumnName, bool WithLine, REAL.CustomAlignMent Alignment)
        {
            string Expression = Formula.Trim();
            if (!Expression.StartsWith("="))
                Expression = "=" + Expression;
            return AddColumn(Tab, Header, ColumnName, Expression, Width, DataType, WithLine, Alignment);
        }

        private static Table AddColumn(Table Tab, string Header, string ColumnName, string CellValue, double Width, EntityDataType DataType, bool WithLine, REAL.CustomAlignMent Alignment)
        {
            TableLayout Layout = Layouts.GetValue(Tab, T => new TableLayout() { UnitType = UnitType.Mm, HeaderHeight = 0 });
            int ColumnIndex = Tab.Body.Columns.Count;
            HorizontalAlign Align = GetAlign(DataType, Alignment);

            TextBox txtHeader = new TextBox();
            txtHeader.Name = "txtHeader" + ColumnName;
            txtHeader.Value = Header;
            txtHeader.Size = new SizeU(new Unit(Width, Layout.UnitType), new Unit(Layout.HeaderHeight, Layout.UnitType));
            txtHeader.Style.Font.Bold = true;
            txtHeader.Style.TextAlign = Align;
            txtHeader.Style.VerticalAlign = VerticalAlign.Middle;
            txtHeader.Style.Padding.Left = new Unit(3);
            txtHeader.Style.Padding.Right = new Unit(3);
            // The header row sits between two double rules, like the group header of DynamicTable.
            txtHeader.Style.BorderStyle.Default = BorderType.Double;
            txtHeader.Style.BorderWidth.Top = Unit.Mm(0.1);
            txtHeader.Style.BorderWidth.Bottom = Unit.Mm(0.1);

            TextBox txtCell = new TextBox();
            txtCell.Name = "txt" + ColumnName;
            txtCell.Value = CellValue;
            txtCell.Format = GetFormat(DataType);
            txtCell.Size = new SizeU(new Unit(Width, Layout.UnitType), Tab.Body.Rows[0].Height);
            txtCell.Style.TextAlign = Align;
            txtCell.Style.VerticalAlign = VerticalAlign.Middle;
            txtCell.Style.Padding.Left = new Unit(3);
            txtCell.Style.Padding.Right = new Unit(3);
            if (WithLine)
            {
                // Grid lines: every body cell is boxed, and the headers get the side lines too.
                txtCell.Style.BorderStyle.Default = BorderType.Solid;
                txtCell.Style.BorderWidth.Top = Unit.Mm(0.1);
                txtCell.Style.BorderWidth.Bottom = Unit.Mm(0.1);
                txtCell.Style.BorderWidth.Left = Unit.Mm(0.1);
                txtCell.Style.BorderWidth.Right = Unit.Mm(0.1);
                txtHeader.Style.BorderWidth.Left = Unit.Mm(0.1);
                txtHeader.Style.BorderWidth.Right = Unit.Mm(0.1);
            }

            Tab.Body.Columns.Add(new TableBodyColumn(new Unit(Width, Layout.UnitType)));
            TableGroup ColumnGroup = new TableGroup();
            ColumnGroup.Name = ColumnName;
            ColumnGroup.ReportItem = txtHeader;
            Tab.ColumnGroups.Add(ColumnGroup);
            Tab.Body.SetCellContent(0, ColumnIndex, txtCell);
            Tab.Items.AddRange(new ReportItemBase[] { txtHeader, txtCell });
            return Tab;
        }

        private static bool IsNumeric(EntityDataType DataType)
        {
            return DataType == EntityDataType.Integer || DataType == EntityDataType.UnitDecimal
                || DataType == EntityDataType.Decimal_4 || DataType == EntityDataType.Decimal;
        }

        /// <summary>
        /// Numbers are right-aligned unless the column asks for center or left; anything else is
        /// left-aligned. These are the rules DynamicTable uses for its total cells.
        /// </summary>
        private static HorizontalAlign GetAlign(EntityDataType DataType, REAL.CustomAlignMent Alignment)
        {
            if (!IsNumeric(DataType))
                return HorizontalAlign.Left;
            if (Alignment == REAL.CustomAlignMent.Center)
                return HorizontalAlign.Center;
            if (Alignment == REAL.CustomAlignMent.Left)
                return HorizontalAlign.Left;
            return HorizontalAlign.Right;
        }

        /// <summary>
        /// The display format of a data type: whole numbers plain, decimals with two places (unit
        /// and four-place decimals with the configured places, 1 to 5), dates as dd/MM/yyyy.
        /// </summary>
        private static string GetFormat(EntityDataType DataType)
        {
            if (DataType == EntityDataType.Decimal)
                return "{0:N2}";
            if (DataType == EntityDataType.UnitDecimal)
                return GetDecimalFormat(ResourceEntity.UnitDecimalPostion);
            if (DataType == EntityDataType.Decimal_4)
                return GetDecimalFormat(ResourceEntity.DecimalPostion);
            if (DataType == EntityDataType.DateTime)
                return "{0:dd/MM/yyyy}";
            if (DataType == EntityDataType.DateTimeFull)
                return "{0:dd/MM/yyyy hh:mm tt}";
            return "";
        }

        private static string GetDecimalFormat(int Places)
        {
            if (Places >= 1 && Places <= 5)
                return "{0:N" + Places.ToString() + "}";
            return "{0:N2}";
        }
    }
}
