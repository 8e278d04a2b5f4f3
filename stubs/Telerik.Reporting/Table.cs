// Stand-in for Telerik Reporting (outside code, a report renderer that can't be had): the table
// item as the program builds it. It holds body rows and columns, the cell items, the column
// header groups and the row group tree.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting
{
    public class Grouping
    {
        public Grouping(string expression)
        {
        }
    }

    public class GroupingCollection : Collection<Grouping>
    {
        public void AddRange(Grouping[] items)
        {
            foreach (Grouping Item in items)
                Add(Item);
        }
    }

    /// <summary>A row or column group; ReportItem is the group's header cell.</summary>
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
        public TableBodyRow(Unit height)
        {
            Height = height;
        }

        public Unit Height { get; set; }
    }

    public class TableBodyColumn
    {
        public TableBodyColumn(Unit width)
        {
            Width = width;
        }

        public Unit Width { get; set; }
    }

    /// <summary>A grid of cells, each holding one item.</summary>
    public abstract class TableCells
    {
        private readonly Dictionary<KeyValuePair<int, int>, ReportItem> _Cells = new Dictionary<KeyValuePair<int, int>, ReportItem>();

        internal Table Owner { get; set; }

        public void SetCellContent(int rowIndex, int columnIndex, ReportItem item)
        {
            item.Parent = Owner;
            _Cells[new KeyValuePair<int, int>(rowIndex, columnIndex)] = item;
        }

        internal ReportItem GetCellContent(int RowIndex, int ColumnIndex)
        {
            ReportItem Item;
            return _Cells.TryGetValue(new KeyValuePair<int, int>(RowIndex, ColumnIndex), out Item) ? Item : null;
        }

        internal int ColumnCount
        {
            get
            {
                int Count = 0;
                foreach (KeyValuePair<int, int> Key in _Cells.Keys)
                    if (Key.Value + 1 > Count)
                        Count = Key.Value + 1;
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

        public object DataSource { get; set; }

        public bool KeepTogether { get; set; }
    }
}
