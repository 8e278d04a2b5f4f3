/*
 * A footer control with print, preview, Excel export and text-printer buttons for a page's data.
 * Before the user clicks, the host fills in the report inputs: title, filters, query, sqlPara,
 * Extra, ColumnList or MainDataGrid, and report file names. The click handlers build a
 * TelReport.tReport from these, a company header read from ReportSetup and fixed page settings,
 * then show it or export it. When MainDataGrid is set, its column list and its first group column
 * replace ColumnList before each report is built. Handlers are wired on Loaded, and Unloaded
 * disposes the control, which clears its grid and window references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using eProjectLib;
using System.IO;
using TalmeRix;
using SL_EAL;

namespace MyControls
{
    public partial class eFooter : System.Windows.Controls.UserControl
    {
        public delegate void SelfPrintCall();
        public enum ReportMethod { DefaultMethod, ReportFileWithSingleObject, ReportFileWithDataSource }

        private Grid _DataGrid = null;
       
        public object FirstRowObject { get; set; }
        public ListCollectionView DataList { get; set; }
        public ListCollectionView ExpanseList { get; set; }
        public Grid DataGrid { get { return _DataGrid; } set { _DataGrid = value; } }
        public eButton MyPieButton { get { return btnPie; } set { btnPie = value; } }
        public string ReportTilte { get; set; }
        public string Filter1 { get; set; }
        public string Filter2 { get; set; }
        public string TotalRecords { set { } }
        public List<string> SkipColumnForCSV  = new List<string>();
        public TalmeRix.DataGrid ReportDataGrid { get; set; }
        public ChildWindow ParentWindow = null;
        public string TextFileName = "";
        public bool ExcelLineMethod { get; set; }
        public ReportMethod MyReportMethod { get; set; }
        private string _ReportFileName = null;
        private string _TelReportFileName { get; set; }
        public string ReportFileName { get { return _ReportFileName; } set { _ReportFileName = value; } }
        public string TelReportFileName { get { return _TelReportFileName; } set { _TelReportFileName = value;  } }
        private bool _disposed;
        public List<EAL> ExtraPare = new List<EAL>();

        public Size ReportSize { get; set; }
        public object ReportObject { get; set; }
        public List<string> TotalBandPath=new List<string>();
        public string Query { get; set; }
        public QueryFormat QueryType { get; set; }
        public List<REAL> ColumnList = new List<REAL>();
        public TDataGrid MainDataGrid = null; // WhenExport or Priview use this no need to ListOfColumn
        /// <summary>
        /// Built anew on every read from the current ReportSetup values, each with an empty-string
        /// default, so a report uses the setup in force at click time.
        /// </summary>
        private List<EAL> ReportHeader
        {
            get
            {
                List<EAL> myHeader = new List<EAL>();
                myHeader.Add(new EAL("CompanyName", SelfDataObject.GetFieldValue(ResourceEntity.ReportSetup, "CompanyName", "")));
                myHeader.Add(new EAL("Line1", SelfDataObject.GetFieldValue(ResourceEntity.ReportSetup, "Line1", "")));
                myHeader.Add(new EAL("Line2", SelfDataObject.GetFieldValue(ResourceEntity.ReportSetup, "Line2", "")));
                myHeader.Add(new EAL("Line3", SelfDataObject.GetFieldValue(ResourceEntity.ReportSetup, "Line3", "")));
                myHeader.Add(new EAL("Line4", SelfDataObject.GetFieldValue(ResourceEntity.ReportSetup, "Line4", "")));
                myHeader.Add(new EAL("Line5", SelfDataObject.GetFieldValue(ResourceEntity.ReportSetup, "Line5", "")));
                myHeader.Add(new EAL("Line6", SelfDataObject.GetFieldValue(ResourceEntity.ReportSetup, "Line6", "")));
                myHeader.Add(new EAL("TextAlign", SelfDataObject.GetFieldValue(ResourceEntity.ReportSetup, "TextAlign", "")));
                myHeader.Add(new EAL("ImagePath", SelfDataObject.GetFieldValue(ResourceEntity.ReportSetup, "ImagePath", "")));
                myHeader.Add(new EAL("ImageAlign", SelfDataObject.GetFieldValue(ResourceEntity.ReportSetup, "ImageAlign", "")));
                return myHeader;
            }

        }
        public List<EAL> Extra = new List<EAL>();
        /// <summary>
        /// Returns a new list with fixed values on every read, so changes made to a returned list
        /// are lost.
        /// </summary>
        public List<EAL> PageEntity
        {
            get
            {
                List<EAL> lstPara = new List<EAL>();
                lstPara.Add(new EAL("PrintHeader", "With Header"));
                lstPara.Add(new EAL("PageSize", "A4"));
                lstPara.Add(new EAL("ReportHeaderSize", "100"));
                lstPara.Add(new EAL("Copies", "One"));
                return lstPara;
            }
        }
        public List<EAL> sqlPara = new List<EAL>();
        public List<EAL> OperationPara = new List<EAL>();
        private bool _DosPrint = false;
        /// <summary>
        /// Keeps btnDotPrint's visibility in step with the flag: true shows it and false collapses
        /// it.
        /// </summary>
        public bool DosPrint
        {
            get { return _DosPrint; }
            set
            {
                _DosPrint = value;
                if (value)  btnDotPrint.Visibility =System.Windows.Visibility.Visible;  else btnDotPrint.Visibility=System.Windows.Visibility.Collapsed;
            }
        }
        private bool _SetPrintOn = false;
        /// <summary>
        /// Only true changes the UI, by making btnPrint visible. False is stored without touching
        /// the button's visibility.
        /// </summary>
        public bool SetPrintOn
        {
            get{return _SetPrintOn;}
            set{if (value) btnPrint.Visibility = System.Windows.Visibility.Visible;_SetPrintOn=value;}
        }
        /// <summary>
        /// When assigned, a plain preview (CallPrint with both flags false) calls this delegate
        /// instead of building a report.
        /// </summary>
        public SelfPrintCall SelfPrint;

        #region Methord
        /// <summary>
        /// Setting ReportFileName to an empty string lets CallPrint fall back to rptTable.trdx.
        /// </summary>
        public eFooter()
        {
            InitializeComponent();
            MyReportMethod = ReportMethod.DefaultMethod;
            ReportFileName = "";
            ExcelLineMethod = false;
            this.Loaded += new RoutedEventHandler(eFooter_Loaded);
        }

        void eFooter_Loaded(object sender, RoutedEventArgs e)
        {
            DefineEvents();
            if (SelfPrint != null)
            {                
            }
        }
        /// <summary>
        /// RoleObj is invoked dynamically with (PageForEnum, eButtonEnum), and its result is
        /// converted to bool. False collapses the CSV, Print and Preview buttons. A true result
        /// does not show them again.
        /// </summary>
        public void SetRole(object PageForEnum, object eButtonEnum, Delegate RoleObj)
        {
            if (!Convert.ToBoolean(RoleObj.DynamicInvoke(new object[] {PageForEnum,eButtonEnum })))
            {
                btnCSV.Visibility = System.Windows.Visibility.Collapsed;
                btnPrint.Visibility = System.Windows.Visibility.Collapsed;
                btnPriview.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Each handler is removed before it is added, so repeated Loaded events leave it attached
        /// once. Removing a handler that is not attached does nothing, and a new delegate for the
        /// same method and target matches the one attached earlier.
        /// </summary>
        private void DefineEvents()
        {
            btnCSV.MouseLeftButtonDown -= new MouseButtonEventHandler(btnCSV_MouseLeftButtonDown);
            btnPrint.MouseLeftButtonDown -= new MouseButtonEventHandler(btnPrint_MouseLeftButtonDown);
            btnPriview.MouseLeftButtonDown -= new MouseButtonEventHandler(btnPriview_MouseLeftButtonDown);
            this.Unloaded -= new RoutedEventHandler(eFooter_Unloaded);
            btnDotPrint.MouseLeftButtonUp -= new MouseButtonEventHandler(btnDotPrint_MouseLeftButtonUp);
            btnCSV.MouseLeftButtonDown += new MouseButtonEventHandler(btnCSV_MouseLeftButtonDown);
            btnPrint.MouseLeftButtonDown += new MouseButtonEventHandler(btnPrint_MouseLeftButtonDown);
            btnPriview.MouseLeftButtonDown += new MouseButtonEventHandler(btnPriview_MouseLeftButtonDown);
            this.Unloaded += new RoutedEventHandler(eFooter_Unloaded);

            btnDotPrint.MouseLeftButtonUp += new MouseButtonEventHandler(btnDotPrint_MouseLeftButtonUp);
        }

        /// <summary>
        /// Does nothing while TextFileName is empty. Filter1 is written into ReportSetup before
        /// printing. When both DefaultDrive and PrintPort are configured, the text is read from the
        /// Report folder under the application base directory; otherwise TextFileName itself is
        /// passed as the text.
        /// </summary>
        private void btnDotPrint_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (TextFileName != "")
            {
                string Drive = SelfDataObject.GetFieldValue(ResourceEntity.ReportSetup, "DefaultDrive", "").ToString();
                string PrintPort=SelfDataObject.GetFieldValue(ResourceEntity.ReportSetup, "PrintPort", "").ToString();
                SelfDataObject.SetFieldValue(ResourceEntity.ReportSetup, "Filter1", Filter1);
                string PrintText = TextFileName;
                if (Drive!="" && PrintPort!="")
                    PrintText = File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "/Report/" + TextFileName);

                TalmeRix.Reporter.RDesigner.DOSPrint(PrintText, PrintPort, FirstRowObject,DataList, 1, Drive);
            }
        }

        /// <summary>
        /// Always uses rptTable.trdx and never consults SelfPrint, TelReportFileName or
        /// ReportFileName, unlike CallPrint.
        /// </summary>
        private void btnPrint_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            SetGroupColumnOnReport();
            TelReport.tReport myreport = new TelReport.tReport(PageName.None, ReportTilte, Filter1, Filter2, "rptTable.trdx", ReportHeader, PageEntity, sqlPara, Query, QueryType, Extra, ColumnList);
            myreport.Show();
        }

        
        /// <summary>
        /// ReportDataGrid is disposed only on an explicit Dispose, not from the finalizer. The
        /// references are cleared on both paths, and _disposed makes any later call do nothing.
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    if (ReportDataGrid != null) ReportDataGrid.Dispose();
                  
                }
                DataGrid = null;
                ReportDataGrid = null;
                ParentWindow = null;
                GC.SuppressFinalize(this);
                _disposed = true;
            }
        }
        public void Dispose()
        {
            Dispose(true);
        }

        ~eFooter()
        {
            Dispose(false);
        }

        /// <summary>
        /// After unloading, DataGrid, ReportDataGrid and ParentWindow are null, and further Dispose
        /// calls do nothing because _disposed stays true.
        /// </summary>
        void eFooter_Unloaded(object sender, RoutedEventArgs e)
        {
            this.Dispose();
        }

        /// <summary>
        /// With MainDataGrid set, ColumnList is replaced by the grid's ListOfColumn. Every
        /// IsGroupColumn flag is then cleared, and only the column named by the first group
        /// descriptor is marked. For example, a grid grouped by City and then State marks only
        /// City. Any exception is swallowed, and the report is still built with whatever flags were
        /// set.
        /// </summary>
        private void SetGroupColumnOnReport()
        {
            try
            {
                string GroupColumnName = "";
                if (MainDataGrid != null)
                {
                    ColumnList = MainDataGrid.ListOfColumn;
                    if (MainDataGrid.GroupCount > 0)
                    {
                        GroupColumnName = (MainDataGrid.GroupDescriptors[0] as Telerik.Windows.Controls.GridView.ColumnGroupDescriptor).Column.UniqueName;
                    }
                }
                foreach (REAL cm in ColumnList) cm.IsGroupColumn = false;
                if (GroupColumnName != "")
                {
                    REAL rl = ColumnList.Where(cm => cm.ColumnName == (GroupColumnName)).FirstOrDefault();
                    if(rl!=null)
                    {
                        rl.IsGroupColumn = true;
                    }
                }

            }
            catch { }
        }

        
        private void btnPriview_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            CallPrint();
        }

        /// <summary>
        /// Entries are keyed by an exact, case-sensitive ColumnName. Adding "Branch" twice keeps
        /// only the first value.
        /// </summary>
        public void AddExtraPara(string ColumnName, object Value)
        {
            if (Extra.Where(a => a.ColumnName == ColumnName).Count() == 0) Extra.Add(new EAL(ColumnName, Value));
        }
        /// <summary>
        /// Removes one matching entry; an unknown name is ignored.
        /// </summary>
        public void RemoveExtraPara(string ColumnName)
        {
            if (Extra.Where(a => a.ColumnName == ColumnName).Count() > 0) Extra.Remove(Extra.Where(a => a.ColumnName == ColumnName).FirstOrDefault());
        }

        /// <summary>
        /// Checks run in this order. SelfPrint is used only when neither flag is set. Otherwise a
        /// non-empty TelReportFileName wins, then ReportFileName, and an empty ReportFileName is
        /// replaced by rptTable.trdx and kept for later calls. The built report is exported to
        /// Excel or shown.
        /// </summary>
        public void CallPrint(Boolean PrintDataGrid,Boolean ExportToExcel)
        {
            if (SelfPrint != null && !PrintDataGrid&& !ExportToExcel)
            {
                SelfPrint();
                return;
            }

            SetGroupColumnOnReport();

            TelReport.tReport myreport;
            if (TelReportFileName.ToStringE() != "")
                myreport = new TelReport.tReport(PageName.None, ReportTilte, Filter1, Filter2, TelReportFileName, ReportHeader, PageEntity, sqlPara, Query, QueryType, Extra, ColumnList);
            else
            {
                if (ReportFileName.ToStringE() == "") ReportFileName = "rptTable.trdx";
                myreport = new TelReport.tReport(PageName.None, ReportTilte, Filter1, Filter2, ReportFileName, ReportHeader, PageEntity, sqlPara, Query, QueryType, Extra, ColumnList);
            }
            if(ExportToExcel) myreport.Export(TelReport.tReport.ExportOption.EXCEL);else myreport.Show();

        }
   
        
        public void CallPrint()
        {
            CallPrint(false, false);
        }
        /// <summary>
        /// The first visible TalmeRix.DataGrid child is cached in ReportDataGrid and returned
        /// from then on, even if it is later hidden.
        /// </summary>
        private TalmeRix.DataGrid FindDataGrid()
        {
            if (ReportDataGrid != null) return ReportDataGrid;
            if (DataGrid == null) return null;
            // Only direct children of the DataGrid panel are searched.
            foreach (object obj in DataGrid.Children)
            {
                TalmeRix.DataGrid ins = obj as TalmeRix.DataGrid;
                if (ins != null && ins.Visibility == Visibility.Visible)
                {
                    ReportDataGrid = ins;
                    return ins;
                }
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Only a non-empty argument list replaces the existing names. A call with no arguments
        /// leaves the list unchanged, and duplicates are kept.
        /// </summary>
        public void AddSkipColumnNameForCsv(params string[] ListOfColumn)
        { if (ListOfColumn.Length > 0) { SkipColumnForCSV.Clear(); foreach (string cn in ListOfColumn) { SkipColumnForCSV.Add(cn); } } }

        /// <summary>
        /// With MainDataGrid set, the grid itself is exported as ExcelML, with column headers,
        /// column footers and group footers, to a file chosen in a dialog that defaults to .xls.
        /// Cancelling writes nothing. Without MainDataGrid, the report path is used with Excel
        /// export instead.
        /// </summary>
        private void btnCSV_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (MainDataGrid!=null)
            {
                string fileExtension = "xls";
                System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog()
                {
                    DefaultExt = fileExtension,
                    Filter = String.Format("{1} files (*.{0})|*.{0}|All files (*.*)|*.*", fileExtension, "Excel"),
                    FilterIndex = 1
                };
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    using (Stream stream = dialog.OpenFile())
                    {
                            MainDataGrid.Export(stream,
                                new Telerik.Windows.Controls.GridViewExportOptions()
                                {
                                    Format = Telerik.Windows.Controls.ExportFormat.ExcelML,
                                    ShowColumnHeaders = true,
                                    ShowColumnFooters = true,
                                    ShowGroupFooters = true
                                });
                    }
                }
                return;

                
            }
            else CallPrint(false,true);
        }
        #region Helper
        /// <summary>
        /// The name is matched case-insensitively against PageEntity, so "pagesize" yields "A4".
        /// </summary>
        private string GetValueFromEntity(string ColumnName)
        {
            return Convert.ToString(this.PageEntity.Where(ent => ent.ColumnName.ToLower() == ColumnName.ToLower()).FirstOrDefault().ColumnData);
        }
        #endregion

    }
}
