/*
 * Extends the WPF DataGrid with fixed defaults (read-only, single full-row selection, no generated
 * columns, hidden scrollbars, recycling virtualization) and builds its columns from field names
 * through the AddColumnsPara overloads, recording report metadata in ListOfColumn. Typed keys
 * drive a type-ahead search on the current column. Setting UsedForAccountOpporation turns the grid
 * into an editable entry grid: Return and Tab walk across cells and commit rows, and Delete
 * removes the selected item from a ListCollectionView after confirmation, adding it to
 * DeletedRows. Commit events are re-raised later on the dispatcher as RowEditEnded and
 * CellEditEnded. The grid also holds a stored-procedure parameter list and a query string for
 * callers, and can colour rows from one field's value.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Microsoft.Windows.Controls;

using System.Linq;
using System.Windows.Threading;
using System.Collections;
using SL_EAL;

namespace TalmeRix
{
    public class DataGrid : System.Windows.Controls.DataGrid
    {
        public delegate void EnterKeyCall();
        private bool _disposed = false;
        /// <summary>
        /// When set, Return in OnKeyDown calls this delegate, marks the key handled and skips the
        /// base grid's key handling entirely.
        /// </summary>
        public EnterKeyCall EnterKeyFun;
        /// <summary>
        /// Collects every item removed through either Delete-key path before it leaves the view;
        /// nothing in this class clears it.
        /// </summary>
        public  List<object> DeletedRows = new List<object>();
        public object ContextMenuObject {
            get;
            set;
        }


        /// <summary>
        /// Field name read from each row's data by DataGrid_LoadingRow; _ColorConversion below
        /// gates whether it is used at all.
        /// </summary>
        private string _ColorConvrsionColumn;

        public string eDataGridFor {
            get;
            set;
        }
        public int MinRows {
            get;
            set;
        }
        /// <summary>
        /// Parameter entries built by AddSpPara and handed out as the same list instance by
        /// GetEntityOfSpPara.
        /// </summary>
        private List<EAL> ObjE = new List<EAL>();
        /// <summary>
        /// Report column descriptions added by AddColumnsPara when IsOnReport is true; names keep
        /// any backticks that the binding path drops.
        /// </summary>
        public List<REAL> ListOfColumn = new List<REAL>();
        public bool SetSearch {
            get;
            set;
        }
        /// <summary>
        /// Type-ahead buffer: OnKeyDown appends each key's text and searches with the whole buffer
        /// as a prefix, so typing "b" then "e" looks for "be".
        /// </summary>
        public string SearchText="";
        private int LastSearchIndex = 0;
        /// <summary>
        /// Focused element remembered on Shift+Escape so DataGrid_GotKeyboardFocus can put focus
        /// back on the same cell when the grid is re-entered.
        /// </summary>
        private IInputElement lastDataGridFocus = null;

        /// <summary>
        /// Last current-column display index seen by SetFoucs, kept between calls so focus returns
        /// to the same column; -1 is read as column 0.
        /// </summary>
        private int selectedcolumnindex = 0;

        /// <summary>
        /// Only SetQuery can change this, because the setter is private.
        /// </summary>
        public string Query {
            get;
            private set;
        }
        public object FilteringObject {
            get;
            set;
        }
        private bool _ColorConversion = false;

        private bool IsAccounDataGrid;
        public event CompletedHandler RowEditEnded;
        public event CellCompletedHandler CellEditEnded;
        /// <summary>
        /// Defaults suit a browse-only list; UsedForAccountOpporation later relaxes read-only and
        /// sorting for entry grids.
        /// </summary>
        public DataGrid() {

            HeadersVisibility = DataGridHeadersVisibility.All;
            ClipboardCopyMode = DataGridClipboardCopyMode.IncludeHeader;
            SetSearch = true;
            this.IsTextSearchEnabled = true;
            this.IsReadOnly = true;
            CanUserAddRows = false;
            CanUserDeleteRows = false;            
            AutoGenerateColumns = false;
            SelectionUnit = DataGridSelectionUnit.FullRow;
            CanUserSortColumns = true;
            SelectionMode = DataGridSelectionMode.Single;
            CanUserResizeColumns = true;
            this.IsTabStop = true;
            HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
            VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
            this.SetValue(KeyboardNavigation.TabNavigationProperty, KeyboardNavigationMode.Local);
            this.SetValue(VirtualizingStackPanel.IsVirtualizingProperty, true);
            // Recycling means rows scrolled out of view have no container, which is why SetFoucs
            // may have to scroll before it can find a row.
            this.SetValue(VirtualizingStackPanel.VirtualizationModeProperty, VirtualizationMode.Recycling);
            DefineEvents();
            this.Background = new SolidColorBrush(Colors.WhiteSmoke);
            
        }

        /// <summary>
        /// DataGrid_KeyDown is attached to KeyDown here for every grid; UsedForAccountOpporation
        /// attaches it to PreviewKeyDown as well.
        /// </summary>
        void DefineEvents() {
            // Registers the grid with DataGridIsInEditModeTracker so the key handlers can ask
            // GetIsInEditMode whether a cell is being edited.
            DataGridIsInEditModeTracker.SetProcessIsInEditMode(this, true);
            this.RowEditEnding += DataGrid_RowEditEnding;
            this.KeyDown += new KeyEventHandler(DataGrid_KeyDown);
            this.MouseLeftButtonUp += CustomGrid_MouseLeftButtonUp;
            this.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(DataGrid_GotKeyboardFocus);
            this.PreviewKeyDown += new KeyEventHandler(DataGrid_PreviewKeyDown);
        }
        /// <summary>
        /// Compares headers trimmed and lower-cased and returns the position in Columns, not the
        /// display index; columns with null headers still advance the count. Example: headers
        /// "Name", null, " Qty " and input "qty" return 2. Throws when nothing matches.
        /// </summary>
        public int GetIndexOfHeader(string Header) {
            int count = 0;
            foreach (var item in Columns) {
                if (item.Header != null) {
                    if (item.Header.ToString().ToLower().Trim() == Header.ToString().Trim().ToLower()) {
                        return count;
                    }
                }
                count++;
            }
            throw new Exception("Header Not Found :" + Header);
        }
        
        void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e) {

            try {
                // Every key rule below applies only to grids set up through
                // UsedForAccountOpporation.
                if (UsedForAccountOpporation == false) {
                    return;
                }

                bool _isInEditMode = DataGridIsInEditModeTracker.GetIsInEditMode(this);

                if (!_isInEditMode) {

                    // Shift+Escape leaves the grid backwards but remembers the focused cell for
                    // the return trip.
                    if (Keyboard.Modifiers == ModifierKeys.Shift && e.Key == Key.Escape) {

                        lastDataGridFocus = Keyboard.FocusedElement;
                        this.MoveFocus(new TraversalRequest(FocusNavigationDirection.Previous));
                        e.Handled = true;
                    } else if (Keyboard.Modifiers == ModifierKeys.None && e.Key == Key.Escape) {
                        // Plain Escape forgets any remembered cell, moves focus to the last
                        // element and then one step further, and scrolls the list back to the top.
                        lastDataGridFocus = null;

                        this.MoveFocus(new TraversalRequest(FocusNavigationDirection.Last));
                       ( Keyboard.FocusedElement as FrameworkElement).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                        // Selecting row 0 only serves to scroll the top into view; the selection
                        // is then cleared to -1.
                        this.SelectedIndex = 0;

                        ScrollIntoView(this.SelectedItem);
                        this.SelectedIndex = -1;

                        e.Handled = true;
                    } else if (e.Key == Key.Return) {
                        // Return outside edit mode starts editing the current cell instead of
                        // moving to the next row.
                        BeginEdit();
                        e.Handled = true;
                    }

                } else {

                    // Shift+Tab abandons the edit; the key is not marked handled, so the grid's
                    // normal Shift+Tab navigation still runs.
                    if (e.Key == Key.Tab && Keyboard.Modifiers == ModifierKeys.Shift) {
                        CancelEdit();
                      
                    } else if ((e.Key == Key.Return || e.Key == Key.Tab) && Keyboard.Modifiers == ModifierKeys.None) {
                        if (CurrentColumn!=null) {

                            // Not on the last displayed column: step focus to the next cell and
                            // begin editing it.
                            if (this.CurrentColumn.DisplayIndex != (Columns.Count - 1)) {
                                ( Keyboard.FocusedElement as FrameworkElement ).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                                // If the current column still reports display index 0 after the
                                // first step, focus is moved once more before editing starts.
                                if (CurrentColumn.DisplayIndex == 0 && Columns.Count>1)
                                    ( Keyboard.FocusedElement as FrameworkElement ).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                                BeginEdit();
                            } else {
                                // On the last column the row is finished: commit it, advance one
                                // row and return to the first column. Example: three columns,
                                // editing display index 2 of row 4, so the row commits and row 5
                                // is selected.
                                CommitEdit();
                                try {
                                    var item = CurrentCell;
                                    
                                    
                                    DataGridRow editedRow = (DataGridRow)ItemContainerGenerator.ContainerFromItem(item.Item);

                                    // Raises RowEditEnding by hand with Commit so
                                    // DataGrid_RowEditEnding runs and RowEditEnded reaches
                                    // listeners as for a normal commit.
                                    this.OnRowEditEnding(new DataGridRowEditEndingEventArgs(editedRow, DataGridEditAction.Commit));
                                    this.SelectedIndex += 1;
                                    // Deferred so the focus move and column reset run after the
                                    // selection change has been processed.
                                    Dispatcher.BeginInvoke(new Action(() => {
                                        ( Keyboard.FocusedElement as FrameworkElement ).MoveFocus(new TraversalRequest(FocusNavigationDirection.Down));
                                        this.CurrentColumn = Columns[0];
                                    }));
                                } catch (Exception eg) {
                                    
                                }
                            }
                        }
                        // Return and Tab are always consumed in edit mode, even when there is no
                        // current column.
                        e.Handled = true;
                    }
                }
            } catch (Exception ex) {
                System.Windows.MessageBox.Show("Preview Key Down - Data Grid: " + ex.Message);
            }
        }
        /// <summary>
        /// Finds the cell at the remembered column in the selected row, or in row 0 when nothing is
        /// selected, and gives it logical focus inside the grid. Returns true only when such a cell
        /// container exists; errors are shown in a message box and give false.
        /// </summary>
        public bool SetFoucs() {
            try {
                DataGridCell cell = null;

                // The current column wins; otherwise the column index from an earlier call is
                // reused.
                if (CurrentColumn != null)
                    selectedcolumnindex = CurrentColumn.DisplayIndex;

                if (SelectedCells.Count == 0) {
                    DataGridRow row1 = (DataGridRow)ItemContainerGenerator.ContainerFromIndex(0);
                    if (row1 != null) {
                        DataGridCellsPresenter cp = DataGridHelper.GetVisualChild<DataGridCellsPresenter>(row1);
                        cell = (DataGridCell)cp.ItemContainerGenerator.ContainerFromIndex(selectedcolumnindex == -1 ? 0 : selectedcolumnindex);
                    }
                } else {
                    // With full-row selection SelectedCells holds one entry per column of the
                    // selected row, so indexing by the current column's display index picks that
                    // row's cell.
                    var item = (CurrentColumn != null) ? SelectedCells[CurrentColumn.DisplayIndex] : SelectedCells[0];
                    DataGridRow row = (DataGridRow)ItemContainerGenerator.ContainerFromItem(item.Item);
                   
                    // A null container means the row is virtualized away; layout is forced and the
                    // row scrolled into view so a container is generated.
                    if (row == null) {
                        UpdateLayout();

                        ScrollIntoView(this.Items[SelectedIndex]);

                        row = (DataGridRow)ItemContainerGenerator.ContainerFromIndex(SelectedIndex);
                    }
                    
                    if (row != null) {
                       
                        DataGridCellsPresenter cp = DataGridHelper.GetVisualChild<DataGridCellsPresenter>(row);
                        cell = (DataGridCell)cp.ItemContainerGenerator.ContainerFromIndex(selectedcolumnindex == -1 ? 0 : selectedcolumnindex);
                    }
                }

                if (cell != null) {
                    // Sets logical focus within the grid's focus scope, which keyboard focus
                    // follows when the grid holds it.
                    FocusManager.SetFocusedElement(this, cell);
                    return true;
                }
               
                return false;
            } catch (Exception ex) {
                System.Windows.MessageBox.Show("Set Focus - Data Grid: " + ex.Message);
              
                return false;
            }
        }
        /// <summary>
        /// Acts only when the grid has items and focus lands on the grid itself or on a cell coming
        /// from outside the cells. It restores a cell remembered by Shift+Escape, otherwise
        /// SetFoucs picks one, and marks the event handled only if a cell got focus.
        /// </summary>
        void DataGrid_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) {
            try {
                if (Items.Count > 0 && ( e.NewFocus is DataGrid || ( e.NewFocus is DataGridCell && !( e.OldFocus is DataGridCell ) )) ) {

                    if (lastDataGridFocus != null) {
                        FocusManager.SetFocusedElement(this, lastDataGridFocus);
                        lastDataGridFocus = null;
                        e.Handled = true;
                        return;
                    }

                    e.Handled = SetFoucs();
                }
            } catch (Exception ex) {
                System.Windows.MessageBox.Show("Set Focus - Data Grid: " + ex.Message);
            }
        }
        /// <summary>
        /// Handles type-ahead search on the current column, the EnterKeyFun callback and Delete for
        /// account grids, then passes other keys to the base grid.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e) {
           
           
                // Navigation and editing keys in this list end a search, so the next letter starts
                // a new prefix.
                if (e.Key.In(Key.Up, Key.Down, Key.End, Key.Return, Key.Divide,
                    Key.Right, Key.Left,
                    Key.Prior, Key.Next, Key.Back,
                    Key.LeftAlt, Key.RightAlt, Key.Home, Key.Tab)) {
                    SearchText = "";
                }

                if (SetSearch) {
                    // The key's text from Comman.KeyConvertToString is appended even for the reset
                    // keys above.
                    string Keystring = Comman.KeyConvertToString(e.Key);
                    SearchText += Keystring;
                    
                    if (SearchText.Trim() != "") {
                        int Index = 0;
                        bool Found = false;

                        // Searching needs an ItemsSource and a current column whose clipboard
                        // binding is a Binding with a path; rows are matched on the value
                        // SelfDataObject.GetFieldValue returns for that path. Example: rows
                        // "Apple", "Banana", "Berry" with "b" select index 1.
                        if (this.ItemsSource != null) {

                            foreach (object item in this.Items) {
                                if (item != null) {
                                    if (CurrentColumn != null && CurrentColumn.ClipboardContentBinding != null) {
                                        string Path = ( CurrentColumn.ClipboardContentBinding as System.Windows.Data.Binding ).Path.Path;
                                        // The first matching row in display order wins, so
                                        // repeated letters do not cycle through duplicate matches.
                                        if (SelfDataObject.GetFieldValue(item, Path,"").ToString().ToLower().StartsWith(SearchText.ToLower())) {
                                            this.SelectedIndex = Index;
                                            LastSearchIndex++;
                                            ScrollIntoView(this.SelectedItem, CurrentColumn);
                                            SetFoucs();

                                            Found = true;
                                            break;
                                        }
                                    }
                                }
                                Index++;
                            }
                        }
                        // A prefix with no match clears the buffer, so the next key starts a fresh
                        // search.
                        if (!Found) {
                            LastSearchIndex = 0;
                            SearchText = "";
                        }
                    }
                }
                // EnterKeyFun takes over Return completely; base.OnKeyDown is not called for it.
                if (e.Key == Key.Return && EnterKeyFun != null) {
                    e.Handled = true;
                    EnterKeyFun();
                } else {
                    // This Delete path works only for account grids whose ItemsSource is already a
                    // ListCollectionView; DataGrid_KeyDown also covers plain lists.
                    if (_AllowedToDeleteKey) {
                        if (e.Key == Key.Delete && UsedForAccountOpporation) {
                            ListCollectionView SLV = this.ItemsSource as ListCollectionView;
                            if (SLV != null) {
                                // ListCollectionView refuses Remove while an edit or add is
                                // pending, so those are cancelled first.
                                if (!SLV.CanRemove) {
                                    if (SLV.CanCancelEdit)
                                        SLV.CancelEdit();
                                    if (SLV.CanAddNew)
                                        SLV.CancelNew();
                                }
                                if (SLV.CanRemove) {
                                    MessageBoxResult result = Microsoft.Windows.Controls.MessageBox.Show("Do You Want to Delete Current Row. Once It Deleted,can't Retrive back?", "Warning?", MessageBoxButton.YesNo);
                                    this.Focus();
                                    if ((result == MessageBoxResult.Yes)) {
                                        ListCollectionView SLVR = this.ItemsSource as ListCollectionView;
                                        if (SLVR != null) {
                                            if (SLVR.CanRemove) {
                                                int RowIndex = this.SelectedIndex;
                                                DeletedRows.Add(this.SelectedItem);
                                                SLVR.Remove(this.SelectedItem);

                                                    // Selection moves to the row above the deleted one;
                                                    // deleting row 0 gives -1 and clears the selection.
                                                    this.SelectedIndex = RowIndex - 1;
                                            } else
                                            {
                                                Microsoft.Windows.Controls.MessageBox.Show("You can't Delete This Current Row", "Message", MessageBoxButton.OK);
                                                return;
                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }
                    // Keys other than a Return consumed by EnterKeyFun reach the base grid after
                    // the handling above.
                    base.OnKeyDown(e);
                }
         }
        /// <summary>
        /// A non-empty name turns row colouring on and hooks LoadingRow; an empty string only turns
        /// it off and leaves the old name stored.
        /// </summary>
        public string ColorConversionColumn {
            get {
                return _ColorConvrsionColumn;
            }
            set {
                if (value == "") {
                    _ColorConversion = false;
                } else {
                    _ColorConversion = true;
                    _ColorConvrsionColumn = value;
                    this.LoadingRow += DataGrid_LoadingRow;
                }
            }
        }
        /// <summary>
        /// Runs as each row container is prepared, including recycled ones, so every branch must
        /// set or clear Foreground to keep a previous row's colour from remaining.
        /// </summary>
        void DataGrid_LoadingRow(object sender, DataGridRowEventArgs e) {
            if (_ColorConversion && _ColorConvrsionColumn != "") {
                var dg = e.Row.DataContext;

                if (dg != null) {
                    string Value = SelfDataObject.GetFieldValue(dg, _ColorConvrsionColumn, "").ToString().ToLower();
                        if(Value!=null)
                    Value = Value.Trim();
                    // The column name selects the rule: debit/credit fields colour "cr" red and
                    // any other value green; quantity fields colour by sign.
                    switch ( _ColorConvrsionColumn.ToLower()) {
                        case "acclcrdb":
                        case "crdb":
                        case "dbcr":
                        case "clcrdb":
                            if ( Value == "cr" ) { e.Row.Foreground = Brushes.Red; } else { e.Row.Foreground = Brushes.Green; }
                            break;
                        case "cl_qty":
                        case "clqty":
                            // A negative quantity is red and zero is green. Positive rows return
                            // to the default foreground.
                            if ( Comman.ToFloat(Value) < 0 ) { e.Row.Foreground = Brushes.Red; } else if ( Comman.ToFloat(Value) == 0 ) e.Row.Foreground = Brushes.Green; else e.Row.ClearValue(DataGridRow.ForegroundProperty);
                            break;
                    }
                }
            }
           
        }
        /// <summary>
        /// Removes columns one at a time from the front until none are left.
        /// </summary>
        public void RemoveAllColumns() {
            if (this != null) {
                while (this.Columns.Count > 0) {
                    this.Columns.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// The checkbox binds to ColumnName with default binding settings; unlike AddColumnsPara it
        /// adds nothing to ListOfColumn.
        /// </summary>
        public void AddCheckBox(string ColumnName,string ColumnHeader,double ColumnWidth) {
            DataGridCheckBoxColumn nw = new DataGridCheckBoxColumn();
            Binding bd = SetBinding(ColumnName);
            
            nw.Header = ColumnHeader;
            nw.Binding =bd;
            nw.Width = new DataGridLength(ColumnWidth);
            this.Columns.Add(nw);
        }
        /// <summary>
        /// IsOnReport decides whether the column is added to ListOfColumn.
        /// </summary>
        public void AddColumnsPara(string ColumnName, string ColumnHeader,bool IsOnReport) {
            // Defaults: width 100, string type, OneWay, left alignment, no total and no formula.
            AddColumnsPara(ColumnName, ColumnHeader, 100, EntityDataType.String, BindingMode.OneWay, HorizontalAlignment.Left, false, "",IsOnReport);
        }
        /// <summary>
        /// Overloads without IsOnReport reach the main overload with IsOnReport true, so their
        /// columns always go into ListOfColumn.
        /// </summary>
        public void AddColumnsPara(string ColumnName, string ColumnHeader) {
            AddColumnsPara(ColumnName, ColumnHeader, 100, EntityDataType.String, BindingMode.OneWay, HorizontalAlignment.Left, false,"");
        }
        public void AddColumnsPara(string ColumnName, string ColumnHeader, EntityDataType DataType, BindingMode Bm) {
            AddColumnsPara(ColumnName, ColumnHeader, 100, DataType,Bm, HorizontalAlignment.Left, false,"");
        }
        public void AddColumnsPara(string ColumnName, string ColumnHeader, HorizontalAlignment Ali, BindingMode Bm) {
            AddColumnsPara(ColumnName, ColumnHeader, 100, EntityDataType.String, Bm, Ali, false,"");
        }
        public void AddColumnsPara(string ColumnName, string ColumnHeader, BindingMode bm) {
            AddColumnsPara(ColumnName, ColumnHeader, 100, EntityDataType.String, bm, HorizontalAlignment.Left, false, "");
        }
        public void AddColumnsPara(string ColumnName, string ColumnHeader, double Width) {
            AddColumnsPara(ColumnName, ColumnHeader, Width, EntityDataType.String, BindingMode.OneWay, HorizontalAlignment.Left, false, "");
        }
        public void AddColumnsPara(string ColumnName, string ColumnHeader, EntityDataType DataType) {
            AddColumnsPara(ColumnName, ColumnHeader, 100, DataType, BindingMode.OneWay,HorizontalAlignment.Left, false,"");
        }
        public void AddColumnsPara(string ColumnName, string ColumnHeader, EntityDataType DataType,bool IsOnReport) {
            AddColumnsPara(ColumnName, ColumnHeader, 100, DataType, BindingMode.OneWay, HorizontalAlignment.Left,false, "",IsOnReport);
        }
        public void AddColumnsPara(string ColumnName, string ColumnHeader, double ColumnWidth, EntityDataType DataType) {
            AddColumnsPara(ColumnName, ColumnHeader, ColumnWidth, DataType, BindingMode.OneWay,HorizontalAlignment.Left,false, "" );
        }
        public void AddColumnsPara(string ColumnName, string ColumnHeader, double ColumnWidth, EntityDataType DataType, BindingMode Mode,HorizontalAlignment Align) {
            AddColumnsPara(ColumnName, ColumnHeader, ColumnWidth, DataType, Mode, Align, false,"");
        }
        public void AddColumnsPara(string ColumnName, string ColumnHeader, double ColumnWidth, EntityDataType DataType, BindingMode Mode, HorizontalAlignment Align, bool TotalRequired) {
            AddColumnsPara(ColumnName, ColumnHeader, ColumnWidth, DataType, Mode, Align, TotalRequired, "",true);
           
        }
        public void AddColumnsPara(string ColumnName, string ColumnHeader, double ColumnWidth, EntityDataType DataType, BindingMode Mode, HorizontalAlignment Align, bool TotalRequired, string TotalFormula) {
            AddColumnsPara(ColumnName, ColumnHeader, ColumnWidth, DataType, Mode, Align, TotalRequired, TotalFormula,true);

        }
        /// <summary>
        /// Records the report entry first, then builds a text column bound to ColumnName with a
        /// converter and cell style chosen by DataType.
        /// </summary>
        public void AddColumnsPara(string ColumnName, string ColumnHeader, double ColumnWidth, EntityDataType DataType, BindingMode Mode, HorizontalAlignment Align, bool TotalRequired, string TotalFormula,bool IsOnReport) {
            if (IsOnReport) {
                // A blank TotalFormula uses the REAL constructor without a formula.
                if (TotalFormula.Trim() != "")
                    ListOfColumn.Add(new REAL(ColumnName, ColumnHeader, ColumnWidth, DataType, TotalRequired, TotalFormula));
                else
                    ListOfColumn.Add(new REAL(ColumnName, ColumnHeader, ColumnWidth, DataType, TotalRequired ));
            }
            // Backticks are stripped only from the binding path; the ListOfColumn entry above
            // keeps the original name.
            if (ColumnName.Contains("`")) ColumnName = ColumnName.Replace("`", "");
            DataGridTextColumn dg = new DataGridTextColumn();
            Binding bd = SetBinding(ColumnName);
            bd.Mode = Mode;

            dg.Header = ColumnHeader;
            dg.Binding = bd;
            // PropertyChanged pushes each edit to the source as it is typed rather than when the
            // cell loses focus.
            bd.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;

            // OneWay columns are made read-only so they cannot be edited even in account grids.
            if (Mode == BindingMode.OneWay)
                dg.IsReadOnly = true;
            // Dates are shown through DateTimeConverter with the "DD-MM-YYYY" parameter.
            if (DataType == EntityDataType.DateTime) {
                bd.Converter = new DateTimeConverter();
                bd.ConverterParameter = "DD-MM-YYYY";
            } else if (DataType.In(EntityDataType.UnitDecimal)) {
                dg.CellStyle = (Style)Application.Current.Resources["RightDataGridCellStyle"];
                    bd.Converter = new UnitDecimalConverter();
            }else  if(DataType.In( EntityDataType.Decimal,EntityDataType.Numeric,EntityDataType.DefaultDecimal))
            {
                dg.CellStyle = (Style)Application.Current.Resources["RightDataGridCellStyle"];
                if (DataType.In(EntityDataType.Decimal,EntityDataType.DefaultDecimal))
                    bd.Converter = new DecimalConverter();
                }
                this.Columns.Add(dg);
        }

        
        
        /// <summary>
        /// Any assignment, true or false, makes the grid editable, turns sorting off and enables
        /// row and column virtualization.
        /// </summary>
        public bool UsedForAccountOpporation {
            get {
                return IsAccounDataGrid;
            }
            set {
                IsAccounDataGrid = value;
                this.IsReadOnly = false;
                this.EnableColumnVirtualization = true;
                this.EnableRowVirtualization = true;
                this.CanUserSortColumns = false;
                this.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
                this.SetValue(VirtualizingStackPanel.IsVirtualizingProperty, true);               

                // Only true turns off type-ahead search and attaches the commit and preview Delete
                // handlers.
                if (IsAccounDataGrid) {
                    SetSearch = false;
                    this.CellEditEnding += DataGrid_CellEditEnding;
                    this.PreviewKeyDown += DataGrid_KeyDown;
                }
            }
        }

        private bool _AllowedToDeleteKey = true;
        public bool AllowedDeleteKey {
            get { return _AllowedToDeleteKey; }
            set { _AllowedToDeleteKey =value ; }
        }

        /// <summary>
        /// On commit, queues work at Background priority so it runs after the current edit
        /// handling: it commits the ListCollectionView edit, then raises CellEditEnded with the
        /// edited column.
        /// </summary>
        void DataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e) {
            if (e.EditAction == DataGridEditAction.Commit) {
                this.Dispatcher.BeginInvoke(new Action(() => {
                    try {
                        ListCollectionView SLV = this.ItemsSource as ListCollectionView;
                        // The view is committed only when ItemsSource is a ListCollectionView. Any
                        // exception here is swallowed.
                        if (SLV != null) SLV.CommitEdit();
                        DataGridCellEditEndedEventArgs dge = new DataGridCellEditEndedEventArgs();
                        dge.Column = e.Column;
                        if (CellEditEnded != null) CellEditEnded(this, dge);
                    } catch (Exception ex) {
                        
                    }
                }), System.Windows.Threading.DispatcherPriority.Background);
            }
        }

        /// <summary>
        /// Moves focus into the first focusable part of the editing element so typed keys go
        /// straight into the editor.
        /// </summary>
        protected override void OnPreparingCellForEdit(DataGridPreparingCellForEditEventArgs e) {
            e.EditingElement.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
            base.OnPreparingCellForEdit(e);
        }

        /// <summary>
        /// On commit, raises RowEditEnded with the row at Background priority, after the grid's own
        /// commit work; exceptions from listeners are swallowed.
        /// </summary>
        void DataGrid_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e) {
            if (e.EditAction == DataGridEditAction.Commit) {
                this.Dispatcher.BeginInvoke(new Action(() => {
                    try {
                        DataGridRowEditEndedEventArgs ea = new DataGridRowEditEndedEventArgs();
                        ea.Row = e.Row;
                        if (RowEditEnded != null) RowEditEnded(this, ea);
                    } catch (Exception ex) {                       
                    }
                }), System.Windows.Threading.DispatcherPriority.Background);
            }
        }

        /// <summary>
        /// Handles Delete for any source: a plain list is wrapped in a temporary ListCollectionView
        /// so the same remove rules apply.
        /// </summary>
        void DataGrid_KeyDown(object sender, KeyEventArgs e) {
            switch (e.Key) {
                case Key.Delete:
                    if (AllowedDeleteKey) {
                        // Delete while a cell is being edited is left to the editor.
                        bool _isInEditMode = DataGridIsInEditModeTracker.GetIsInEditMode(this);
                        if (_isInEditMode)
                            return;
                        ListCollectionView SLV = (this.ItemsSource as ListCollectionView);
                        bool Temp = false;
                        // Temp marks the wrapper so ItemsSource can be replaced by it only when a
                        // delete is confirmed.
                        if (SLV == null && this.ItemsSource!=null) {
                           
                            SLV = new ListCollectionView((this.ItemsSource as IList));
                            Temp = true;
                        }
                        if (SLV != null) {
                            // Pending edits or additions are cancelled first, because
                            // ListCollectionView refuses Remove while either is open.
                            if (!SLV.CanRemove) {
                                if (SLV.CanCancelEdit)
                                    SLV.CancelEdit();
                                if (SLV.CanAddNew)
                                    SLV.CancelNew();
                            }
                            if (SLV.CanRemove) {
                                MessageBoxResult result = Microsoft.Windows.Controls.MessageBox.Show("Do You Want to Delete Current Row. Once It Deleted,can't Retrive back?", "Warning?", MessageBoxButton.YesNo,MessageBoxImage.Question,MessageBoxResult.Yes);
                                // Marked handled once the question is asked, whether or not the
                                // user confirms.
                                e.Handled = true;
                                if ((result == MessageBoxResult.Yes)) {
                                    if (SLV != null) {

                                        this.Focus();
                                        if (SLV.CanRemove) {
                                            // Swapping in the wrapper makes the grid show the view
                                            // that the item is removed from.
                                            if (Temp) this.ItemsSource = SLV;
                                            int RowIndex = this.SelectedIndex;
                                            DeletedRows.Add(this.SelectedItem);
                                            SLV.Remove(this.SelectedItem);
                                            
                                            // Refresh rebuilds the view after the removal.
                                            SLV.Refresh();

                                            this.Focus();
                                            // Selection moves up one row; removing row 0 leaves
                                            // the grid without a selection.
                                            this.SelectedIndex = RowIndex - 1;
                                            
                                        } else {
                                            Microsoft.Windows.Controls.MessageBox.Show("You can't Delete This Current Row");
                                        }
                                    }
                                }

                            }
                           
                        }

                       
                    }
                    break;
            }
        }
        public event EventHandler<DataEventArgs> DoubleClick;
        private long m_lastTick = 0;
        /// <summary>
        /// Two left-button releases less than 2,310,000 ticks apart (0.231 seconds) raise
        /// DoubleClick with the clicked element.
        /// </summary>
        void CustomGrid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            if ((System.DateTime.Now.Ticks - m_lastTick) < 2310000) {
                if (this.DoubleClick != null) this.DoubleClick(this, new DataEventArgs(e.OriginalSource));
            }
            // The time is updated on every release, so a triple click raises DoubleClick twice.
            m_lastTick = System.DateTime.Now.Ticks;
        }
        void DataGrid_Unloaded(object sender, RoutedEventArgs e) {
            Dispose(true);
        }



        /// <summary>
        /// Each call appends an entry; repeated names are kept as separate entries.
        /// </summary>
        public void AddSpPara(string ParameterName, object ParamneterValue) {

            ObjE.Add(new EAL(ParameterName, ParamneterValue));
        }

        public void AddSpPara(string ParameterName, object ParamneterValue, EntityDataType ParameterType)
        {
            ObjE.Add(new EAL(ParameterName, ParamneterValue,ParameterType));
        }
        /// <summary>
        /// Empties the parameter list in place, so references from GetEntityOfSpPara see it empty
        /// too.
        /// </summary>
        public void RemoveAllSpPara() {
            if (ObjE != null) {
                while (ObjE.Count > 0) {
                    ObjE.Remove(ObjE[0]);
                }
            }
        }
        /// <summary>
        /// Changes only the first entry whose ColumnName matches exactly; no match changes nothing.
        /// </summary>
        public void ModiSpPara(string ColumnName, string ModifyColumnValue) {
            for (int L = 0; L < ObjE.Count; L++) {
                if (ObjE[L].ColumnName == ColumnName) {
                    ObjE[L].ModifyColumnValue(ModifyColumnValue);
                    break;
                }
            }
        }
        /// <summary>
        /// Returns the live list, not a copy, so callers' changes affect this grid's parameters.
        /// </summary>
        public List<EAL> GetEntityOfSpPara() {
            return ObjE;
        }
        /// <summary>
        /// Binding with only a path, so mode, converter and trigger are left to the caller.
        /// </summary>
        Binding SetBinding(string PropertyPathColumnName) {
            Binding B = new Binding();
            B.Path = new PropertyPath(PropertyPathColumnName);
            return B;
        }      
        /// <summary>
        /// Query becomes whatever Comman.SetQuery builds from the text and format.
        /// </summary>
        public void SetQuery(string eQuery,QueryFormat QueryType) {
            Query = Comman.SetQuery(eQuery, QueryType);
        }

        /// <summary>
        /// ItemsSource is released when the grid's form is cleared for good (eComman.ResetForm with
        /// ClearBinding), not on Unloaded, so a grid shown again keeps its rows. Later calls do
        /// nothing once _disposed is set.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            // Releases the rows and the held objects; the disposing flag does not change what is
            // released.
            if (!_disposed) {
                this.ItemsSource = null;
                ContextMenuObject = null;
                FilteringObject = null;
                GC.SuppressFinalize(this);
                _disposed = true;
            }
        }
        public void Dispose() {
            Dispose(true);
        }
    }
}
