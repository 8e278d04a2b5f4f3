/*
 * Shows a modal, multi-select list of chapters. Rows come from ChapterMaster through a query
 * chosen by SelectionOn and narrowed by ExtraId or ExtraId2. The query is built and run when the
 * window loads, and the results are bound to dgGrid through a ListCollectionView. A checkbox
 * column is bound to each row's "chk" field and is toggled by mouse, Enter or Space, or the
 * check-all handlers. On OK, the ChapterId and ChapterName values of the checked rows are joined
 * with commas into ReturnObject and ReturnName. In ChapterMaster mode, OK also opens the
 * paper-generation form with the chosen ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using TalmeRix;
using CheckBox = System.Windows.Controls.CheckBox;
using CompletedHandler = TalmeRix.Receiver.CompletedHandler;
using System.Windows.Data;
using Telerik.Windows.Controls;
using SL_EAL;
using Telerik.Windows.Controls.GridView;
using TalmeRix.Receiver;
using Microsoft.Windows;
using Concept.UserForm;
using System.Xml;

namespace Concept
{
    public partial class frmMultiSelection : ChildWindow
    {
        /// <summary>
        /// Picks the query and the post-load behaviour; both values read the same table but filter
        /// it by different ids.
        /// </summary>
        public enum SelectionOf
        { 
            ChapterMaster,
            ChapterByStdSub
        }
        /// <summary>
        /// Read only in the Loaded handler and in OK, so it may be changed after construction as
        /// long as that happens before the window is shown.
        /// </summary>
        public SelectionOf SelectionOn { get; set; }
        public string ReturnColumnName { get; set; }
        public string DisplayColumnName { get; set; }
        /// <summary>
        /// Comma-joined ReturnColumnName values of the checked rows, set by OK, for example "4,7";
        /// it is an empty string when nothing is checked.
        /// </summary>
        public object ReturnObject { get; set; }
        /// <summary>
        /// Comma-joined DisplayColumnName values of the checked rows, built by the same rules as
        /// ReturnObject.
        /// </summary>
        public object ReturnName { get; set; }
        public string WhereCnd { get; set; }
        public Dictionary<string, object> Para = null;
        public ListCollectionView FilterData = null;
        public string PageName { get; set; }
        public int FormatId { get; set; }
        /// <summary>
        /// In ChapterMaster mode, a positive value limits chapters to the subjects listed for that
        /// TemplateId in TemplateITMMst; it is also passed on as the template of the generated
        /// paper.
        /// </summary>
        public int ExtraId { get; set; }
        /// <summary>
        /// In ChapterByStdSub mode, a positive value limits chapters to this SubjectId; zero or
        /// less loads every chapter.
        /// </summary>
        public int ExtraId2 { get; set; }
        /// <summary>
        /// Comma-separated ChapterIds to pre-check after loading, for example "3,5". It is used
        /// only in ChapterByStdSub mode, and null or "0" mean none.
        /// </summary>
        public string PrevSelected { get; set; }
        public int DetailDepth { get; set; }
        /// <summary>
        /// Each constructor defers data loading to Loaded, so properties such as ExtraId, ExtraId2
        /// and PrevSelected set after construction still reach the query.
        /// </summary>
        public frmMultiSelection(SelectionOf eSelectionOn)
        {
            InitializeComponent();
            SelectionOn = eSelectionOn;
            SetSize(550, 500);
            this.Loaded += new RoutedEventHandler(frmMultiSelection_Loaded);
            SetTab();
        }

        public frmMultiSelection(SelectionOf eSelectionOn, string _PageName)
        {
            InitializeComponent();
            SelectionOn = eSelectionOn;
            PageName = _PageName;
            SetSize(550, 500);
            this.Loaded += new RoutedEventHandler(frmMultiSelection_Loaded);
            SetTab();
        }

        public frmMultiSelection(SelectionOf eSelectionOn, string _PageName,int _FormateId)
        {
            InitializeComponent();
            SelectionOn = eSelectionOn;
            PageName = _PageName;
            FormatId = _FormateId;
            SetSize(550, 500);
            this.Loaded += new RoutedEventHandler(frmMultiSelection_Loaded);
            SetTab();
        }

        /// <summary>
        /// Fixes the tab order as grid, name box, OK, then Cancel, and turns off grouping UI;
        /// LoadDataGrid later sets ShowGroupPanel back to true.
        /// </summary>
        private void SetTab()
        {
            int i = 0;
            this.dgGrid.ShowGroupPanel = false;
            this.dgGrid.ShowGroupFooters = false;
            dgGrid.TabIndex = i++;
            txtName.TabIndex = i++;
            this.OKButton.TabIndex = i++;
            this.CancelButton.TabIndex = i++;
            this.dgGrid.Focus();
        }

        private void frmMultiSelection_Loaded(object sender, RoutedEventArgs e)
        {
            dgGrid.UsedForAccountOpporation = false;
            dgGrid.AllowedDeleteKey = false;
            dgGrid.EnterKeyFun = new TDataGrid.EnterKeyCall(GridKeyDownSelectionChanged);
            dgGrid.KeyDown +=new KeyEventHandler(dgGrid_KeyDown);
            dgGrid.CurrentCellChanged +=new EventHandler<GridViewCurrentCellChangedEventArgs>(dgGrid_CurrentCellChanged);
            this.KeyDown +=new KeyEventHandler(frmMultiSelection_KeyDown);
            // Collapses the first layout row to zero height.
            LayoutRoot.RowDefinitions[0].Height = new GridLength(0);
            LoadDataGrid();
            CheckBox chkSearch = new CheckBox();
            dgGrid.SetSearch = true;
        }

       
        /// <summary>
        /// Window-level shortcuts: Ctrl+O acts as OK and F1 moves focus to the filter box.
        /// </summary>
        void frmMultiSelection_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.O && Keyboard.Modifiers == ModifierKeys.Control) OKButton_Click(null,null);
            if (e.Key == Key.F1) this.textBoxFilterValue.Focus();
        }

        /// <summary>
        /// Column 0 is the checkbox column, so keyboard navigation that lands on it is pushed to
        /// column 1. The skip applies only when a previous cell exists, leaving the first placement
        /// untouched.
        /// </summary>
        void dgGrid_CurrentCellChanged(object sender, GridViewCurrentCellChangedEventArgs e)
        {
            if (e.OldCell != null)
            {
                if (dgGrid.CurrentColumn.DisplayIndex == 0)
                {
                    dgGrid.CurrentColumn = dgGrid.Columns[1];
                }
            }
        }

        /// <summary>
        /// Enter and Space toggle the selected row's check; Ctrl+O confirms from inside the grid as
        /// well.
        /// </summary>
        void dgGrid_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.Space)
                GridKeyDownSelectionChanged();
            if (e.Key == Key.O && Keyboard.Modifiers == ModifierKeys.Control) 
                OKButton_Click(null, null);
        }
        /// <summary>
        /// Toggles "chk" on the selected row and keeps a check-order number in "SeqNo". A newly
        /// checked row gets one more than the highest SeqNo in the grid, and an unchecked row is
        /// reset to "0". Example: rows hold SeqNo 0, 2 and 1; checking the first gives it 3, and
        /// unchecking it again sets "0".
        /// </summary>
        private void GridKeyDownSelectionChanged()
        {
            MyDataObject row = this.dgGrid.SelectedItem as MyDataObject;
            if (row != null) row.SetFieldValue("chk", !Convert.ToBoolean(row.GetFieldValue("chk", false)));
            bool bValue = row != null && Convert.ToBoolean(row.GetFieldValue("chk", "false"));
            int SeqNo = 0;
            if (dgGrid.ItemsSource != null)
            {

                foreach (MyDataObject Obj in dgGrid.ItemsSource as System.Collections.IEnumerable)
                {
                    int iValue = Obj.GetFieldValue("SeqNo", "0").ToInt();
                    if (SeqNo < iValue) SeqNo = iValue;
                }
            }
            if (row != null)
            {
                if (bValue) row.SetFieldValue("SeqNo", SeqNo + 1); else row.SetFieldValue("SeqNo", "0"); 
            }
        }

        /// <summary>
        /// Clears the grid's columns and parameters, adds the checkbox column before any data
        /// column, builds the query for SelectionOn, then runs it asynchronously. Because the
        /// checkbox column is added first, ChapterName becomes column 1, which is why Columns[1] is
        /// used throughout.
        /// </summary>
        private void LoadDataGrid()
        {
            List<EAL> listEAL = new List<EAL>();
            dgGrid.RemoveAllColumns();
            dgGrid.RemoveAllSpPara();
            string Query = "";
            dgGrid.SimpleGrid = false;
            dgGrid.ShowGroupPanel = true;
            dgGrid.IsFilteringAllowed = true;
            // Sets a static flag on the shared Receiver resource before the request is made.
            TalmeRix.Receiver.Resource.IsOnlineServer = false;
            AddColumns();
          switch (SelectionOn)
          {
              case SelectionOf.ChapterMaster:
                  Query = " select * from ChapterMaster " ;
                  // Replaces the unfiltered query whenever a template id is present.
                  if (ExtraId > 0) Query = " select * from ChapterMaster Where SubjectId IN (select SubjectId from TemplateITMMst Where TemplateId = " +  ExtraId + ")";
                  dgGrid.SetQuery(Query, QueryFormat.Query);
                  this.SetCustomTitle("Select Chapter", ChildWindow.ChildWindowIcon.ProcessAutomation);
                  dgGrid.AddColumnsPara("ChapterName", "Chapter Name", 300, EntityDataType.String, System.Windows.Data.BindingMode.OneWay, System.Windows.HorizontalAlignment.Left, false, "", false, 0, "", false);
                  DisplayColumnName = "ChapterName";
                  ReturnColumnName = "ChapterId";
                  break;
              case SelectionOf.ChapterByStdSub:
                  if (ExtraId2 > 0) Query = "select * from ChapterMaster " + " Where SubjectId = " + ExtraId2 + " ";
                  else Query = "select * from ChapterMaster ";

                  dgGrid.SetQuery(Query, QueryFormat.Query);
                  this.SetCustomTitle("Select Chapter", ChildWindow.ChildWindowIcon.ProcessAutomation);
                  dgGrid.AddColumnsPara("ChapterName", "Chapter Name", 300, EntityDataType.String, System.Windows.Data.BindingMode.OneWay, System.Windows.HorizontalAlignment.Left, false, "", false, 0, "", false);
                  DisplayColumnName = "ChapterName";
                  ReturnColumnName = "ChapterId";
                  break;
          }
            Service OService = new Service();
            // Runs when the service returns. On error nothing is bound and the grid stays empty.
            OService.Completed += new CompletedHandler((s, e) =>
            {
                if (!e.HasError)
                {
                    System.Collections.IEnumerable coll = DynamicDataBuilder.GetDataList(e.DataObject, true);
                    // Wrapping the list in a ListCollectionView lets the grid filter it, and OK
                    // later clears that Filter.
                    ListCollectionView view = (ListCollectionView)CollectionViewSource.GetDefaultView(coll);
                    dgGrid.ItemsSource = view;
                    if (view.Count > 0) dgGrid.SelectedIndex = 0;
                    dgGrid.SetFoucs();
                    dgGrid.CurrentColumn = dgGrid.Columns[1];
                    if (SelectionOn == SelectionOf.ChapterByStdSub)
                    {
                        // Normalises null and "0" to empty so that neither causes any row to be
                        // pre-checked.
                        if (PrevSelected == null || PrevSelected == "0") PrevSelected = "";
                        if (PrevSelected != "")
                        {
                            List<string> strList = PrevSelected.Split(',').ToArray().ToList();
                            if (strList.Count > 0)
                            {
                                foreach (MyDataObject item in view)
                                {
                                    string Value = item.GetFieldValue("ChapterId").ToString();
                                    // Each row's ChapterId is compared as text with the entries
                                    // split from PrevSelected, so "3,5" checks the rows whose
                                    // ChapterId is 3 or 5.
                                    if (Value.In(strList))
                                    {
                                        item.SetFieldValue("chk", true);
                                    }
                                }
                            }
                        }
                    } 
                }
            });
            // Sends the query held by the grid together with its parameter entity; the result
            // arrives in the Completed handler above.
            OService.ExecuteDataSet(dgGrid.GetEntityOfSpPara(), dgGrid.Query, QueryFormat.SpName);
        }
      
      
        /// <summary>
        /// Builds the unbound first column whose cells are checkboxes tied to each row's "chk"
        /// field, with the header style from resources.
        /// </summary>
        private void AddColumns()
        {
            //Add CheckBox column to GridView
            GridViewDataColumn gvdc = new GridViewDataColumn();
            gvdc.HeaderCellStyle = AddStyleToColumns();
            gvdc.CellTemplate = GetCellTemplate();
            gvdc.CellEditTemplate = GetCellTemplate();
            this.dgGrid.Columns.Add(gvdc);
        }

        private Style AddStyleToColumns()
        {
            return this.Resources["chkHeader"] as Style;
           
        }
   
        /// <summary>
        /// Parses the template from XAML text at run time. The checkbox binds two-way to "chk" and
        /// updates on PropertyChanged, so a click writes to the row at once. The same template
        /// serves display and edit, so the box works without entering edit mode.
        /// </summary>
        private DataTemplate GetCellTemplate()
        { 
            string xaml = "";
            xaml = @"<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' xmlns:controls='clr-namespace:System.Windows.Controls;assembly=PresentationFramework'>" +
                    "  <CheckBox IsChecked=\"{Binding Path=chk,UpdateSourceTrigger=PropertyChanged, Mode=TwoWay}\" Margin=\"2\"  HorizontalAlignment=\"Center\" VerticalAlignment=\"Center\"></CheckBox>" +
                    "  </DataTemplate>";
            System.IO.StringReader stringReader = new System.IO.StringReader(xaml);
            XmlReader xmlReader = XmlReader.Create(stringReader);
            return (DataTemplate)System.Windows.Markup.XamlReader.Load(xmlReader);
        }

        /// <summary>
        /// Sets "chk" on every row the view currently yields, so rows hidden by an active filter
        /// stay unchanged; SeqNo is not touched.
        /// </summary>
        private void ChecBoxAll_Checked(object sender, RoutedEventArgs e)
        {
            if (dgGrid.ItemsSource == null) return;
            foreach (var obj in dgGrid.ItemsSource as System.Collections.IEnumerable)
            {
                MyDataObject row = obj as MyDataObject;
                if (row != null)
                {
                    row.SetFieldValue("chk", true);
                }
            }
        }
        /// <summary>
        /// Clears "chk" on every row the view currently yields; SeqNo is left as it was.
        /// </summary>
        private void ChecBoxAll_UnChecked(object sender, RoutedEventArgs e)
        {
            if (dgGrid.ItemsSource == null) return;
            foreach (var obj in dgGrid.ItemsSource as System.Collections.IEnumerable)
            {
                MyDataObject row = obj as MyDataObject;
                if (row != null)
                {
                    row.SetFieldValue("chk", false);
                }
            }
        }

        /// <summary>
        /// Walks the rows in view order and appends the ReturnColumnName value of each checked row
        /// followed by a comma, then drops the final comma. Rows whose value is blank are skipped,
        /// so the result can be empty even when rows are checked. Example: ChapterIds 4 and 7
        /// checked give "4,7".
        /// </summary>
        private string GetListOfDataFromItemSource()
        {
            if (dgGrid.ItemsSource == null) return "";
            string ReturnString = "";
            Boolean bhasvalue = false;
            foreach (var obj in dgGrid.ItemsSource as System.Collections.IEnumerable)
            {
                MyDataObject row = obj as MyDataObject;
                if (row != null)
                {
                    object value = row.GetFieldValue("chk");
                    if (value != null)
                    {
                        Boolean isChecked = Convert.ToBoolean(value);
                        if (isChecked)
                        {
                            object oData = row.GetFieldValue(ReturnColumnName);
                            if (oData != null)
                            {
                                if (oData.ToString().Trim() != "") ReturnString = ReturnString + oData.ToString() + ",";
                                bhasvalue = true;
                            }

                        }
                    }
                }
            }
            // The length test keeps Remove from failing when only blank values were checked.
            if(bhasvalue && ReturnString.Length > 0)return ReturnString.Remove(ReturnString.Length-1);
            return ReturnString;
        }

        /// <summary>
        /// Same walk as GetListOfDataFromItemSource, but it reads DisplayColumnName with "" as the
        /// fallback.
        /// </summary>
        private string GetListOfNameFromItemSource()
        {
            if (dgGrid.ItemsSource == null) return "";
            string ReturnString = "";
            Boolean bhasvalue = false;
            foreach (var obj in dgGrid.ItemsSource as System.Collections.IEnumerable)
            {
                MyDataObject row = obj as MyDataObject;
                if (row != null)
                {
                    object value = row.GetFieldValue("chk");
                    if (value != null)
                    {
                        Boolean isChecked = Convert.ToBoolean(value);
                        if (isChecked)
                        {
                            object oData = row.GetFieldValue(DisplayColumnName,"");
                            if (oData != null)
                            {
                                if (oData.ToString().Trim() != "") ReturnString = ReturnString + oData.ToString() + ",";
                                bhasvalue = true;
                            }

                        }
                    }
                }
            }
            if(bhasvalue && ReturnString.Length > 0)return ReturnString.Remove(ReturnString.Length-1);
            return ReturnString;
        }
      
        /// <summary>
        /// Clears the filter text and the view's Filter before collecting, because enumerating the
        /// view skips filtered-out rows and checked rows hidden by a filter would be lost.
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            textBoxFilterValue.Text = "";
            if (dgGrid.ItemsSource != null)
            {
                ListCollectionView view = dgGrid.ItemsSource as ListCollectionView;
                if (view != null) view.Filter = null;
            }
            
           ReturnObject = GetListOfDataFromItemSource(); 
           ReturnName = GetListOfNameFromItemSource(); 
           // In ChapterMaster mode, the chosen ChapterIds and the template id open the paper form
           // in a separate window before this dialog closes.
           if (SelectionOn == SelectionOf.ChapterMaster)
           {
               frmPaperGenrate raptor = new frmPaperGenrate();
               raptor.SelectedChapter = ReturnObject.ToString();
               raptor.TemplateId = ExtraId;
               frmWindow win = new frmWindow(raptor);
               win.Show();
               win.Closed += (s1, e1) =>
               {

               };
           }
           
            this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        /// <summary>
        /// Requires both a format description and a report file name. It then gathers every checked
        /// row and hands them to the column-format window, and this dialog closes with a true
        /// result only when that window closes.
        /// </summary>
        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            if (txtName.Text.Trim() == "" || txtTrdxName.Text.Trim() == "")
            {
                Microsoft.Windows.Controls.MessageBox.Show("Validation", "Format Descripation Or Report File Name Required");
            }
            else
            {
                Int32 iCk = 0;
                List<MyDataObject> lst = new List<MyDataObject>();
                // Counts and collects the checked rows; an unchecked row or one with no "chk"
                // value counts as false.
                foreach (MyDataObject obj in dgGrid.ItemsSource as System.Collections.IEnumerable)
                {
                    Boolean bValue = Convert.ToBoolean(obj.GetFieldValue("chk", false));
                    if (bValue)
                    {
                        iCk = iCk + 1;
                        lst.Add(obj);
                    }
                }
                if (iCk == 0)
                {
                    Microsoft.Windows.Controls.MessageBox.Show("Please Select At Least One Column");
                }
                else
                {
                    frmedgColumn FormatName = new frmedgColumn(FormatId, txtName.Text, PageName, txtTrdxName.Text, lst, frmedgColumn.ColumnSelectioOf.eDisplayFormat);
                    FormatName.FromReport = true;
                    FormatName.Show();
                    FormatName.Closed += (sender1, e1) =>
                    {
                        this.DialogResult = true;
                    };

                }
            }
        }
    } 
}
