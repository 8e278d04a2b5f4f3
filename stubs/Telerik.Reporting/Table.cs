// Stand-in for Telerik Reporting (outside code, a report renderer that can't be had): the table
// item as the program builds it. It holds body rows and columns, the cell items, the column
// header groups and the row group tree; ReportProcessor repeats the cells for the rows of the
// table's DataSource along that tree.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting
{
    /// <summary>
    /// A grouping of a row group by an expression, e.g. "=Fields.Class". A grouping with no
    /// expression gives one group instance per data row: it marks the detail group.
    /// </summary>
    public class Grouping
    {
        internal Grouping()
        {
        }

        public Grouping(string expression)
        {
            Expression = expression;
        }

        internal string Expression { get; set; }
    }

    public class GroupingCollection : Collection<Grouping>
    {
        public void AddRange(Grouping[] items)
        {
            foreach (Grouping Item in items)
                Add(Item);
        }
    }

    /// <summary>
    /// A row or column group. A row group with groupings repeats its child groups for each
    /// distinct value (or, for the detail grouping, each row); one without groupings is static
    /// and shows once. The leaf row groups, in order, stand for the body rows. ReportItem is the
    /// group's header cell.
    /// </summary>
    public class TableGroup
    {
        private readonly TableGroupCollection _ChildGroups = new TableGroupCollection();
        private readonly GroupingCollection _Groupings = new GroupingCollection();

        public string Name { get; set; }

        public TableGroupCollection ChildGroups
        {
            get { return _ChildGroups; }
        }

        public GroupingCollection Groupings
        {
            get { return _Groupings; }
        }

        public ReportItemBase ReportItem { get; set; }
    }

    public class TableGroupCollection : Collection<TableGroup>
    {
    }

    public class TableBodyRow
    {
        internal TableBodyRow()
        {
        }

        public TableBodyRow(Unit height)
        {
            Height = height;
        }

        public Unit Height { get; set; }
    }

    public class TableBodyColumn
    {
        internal TableBodyColumn()
        {
        }

        public TableBodyColumn(Unit width)
        {
            Width = width;
        }

        public Unit Width { get; set; }
    }

    /// <summary>A grid of cells, each holding one item.</summary>
    public abstract class TableCells
    {
        private readonly Dictionary<(int, int), ReportItem> _Cells = new Dictionary<(int, int), ReportItem>();

        internal Table Owner { get; set; }

        public void SetCellContent(int rowIndex, int columnIndex, ReportItem item)
        {
            item.Parent = Owner;
            _Cells[(rowIndex, columnIndex)] = item;
        }

        internal ReportItem GetCellContent(int RowIndex, int ColumnIndex)
        {
            ReportItem Item;
            return _Cells.TryGetValue((RowIndex, ColumnIndex), out Item) ? Item : null;
        }

        internal int ColumnCount
        {
            get
            {
                int Count = 0;
                foreach ((int, int) Key in _Cells.Keys)
                    if (Key.Item2 + 1 > Count)
                        Count = Key.Item2 + 1;
                return Count;
            }
        }
    }

    /// <summary>The body of a table: its rows, columns and cells.</summary>
    public class TableBody : TableCells
    {
        private readonly Collection<TableBodyRow> _Rows = new Collection<TableBodyRow>();
        private readonly Collection<TableBodyColumn> _Columns = new Collection<TableBodyColumn>();

        public Collection<TableBodyRow> Rows
        {
            get { return _Rows; }
        }

        public Collection<TableBodyColumn> Columns
        {
            get { return _Columns; }
        }
    }

    /// <summary>The top-left cells, above the row group headers and left of the column headers.</summary>
    public class TableCorner : TableCells
    {
    }

    public class Table : ReportItem
    {
        private readonly TableBody _Body = new TableBody();
        private readonly TableCorner _Corner = new TableCorner();
        private readonly TableGroupCollection _RowGroups = new TableGroupCollection();
        private readonly TableGroupCollection _ColumnGroups = new TableGroupCollection();

        public Table()
        {
            _Body.Owner = this;
            _Corner.Owner = this;
        }

        public TableBody Body
        {
            get { return _Body; }
        }

        public TableCorner Corner
        {
            get { return _Corner; }
        }

        public TableGroupCollection RowGroups
        {
            get { return _RowGroups; }
        }

        /// <summary>One group per body column, left to right; its ReportItem is the column's header.</summary>
        public TableGroupCollection ColumnGroups
        {
            get { return _ColumnGroups; }
        }

        /// <summary>The rows the body is repeated for: a list, a DataTable, a DataSet (its first table) or a DataView.</summary>
        public object DataSource { get; set; }

        public bool KeepTogether { get; set; }
    }
}
