// Stand-in for Telerik UI for WPF's RadGridView (outside code that can't be had): a control that
// shows its rows in WPF's own DataGrid, with the columns, events and settings the program uses.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    public enum GridLinesVisibility
    {
        Both
    }

    [Flags]
    public enum GridViewClipboardCopyMode
    {
        Cells = 1,
        Header = 2,
        Footer = 4
    }

    public enum GridViewSelectionUnit
    {
        Mixed
    }

    public enum ScrollUpdateMode
    {
        RealTime
    }

    public enum GridViewLengthUnitType
    {
        Pixel,
        Star
    }

    public struct GridViewLength
    {
        private readonly double _Value;
        private readonly GridViewLengthUnitType _Type;

        public GridViewLength(double value) : this(value, GridViewLengthUnitType.Pixel) { }

        public GridViewLength(double value, GridViewLengthUnitType type)
        {
            _Value = value;
            _Type = type;
        }

        internal DataGridLength ToDataGridLength()
        {
            return new DataGridLength(_Value, _Type == GridViewLengthUnitType.Star ? DataGridLengthUnitType.Star : DataGridLengthUnitType.Pixel);
        }
    }

    /// <summary>A control that shows a list of items and tells which is chosen.</summary>
    public class DataControl : ContentControl
    {
        private object _ItemsSource;
        private object _SelectedItem;

        public object ItemsSource
        {
            get { return _ItemsSource; }
            set
            {
                if (ReferenceEquals(_ItemsSource, value))
                    return;
                _ItemsSource = value;
                OnItemsSourceChanged(value);
            }
        }

        public object SelectedItem
        {
            get { return _SelectedItem; }
            set
            {
                if (ReferenceEquals(_SelectedItem, value))
                    return;
                _SelectedItem = value;
                OnSelectedItemChanged(value);
            }
        }

        protected virtual void OnItemsSourceChanged(object newValue) { }
        protected virtual void OnSelectedItemChanged(object newValue) { }
    }

    /// <summary>A column of the grid; it makes the element each cell shows.</summary>
    public class GridViewColumn : DependencyObject
    {
        internal readonly DataGridColumn Column;

        public GridViewColumn()
        {
            Column = new CellColumn(this);
        }

        public object Header
        {
            get { return Column.Header; }
            set { Column.Header = value; }
        }

        public string UniqueName { get; set; }

        public int DisplayIndex
        {
            get { return Column.DisplayIndex; }
        }

        public bool IsReadOnly
        {
            get { return Column.IsReadOnly; }
            set { Column.IsReadOnly = value; }
        }

        public double MinWidth
        {
            get { return Column.MinWidth; }
            set { Column.MinWidth = value; }
        }

        public virtual FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            return null;
        }

        internal virtual FrameworkElement CreateCellEditElement(GridViewCell cell, object dataItem)
        {
            return CreateCellElement(cell, dataItem);
        }

        /// <summary>The DataGrid column that asks its Telerik column for each cell's element.</summary>
        private class CellColumn : DataGridColumn
        {
            private readonly GridViewColumn Owner;

            public CellColumn(GridViewColumn owner)
            {
                Owner = owner;
            }

            protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
            {
                return Owner.CreateCellElement(new GridViewCell(Owner, cell.Content), dataItem);
            }

            protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
            {
                return Owner.CreateCellEditElement(new GridViewCell(Owner, cell.Content), dataItem);
            }
        }
    }

    /// <summary>A column showing a field of the row, through a binding or a template.</summary>
    public class GridViewBoundColumnBase : GridViewColumn
    {
        private readonly AggregateFunctionCollection aggregateFunctions = new AggregateFunctionCollection();

        public DataTemplate CellTemplate { get; set; }
        public DataTemplate CellEditTemplate { get; set; }
        public Binding DataMemberBinding { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public TextAlignment FooterTextAlignment { get; set; }
        public bool IsFilterable { get; set; }

        public Style HeaderCellStyle
        {
            get { return Column.HeaderStyle; }
            set { Column.HeaderStyle = value; }
        }

        public GridViewLength Width
        {
            set { Column.Width = value.ToDataGridLength(); }
        }

        /// <summary>
        /// Aggregates and footer alignment are only stored, because this stub draws no footers;
        /// Telerik shows the aggregate results under the column.
        /// </summary>
        public AggregateFunctionCollection AggregateFunctions
        {
            get { return aggregateFunctions; }
        }

        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            if (CellTemplate != null)
                return new ContentPresenter { Content = dataItem, ContentTemplate = CellTemplate };
            TextBlock Text = new TextBlock { TextAlignment = TextAlignment };
            if (DataMemberBinding != null)
                Text.SetBinding(TextBlock.TextProperty, DataMemberBinding);
            return Text;
        }

        internal override FrameworkElement CreateCellEditElement(GridViewCell cell, object dataItem)
        {
            if (CellEditTemplate != null)
                return new ContentPresenter { Content = dataItem, ContentTemplate = CellEditTemplate };
            if (DataMemberBinding == null)
                return CreateCellElement(cell, dataItem);
            System.Windows.Controls.TextBox Editor = new System.Windows.Controls.TextBox { TextAlignment = TextAlignment };
            Editor.SetBinding(System.Windows.Controls.TextBox.TextProperty, DataMemberBinding);
            return Editor;
        }
    }

    public class GridViewDataColumn : GridViewBoundColumnBase
    {
    }

    public class GridViewColumnCollection : ObservableCollection<GridViewColumn>
    {
    }

    public class GridViewBeginningEditRoutedEventArgs : EventArgs
    {
    }

    public class GridViewCellEditEndedEventArgs : EventArgs
    {
        public GridViewCell Cell { get; internal set; }
    }

    public class GridViewRowEditEndedEventArgs : EventArgs
    {
    }

    public class GridViewPreparingCellForEditEventArgs : EventArgs
    {
        public GridViewColumn Column { get; internal set; }
        public FrameworkElement EditingElement { get; internal set; }
    }

    public class GridViewCurrentCellChangedEventArgs : EventArgs
    {
        public GridViewCell OldCell { get; internal set; }
    }

    public class SelectionChangeEventArgs : EventArgs
    {
    }

    public enum ExportFormat
    {
        ExcelML
    }

    public class GridViewExportOptions
    {
        public ExportFormat Format { get; set; }
        public bool ShowColumnHeaders { get; set; }
        public bool ShowColumnFooters { get; set; }
        public bool ShowGroupFooters { get; set; }
    }

    /// <summary>A grid of rows and columns, shown in WPF's DataGrid.</summary>
    public class RadGridView : DataControl
    {
        private readonly RowGrid Grid = new RowGrid();
        private readonly GridViewColumnCollection columns = new GridViewColumnCollection();
        private GridViewColumn LastColumn;

        public RadGridView()
        {
            Content = Grid;
            Grid.AutoGenerateColumns = false;
            Items = new DataItemCollection(Grid.Items);
            GroupDescriptors = new GroupDescriptorCollection();
            FilterDescriptors = new FilterDescriptorCollection();
            columns.CollectionChanged += Columns_CollectionChanged;
            Grid.SelectionChanged += Grid_SelectionChanged;
            Grid.BeginningEdit += (s, e) => Raise(BeginningEdit, new GridViewBeginningEditRoutedEventArgs());
            // These handlers run on the DataGrid's Ending events, so CellEditEnded and
            // RowEditEnded come before the edit is committed. Telerik raises them after the edit
            // has ended. The reported cell also has null content here.
            Grid.CellEditEnding += (s, e) => Raise(CellEditEnded, new GridViewCellEditEndedEventArgs { Cell = new GridViewCell(Find(e.Column), null) });
            Grid.RowEditEnding += (s, e) => Raise(RowEditEnded, new GridViewRowEditEndedEventArgs());
            Grid.LoadingRow += (s, e) => Raise(RowLoaded, new RowLoadedEventArgs { Row = e.Row as GridViewRow });
            Grid.PreparingCellForEdit += (s, e) => Raise(PreparingCellForEdit, new GridViewPreparingCellForEditEventArgs { Column = Find(e.Column), EditingElement = e.EditingElement as FrameworkElement });
            Grid.CurrentCellChanged += Grid_CurrentCellChanged;
            Grid.MouseDoubleClick += (s, e) => { if (Grid.SelectedItem != null) Raise(RowActivated, new RowEventArgs()); };
        }

        public event EventHandler<GridViewBeginningEditRoutedEventArgs> BeginningEdit;
        public event EventHandler<GridViewCellEditEndedEventArgs> CellEditEnded;
        public event EventHandler<GridViewRowEditEndedEventArgs> RowEditEnded;
        public event EventHandler<RowLoadedEventArgs> RowLoaded;
        public event EventHandler<GridViewPreparingCellForEditEventArgs> PreparingCellForEdit;
        public event EventHandler<GridViewCurrentCellChangedEventArgs> CurrentCellChanged;
        public event EventHandler<RowEventArgs> RowActivated;
        public event EventHandler<SelectionChangeEventArgs> SelectionChanged;

        public GridViewColumnCollection Columns
        {
            get { return columns; }
        }

        public DataItemCollection Items { get; private set; }
        /// <summary>
        /// Descriptors added to these collections are only kept and neither group nor filter the
        /// rows in this stub, unlike Telerik, where they do.
        /// </summary>
        public GroupDescriptorCollection GroupDescriptors { get; private set; }
        public FilterDescriptorCollection FilterDescriptors { get; private set; }

        public int GroupCount
        {
            get { return GroupDescriptors.Count; }
        }

        public GridViewColumn CurrentColumn
        {
            get { return Find(Grid.CurrentColumn); }
            set
            {
                object Item = Grid.SelectedItem ?? Grid.CurrentItem;
                if (value != null && Item != null)
                    Grid.CurrentCell = new DataGridCellInfo(Item, value.Column);
            }
        }

        /// <summary>The DataGrid cell the grid is on; null when there is none or it isn't shown.</summary>
        public DataGridCell CurrentCell
        {
            get
            {
                DataGridCellInfo Cell = Grid.CurrentCell;
                if (!Cell.IsValid)
                    return null;
                FrameworkElement Content = Cell.Column.GetCellContent(Cell.Item);
                return Content == null ? null : Content.Parent as DataGridCell;
            }
        }

        public ItemContainerGenerator ItemContainerGenerator
        {
            get { return Grid.ItemContainerGenerator; }
        }

        public bool IsReadOnly
        {
            get { return Grid.IsReadOnly; }
            set { Grid.IsReadOnly = value; }
        }

        public bool CanUserDeleteRows
        {
            get { return Grid.CanUserDeleteRows; }
            set { Grid.CanUserDeleteRows = value; }
        }

        public bool AutoGenerateColumns
        {
            get { return Grid.AutoGenerateColumns; }
            set { Grid.AutoGenerateColumns = value; }
        }

        public bool CanUserSortColumns
        {
            get { return Grid.CanUserSortColumns; }
            set { Grid.CanUserSortColumns = value; }
        }

        public bool CanUserResizeColumns
        {
            get { return Grid.CanUserResizeColumns; }
            set { Grid.CanUserResizeColumns = value; }
        }

        public bool EnableColumnVirtualization
        {
            get { return Grid.EnableColumnVirtualization; }
            set { Grid.EnableColumnVirtualization = value; }
        }

        public bool EnableRowVirtualization
        {
            get { return Grid.EnableRowVirtualization; }
            set { Grid.EnableRowVirtualization = value; }
        }

        public bool? IsSynchronizedWithCurrentItem
        {
            get { return Grid.IsSynchronizedWithCurrentItem; }
            set { Grid.IsSynchronizedWithCurrentItem = value; }
        }

        public System.Windows.Controls.SelectionMode SelectionMode
        {
            // Any mode other than Single maps to Extended, since WPF's DataGrid has no Multiple
            // mode, so Multiple behaves as Extended in this stub.
            set { Grid.SelectionMode = value == System.Windows.Controls.SelectionMode.Single ? DataGridSelectionMode.Single : DataGridSelectionMode.Extended; }
        }

        public bool ShowColumnHeaders
        {
            set { Grid.HeadersVisibility = value ? DataGridHeadersVisibility.Column : DataGridHeadersVisibility.None; }
        }

        public GridLinesVisibility GridLinesVisibility
        {
            // The value is ignored and grid lines are always set to All; Telerik's grid applies
            // the value it is given.
            set { Grid.GridLinesVisibility = DataGridGridLinesVisibility.All; }
        }

        public GridViewClipboardCopyMode ClipboardCopyMode
        {
            // Only the Header flag has an effect. Cells are always copied and the Footer flag is
            // ignored, unlike Telerik, which adds footers when asked.
            set { Grid.ClipboardCopyMode = (value & GridViewClipboardCopyMode.Header) != 0 ? DataGridClipboardCopyMode.IncludeHeader : DataGridClipboardCopyMode.ExcludeHeader; }
        }

        // Settings of Telerik's own grid that WPF's DataGrid has no counterpart for.
        public bool ShowColumnFooters { get; set; }
        public bool ShowGroupFooters { get; set; }
        public bool ShowGroupPanel { get; set; }
        public bool AutoExpandGroups { get; set; }
        public bool CanUserInsertRows { get; set; }
        public bool CanUserSortGroups { get; set; }
        public bool IsFilteringAllowed { get; set; }
        public GridViewSelectionUnit SelectionUnit { get; set; }
        public GroupRenderMode GroupRenderMode { get; set; }
        public ScrollUpdateMode ScrollMode { get; set; }

        public bool BeginEdit()
        {
            return Grid.BeginEdit();
        }

        public bool CommitEdit()
        {
            return Grid.CommitEdit();
        }

        public bool CommitRowEdit(GridViewRow row)
        {
            // The row argument is ignored, and this commits whichever row the DataGrid is editing,
            // where Telerik commits the given row.
            return Grid.CommitEdit(DataGridEditingUnit.Row, true);
        }

        public GridViewColumn ColumnFromDisplayIndex(int displayIndex)
        {
            return columns.FirstOrDefault(c => c.DisplayIndex == displayIndex);
        }

        public void ScrollIntoView(object item)
        {
            Grid.ScrollIntoView(item);
        }

        public void ScrollIntoView(object item, GridViewColumn column)
        {
            Grid.ScrollIntoView(item, column == null ? null : column.Column);
        }

        /// <summary>Writes the shown rows as an Excel XML spreadsheet.</summary>
        public void Export(Stream stream, GridViewExportOptions options)
        {
            // The options' Format, ShowColumnFooters and ShowGroupFooters are ignored. Every value
            // is written as a String cell, taken from the item property named by the column's
            // UniqueName. Telerik's export writes footers when these options ask for them.
            using (StreamWriter Writer = new StreamWriter(stream, new System.Text.UTF8Encoding(false), 4096, true))
            {
                Writer.WriteLine("<?xml version=\"1.0\"?>");
                Writer.WriteLine("<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\"><Worksheet ss:Name=\"Sheet1\"><Table>");
                if (options.ShowColumnHeaders)
                    WriteRow(Writer, columns.Select(c => Convert.ToString(c.Header)));
                foreach (object Item in Grid.Items)
                {
                    if (Item == CollectionView.NewItemPlaceholder)
                        continue;
                    WriteRow(Writer, columns.Select(c => Convert.ToString(FieldValue(Item, c.UniqueName))));
                }
                Writer.WriteLine("</Table></Worksheet></Workbook>");
            }
        }

        private static object FieldValue(object item, string field)
        {
            if (string.IsNullOrEmpty(field))
                return null;
            System.ComponentModel.PropertyDescriptor Property = System.ComponentModel.TypeDescriptor.GetProperties(item)[field];
            return Property == null ? null : Property.GetValue(item);
        }

        private static void WriteRow(StreamWriter writer, System.Collections.Generic.IEnumerable<string> values)
        {
            writer.Write("<Row>");
            foreach (string Value in values)
                writer.Write("<Cell><Data ss:Type=\"String\">" + SecurityElement.Escape(Value ?? "") + "</Data></Cell>");
            writer.WriteLine("</Row>");
        }

        protected override void OnItemsSourceChanged(object newValue)
        {
            Grid.ItemsSource = newValue as IEnumerable;
        }

        protected override void OnSelectedItemChanged(object newValue)
        {
            if (Grid.SelectedItem != newValue)
                Grid.SelectedItem = newValue;
        }

        private GridViewColumn Find(DataGridColumn column)
        {
            return columns.FirstOrDefault(c => c.Column == column);
        }

        private void Raise<T>(EventHandler<T> handler, T args)
        {
            if (handler != null)
                handler(this, args);
        }

        private void Columns_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Grid.Columns.Clear();
            foreach (GridViewColumn Column in columns)
                Grid.Columns.Add(Column.Column);
        }

        private void Grid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selection changes of controls inside the cells pass by the grid too.
            if (e.OriginalSource != Grid)
                return;
            SelectedItem = Grid.SelectedItem;
            Raise(SelectionChanged, new SelectionChangeEventArgs());
        }

        private void Grid_CurrentCellChanged(object sender, EventArgs e)
        {
            GridViewColumn Old = LastColumn;
            LastColumn = Find(Grid.CurrentColumn);
            Raise(CurrentCellChanged, new GridViewCurrentCellChangedEventArgs { OldCell = Old == null ? null : new GridViewCell(Old, null) });
        }

        /// <summary>A DataGrid whose rows are GridViewRows.</summary>
        private class RowGrid : DataGrid
        {
            protected override DependencyObject GetContainerForItemOverride()
            {
                return new GridViewRow();
            }
        }
    }
}

namespace Telerik.Windows.Controls.GridView
{
    public enum GroupRenderMode
    {
        Flat
    }

    /// <summary>A cell of a column, as the column's element is made for it.</summary>
    public class GridViewCell : ContentControl
    {
        public GridViewCell(GridViewColumn column, object content)
        {
            Column = column;
            Content = content;
        }

        public GridViewColumn Column { get; private set; }
    }

    public class GridViewRow : DataGridRow
    {
    }

    public class GridViewHeaderCell : ContentControl
    {
    }

    public class RowLoadedEventArgs : EventArgs
    {
        public GridViewRow Row { get; internal set; }
    }

    /// <summary>Groups the rows by a column.</summary>
    public class ColumnGroupDescriptor : IGroupDescriptor
    {
        public GridViewColumn Column { get; set; }
    }
}
