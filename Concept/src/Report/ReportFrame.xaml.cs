/*
 * Builds a report screen whose grid columns come from a display-format definition read by a SQL
 * query, then fills the grid with rows from the "GetReportsData" procedure. Both constructors
 * store the parameters and page name and start the format query and the data query one after the
 * other; each runs on its own service object, and the code does not wait for the format result
 * before starting the data load. FormatId, PageName and _Para feed both requests. The footer
 * control is given the column totals, print settings, query, parameters and loaded rows, and it
 * handles totals and printing.
 */
using Microsoft.Windows.Controls;
using SL_EAL;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;


namespace Concept.Report
{
    public partial class ReportFrame : TalmeRix.UserControl
    {
        /// <summary>
        /// Views the frame can be in; the second constructor sets CurrentView, and Zoom sets
        /// NextView to MonthView or LedgerView only.
        /// </summary>
        public enum ViewName
        {
            None = 0,
            MonthView = 1,
            DayView = 2,
            LedgerView = 3,
            LocationView = 4,
            SuLocationView = 5,
            StageView = 6,
            DetailView = 7,
            CustumView = 8
        }
        
        private string _CurrentPage;
        List<object> DataList = new List<object>();
        /// <summary>
        /// "0" means no explicit format: the format query then falls back to the page's default
        /// format, and LoadData drops a FormatId parameter with this value.
        /// </summary>
        String FormatId = "0";
        public ViewName CurrentView = ViewName.None;
        /// <summary>
        /// Zoom returns at once while this is false.
        /// </summary>
        public bool HasZoom = false;
        public ViewName NextView = ViewName.None;
        public string PageName { get; set; }
        public object _FormateDetails { get; set; }
        /// <summary>
        /// Report parameters sent to the stored procedure; LoadData skips null values and types
        /// keys that contain "date" as dates.
        /// </summary>
        private Dictionary<string, object> _Para = new Dictionary<string, object>();
        /// <summary>
        /// Name and header of each column that needs a total, rebuilt each time the format loads.
        /// </summary>
        List<EAL> TotalColumns = new List<EAL>();
        public bool DirectPrint = false;

        public bool ReportOnDateRange = false;


        /// <summary>
        /// Used when a format record is passed in: its FormatId picks the format. With null details
        /// FormatId stays "0", so the default format for the page is used.
        /// </summary>
        public ReportFrame(Dictionary<string, object> Para, string _PageName,object FormateDetails)
        {
            InitializeComponent();
            _Para = Para;
            PageName = _PageName;
            State = TalmeRix.PageOn.Search;

            if(FormateDetails != null)
            {
                _FormateDetails = FormateDetails;
                // GetFieldValue returns the "0" default when the record has no FormatId field.
                FormatId = SelfDataObject.GetFieldValue(_FormateDetails, "FormatId", "0").ToString();
            }


            // The format query must be issued before LoadData because it reads the same FormatId;
            // event wiring waits for the Loaded event.
            SetColumnOnFormat();

            LoadData();
            this.Loaded += new RoutedEventHandler(ReportFrame_Loaded);
        }
        /// <summary>
        /// Opens the frame in a given view. FormatId is taken from _FormateDetails only if that
        /// already holds a value; otherwise it stays "0" and the page's default format loads.
        /// </summary>
        public ReportFrame(Dictionary<string, object> Para, string _PageName, ViewName _NextView)
        {
            InitializeComponent();
            _Para = Para;
            PageName = _PageName;
            CurrentView = _NextView;
            if(_FormateDetails != null)
            {
                FormatId = SelfDataObject.GetFieldValue(_FormateDetails, "FormatId", "0").ToString();
            }

            SetColumnOnFormat();
            LoadData();
            this.Loaded += new RoutedEventHandler(ReportFrame_Loaded);
        }

        /// <summary>
        /// Attaches button, key and grid handlers each time Loaded is raised; the grid's Enter-key
        /// function is set to Zoom.
        /// </summary>
        void ReportFrame_Loaded(object sender, RoutedEventArgs e)
        {
            this.btnAdd.Click += new RoutedEventHandler(Btn1_Click);
            this.btnEdit.Click += new RoutedEventHandler(BtnEdit_Click);
            this.btnDelete.Click += new RoutedEventHandler(BtnDelete_Click);
            this.btnView.Click += new RoutedEventHandler(BtnView_Click);
            this.btnRefresh.Click += new RoutedEventHandler(btnRefresh_Click);
            this.btnList.Click += new RoutedEventHandler(hyFormateLink_Click);
            this.KeyDown += new KeyEventHandler(ReportFrame_KeyDown);
            this.dgGrid.RowActivated += new EventHandler<RowEventArgs>(dgGrid_RowActivated);
            dgGrid.EnterKeyFun = Zoom;
            this.btnClear.Click += new RoutedEventHandler(btnClear_Click);
            this.btnClose.Click += new RoutedEventHandler(btnClose_Click);
            this.dgGrid.SelectionChanged += dgGrid_SelectionChanged;
        }

       

        

        private void btnExtra_Click(object sender, RoutedEventArgs e)
        {
 
        }

        private void btnBackDetail_Click(object sender, RoutedEventArgs e)
        {
 
        }

        

        /// <summary>
        /// Row activation, the Edit button and double-click all go through CallPage with the Edit
        /// state.
        /// </summary>
        private void dgGrid_RowActivated(object sender, RowEventArgs e)
        {

            CallPage(TalmeRix.PageOn.Edit);
        }

        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {

            LoadData();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Closing is done by setting the hosting window's DialogResult.
            PlatForm.DialogResult = true;
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            var SelectedItem = dgGrid.SelectedItem as MyDataObject;
            if (SelectedItem != null)
            {
                // Only a row whose Symbol contains "p" in any case asks for confirmation, e.g. "P"
                // or "Pending"; other selected rows are ignored without a message.
                if (SelfDataObject.GetFieldValue(SelectedItem, "Symbol", "").ToString().ToLower().Contains("p"))
                {
                    System.Windows.MessageBoxResult MessageResult = Microsoft.Windows.Controls.MessageBox.Show("Clear Pending Item ?", "Warning", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question);
                    if (MessageResult == System.Windows.MessageBoxResult.Yes)
                    {
                        ResultOfMessage("yes");
                    }
                }

            }
            else
            {
                Microsoft.Windows.Controls.MessageBox.Show("Select an Item From the List", "Warning");
            }


        }

        void ResultOfMessage(string message)
        {

        }


        /// <summary>
        /// Maps the format's ZoomToViewMode onto NextView: exactly "month" gives MonthView and
        /// "ledger" gives LedgerView. Any other value leaves NextView unchanged, and no view is
        /// opened here.
        /// </summary>
        private void Zoom()
        {
            if (!HasZoom)
                return;

            // _FormateDetails is replaced by the first format row when the format query completes,
            // so this reads the loaded format.
            String Zv = SelfDataObject.GetFieldValue(_FormateDetails, "ZoomToViewMode", "").ToString();
            if (Zv.Trim() != "")
            {
                if (Zv == "month")
                    NextView = ViewName.MonthView;
                else if (Zv == "ledger")
                    NextView = ViewName.LedgerView;
            }
        }
        private void BtnZoom_Click(object sender, RoutedEventArgs e)
        {
            Zoom();
        }
        private void dgGrid_DoubleClick(object sender, TalmeRix.DataEventArgs e)
        {
            CallPage(TalmeRix.PageOn.Edit);
        }

        private void Btn1_Click(object sender, RoutedEventArgs e)
        {

        }

        private void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
            CallPage(TalmeRix.PageOn.Edit);
        }

        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {

        }

        void DeleteResult(string Msg, MyDataObject Obj)
        {

        }

        private void BtnView_Click(object sender, RoutedEventArgs e)
        {
            CallPage(TalmeRix.PageOn.View);
        }

        private void CallPage(TalmeRix.PageOn State)
        {
           

           

        }

        private void ReportFrame_KeyDown(object sender, KeyEventArgs e)
        {

            if (e.Key == Key.F5)
            {
                LoadData();
            }
            // Modifiers must equal Control exactly, so Ctrl+Shift+P does not print.
            if ((e.Key == Key.P) && (Keyboard.Modifiers == ModifierKeys.Control))
            {
                eFooterCotrol.CallPrint();
            }

        }


        private void hyFormateLink_Click(object sender, RoutedEventArgs e)
        {
 
        }

       

        /// <summary>
        /// Sets the column on format.
        /// </summary>
        void SetColumnOnFormat()
        {
            // Clears the totals list and the footer's column and total-band data before querying;
            // the grid's own columns are removed only once a result arrives.
            TotalColumns.Clear();

            IEnumerable CurrentFormat = null;
            eFooterCotrol.ColumnList.Clear();
            eFooterCotrol.TotalBandPath.Clear();

            TalmeRix.Receiver.Service sr = new TalmeRix.Receiver.Service();

            // Single quotes are doubled so a value stays inside its SQL string literal, e.g. a'b
            // becomes a''b.
            string SafeFormatId = FormatId.Replace("'", "''");
            string SafePageName = (PageName ?? "").Replace("'", "''");

            // Selects the rows of the given format, or, when FormatId is "0", the default format
            // for this page whose ViewMode is null or "0". For FormatId "0" and page "Sales" the
            // second branch reads '0' = '0' and PageName = 'Sales'. SeqNo sets the column order.
            string Query = "SELECT " +
      " DisplayFormat.Title " +
      " ,DisplayFormat.ColumnName" +
" ,DisplayFormat.TotalRequired" +
" ,DisplayFormat.ColumnName as ExpColumnName" +
" ,DisplayFormat.SeqNo" +
" ,DisplayFormat.ColumnType" +
" ,DisplayFormat.ExpId" +
" ,FormatMaster.*" +
" ,DisplayFormat.ColumnWidth  " +
" FROM " +

        " DisplayFormat INNER JOIN" +
" FormatMaster ON DisplayFormat.FormatId = FormatMaster.FormatId " +

" where FormatMaster.FormatId = '" + SafeFormatId + "' " +


" or ('" + SafeFormatId + "' = '0' and FormatMaster.IsDefault = 'True' and FormatMaster.PageName = '" + SafePageName + "'" +

" and ISNULL(FormatMaster.ViewMode,'0') = '0' " +
" ) " +
" Order By SeqNo";
            // On error nothing changes, so the grid keeps whatever columns it already had.
            sr.Completed += (ab, ee) =>
            {
                if (!ee.HasError)
                {
                  

                    TotalColumns.Clear();
                    dgGrid.RemoveAllColumns();
                    CurrentFormat = ee.Result as IEnumerable;
                    this.Title = SelfDataObject.GetFieldValue(ee.ResultFirstRow, "PageTitle", "").ToString();
                    string FormatTextFilePath = SelfDataObject.GetFieldValue(ee.ResultFirstRow, "TextFileName", "").ToString();
                    // The first row carries the FormatMaster fields, which Zoom later reads for
                    // ZoomToViewMode.
                    _FormateDetails = ee.ResultFirstRow;

                    foreach (MyDataObject Obj in CurrentFormat)
                    {
                        bool IsTotalRequired = false;
                        string ColumnName = SelfDataObject.GetFieldValue(Obj, "ColumnName", "").ToString();
                        string ExpId = SelfDataObject.GetFieldValue(Obj, "ExpId", "0").ToString();
                        // ExpId "0" marks a plain column. Any other value marks an expression
                        // column, which is always decimal and always totalled.
                        if (ExpId == "0")
                        {

                            string ColumnHeader = SelfDataObject.GetFieldValue(Obj, "Title", "Title").ToString();
                            string ColumnType = SelfDataObject.GetFieldValue(Obj, "ColumnType", "String").ToString().ToLower().Trim();
                            // Width defaults to 30 when the row has no ColumnWidth.
                            float ColumnWidth = TalmeRix.Comman.ToFloat(SelfDataObject.GetFieldValue(Obj, "ColumnWidth", 30));
                            // These settings come from the first row, so each plain column assigns
                            // the same values again.
                            eFooterCotrol.ReportTilte = SelfDataObject.GetFieldValue(ee.ResultFirstRow, "PageTitle", "").ToString();
                            eFooterCotrol.ReportFileName = SelfDataObject.GetFieldValue(ee.ResultFirstRow, "DefaultReportFile", "rptTable.trdx").ToString();
                            // With ReportOption true, footer printing is routed to this frame's
                            // Print; both branches set the same report file name.
                            if (Convert.ToBoolean(SelfDataObject.GetFieldValue(ee.ResultFirstRow, "ReportOption", false).ToString()) == true)
                            {
                                eFooterCotrol.SelfPrint = Print;//from custom print
                                eFooterCotrol.TelReportFileName = SelfDataObject.GetFieldValue(ee.ResultFirstRow, "ReportFileName", "").ToString();

                            }
                            else
                                eFooterCotrol.TelReportFileName = SelfDataObject.GetFieldValue(ee.ResultFirstRow, "ReportFileName", "").ToString();


                            // Any report file other than the default table layout switches the
                            // footer's print option on.
                            if (eFooterCotrol.ReportFileName != "rptTable.trdx")
                            {
                                eFooterCotrol.SetPrintOn = true;
                                eFooterCotrol.UpdateLayout();
                            }


                            if (System.Convert.ToBoolean(SelfDataObject.GetFieldValue(Obj, "TotalRequired", false)))
                            {
                                // Backticks are stripped only in the totals list, e.g. "`Amount`"
                                // becomes "Amount" there while the grid column keeps "`Amount`".
                                TotalColumns.Add(new EAL(ColumnName.Replace("`", ""), ColumnHeader));
                                IsTotalRequired = true;
                            }

                            // Types outside the cases below, e.g. "string" or "money", stay String
                            // and left-aligned; dates and bools are centred, numbers
                            // right-aligned.
                            EntityDataType dType = EntityDataType.String;
                            HorizontalAlignment h = HorizontalAlignment.Left;
                            switch (ColumnType)
                            {
                                case "date":
                                    {
                                        dType = EntityDataType.Date;
                                        h = HorizontalAlignment.Center;
                                        break;
                                    }

                                case "decimal":
                                    {
                                        dType = EntityDataType.Decimal;
                                        h = HorizontalAlignment.Right;
                                        break;
                                    }
                                case "bool":
                                    {
                                        dType = EntityDataType.Bool;
                                        h = HorizontalAlignment.Center;
                                        break;
                                    }
                                case "int":
                                    {
                                        dType = EntityDataType.Int;
                                        h = HorizontalAlignment.Right;
                                        break;
                                    }
                                case "unitdecimal":
                                    {
                                        dType = EntityDataType.UnitDecimal;
                                        h = HorizontalAlignment.Right;
                                        break;
                                    }
                            }


                            dgGrid.AddColumnsPara(ColumnName, ColumnHeader, ColumnWidth, dType, BindingMode.OneWay, h, IsTotalRequired);

                        }
                        else
                        {
                            string ColumnHeader = SelfDataObject.GetFieldValue(Obj, "HeaderName", "Title").ToString();
                            ColumnName =SelfDataObject.GetFieldValue(Obj, "ExpColumnName", "").ToString();
                            // An expression row with an empty column name adds no column and no
                            // total.
                            if (ColumnName.Trim() != "")
                            {
                                TotalColumns.Add(new EAL(ColumnName,ColumnHeader));
                                dgGrid.AddColumnsPara(ColumnName, ColumnHeader, EntityDataType.Decimal);
                            }
                        }

                    }

                    // The footer gets the window and grid only after all columns are built.
                    eFooterCotrol.ParentWindow = PlatForm;
                    eFooterCotrol.MainDataGrid = dgGrid;
                }
            };
            // Sent as plain query text with no parameter list, since the values are already in the
            // string.
            sr.ExecuteDataSet(null, Query, TalmeRix.QueryFormat.Query);
        }

        void Print()
        {

        }

        void CustomPrint()
        {

        }
 
        /// <summary>
        /// Builds the procedure parameters from _Para plus PageName and FormatId, hands them to the
        /// footer, and starts the data request.
        /// </summary>
        void LoadData()
        {

            TalmeRix.Receiver.Service sr = new TalmeRix.Receiver.Service();
            List<EAL> Paras = new List<EAL>();
            foreach(KeyValuePair<string,object> Col in _Para)
            {
                if(Col.Value != null)
                {
                    // Matching is by substring, so "FromDate" and "dateTo" are both sent as dates.
                    if(Col.Key.ToLower().Contains("date"))
                        Paras.Add(new EAL(Col.Key,Col.Value,EntityDataType.Date));
                    else
                        Paras.Add(new EAL(Col.Key, Col.Value));

                }

            }

            EAL a = Paras.Where(ab => ab.ColumnName == "BID").FirstOrDefault();
            Paras.Add(new EAL("PageName", PageName));

            Paras.Add(new EAL("FormatId", FormatId));
            // Drops every parameter whose value reads "0". For example {FromDate: d, BID: 0} with
            // FormatId "0" sends only FromDate and PageName.
            Paras = Paras.Where(ab => SL_EAL.Extensions.ToStringE(ab.ColumnData) != "0").ToList();
            // The footer receives the same parameters, procedure name and query type used for this
            // load.
            eFooterCotrol.sqlPara = Paras;


            string ProName = "GetReportsData";
            eFooterCotrol.Query = ProName;
            eFooterCotrol.QueryType = TalmeRix.QueryFormat.Proc;
            
            // A new service object is created on each load, so the handler is attached once per
            // request.
            sr.Completed += Sr_Completed;
            sr.ExecuteDataSet(Paras, ProName, TalmeRix.QueryFormat.Proc);
           
        }

        /// <summary>
        /// On error dt stays null: the grid is not rebound, but focus and the footer's first row
        /// and data list are still set, the list to null.
        /// </summary>
        void Sr_Completed(object o, TalmeRix.Receiver.WorkCompleted e)
        {
            ListCollectionView dt = null;
            if (!e.HasError)
            {
               
                if (dgGrid == null)
                    return;

               
                
                // A result of any other type leaves the method before the footer is updated.
                dt = e.Result as ListCollectionView;

                if (dt == null)
                    return;

               
                if (PageName == "AssetStocksheet")
                {
                    GroupDescriptor desc = new GroupDescriptor() { Member = "AssetType", MemberType = GroupDescriptor.MemberProperty.PropertyType };
                    // The Any check stops refreshes from adding a second AssetType group to the
                    // grid.
                    if (!this.dgGrid.GroupDescriptors.OfType<GroupDescriptor>().Any(g => g.Member == "AssetType"))
                        this.dgGrid.GroupDescriptors.Add(desc);

                }

                dgGrid.ItemsSource = dt;
                eFooterCotrol.TotalRecords = dt.Count.ToString();
            }

            dgGrid.Focus();
      
          
            // Selects the first row only when rows came back, so an empty result leaves no
            // selection.
            if (dt != null && dt.Count > 0)
                 dgGrid.SelectedIndex = 0;

            eFooterCotrol.DataGrid = LayoutRoot;
            eFooterCotrol.FirstRowObject = e.ResultFirstRow;


            if (dt != null && PageName == "AssetStocksheet")
            {
                // Clearing first keeps a single AssetType grouping on the view across repeated
                // loads.
                dt.GroupDescriptions.Clear();
                dt.GroupDescriptions.Add(new PropertyGroupDescription("AssetType"));
            }

            eFooterCotrol.DataList = dt;
            DataList.Clear();
           
            dgGrid.Focus();

        }


        private void dgGrid_SelectionChanged(object sender, Telerik.Windows.Controls.SelectionChangeEventArgs e)
        {


        }

        /// <summary>
        /// Adds an unbound checkbox column whose cells edit each row's "chk" field, with the header
        /// style taken from the "chkHeader" resource.
        /// </summary>
        private void AddColumns()
        {
            Telerik.Windows.Controls.GridViewDataColumn CheckBoxColumn = new Telerik.Windows.Controls.GridViewDataColumn();
            CheckBoxColumn.HeaderCellStyle = AddStyleToColumns();
            CheckBoxColumn.CellTemplate = GetCellTemplate();
            CheckBoxColumn.CellEditTemplate = GetCellTemplate();
            this.dgGrid.Columns.Add(CheckBoxColumn);
        }

        private Style AddStyleToColumns()
        {

            return (Style)this.Resources["chkHeader"];
        }

        /// <summary>
        /// Parses a fresh template from XAML on each call. The two-way binding with PropertyChanged
        /// writes a tick to "chk" as soon as it changes.
        /// </summary>
        System.Windows.DataTemplate GetCellTemplate()
        {
            string xaml = "";
            xaml =
            "<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation'" +
                         " xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'" +
                       " xmlns:controls='clr-namespace:System.Windows.Controls;assembly=PresentationFramework'>" +

            "<CheckBox IsChecked=\"{Binding Path=chk,UpdateSourceTrigger=PropertyChanged, Mode=TwoWay}\" Margin=\"2\"  HorizontalAlignment=\"Center\" VerticalAlignment=\"Center\"></CheckBox>" +
            "</DataTemplate>";
            System.IO.StringReader stringReader = new System.IO.StringReader(xaml);
            System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(stringReader);
            return (DataTemplate)System.Windows.Markup.XamlReader.Load(xmlReader);

        }

        private void ChecBoxAll_Checked(object sender, RoutedEventArgs e)
        {
            if (dgGrid.ItemsSource == null)
                return;

            // Sets "chk" on every MyDataObject item; items of other types are skipped.
            foreach (var item in dgGrid.ItemsSource as IEnumerable)
            {
                MyDataObject M = item as MyDataObject;
                if (M != null)
                {

                    SelfDataObject.SetFieldValue(M, "chk", true);


                }


            }
        }

        private void ChecBoxAll_UnChecked(object sender, RoutedEventArgs e)
        {
            if (dgGrid.ItemsSource == null)
                return;


            // Same walk as the check-all handler, clearing "chk" instead.
            foreach (var item in dgGrid.ItemsSource as IEnumerable)
            {
                MyDataObject M = item as MyDataObject;

                if (M != null)
                {
                    SelfDataObject.SetFieldValue(M, "chk", false);
                }


            }
        }

        /// <summary>
        /// Creates a header text block with a 5-unit left margin and a bold 10-point value block
        /// with the total text.
        /// </summary>
        void AddTotal(String header, String Total)
        {

            TextBlock TotalHeader = new TextBlock();
            TotalHeader.Text = header;
            TotalHeader.Margin =
            new Thickness(5, 0, 0, 0);

            TextBlock TotalBottom = new TextBlock();
            TotalBottom.Text = Total;
            TotalBottom.Margin = new Thickness(2, 0, 5, 0);
            TotalBottom.FontSize = 10;
            TotalBottom.FontWeight = FontWeights.Bold;
        }

    }

}
