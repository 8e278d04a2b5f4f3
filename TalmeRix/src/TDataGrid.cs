/*
 * Extends the RadGridView grid with defaults for a read-only, single-selection list, and with
 * helpers that build columns at run time. Most cell and edit templates are assembled as XAML
 * strings and parsed with XamlReader. Keyboard overrides add type-ahead search on the current
 * column. Assigning UsedForAccountOpporation turns the grid into an editable entry grid: Enter and
 * Tab then walk the editable cells, new rows are appended at the end, and Delete asks before it
 * removes a row and records it in DeletedRows. IsGridEditing is kept by the edit events and read
 * by the key handlers to tell typing inside a cell from moving between cells. The grid also
 * collects report column descriptions (REAL) and parameter entries (EAL) for callers to read back.
 */
using SL_EAL;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Xml;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using SelectionMode = System.Windows.Controls.SelectionMode;

namespace TalmeRix
{
	/// <summary>
	/// The base class handles rendering and editing. This class adds configuration and key
	/// handling, and keeps per-grid lists that callers fill and read back.
	/// </summary>
	public class TDataGrid : RadGridView
	{
		/// <summary>
		/// Several names share a value: AutoComboBox and AutoTComboBox equal AutoDataBox, eComboBox
		/// equals TComboBox, and ParaText equals TextBox. The switches in AddEditableColumn and
		/// CellEditTemplate therefore handle each alias exactly as its target; for example, passing
		/// ParaText builds a plain TextBox-bound column.
		/// </summary>
		public enum EditableElement
		{
			None,
			AutoDataBox,
			AutoDataBoxGuj,
			AutoDataBoxHindi,
			TextBox,
			TextBoxGuj,
			TextBoxHindi,
			ComboBox,
			TComboBox,
			DatePicker,
			AutoComboBox = AutoDataBox,
			AutoTComboBox = AutoDataBox,
			eComboBox = TComboBox,
			ParaText = TextBox
		}

		/// <summary>
		/// Signature of the callback that OnKeyDown invokes in place of normal Enter handling.
		/// </summary>
		public delegate void EnterKeyCall();

		/// <summary>
		/// Selects which resources and converter text CellEditTemplate puts into an edit template.
		/// ExtraData equals None and xEntDataType equals TextAlignProvider, so the latter builds a
		/// TextAlignProvider item source. Values without a case in CellEditTemplate, such as
		/// DecimalConverter or CrDbProvider, add nothing to the template.
		/// </summary>
		public enum LocalStaticResource
		{
			None,
			CommanConverterMehod,
			DecimalConverter,
			UnitDecimalConverter,
			DateTimeConverter,
			DiscountProvider,
			ColorProivder,
			RateTypeProvider,
			TextAlignProvider,
			CrDbProvider,
			ExtraData = None,
			xEntDataType = TextAlignProvider
		}

		/// <summary>
		/// When set, Enter is marked handled and this delegate runs instead of the base grid's key
		/// handling.
		/// </summary>
		public TDataGrid.EnterKeyCall EnterKeyFun;

		/// <summary>
		/// Makes Dispose(bool) run its body once, however many times it is called.
		/// </summary>
		private bool _disposed;

		/// <summary>
		/// Field name read from each row's data object to choose the row's text color; see
		/// TDataGrid_RowLoaded.
		/// </summary>
		private string _ColorConvrsionColumn;

		/// <summary>
		/// Backing field for UsedForAccountOpporation. The key overrides check it to switch between
		/// list behavior and entry behavior.
		/// </summary>
		private bool IsAccounDataGrid;

		public string eDataGridFor { get; set; }

		public int MinRows { get; set; }

		public bool SetSearch { get; set; }

		/// <summary>
		/// Holds whatever Comman.SetQuery returns for the last SetQuery call.
		/// </summary>
		public string Query { get; private set; }

		/// <summary>
		/// Position of the selected item within Items, the grid's current view, so it follows sort
		/// and filter order rather than the source list. It is -1 when nothing is selected.
		/// </summary>
		public int SelectedIndex
		{
			get
			{
				int result;
				if (this.SelectedItem != null)
				{
					result = base.Items.IndexOf(this.SelectedItem);
				}
				else
				{
					result = -1;
				}
				return result;
			}
			// Setting -1, or an index at or beyond Items.Count, leaves the current selection
			// unchanged; this setter never clears the selection.
			set
			{
				if (value != -1 && this.Items != null && this.Items.Count > value)
				{
					this.SelectedItem = this.Items[value];
				}
			}
		}

		/// <summary>
		/// Write-only. True hides the group panel and disables filtering; false changes nothing.
		/// </summary>
		public bool SimpleGrid
		{
			set
			{
				if (value)
				{
					base.ShowGroupPanel = false;
					this.IsFilteringAllowed = false;
				}
			}
		}

		/// <summary>
		/// Items removed with the Delete key are appended here before removal, in deletion order,
		/// so a caller can act on them after editing.
		/// </summary>
		public List<object> DeletedRows = new List<object>();

		/// <summary>
		/// Parameter entries built by AddSpPara, in the order added. GetEntityOfSpPara hands this
		/// same list out.
		/// </summary>
		private List<EAL> ObjE = new List<EAL>();

		/// <summary>
		/// Report column descriptions added by AddColumnsPara when IsOnReport is true. Its Count
		/// also decides which column gets the record-count footer.
		/// </summary>
		public List<REAL> ListOfColumn = new List<REAL>();

		/// <summary>
		/// Characters typed since the last navigation key or failed match. OnKeyDown matches rows
		/// against this text.
		/// </summary>
		public string SearchText = "";

		/// <summary>
		/// True between BeginningEdit and CellEditEnded or RowEditEnded. The Enter, Tab and Escape
		/// handling in OnPreviewKeyDown depends on it.
		/// </summary>
		public bool IsGridEditing = false;

		/// <summary>
		/// When true, AddEditableColumn leaves each column's width at the grid default instead of a
		/// star width.
		/// </summary>
		public bool SetWidthAuto = false;

		/// <summary>
		/// Element that had keyboard focus when Shift+Escape was pressed; plain Escape sets it back
		/// to null.
		/// </summary>
		private IInputElement lastDataGridFocus = null;

		private bool _ColorConversion = false;

		private bool _AllowedToDeleteKey = true;

		/// <summary>
		/// Tick count of the previous left-button release, compared by CustomGrid_MouseLeftButtonUp
		/// to detect a double click.
		/// </summary>
		private long m_lastTick = 0L;

		private int LastSearchIndex = 0;

		/// <summary>
		/// The defaults give a read-only list with sorting, column resizing and footers, single
		/// selection, and no user insert or delete. UsedForAccountOpporation later overrides
		/// several of them.
		/// </summary>
		public TDataGrid()
		{
			base.ShowColumnFooters = true;
			base.ShowGroupFooters = true;
			base.IsTabStop = true;
			base.ShowColumnHeaders = true;
			base.ShowGroupPanel = false;
			base.GridLinesVisibility = GridLinesVisibility.Both;
			base.AutoExpandGroups = true;
			// A copy places header and footer text on the clipboard together with the selected
			// cells.
			base.ClipboardCopyMode = GridViewClipboardCopyMode.Cells | GridViewClipboardCopyMode.Header | GridViewClipboardCopyMode.Footer;
			this.SetSearch = true;
			base.IsReadOnly = true;
			base.CanUserInsertRows = false;
			base.CanUserDeleteRows = false;
			base.AutoGenerateColumns = false;
			base.SelectionUnit = GridViewSelectionUnit.Mixed;
			base.CanUserSortColumns = true;
			base.SelectionMode = SelectionMode.Single;
			base.CanUserResizeColumns = true;
			// Local tab navigation keeps Tab cycling inside the grid instead of passing through it
			// in the window order.
			base.SetValue(KeyboardNavigation.TabNavigationProperty, KeyboardNavigationMode.Local);
			base.GroupRenderMode = GroupRenderMode.Flat;
			base.EnableColumnVirtualization = true;
			base.EnableRowVirtualization = true;
			base.ScrollMode = ScrollUpdateMode.RealTime;
			// Handlers are attached in the constructor so IsGridEditing is tracked from the first
			// edit onward.
			this.DefineEvents();
		}

		private void DefineEvents()
		{
			base.KeyDown += new KeyEventHandler(this.DataGrid_KeyDown);
			// These three handlers are the only writers of IsGridEditing: BeginningEdit sets it,
			// and either end event clears it.
			base.BeginningEdit += new EventHandler<GridViewBeginningEditRoutedEventArgs>(this.TDataGrid_BeginningEdit);
			base.CellEditEnded += new EventHandler<GridViewCellEditEndedEventArgs>(this.TDataGrid_CellEditEnded);
			base.RowEditEnded += new EventHandler<GridViewRowEditEndedEventArgs>(this.TDataGrid_RowEditEnded);
		}

		private void TDataGrid_RowEditEnded(object sender, GridViewRowEditEndedEventArgs e)
		{
			this.IsGridEditing = false;
		}

		private void TDataGrid_CellEditEnded(object sender, GridViewCellEditEndedEventArgs e)
		{
			this.IsGridEditing = false;
		}

		private void TDataGrid_BeginningEdit(object sender, GridViewBeginningEditRoutedEventArgs e)
		{
			this.IsGridEditing = true;
		}

		/// <summary>
		/// Moves CurrentColumn right to the next column that is not read-only. Returns the result
		/// of SetFoucsToNewRow when it runs out of columns. Example with 5 columns: current display
		/// index 2, column 3 read-only and column 4 editable gives offset 2, so column 4 becomes
		/// current; from index 4, 5 &lt;= 5 sends control straight to SetFoucsToNewRow.
		/// </summary>
		private bool MoveToNext()
		{
			if (base.Columns.Count <= base.CurrentColumn.DisplayIndex + 1)
			{
				return this.SetFoucsToNewRow();
			}
			int offset = 1;
			while (base.Columns[base.CurrentColumn.DisplayIndex + offset].IsReadOnly)
			{
				offset++;
				if (base.Columns.Count <= base.CurrentColumn.DisplayIndex + offset)
				{
					return this.SetFoucsToNewRow();
				}
			}
			if (offset != 0)
			{
				base.CurrentColumn = base.ColumnFromDisplayIndex(base.CurrentColumn.DisplayIndex + offset);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Compares headers after trimming and lower-casing both sides, so " Amount " matches
		/// "amount". The index counts every column, including those with no header, and the first
		/// match wins. When nothing matches, it throws instead of returning -1.
		/// </summary>
		public int GetIndexOfHeader(string Header)
		{
			int index = 0;
			foreach (GridViewColumn column in base.Columns)
			{
				if (column.Header != null)
				{
					if (column.Header.ToString().ToLower().Trim() == Header.ToString().Trim().ToLower())
					{
						return index;
					}
				}
				index++;
			}
			throw new Exception("Header Not Found :-" + Header);
		}

		/// <summary>
		/// UpdateLayout runs first so the current cell's container exists before it is asked to
		/// take focus. The result reports whether the current cell took focus, or whether the grid
		/// did when there is no current cell.
		/// </summary>
		public bool SetFoucs()
		{
			this.UpdateLayout();
			bool focused = base.Focus();
			bool result;
			if (base.CurrentCell != null)
			{
				result = base.CurrentCell.Focus();
			}
			else
			{
				result = focused;
			}
			return result;
		}

		/// <summary>
		/// Moves the selection one row down and makes the first column current. Returns true while
		/// focus stays in the grid. At the end rows, and only when ItemsSource is a
		/// ListCollectionView, it either appends a row (when CanUserInsertRows) or selects the real
		/// last row. Otherwise it commits the edit, moves focus to the next control and returns
		/// false.
		/// </summary>
		public bool SetFoucsToNewRow()
		{
			// endOffset is 2 unless the last row is selected. The "end" is therefore the second-to-last
			// row, or the last row when that one is selected. Example with 5 items: selected 3
			// gives endOffset 2 and 3 == 5 - 2 counts as the end; selected 4 gives endOffset 1 and 4 == 5 - 1
			// counts as the end.
			int endOffset = 2;
			if (this.SelectedIndex == base.Items.TotalItemCount - 1)
			{
				endOffset = 1;
			}
			bool result;
			if (this.SelectedIndex == base.Items.TotalItemCount - endOffset)
			{
				// Only a source that is directly a ListCollectionView can be grown or moved to its
				// end here. Any other source takes the branch that commits the edit and leaves the
				// grid.
				ListCollectionView listCollectionView = base.ItemsSource as ListCollectionView;
				if (listCollectionView != null)
				{
					if (base.CanUserInsertRows)
					{
						// The new row is committed right away so that it is counted in
						// TotalItemCount. Example: 5 items become 6, and with endOffset 2 the selection
						// goes to index 4.
						listCollectionView.AddNew();
						listCollectionView.CommitNew();
						this.SelectedIndex = base.Items.TotalItemCount - endOffset;
						if (this.SelectedItem != null)
						{
							base.ScrollIntoView(this.SelectedItem);
							base.CurrentColumn = base.Columns[0];
						}
						result = true;
					}
					else if (endOffset == 2)
					{
						// Without insert rights and with endOffset 2 this selects the real last row.
						// Example: 5 + 1 - 2 = 4.
						this.SelectedIndex = base.Items.TotalItemCount + 1 - endOffset;
						if (this.SelectedItem != null)
						{
							base.ScrollIntoView(this.SelectedItem);
							base.CurrentColumn = base.Columns[0];
						}
						result = true;
					}
					else
					{
						base.CommitEdit();
						// Returning false tells OnPreviewKeyDown not to begin an edit, because
						// focus has already moved to the next control.
						base.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
						result = false;
					}
				}
				else
				{
					base.CommitEdit();
					base.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
					result = false;
				}
			}
			else
			{
				// The getter returns -1 with no selection, so -1 + 1 selects row 0; an index at or
				// past the end is ignored by the setter.
				this.SelectedIndex++;
				if (this.SelectedItem != null)
				{
					base.ScrollIntoView(this.SelectedItem);
					base.CurrentColumn = base.Columns[0];
				}
				result = true;
			}
			return result;
		}

		protected override void OnPreviewKeyDown(KeyEventArgs e)
		{
			// In entry mode, when the user navigates outside an edit, the selected row's pending
			// edit is committed before the selection moves. The row container can be null when the
			// row is scrolled out of view under virtualization, and then nothing is committed.
			if (e.Key.In(new Key[]
			{
				Key.Up,
				Key.Down,
				Key.Next,
				Key.Prior,
				Key.Left,
				Key.Right
			}) && !this.IsGridEditing && this.UsedForAccountOpporation)
			{
				GridViewRow gridViewRow = (GridViewRow)base.ItemContainerGenerator.ContainerFromItem(this.SelectedItem);
				if (gridViewRow != null)
				{
					this.CommitRowEdit(gridViewRow);
				}
			}
			// When no cell is being edited, Tab leaves the grid for the next control and is marked
			// handled.
			if (e.Key == Key.Tab && !this.IsGridEditing)
			{
				base.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
				e.Handled = true;
			}
			if (this.UsedForAccountOpporation)
			{
				// When a cell is being edited, Enter commits it and moves to the next editable
				// cell, or to the next row through SetFoucsToNewRow, then opens that cell for
				// editing. When no cell is being edited, Enter opens the current cell. Enter never
				// reaches the base grid in entry mode.
				if (e.Key == Key.Return)
				{
					bool staysInGrid = true;
					if (this.IsGridEditing)
					{
						base.CommitEdit();
						staysInGrid = this.MoveToNext();
					}
					if (staysInGrid)
					{
						base.BeginEdit();
					}
					e.Handled = true;
				}
				// Tab on the last column of the last row appends and commits a new item, then
				// selects it at column 0. When no cell is being edited, the earlier Tab block has
				// already moved focus away before this row is added.
				if (e.Key == Key.Tab && base.CurrentColumn != null && this.SelectedIndex == base.Items.TotalItemCount - 1 && base.CurrentColumn.DisplayIndex == base.Columns.Count - 1)
				{
					ListCollectionView listCollectionView = base.ItemsSource as ListCollectionView;
					if (listCollectionView != null)
					{
						listCollectionView.AddNew();
						listCollectionView.CommitNew();
						this.SelectedIndex = base.Items.TotalItemCount - 1;
						base.CurrentColumn = base.Columns[0];
					}
				}
				if (!this.IsGridEditing)
				{
					// Shift+Escape remembers the focused element and steps focus back to the
					// previous control.
					if (Keyboard.Modifiers == ModifierKeys.Shift && e.Key == Key.Escape)
					{
						this.lastDataGridFocus = Keyboard.FocusedElement;
						base.MoveFocus(new TraversalRequest(FocusNavigationDirection.Previous));
						e.Handled = true;
					}
					else if (Keyboard.Modifiers == ModifierKeys.None && e.Key == Key.Escape)
					{
						e.Handled = true;
						this.lastDataGridFocus = null;
						base.MoveFocus(new TraversalRequest(FocusNavigationDirection.Last));
						(Keyboard.FocusedElement as FrameworkElement).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
						this.SelectedIndex = 0;
						if (this.SelectedItem != null)
						{
							base.ScrollIntoView(this.SelectedItem);
							base.CurrentColumn = base.Columns[0];
						}
						this.SelectedIndex = -1;
					}
				}
			}
			// The base handler runs for every key, including ones marked handled above, and it can
			// read e.Handled.
			base.OnPreviewKeyDown(e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Navigation and edit keys end a type-ahead word, so the next character starts a new
			// search instead of extending the old text.
			if (e.Key.In(new Key[]
			{
				Key.Up,
				Key.Down,
				Key.End,
				Key.Return,
				Key.Divide,
				Key.Right,
				Key.Left,
				Key.Prior,
				Key.Next,
				Key.Back,
				Key.LeftAlt,
				Key.RightAlt,
				Key.Home,
				Key.Tab
			}))
			{
				this.SearchText = "";
			}
			// Type-ahead search: each key's text is appended to SearchText, and the first row
			// whose current-column value starts with it, compared without case, is selected and
			// scrolled into view. Example: typing "a" then "b" searches for "ab". If no row
			// matches, or there is no current column, SearchText is cleared so the next key starts
			// afresh.
			if (this.SetSearch)
			{
				string keyText = Comman.KeyConvertToString(e.Key);
				this.SearchText += keyText;
				if (this.SearchText.Trim() != "")
				{
					int index = 0;
					bool found = false;
					if (base.ItemsSource != null)
					{
						foreach (object item in base.Items)
						{
							if (item != null)
							{
								if (base.CurrentColumn == null)
								{
									break;
								}
								if (base.CurrentColumn.UniqueName != null)
								{
									string tFieldName = base.CurrentColumn.UniqueName;
									// The value is read by the column's UniqueName, so a column
									// created without one is skipped by the search.
									if (SelfDataObject.GetFieldValue(item, tFieldName, "").ToString().ToLower().StartsWith(this.SearchText.ToLower()))
									{
										this.SelectedIndex = index;
										this.LastSearchIndex++;
										base.ScrollIntoView(base.SelectedItem, base.CurrentColumn);
										this.SetFoucs();
										found = true;
										break;
									}
									// index only advances for non-null items in a column with a
									// UniqueName. It is used directly as the SelectedIndex of the
									// match.
									index++;
								}
							}
						}
					}
					if (!found)
					{
						this.LastSearchIndex = 0;
						this.SearchText = "";
					}
				}
			}
			// Enter with EnterKeyFun set takes the branch at the end of the method; every other
			// key runs the Delete handling and then the base handler.
			if (e.Key != Key.Return || this.EnterKeyFun == null)
			{
				// Delete only acts in entry mode and while AllowedDeleteKey is true.
				if (this._AllowedToDeleteKey && e.Key == Key.Delete && this.UsedForAccountOpporation)
				{
					ListCollectionView listCollectionView = base.ItemsSource as ListCollectionView;
					if (listCollectionView != null)
					{
						// A ListCollectionView reports CanRemove false while an item is being
						// added or edited, so the pending edit or new item is cancelled first to
						// make removal possible.
						if (!listCollectionView.CanRemove)
						{
							if (listCollectionView.CanCancelEdit)
							{
								listCollectionView.CancelEdit();
							}
							if (listCollectionView.CanAddNew)
							{
								listCollectionView.CancelNew();
							}
						}
						if (listCollectionView.CanRemove)
						{
							// The grid takes focus again after the dialog closes, so keyboard work
							// continues in the grid.
							MessageBoxResult messageBoxResult = Microsoft.Windows.Controls.MessageBox.Show("Do You Want to Delete Current Row. Once It Deleted,can't Retrive back?", "Warning?", MessageBoxButton.YesNo);
							base.Focus();
							if (messageBoxResult == MessageBoxResult.Yes)
							{
								ListCollectionView removeView = base.ItemsSource as ListCollectionView;
								if (removeView != null)
								{
									if (removeView.CanRemove)
									{
										// The index is saved before removal, and the row above
										// becomes selected afterwards. Example: deleting row 3
										// selects row 2. Deleting row 0 yields -1, which the
										// setter ignores.
										int selectedIndex = this.SelectedIndex;
										this.DeletedRows.Add(this.SelectedItem);
										removeView.Remove(this.SelectedItem);
										listCollectionView.Refresh();
										this.SelectedIndex = selectedIndex - 1;
									}
									else
									{
										Microsoft.Windows.Controls.MessageBox.Show("You can't Delete This Current Row", "Message", MessageBoxButton.OK);
									}
								}
							}
						}
					}
					else
					{
						// When ItemsSource is not itself a ListCollectionView, such as a plain
						// list, its default collection view is used instead. An exception while
						// obtaining the view is swallowed and leaves the view null, so Delete then
						// does nothing.
						object itemsSource = base.ItemsSource;
						try
						{
							listCollectionView = (CollectionViewSource.GetDefaultView(itemsSource) as ListCollectionView);
						}
						catch
						{
						}
						if (listCollectionView != null)
						{
							if (!listCollectionView.CanRemove)
							{
								if (listCollectionView.CanCancelEdit)
								{
									listCollectionView.CancelEdit();
								}
								if (listCollectionView.CanAddNew)
								{
									listCollectionView.CancelNew();
								}
							}
							if (listCollectionView.CanRemove)
							{
								MessageBoxResult confirmResult = Microsoft.Windows.Controls.MessageBox.Show("Do You Want to Delete Current Row. Once It Deleted,can't Retrive back?", "Warning?", MessageBoxButton.YesNo);
								base.Focus();
								if (confirmResult == MessageBoxResult.Yes)
								{
									// The view is fetched again after the dialog, falling back to
									// the default view of the same source, before the row is
									// removed.
									ListCollectionView defaultView = base.ItemsSource as ListCollectionView;
									if (defaultView == null && base.ItemsSource != null)
									{
										object source = base.ItemsSource;
										defaultView = (CollectionViewSource.GetDefaultView(source) as ListCollectionView);
									}
									if (defaultView != null)
									{
										if (defaultView.CanRemove)
										{
											int previousIndex = this.SelectedIndex;
											this.DeletedRows.Add(this.SelectedItem);
											defaultView.Remove(this.SelectedItem);
											listCollectionView.Refresh();
											this.SelectedIndex = previousIndex - 1;
										}
										else
										{
											Microsoft.Windows.Controls.MessageBox.Show("You can't Delete This Current Row", "Message", MessageBoxButton.OK);
										}
									}
								}
							}
						}
					}
				}
				base.OnKeyDown(e);
				return;
			}
			// Enter is marked handled so the base grid does not also act on it, and the callback
			// runs with no arguments.
			e.Handled = true;
			this.EnterKeyFun.DynamicInvoke(new object[0]);
		}

		/// <summary>
		/// Each non-empty assignment stores the name and adds another RowLoaded subscription, so
		/// assigning it twice runs the coloring twice per row. An empty string turns coloring off
		/// but keeps the previous name.
		/// </summary>
		public string ColorConversionColumn
		{
			get
			{
				return this._ColorConvrsionColumn;
			}
			set
			{
				if (value == "")
				{
					this._ColorConversion = false;
				}
				else
				{
					this._ColorConversion = true;
					this._ColorConvrsionColumn = value;
					base.RowLoaded += new EventHandler<RowLoadedEventArgs>(this.TDataGrid_RowLoaded);
				}
			}
		}

		/// <summary>
		/// Colors each row as it loads, using the value of the configured field in the row's data
		/// object, lower-cased and trimmed. Because rows are recycled under virtualization, the
		/// color is recomputed on every load. A column name outside the listed cases leaves the
		/// foreground untouched.
		/// </summary>
		private void TDataGrid_RowLoaded(object sender, RowLoadedEventArgs e)
		{
			if (this._ColorConversion && this._ColorConvrsionColumn != "")
			{
				object dataContext = e.Row.DataContext;
				if (dataContext != null)
				{
					string colorValue = SelfDataObject.GetFieldValue(dataContext, this._ColorConvrsionColumn, "").ToString().ToLower();
					if (colorValue != null)
					{
						colorValue = colorValue.Trim();
					}
					// The switch chooses the rule by the configured column name, not by the value.
					// The value then picks the color.
					switch (this._ColorConvrsionColumn.ToLower())
					{
					case "acclcrdb":
					case "crdb":
					case "dbcr":
					case "clcrdb":
						// For the credit/debit names, exactly "cr" turns the row red; any other
						// value, including an empty one, turns it dark green.
						if (colorValue == "cr")
						{
							e.Row.Foreground = Brushes.Red;
						}
						else
						{
							e.Row.Foreground = Brushes.DarkGreen;
						}
						break;
					case "cl_qty":
					case "clqty":
						// For the quantity names, the value is parsed by Comman.ToFloat: "-2.5"
						// gives red, "0" gives dark green, and "4" gives black.
						if (Comman.ToFloat(colorValue) < 0f)
						{
							e.Row.Foreground = Brushes.Red;
						}
						else
						{
							if (Comman.ToFloat(colorValue) == 0f)
							{
								e.Row.Foreground = Brushes.DarkGreen;
							}
							else
							{
								e.Row.Foreground = Brushes.Black;
							}
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Removing at index 0 until the count reaches zero clears every column one at a time.
		/// </summary>
		public void RemoveAllColumns()
		{
			while (base.Columns.Count > 0)
			{
				base.Columns.RemoveAt(0);
			}
		}

		/// <summary>
		/// Builds one editable column. The column's UniqueName is ColumnName, which type-ahead
		/// search reads. Template-based elements show DisplayName but edit ColumnName, so a column
		/// can show a name while it stores a code. Text elements bind ColumnName directly through
		/// DataMemberBinding. OrderNo 0 appends the column; any other value inserts it at that
		/// position.
		/// </summary>
		public void AddEditableColumn(string ColumnName, string DisplayName, string ColumnHeader, double Width, EntityDataType DataType, TDataGrid.EditableElement Element, TDataGrid.LocalStaticResource res, string BindingResource, string Alias, bool TotalReq = false, int OrderNo = 0)
		{
			GridViewDataColumn gridViewDataColumn = new GridViewDataColumn();
			gridViewDataColumn.UniqueName = ColumnName;
			gridViewDataColumn.Header = ColumnHeader;
			if (!this.SetWidthAuto)
			{
				// Star widths share the free space in proportion. Example: two columns with widths
				// 1 and 2 take one third and two thirds.
				gridViewDataColumn.Width = new GridViewLength(Width, GridViewLengthUnitType.Star);
			}
			switch (Element)
			{
			case TDataGrid.EditableElement.AutoDataBox:
			case TDataGrid.EditableElement.ComboBox:
			case TDataGrid.EditableElement.TComboBox:
				gridViewDataColumn.CellTemplate = this.CellTemplate(DisplayName);
				gridViewDataColumn.CellEditTemplate = this.CellEditTemplate(Element, res, ColumnName, BindingResource, Alias);
				break;
			case TDataGrid.EditableElement.AutoDataBoxGuj:
				gridViewDataColumn.CellTemplate = this.CellTemplateGuj(DisplayName);
				gridViewDataColumn.CellEditTemplate = this.CellEditTemplate(Element, res, ColumnName, BindingResource, Alias);
				break;
			case TDataGrid.EditableElement.AutoDataBoxHindi:
				gridViewDataColumn.CellTemplate = this.CellTemplateHindi(DisplayName);
				gridViewDataColumn.CellEditTemplate = this.CellEditTemplate(Element, res, ColumnName, BindingResource, Alias);
				break;
			case TDataGrid.EditableElement.DatePicker:
				gridViewDataColumn.CellTemplate = this.CellTemplateDate(DisplayName);
				gridViewDataColumn.CellEditTemplate = this.CellEditTemplate(Element, res, ColumnName, BindingResource, Alias);
				// Date columns get a fixed 135-pixel width, even when SetWidthAuto is true.
				gridViewDataColumn.Width = new GridViewLength(135.0, GridViewLengthUnitType.Pixel);
				break;
			case TDataGrid.EditableElement.None:
			case TDataGrid.EditableElement.TextBox:
			case TDataGrid.EditableElement.TextBoxGuj:
			case TDataGrid.EditableElement.TextBoxHindi:
			{
				// Text columns edit through the base grid's own editor, so this binding also
				// carries the converter chosen below.
				Binding binding = this.SetBinding(ColumnName);
				binding.Mode = BindingMode.TwoWay;
				gridViewDataColumn.DataMemberBinding = binding;
				if (TDataGrid.EditableElement.TextBoxGuj == Element)
				{
					gridViewDataColumn.CellTemplate = this.CellTemplateGuj(DisplayName);
					gridViewDataColumn.CellEditTemplate = this.CellEditTemplate(Element, res, ColumnName, BindingResource, Alias);
				}
				if (TDataGrid.EditableElement.TextBoxHindi == Element)
				{
					gridViewDataColumn.CellTemplate = this.CellTemplateHindi(DisplayName);
					gridViewDataColumn.CellEditTemplate = this.CellEditTemplate(Element, res, ColumnName, BindingResource, Alias);
				}
				// PropertyChanged pushes every keystroke to the bound object instead of waiting
				// for the cell to lose focus.
				binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
				if (binding.Mode == BindingMode.OneWay)
				{
					gridViewDataColumn.IsReadOnly = true;
				}
				switch (DataType)
				{
				// Double columns sum as decimal in the footer. The N format groups digits and
				// shows two decimals, so 1234.5 shows as 1,234.50 under a culture that groups with
				// commas.
				case EntityDataType.Double:
					binding.Converter = new UnitDecimalConverter();
					gridViewDataColumn.TextAlignment = TextAlignment.Right;
					gridViewDataColumn.FooterTextAlignment = TextAlignment.Right;
					if (TotalReq)
					{
						SumFunction sumFunction = new SumFunction();
						sumFunction.SourceFieldType = typeof(decimal);
						sumFunction.ResultFormatString = "{0:N}";
						gridViewDataColumn.AggregateFunctions.Add(sumFunction);
					}
					break;
				case EntityDataType.Int:
				case EntityDataType.Float:
					binding.Converter = new DecimalConverter();
					gridViewDataColumn.TextAlignment = TextAlignment.Right;
					if (TotalReq)
					{
						gridViewDataColumn.FooterTextAlignment = TextAlignment.Right;
						SumFunction numberSumFunction = new SumFunction();
						numberSumFunction.SourceFieldType = typeof(decimal);
						numberSumFunction.ResultFormatString = "{0:N}";
						gridViewDataColumn.AggregateFunctions.Add(numberSumFunction);
					}
					break;
				case EntityDataType.Date:
				case EntityDataType.DateTime:
					// Dates are converted with the DD-MM-YYYY parameter, and no footer total is
					// added even when TotalReq is true.
					binding.Converter = new DateTimeConverter();
					binding.ConverterParameter = "DD-MM-YYYY";
					break;
				case EntityDataType.Decimal:
					binding.Converter = new DecimalConverter();
					gridViewDataColumn.TextAlignment = TextAlignment.Right;
					if (TotalReq)
					{
						gridViewDataColumn.FooterTextAlignment = TextAlignment.Right;
						// Decimal totals use a SumFunction with no source type or format string,
						// unlike the Int, Float and Double cases.
						gridViewDataColumn.AggregateFunctions.Add(new SumFunction());
					}
					break;
				}
				break;
			}
			}
			if (OrderNo == 0)
			{
				base.Columns.Add(gridViewDataColumn);
			}
			else
			{
				base.Columns.Insert(OrderNo, gridViewDataColumn);
			}
		}

		/// <summary>
		/// Passes an empty Alias, so CellEditTemplate writes no Alias attribute.
		/// </summary>
		public void AddEditableColumn(string ColumnName, string DisplayName, string ColumnHeader, double Width, EntityDataType DataType, TDataGrid.EditableElement Element, TDataGrid.LocalStaticResource res, string BindingResource, bool TotalReq = false, int OrderNo = 0)
		{
			this.AddEditableColumn(ColumnName, DisplayName, ColumnHeader, Width, DataType, Element, res, BindingResource, "", TotalReq, OrderNo);
		}

		/// <summary>
		/// Uses EntityDataType.Custom, which matches no case in the data-type switch, so such
		/// columns get no converter, alignment or total.
		/// </summary>
		public void AddEditableColumn(string ColumnName, string DisplayName, string ColumnHeader, double Width, TDataGrid.EditableElement Element, TDataGrid.LocalStaticResource res, string BindingResource, bool TotalReq = false, int OrderNo = 0)
		{
			this.AddEditableColumn(ColumnName, DisplayName, ColumnHeader, Width, EntityDataType.Custom, Element, res, BindingResource, TotalReq, OrderNo);
		}

		/// <summary>
		/// DisplayName is pasted straight into the binding path of the XAML text, so it must be a
		/// valid binding path; a quote or angle bracket in it makes XamlReader.Load throw.
		/// </summary>
		private DataTemplate CellTemplate(string DisplayName)
		{
			string templateXaml = "<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' >  <TextBlock Height=\"20\" Text=\"{Binding " + DisplayName + ", Mode=TwoWay}\"   VerticalAlignment=\"Center\"   Margin=\"4\" />    </DataTemplate>";
			StringReader input = new StringReader(templateXaml);
			XmlReader reader = XmlReader.Create(input);
			return (DataTemplate)XamlReader.Load(reader);
		}

		/// <summary>
		/// The converter's resource key is built from DisplayName, so each column has its own key.
		/// Example: "BillDate" gives the key "BillDateDateP".
		/// </summary>
		private DataTemplate CellTemplateDate(string DisplayName)
		{
			string resourcesXaml = " <DataTemplate.Resources> <local:DateTimeConverter x:Key=\"" + DisplayName + "DateP\" /> </DataTemplate.Resources> ";
			string templateXaml = "<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'  xmlns:local='clr-namespace:TalmeRix;assembly=TalmeRix'> " + resourcesXaml + " <TextBlock Height=\"20\" Text=\"{Binding " + DisplayName + ", Converter={StaticResource " + DisplayName + "DateP},ConverterParameter=DD-MM-YYYY, Mode=TwoWay}\"   VerticalAlignment=\"Center\"   Margin=\"4\" />    </DataTemplate>";
			StringReader input = new StringReader(templateXaml);
			XmlReader reader = XmlReader.Create(input);
			return (DataTemplate)XamlReader.Load(reader);
		}

		/// <summary>
		/// Builds the edit template in three parts: namespace declarations, a Resources block
		/// chosen by Res, and the editor element chosen by element. These are then wrapped in a
		/// DataTemplate root and parsed. The Contains checks add each xmlns prefix at most once,
		/// because a repeated attribute makes the XAML parse fail.
		/// </summary>
		private DataTemplate CellEditTemplate(TDataGrid.EditableElement element, TDataGrid.LocalStaticResource Res, string ColumnName, string BindingResource, string Alias)
		{
			string namespaces = " xmlns:custom=\"clr-namespace:TalmeRix;assembly=TalmeRix\" ";
			string elementXaml = "";
			string resourcesXaml = "";
			string converterText = "";
			string itemsSourceText = "";
			string aliasText = "";
			// A null or empty Alias leaves aliasText empty, so no Alias attribute is written.
			if (Alias != null && Alias != "")
			{
				aliasText = " Alias=\"" + Alias + "\" ";
			}
			switch (Res)
			{
			// The key is ColumnName plus "Sel", for example "AcIdSel". converterText ends with a
			// comma so that it slots in before the rest of the binding's arguments.
			case TDataGrid.LocalStaticResource.CommanConverterMehod:
				resourcesXaml = " <DataTemplate.Resources> <custom:CommanConverterMehod x:Key=\"" + ColumnName + "Sel\" /> </DataTemplate.Resources> ";
				converterText = " Converter={StaticResource " + ColumnName + "Sel},";
				break;
			// The provider cases declare the provider and a converter resource, but they set only
			// itemsSourceText; converterText stays empty. itemsSourceText is used only by the
			// TComboBox element.
			case TDataGrid.LocalStaticResource.DiscountProvider:
				namespaces += "xmlns:local='clr-namespace:Concept;assembly=Concept' ";
				resourcesXaml = " <DataTemplate.Resources> <local:DiscountProvider x:Key=\"DiscountProvider\"/> <custom:CommanConverterMehod x:Key=\"" + ColumnName + "Sel\" />  </DataTemplate.Resources>";
				itemsSourceText = "ItemsSource=\"{Binding RefTypeList, Source={StaticResource DiscountProvider}}\" ";
				break;
			case TDataGrid.LocalStaticResource.RateTypeProvider:
				namespaces += "xmlns:local='clr-namespace:Concept;assembly=Concept' ";
				resourcesXaml = " <DataTemplate.Resources> <local:RateTypeProvider x:Key=\"RateTypeProvider\"/> <custom:CommanConverterMehod x:Key=\"" + ColumnName + "Sel\" />  </DataTemplate.Resources>";
				itemsSourceText = "ItemsSource=\"{Binding RefTypeList, Source={StaticResource RateTypeProvider}}\" ";
				break;
			case TDataGrid.LocalStaticResource.TextAlignProvider:
				namespaces += "xmlns:local='clr-namespace:Concept;assembly=Concept' ";
				resourcesXaml = " <DataTemplate.Resources> <local:TextAlignProvider x:Key=\"TextAlignProvider\"/> <custom:CommanConverterMehod x:Key=\"" + ColumnName + "Sel\" />  </DataTemplate.Resources>";
				itemsSourceText = "ItemsSource=\"{Binding RefTypeList, Source={StaticResource TextAlignProvider}}\" ";
				break;
			case TDataGrid.LocalStaticResource.ColorProivder:
				namespaces += "xmlns:local='clr-namespace:Concept;assembly=Concept' ";
				resourcesXaml = " <DataTemplate.Resources> <local:ColorProvider x:Key=\"ColorProvider\" />  <custom:CommanConverterMehod x:Key=\"" + ColumnName + "Sel\" />  </DataTemplate.Resources>";
				itemsSourceText = "ItemsSource=\"{Binding RefTypeList, Source={StaticResource ColorProvider}}\" ";
				break;
			case TDataGrid.LocalStaticResource.DateTimeConverter:
				resourcesXaml = " <DataTemplate.Resources> <custom:DateTimeConverter x:Key=\"" + ColumnName + "Sel\" /> </DataTemplate.Resources> ";
				converterText = " Converter={StaticResource " + ColumnName + "Sel},";
				break;
			}
			switch (element)
			{
			// For ColumnName "AcId" with CommanConverterMehod the binding becomes "{Binding AcId,
			// ConverterParameter=AcId,  Converter={StaticResource AcIdSel}, Mode=TwoWay}".
			case TDataGrid.EditableElement.AutoDataBox:
				if (!namespaces.Contains("local="))
				{
					namespaces += "xmlns:local='clr-namespace:Concept;assembly=Concept' ";
				}
				elementXaml = string.Concat(new string[]
				{
					"<local:AutoComboBox AutoSetForBind=\"",
					BindingResource,
					"\" ",
					aliasText,
					" SelectedValue=\"{Binding ",
					ColumnName,
					", ConverterParameter=",
					ColumnName,
					", ",
					converterText,
					" Mode=TwoWay}\" /> "
				});
				break;
			case TDataGrid.EditableElement.AutoDataBoxGuj:
				if (!namespaces.Contains("local="))
				{
					namespaces += "xmlns:local='clr-namespace:Concept;assembly=Concept' ";
				}
				// The Gujarati and Hindi variants add ColumnName, the LanguageName and
				// IsRequired/IsValidate set to False to the same AutoComboBox binding.
				elementXaml = string.Concat(new string[]
				{
					"<local:AutoComboBox IsRequired = \"False\" ColumnName=\"",
					ColumnName,
					"\" IsValidate = \"False\" LanguageName = \"Gujarati\" AutoSetForBind=\"",
					BindingResource,
					"\" ",
					aliasText,
					" SelectedValue=\"{Binding ",
					ColumnName,
					", ConverterParameter=",
					ColumnName,
					", ",
					converterText,
					" Mode=TwoWay}\" /> "
				});
				break;
			case TDataGrid.EditableElement.AutoDataBoxHindi:
				if (!namespaces.Contains("local="))
				{
					namespaces += "xmlns:local='clr-namespace:Concept;assembly=Concept' ";
				}
				elementXaml = string.Concat(new string[]
				{
					"<local:AutoComboBox IsRequired = \"False\" ColumnName=\"",
					ColumnName,
					"\" IsValidate = \"False\" LanguageName = \"Hindi\" AutoSetForBind=\"",
					BindingResource,
					"\" ",
					aliasText,
					" SelectedValue=\"{Binding ",
					ColumnName,
					", ConverterParameter=",
					ColumnName,
					", ",
					converterText,
					" Mode=TwoWay}\" /> "
				});
				break;
			case TDataGrid.EditableElement.TextBoxGuj:
				if (!namespaces.Contains("local="))
				{
					namespaces += "xmlns:local='clr-namespace:Concept;assembly=Concept' ";
				}
				if (!namespaces.Contains("custom="))
				{
					namespaces += " xmlns:custom=\"clr-namespace:TalmeRix;assembly=TalmeRix\" ";
				}
				// The font resource sits inside the element text rather than in resourcesXaml, and
				// the editor binds Text to ColumnName with no converter.
				elementXaml = " <DataTemplate.Resources> <FontFamily x:Key=\"NKFonts\">/Fonts/#NILKANTH</FontFamily> </DataTemplate.Resources>  <custom:TextBox FontSize = \"20\"   VerticalAlignment=\"Center\" x:Name = \"MyTB\"   Margin=\"4\" FontFamily=\"{StaticResource NKFonts}\" Text=\"{Binding " + ColumnName + "}\" >   </custom:TextBox> ";
				break;
			case TDataGrid.EditableElement.TextBoxHindi:
				if (!namespaces.Contains("local="))
				{
					namespaces += "xmlns:local='clr-namespace:Concept;assembly=Concept' ";
				}
				if (!namespaces.Contains("custom="))
				{
					namespaces += " xmlns:custom=\"clr-namespace:TalmeRix;assembly=TalmeRix\" ";
				}
				elementXaml = " <DataTemplate.Resources> <FontFamily x:Key=\"NKFonts\">/Fonts/#Hindi Saral-1</FontFamily> </DataTemplate.Resources>  <custom:TextBox FontSize = \"15\"   VerticalAlignment=\"Center\" x:Name = \"MyTB\"   Margin=\"4\" FontFamily=\"{StaticResource NKFonts}\" Text=\"{Binding " + ColumnName + "}\" >   </custom:TextBox> ";
				break;
			case TDataGrid.EditableElement.ComboBox:
				if (!namespaces.Contains("local="))
				{
					namespaces += "xmlns:local='clr-namespace:Concept;assembly=Concept' ";
				}
				// This editor gets no binding in the template; only AutoSetForBind is passed to
				// it.
				elementXaml = "<local:AutoBoxTComboBox AutoSetForBind=\"" + BindingResource + "\"  /> ";
				break;
			case TDataGrid.EditableElement.TComboBox:
				if (!namespaces.Contains("custom="))
				{
					namespaces += " xmlns:custom=\"clr-namespace:TalmeRix;assembly=TalmeRix\" ";
				}
				// The combo box opens its drop-down as soon as the edit starts. SelectedItem is
				// bound two-way to ColumnName, with ColumnName as the converter parameter.
				elementXaml = "<custom:TComboBox x:Name=\"cmbTYpe\" ColumnName=\"" + ColumnName + "\"  IsDropDownOpen=\"True\"  " + itemsSourceText + "   SelectedItem=\"{Binding " + ColumnName + ",Mode=TwoWay," + converterText + "ConverterParameter=" + ColumnName + "}\"  />";
				break;
			case TDataGrid.EditableElement.DatePicker:
				if (!namespaces.Contains("custom="))
				{
					namespaces += " xmlns:custom=\"clr-namespace:TalmeRix;assembly=TalmeRix\" ";
				}
				// The date editor binds SelectedDate and passes "date" as the converter parameter.
				elementXaml = "  <custom:DatePicker x:Name=\"datByDate\"  SelectedDate=\"{Binding " + ColumnName + ",Mode=TwoWay," + converterText + "ConverterParameter=date}\"/>";
				break;
			}
			// Assembly order matters: the root element with every namespace comes first, then the
			// resources, then the editor, because StaticResource lookups need the resource
			// declared before use.
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append("<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' ");
			if (namespaces != "")
			{
				stringBuilder.Append(namespaces);
			}
			stringBuilder.Append(">");
			if (resourcesXaml != "")
			{
				stringBuilder.Append(resourcesXaml);
			}
			stringBuilder.Append(elementXaml);
			stringBuilder.Append("</DataTemplate>");
			StringReader input = new StringReader(stringBuilder.ToString());
			XmlReader reader = XmlReader.Create(input);
			return (DataTemplate)XamlReader.Load(reader);
		}

		/// <summary>
		/// Same shape as CellTemplate, but with the NILKANTH font resource and a font size of 20.
		/// </summary>
		private DataTemplate CellTemplateGuj(string DisplayName)
		{
			string templateXaml = "<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' >  <DataTemplate.Resources> <FontFamily x:Key=\"NKFonts\">/Fonts/#NILKANTH</FontFamily> </DataTemplate.Resources>  <TextBlock Height=\"20\" FontSize = \"20\" Text=\"{Binding " + DisplayName + ", Mode=TwoWay}\"   VerticalAlignment=\"Center\"   Margin=\"4\" FontFamily=\"{StaticResource NKFonts}\" />    </DataTemplate>";
			StringReader input = new StringReader(templateXaml);
			XmlReader reader = XmlReader.Create(input);
			return (DataTemplate)XamlReader.Load(reader);
		}

		/// <summary>
		/// Same shape as CellTemplate, but with the Hindi Saral-1 font resource and a font size of
		/// 15.
		/// </summary>
		private DataTemplate CellTemplateHindi(string DisplayName)
		{
			string templateXaml = "<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' >  <DataTemplate.Resources> <FontFamily x:Key=\"NKFonts\">/Fonts/#Hindi Saral-1</FontFamily> </DataTemplate.Resources>  <TextBlock Height=\"20\" FontSize = \"15\" Text=\"{Binding " + DisplayName + ", Mode=TwoWay}\"   VerticalAlignment=\"Center\"   Margin=\"4\" FontFamily=\"{StaticResource NKFonts}\" />    </DataTemplate>";
			StringReader input = new StringReader(templateXaml);
			XmlReader reader = XmlReader.Create(input);
			return (DataTemplate)XamlReader.Load(reader);
		}

		/// <summary>
		/// Shows bound rich-text XAML in a disabled, read-only box 500 wide. NILKANTH is the
		/// default font, Hindi and Sanskrit switch to Hindi Saral-1, and English uses no custom
		/// font; any other language keeps the default.
		/// </summary>
		private DataTemplate CellTemplateRich(string DisplayName, string LangName)
		{
			string templateXaml = "<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' xmlns:custom=\"clr-namespace:TalmeRix;assembly=TalmeRix\" xmlns:doc=\"clr-namespace:System.Windows.Documents;assembly=PresentationFramework\" >  <DataTemplate.Resources> <FontFamily x:Key=\"NKFonts\">/Fonts/#NILKANTH</FontFamily> </DataTemplate.Resources>  <custom:RichTextBox Width=\"500\" IsReadOnly=\"True\" IsEnabled=\"False\" FontSize = \"20\"   VerticalAlignment=\"Center\" x:Name = \"My_RTB\"   Margin=\"4\" FontFamily=\"{StaticResource NKFonts}\" custom:RichTextBoxHelper.DocumentXaml=\"{Binding " + DisplayName + "}\" >   </custom:RichTextBox>   </DataTemplate>";
			if (LangName.In(new string[]
			{
				"Hindi",
				"Sanskrit"
			}))
			{
				templateXaml = "<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' xmlns:custom=\"clr-namespace:TalmeRix;assembly=TalmeRix\" xmlns:doc=\"clr-namespace:System.Windows.Documents;assembly=PresentationFramework\" >  <DataTemplate.Resources> <FontFamily x:Key=\"NKFonts\">/Fonts/#Hindi Saral-1</FontFamily> </DataTemplate.Resources>  <custom:RichTextBox Width=\"500\" IsReadOnly=\"True\" IsEnabled=\"False\" FontSize = \"20\"   VerticalAlignment=\"Center\" x:Name = \"My_RTB\"   Margin=\"4\" FontFamily=\"{StaticResource NKFonts}\" custom:RichTextBoxHelper.DocumentXaml=\"{Binding " + DisplayName + "}\" >   </custom:RichTextBox>   </DataTemplate>";
			}
			else
			{
				if (LangName == "English")
				{
					templateXaml = "<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' xmlns:custom=\"clr-namespace:TalmeRix;assembly=TalmeRix\" xmlns:doc=\"clr-namespace:System.Windows.Documents;assembly=PresentationFramework\" >  <DataTemplate.Resources>  </DataTemplate.Resources>  <custom:RichTextBox Width=\"500\" IsReadOnly=\"True\" IsEnabled=\"False\" FontSize = \"20\"   VerticalAlignment=\"Center\" x:Name = \"My_RTB\"   Margin=\"4\" custom:RichTextBoxHelper.DocumentXaml=\"{Binding " + DisplayName + "}\" >   </custom:RichTextBox>   </DataTemplate>";
				}
			}
			StringReader input = new StringReader(templateXaml);
			XmlReader reader = XmlReader.Create(input);
			return (DataTemplate)XamlReader.Load(reader);
		}

		/// <summary>
		/// Adds a column bound only through DataMemberBinding, with no cell template and no report
		/// entry; ColumnWidth becomes the column width.
		/// </summary>
		public void AddCheckBox(string ColumnName, string ColumnHeader, double ColumnWidth)
		{
			GridViewDataColumn gridViewDataColumn = new GridViewDataColumn();
			Binding dataMemberBinding = this.SetBinding(ColumnName);
			gridViewDataColumn.Header = ColumnHeader;
			gridViewDataColumn.DataMemberBinding = dataMemberBinding;
			gridViewDataColumn.Width = new GridViewLength(ColumnWidth);
			base.Columns.Add(gridViewDataColumn);
		}

		/// <summary>
		/// LocalResource is inserted as raw XAML and must declare a resource keyed
		/// ImageConverterFromString, or the StaticResource in the image binding fails when the
		/// template loads. ColumnWidth sets the image width, not the column width.
		/// </summary>
		public void AddImage(string ColumnName, string ColumnHeader, int ColumnWidth, string LocalResource)
		{
			string resourcesXaml = "<DataTemplate.Resources>" + LocalResource + "</DataTemplate.Resources>";
			string templateXaml = "<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:XI='clr-namespace:System.Windows.Controls;assembly=PresentationFramework' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'  xmlns:local='clr-namespace:Concept;assembly=Concept'>" + resourcesXaml + "<Image x:Name='ImgIcon' Width='" + ColumnWidth.ToString() + "' Source='{Binding " + ColumnName + ", Converter={StaticResource ImageConverterFromString}}' /></DataTemplate>";
			StringReader input = new StringReader(templateXaml);
			XmlReader reader = XmlReader.Create(input);
			GridViewDataColumn gridViewDataColumn = new GridViewDataColumn();
			gridViewDataColumn.CellTemplate = (DataTemplate)XamlReader.Load(reader);
			gridViewDataColumn.Header = ColumnHeader;
			base.Columns.Add(gridViewDataColumn);
		}

		/// <summary>
		/// Builds the same template as AddImage and appends a further column; it does not replace
		/// an existing image column.
		/// </summary>
		public void SetImage(string ColumnName, string ColumnHeader, int ColumnWidth, string LocalResource)
		{
			string resourcesXaml = "<DataTemplate.Resources>" + LocalResource + "</DataTemplate.Resources>";
			string templateXaml = "<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:XI='clr-namespace:System.Windows.Controls;assembly=PresentationFramework' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'  xmlns:local='clr-namespace:Concept;assembly=Concept'>" + resourcesXaml + "<Image x:Name='ImgIcon' Width='" + ColumnWidth.ToString() + "' Source='{Binding " + ColumnName + ", Converter={StaticResource ImageConverterFromString}}' /></DataTemplate>";
			StringReader input = new StringReader(templateXaml);
			XmlReader reader = XmlReader.Create(input);
			GridViewDataColumn gridViewDataColumn = new GridViewDataColumn();
			gridViewDataColumn.CellTemplate = (DataTemplate)XamlReader.Load(reader);
			gridViewDataColumn.Header = ColumnHeader;
			base.Columns.Add(gridViewDataColumn);
		}

		/// <summary>
		/// The button shows ColumnHeader as its text, has a fixed width of 100, and carries the
		/// row's ColumnName value as its CommandParameter.
		/// </summary>
		public void AddButton(string ColumnName, string ColumnHeader, int ColumnWidth, string LocalResource)
		{
			string resourcesXaml = "<DataTemplate.Resources>" + LocalResource + "</DataTemplate.Resources>";
			string templateXaml = "<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:XI='clr-namespace:System.Windows.Controls;assembly=PresentationFramework' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'  xmlns:local='clr-namespace:Concept;assembly=valdaZa'>" + resourcesXaml + "<Button x:Name='btnSwf' Width='100' CommandParameter='{Binding " + ColumnName + "}' Content=\"" + ColumnHeader + "\" /></DataTemplate>";
			StringReader input = new StringReader(templateXaml);
			XmlReader reader = XmlReader.Create(input);
			GridViewDataColumn gridViewDataColumn = new GridViewDataColumn();
			gridViewDataColumn.CellTemplate = (DataTemplate)XamlReader.Load(reader);
			gridViewDataColumn.Header = ColumnHeader;
			base.Columns.Add(gridViewDataColumn);
		}

		/// <summary>
		/// The short overloads fill in width 100, Custom type, OneWay binding and left alignment.
		/// Those that stop at TotalFormula go through the eight-argument overload, which passes
		/// IsOnReport true, so their columns are also added to ListOfColumn.
		/// </summary>
		public void AddColumnsPara(string ColumnName, string ColumnHeader, bool IsOnReport)
		{
			this.AddColumnsPara(ColumnName, ColumnHeader, 100.0, EntityDataType.Custom, BindingMode.OneWay, HorizontalAlignment.Left, false, "", IsOnReport, 0, "English", false);
		}

		public void AddColumnsPara(string ColumnName, string ColumnHeader)
		{
			this.AddColumnsPara(ColumnName, ColumnHeader, 100.0, EntityDataType.Custom, BindingMode.OneWay, HorizontalAlignment.Left, false, "");
		}

		public void AddColumnsPara(string ColumnName, string ColumnHeader, EntityDataType DataType, BindingMode Bm)
		{
			this.AddColumnsPara(ColumnName, ColumnHeader, 100.0, DataType, Bm, HorizontalAlignment.Left, false, "");
		}

		public void AddColumnsPara(string ColumnName, string ColumnHeader, HorizontalAlignment Ali, BindingMode Bm)
		{
			this.AddColumnsPara(ColumnName, ColumnHeader, 100.0, EntityDataType.Custom, Bm, Ali, false, "");
		}

		public void AddColumnsPara(string ColumnName, string ColumnHeader, BindingMode bm)
		{
			this.AddColumnsPara(ColumnName, ColumnHeader, 100.0, EntityDataType.Custom, bm, HorizontalAlignment.Left, false, "");
		}

		public void AddColumnsPara(string ColumnName, string ColumnHeader, double Width)
		{
			this.AddColumnsPara(ColumnName, ColumnHeader, Width, EntityDataType.Custom, BindingMode.OneWay, HorizontalAlignment.Left, false, "");
		}

		public void AddColumnsPara(string ColumnName, string ColumnHeader, EntityDataType DataType)
		{
			this.AddColumnsPara(ColumnName, ColumnHeader, 100.0, DataType, BindingMode.OneWay, HorizontalAlignment.Left, false, "");
		}

		public void AddColumnsPara(string ColumnName, string ColumnHeader, EntityDataType DataType, bool IsOnReport)
		{
			this.AddColumnsPara(ColumnName, ColumnHeader, 100.0, DataType, BindingMode.OneWay, HorizontalAlignment.Left, false, "", IsOnReport, 0, "English", false);
		}

		public void AddColumnsPara(string ColumnName, string ColumnHeader, double ColumnWidth, EntityDataType DataType)
		{
			this.AddColumnsPara(ColumnName, ColumnHeader, ColumnWidth, DataType, BindingMode.OneWay, HorizontalAlignment.Left, false, "");
		}

		public void AddColumnsPara(string ColumnName, string ColumnHeader, double ColumnWidth, EntityDataType DataType, BindingMode Mode, HorizontalAlignment Align)
		{
			this.AddColumnsPara(ColumnName, ColumnHeader, ColumnWidth, DataType, Mode, Align, false, "");
		}

		public void AddColumnsPara(string ColumnName, string ColumnHeader, double ColumnWidth, EntityDataType DataType, BindingMode Mode, HorizontalAlignment Align, bool TotalRequired)
		{
			this.AddColumnsPara(ColumnName, ColumnHeader, ColumnWidth, DataType, Mode, Align, TotalRequired, "", true, 0, "English", false);
		}

		public void AddColumnsPara(string ColumnName, string ColumnHeader, double ColumnWidth, EntityDataType DataType, BindingMode Mode, HorizontalAlignment Align, bool TotalRequired, string TotalFormula)
		{
			this.AddColumnsPara(ColumnName, ColumnHeader, ColumnWidth, DataType, Mode, Align, TotalRequired, TotalFormula, true, 0, "English", false);
		}

		/// <summary>
		/// Main column builder. It optionally records a REAL report entry, binds ColumnName, makes
		/// OneWay columns read-only, turns off filtering, picks a language or rich-text template
		/// and a converter by data type, and adds a footer aggregate. OrderNo works as in
		/// AddEditableColumn.
		/// </summary>
		public void AddColumnsPara(string ColumnName, string ColumnHeader, double ColumnWidth, EntityDataType DataType, BindingMode Mode, HorizontalAlignment Align, bool TotalRequired, string TotalFormula, bool IsOnReport, int OrderNo = 0, string LangName = "English", bool IsForRich = false)
		{
			if (IsOnReport)
			{
				// A blank TotalFormula uses the REAL constructor without a formula.
				if (TotalFormula.Trim() != "")
				{
					this.ListOfColumn.Add(new REAL(ColumnName, ColumnHeader, ColumnWidth, DataType, TotalRequired, TotalFormula));
				}
				else
				{
					this.ListOfColumn.Add(new REAL(ColumnName, ColumnHeader, ColumnWidth, DataType, TotalRequired));
				}
			}
			// The report entry above keeps the name with its backticks; only the binding uses the
			// stripped name. Example: "`Group`" is stored as is and binds to "Group".
			if (ColumnName.Contains("`"))
			{
				ColumnName = ColumnName.Replace("`", "");
			}
			GridViewDataColumn gridViewDataColumn = new GridViewDataColumn();
			Binding binding = this.SetBinding(ColumnName);
			binding.Mode = Mode;
			gridViewDataColumn.Header = ColumnHeader;
			gridViewDataColumn.DataMemberBinding = binding;
			binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
			if (Mode == BindingMode.OneWay)
			{
				gridViewDataColumn.IsReadOnly = true;
			}
			gridViewDataColumn.IsFilterable = false;
			// Gujarati and Hindi/Sanskrit swap in a template bound to ColumnName; any other
			// language keeps the base grid's default cell.
			if (LangName == "Gujarati")
			{
				gridViewDataColumn.CellTemplate = this.CellTemplateGuj(ColumnName);
			}
			else
			{
				if (LangName.In(new string[]
				{
					"Hindi",
					"Sanskrit"
				}))
				{
					gridViewDataColumn.CellTemplate = this.CellTemplateHindi(ColumnName);
				}
			}
			// The rich-text template is applied last, so it replaces any language template chosen
			// above.
			if (IsForRich)
			{
				gridViewDataColumn.CellTemplate = this.CellTemplateRich(ColumnName, LangName);
			}
			if (DataType == EntityDataType.DateTime)
			{
				binding.Converter = new DateTimeConverter();
				binding.ConverterParameter = "DD-MM-YYYY";
			}
			else
			{
				// Double gets UnitDecimalConverter; Int and Float get DecimalConverter; Decimal is
				// only right-aligned with no converter; DateTime gets the DD-MM-YYYY date
				// converter.
				if (DataType.In(new EntityDataType[]
				{
					EntityDataType.Double
				}))
				{
					gridViewDataColumn.TextAlignment = TextAlignment.Right;
					binding.Converter = new UnitDecimalConverter();
				}
				else
				{
					if (DataType.In(new EntityDataType[]
					{
						EntityDataType.Int,
						EntityDataType.Float,
						EntityDataType.Decimal
					}))
					{
						gridViewDataColumn.TextAlignment = TextAlignment.Right;
						if (DataType.In(new EntityDataType[]
						{
							EntityDataType.Int,
							EntityDataType.Float
						}))
						{
							binding.Converter = new DecimalConverter();
						}
					}
				}
			}
			// Whichever column is added while ListOfColumn holds exactly one entry gets a "Records
			// : " count footer in place of any total. Example: the first report column gets the
			// count; a second call with IsOnReport false leaves the Count at 1, so it gets the
			// count too.
			if (this.ListOfColumn.Count == 1)
			{
				gridViewDataColumn.FooterTextAlignment = TextAlignment.Center;
				gridViewDataColumn.AggregateFunctions.Add(new CountFunction
				{
					Caption = "Records : "
				});
			}
			else
			{
				if (TotalRequired)
				{
					gridViewDataColumn.FooterTextAlignment = TextAlignment.Right;
					gridViewDataColumn.AggregateFunctions.Add(new SumFunction
					{
						SourceField = ColumnName,
						SourceFieldType = typeof(decimal),
						ResultFormatString = "{0:N}"
					});
				}
			}
			if (OrderNo == 0)
			{
				base.Columns.Add(gridViewDataColumn);
			}
			else
			{
				base.Columns.Insert(OrderNo, gridViewDataColumn);
			}
		}

		/// <summary>
		/// Every assignment, true or false, makes the grid editable, allows inserts, and turns off
		/// sorting, grouping and filtering. Only true also turns off type-ahead search and attaches
		/// the extra PreviewKeyDown handler.
		/// </summary>
		public bool UsedForAccountOpporation
		{
			get
			{
				return this.IsAccounDataGrid;
			}
			set
			{
				this.IsAccounDataGrid = value;
				base.IsReadOnly = false;
				base.IsSynchronizedWithCurrentItem = new bool?(true);
				base.CanUserInsertRows = true;
				base.ShowGroupFooters = false;
				base.CanUserSortColumns = false;
				base.CanUserSortGroups = false;
				base.ShowGroupPanel = false;
				this.IsFilteringAllowed = false;
				base.EnableColumnVirtualization = true;
				base.EnableRowVirtualization = true;
				base.CanUserSortColumns = false;
				if (this.IsAccounDataGrid)
				{
					this.SetSearch = false;
					base.PreviewKeyDown += new KeyEventHandler(this.DataGrid_KeyDown);
				}
			}
		}

		/// <summary>
		/// When false, Delete is ignored even in entry mode.
		/// </summary>
		public bool AllowedDeleteKey
		{
			get
			{
				return this._AllowedToDeleteKey;
			}
			set
			{
				this._AllowedToDeleteKey = value;
			}
		}

		private void DataGrid_KeyDown(object sender, KeyEventArgs e)
		{
			Key key = e.Key;
			if (key != Key.Delete)
			{
				return;
			}
		}

		/// <summary>
		/// Raised by CustomGrid_MouseLeftButtonUp with the original source of the mouse event.
		/// </summary>
		public event EventHandler<DataEventArgs> DoubleClick;

		/// <summary>
		/// A tick is 100 ns, so two releases less than 2,310,000 ticks (231 ms) apart count as a
		/// double click. m_lastTick is updated on every release, so releases at 0, 150 and 300 ms
		/// raise the event twice.
		/// </summary>
		private void CustomGrid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			if (DateTime.Now.Ticks - this.m_lastTick < 2310000L)
			{
				if (this.DoubleClick != null)
				{
					this.DoubleClick(this, new DataEventArgs(e.OriginalSource));
				}
			}
			this.m_lastTick = DateTime.Now.Ticks;
		}

		/// <summary>
		/// Disposes the grid and drops its ItemsSource. It is not wired to Unloaded, which also
		/// fires when the grid is only hidden, as on a tab switch.
		/// </summary>
		private void DataGrid_Unloaded(object sender, RoutedEventArgs e)
		{
			this.Dispose(true);
		}

		/// <summary>
		/// Appends without checking names, so duplicates are kept in the order they were added.
		/// </summary>
		public void AddSpPara(string ParameterName, object ParamneterValue)
		{
			this.ObjE.Add(new EAL(ParameterName, ParamneterValue));
		}

		public void AddSpPara(string ParameterName, object ParamneterValue, EntityDataType ParameterType)
		{
			this.ObjE.Add(new EAL(ParameterName, ParamneterValue, ParameterType));
		}

		/// <summary>
		/// Removes the first element until the list is empty, leaving the same list instance in
		/// place.
		/// </summary>
		public void RemoveAllSpPara()
		{
			if (this.ObjE != null)
			{
				while (this.ObjE.Count > 0)
				{
					this.ObjE.Remove(this.ObjE[0]);
				}
			}
		}

		/// <summary>
		/// Changes only the first entry whose ColumnName matches exactly, with case counting; when
		/// nothing matches, the list is left unchanged.
		/// </summary>
		public void ModiSpPara(string ColumnName, string ModifyColumnValue)
		{
			for (int i = 0; i < this.ObjE.Count; i++)
			{
				if (this.ObjE[i].ColumnName == ColumnName)
				{
					this.ObjE[i].ModifyColumnValue(ModifyColumnValue);
					break;
				}
			}
		}

		/// <summary>
		/// Returns the grid's own list, not a copy, so changes made by the caller show up in the
		/// grid's parameters.
		/// </summary>
		public List<EAL> GetEntityOfSpPara()
		{
			return this.ObjE;
		}

		/// <summary>
		/// Creates a binding whose path is the given name, with no mode set; callers set Mode and
		/// converters afterwards.
		/// </summary>
		private Binding SetBinding(string PropertyPathColumnName)
		{
			return new Binding
			{
				Path = new PropertyPath(PropertyPathColumnName, new object[0])
			};
		}

		public void SetQuery(string eQuery, QueryFormat QueryType)
		{
			this.Query = Comman.SetQuery(eQuery, QueryType);
		}

		/// <summary>
		/// On the first call it detaches ItemsSource, forces a full garbage collection and
		/// suppresses finalization; later calls do nothing because of the _disposed flag.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!this._disposed)
			{
				base.ItemsSource = null;
				GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
				GC.SuppressFinalize(this);
				this._disposed = true;
			}
		}

		/// <summary>
		/// Public entry point; runs the same one-time cleanup as the Unloaded handler.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
		}
	}
}
