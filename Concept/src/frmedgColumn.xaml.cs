/*
 * Shows a page's or report's column list in a grid and saves it through a stored procedure. The
 * mode given to a constructor decides three things when the window loads: whether rows come from a
 * query on eDatagridColumns (FillData) or from a caller-supplied list (LoadDefaultData), which
 * grid columns are removed or added, and which save routine the OK button runs. Both save routines
 * flatten the grid rows into one '#'-separated string per field. Loading and saving are
 * asynchronous and finish in the Service Completed event.
 */
using TalmeRix;
using CompletedHandler = TalmeRix.Receiver.CompletedHandler;
using SL_EAL;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Data;
using System.Data;
using TalmeRix.Receiver;
using Telerik.Windows.Controls.GridView;
using eProjectLib;

namespace Concept
{
    public partial class frmedgColumn : TalmeRix.ChildWindow
    {
        /// <summary>
        /// Chosen at construction and stored in _SelectionOf; it selects the loading path, the
        /// column layout and the save routine.
        /// </summary>
        public enum ColumnSelectioOf
        {
            eDataGrid,
            eAnroidReport,
            eDisplayFormat
        }
        private ColumnSelectioOf _SelectionOf;
        /// <summary>
        /// Page name used by the FillData query; btnGo replaces it with the text box value, and the
        /// constructor taking a format id leaves it empty.
        /// </summary>
        private String CurrentPage = "";

        public int FormatId { get; set; }
        public string FormatName { get; set; }
        public string ReportFileName { get; set; }
        public string DPageName { get; set; }
        public bool FromReport { get; set; }
        /// <summary>
        /// Rows for the display-format mode; the format constructor stores the caller's list
        /// reference, so rows added by LoadDefaultData also appear in the caller's list.
        /// </summary>
        public List<MyDataObject> Pcv = new List<MyDataObject>();
        public frmedgColumn(PageName _PageName, ColumnSelectioOf SelectionOf)
        {
            InitializeComponent();
            // The enum value's name is lower-cased before it becomes the query's page name.
            this.CurrentPage = _PageName.ToString().ToLower();
            this._SelectionOf = SelectionOf;
            this.SetSize(500, 800);
            // Loading, column setup and event wiring wait for Loaded, so properties such as
            // FromReport set after construction still take effect.
            this.Loaded += new RoutedEventHandler(frmedgColumn_Loaded);
        }
        /// <summary>
        /// Display-format mode: the grid is filled from _Pcv instead of a query, and FormatId and
        /// _PageName are sent back by SaveDispayFormat.
        /// </summary>
        public frmedgColumn(int _FormatId, string _FormatName, string _PageName, string _ReportFileName,  List <MyDataObject > _Pcv,ColumnSelectioOf SelectionOf) {
            InitializeComponent();
            this.FormatId = _FormatId;
            this.FormatName = _FormatName;
            this.DPageName = _PageName;
            this.ReportFileName = _ReportFileName;
            this._SelectionOf = SelectionOf;
            this.Pcv = _Pcv;
            this.SetSize(500, 800);
            this.Loaded += new RoutedEventHandler(frmedgColumn_Loaded);
        }
        public frmedgColumn(string _PageName,ColumnSelectioOf SelectionOf)
        {
            InitializeComponent();
            // Unlike the enum constructor, the page name is used exactly as given.
            this.CurrentPage = _PageName;
            this._SelectionOf = SelectionOf;
            this.SetSize(500, 800);
            this.Loaded += new RoutedEventHandler(frmedgColumn_Loaded);
        }
        /// <summary>
        /// Pcv must hold at least one row, because the extra rows are built from Pcv[0]; one row in
        /// gives four rows in the grid.
        /// </summary>
        private void LoadDefaultData() {
            this.btnCancel.Content = "Back";
            this.Title = this.FormatName.ToString();
            this.txtPageTitle.Text = this.FormatName;
            this.txtReportFileName.Text = this.ReportFileName;
            for (int i = 1; i <= 3; i++) {
                this.Pcv.Add(this.Pcv[0].CopyBlankRow());
            }
            this.dgColumn.ItemsSource = this.Pcv;
        }
        /// <summary>
        /// Columns are found by header text, so each header named here must match the XAML
        /// definition exactly.
        /// </summary>
        private void SetColumnAsPerPage() {
            if (this._SelectionOf == ColumnSelectioOf.eAnroidReport)
            {
                // Runs after the Loaded handler's 'PageName' caption, so the label ends up reading
                // 'Page Name'.
                this.tbReportFileName.Text = "Page Name";
                this.dgColumn.Columns.RemoveAt(this.dgColumn.GetIndexOfHeader("Total Req."));
                this.dgColumn.AddColumnsPara("ListButton", "List Button", EntityDataType.eBit, System.Windows.Data.BindingMode.TwoWay);
                // The combo column binds to TextAlign, which SaveDataGridColumn reads with "Left"
                // as the default.
                this.dgColumn.AddEditableColumn("TextAlign", "TextAlign", "Alignment", 30, TDataGrid.EditableElement.eComboBox, TDataGrid.LocalStaticResource.xEntDataType,
                    "", false);
                this.dgColumn.Columns[dgColumn.GetIndexOfHeader("Alignment")].MinWidth = 100;
            }
            else if (this._SelectionOf == ColumnSelectioOf.eDisplayFormat)
            {
                this.dgColumn.Columns.RemoveAt(this.dgColumn.GetIndexOfHeader("Date Bar"));
                this.dgColumn.Columns.RemoveAt(this.dgColumn.GetIndexOfHeader("Total Col. Name"));
                // FromReport must be set before the window loads for the List Button column to
                // stay.
                if (!this.FromReport)
                {
                    this.dgColumn.Columns.RemoveAt(this.dgColumn.GetIndexOfHeader("List Button"));
                }
            }
            else if (this._SelectionOf == ColumnSelectioOf.eDataGrid)
            {
                this.dgColumn.Columns.RemoveAt(this.dgColumn.GetIndexOfHeader("Total Req."));
                this.dgColumn.AddColumnsPara("ListButton", "List Button", EntityDataType.eBit, System.Windows.Data.BindingMode.TwoWay);

            }
        }
        /// <summary>
        /// Order matters: rows are bound before SetColumnAsPerPage adjusts columns, and the Title
        /// set afterwards replaces the one LoadDefaultData wrote.
        /// </summary>
        private void frmedgColumn_Loaded(object sender, RoutedEventArgs e)
        {
            this.SetTab();
            if (this._SelectionOf == ColumnSelectioOf.eAnroidReport)
            {
                this.FillData();
                this.tbReportFileName.Text = "PageName";
                // Go is made visible only in this mode; it reloads the columns for the page name
                // typed into the file-name box.
                this.btnGo.Visibility = Visibility.Visible;
            }
            else if (this._SelectionOf == ColumnSelectioOf.eDisplayFormat)
            {
                this.LoadDefaultData();
            }
            else if (this._SelectionOf == ColumnSelectioOf.eDataGrid)
            {
                this.FillData();
            }
            this.SetColumnAsPerPage();
            this.Title = "List Column";
            // Handlers are attached here rather than in a constructor, so they are added each time
            // Loaded is raised.
            this.dgColumn.PreparingCellForEdit += new EventHandler<Telerik.Windows.Controls.GridViewPreparingCellForEditEventArgs>(dgColumn_PreparingCellForEdit);
            this.btnCancel.Click += new RoutedEventHandler(btnCancel_Click);
            this.OKButton.Click += new RoutedEventHandler(OKButton_Click);
            this.btnGo.Click += new RoutedEventHandler(btnGo_Click);
        }

        void btnGo_Click(object sender, RoutedEventArgs e)
        {

            // In the Android report mode the file-name box holds a page name; storing it in
            // CurrentPage makes FillData query that page.
            this.CurrentPage = this.txtReportFileName.Text;
            this.FillData();
        }
        void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // Both grid modes share one save routine; only eDisplayFormat uses the format save.
            if (this._SelectionOf == ColumnSelectioOf.eDataGrid || this._SelectionOf == ColumnSelectioOf.eAnroidReport)
                this.SaveDataGridColumn();
            else
                this.SaveDispayFormat();

        }
        void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        void dgColumn_PreparingCellForEdit(object sender, Telerik.Windows.Controls.GridViewPreparingCellForEditEventArgs e)
        {
        }
        /// <summary>
        /// Saves every row with a non-empty ColumnName as parallel '#'-joined field strings through
        /// the SaveGridColumn stored procedure.
        /// </summary>
        private void SaveDataGridColumn() {
            List<EAL> listOfSql = new List<EAL>();
            string DBPageName = "";
            string DBColumnName = "";
            string DBColumnHeader = "";
            string DBColumnType = "";
            string DBSeqNo = "";
            string DBColumnNameForTotal = "";
            string DBColumnWidth = "";
            string DBReportPageTitle = "";
            string DBReportFileName = "";
            string DBSortColumnName = "";
            string DBRemoveFromPrint = "";
            string DBDataBaraMode = "";
            string DBListButton = "";
            string DBTextAlign = "";
            int iCntr = 0;


            DBPageName = this.CurrentPage;
            // In Android report mode the page name comes from the text box and the report file
            // name is derived from it.
            if (this._SelectionOf == ColumnSelectioOf.eAnroidReport)
            {
                DBPageName = this.txtReportFileName.Text.Trim();
                // For example, a page name "Sales" gives "Sales.trdx".
                DBReportFileName = DBPageName + ".trdx";
            }
            else
            {
                DBReportFileName = this.txtReportFileName.Text;
            }

            DBReportPageTitle = this.txtPageTitle.Text;

            // Each item must be a MyDataObject; after FillData the source is the
            // ListCollectionView it bound.
            foreach (MyDataObject dd in (this.dgColumn.ItemsSource as IEnumerable))
            {
                // Rows with an empty ColumnName, including blank rows added for new entries, are
                // left out.
                if (((Object)dd.GetFieldValue("ColumnName", "")).ToString() != "")
                {
                    // The separator goes before every included row but the first, so the n-th part
                    // of each string belongs to the same row; rows "Id" and "Name" give "Id#Name".
                    if (iCntr != 0)
                    {
                        DBColumnName += "#";
                        DBColumnHeader += "#";
                        DBColumnType += "#";
                        DBSeqNo += "#";
                        DBColumnWidth += "#";
                        DBColumnNameForTotal += "#";
                        DBDataBaraMode += "#";
                        DBRemoveFromPrint += "#";
                        DBSortColumnName += "#";
                        DBListButton += "#";
                        DBTextAlign += "#";
                    }
                    DBColumnName += ((Object)dd.GetFieldValue("ColumnName", "")).ToString();
                    DBColumnHeader += ((Object)dd.GetFieldValue("ColumnHeader", "")).ToString();
                    // Missing fields take these defaults, so two rows with no width set give
                    // ColumnWidth "20#20".
                    DBColumnType += ((Object)dd.GetFieldValue("ColumnType", "string")).ToString();
                    DBSeqNo += ((Object)dd.GetFieldValue("SeqNo", "0")).ToString();
                    DBDataBaraMode += ((Object)dd.GetFieldValue("DataBaraMode", "0")).ToString();
                    DBColumnNameForTotal += ((Object)dd.GetFieldValue("ColumnNameForTotal", "")).ToString();
                    DBColumnWidth += ((Object)dd.GetFieldValue("ColumnWidth", "20")).ToString();
                    DBRemoveFromPrint += ((Object)dd.GetFieldValue("RemoveFromPrint", "false")).ToString();
                    DBSortColumnName += ((Object)dd.GetFieldValue("SortColumnName", "")).ToString();
                    DBListButton += ((Object)dd.GetFieldValue("ListButton", "0")).ToString();
                    DBTextAlign += ((Object)dd.GetFieldValue("TextAlign", "Left")).ToString();
                    iCntr++;

                }
            }

            // Parameter names are passed as they stand to SaveGridColumn and must match its
            // parameters.
            listOfSql.Add(new EAL("PageName", DBPageName));
            listOfSql.Add(new EAL("ColumnName", DBColumnName));
            listOfSql.Add(new EAL("ColumnHeader", DBColumnHeader));
            listOfSql.Add(new EAL("ColumnType", DBColumnType));
            listOfSql.Add(new EAL("SeqNo", DBSeqNo));
            listOfSql.Add(new EAL("ColumnNameForTotal", DBColumnNameForTotal));
            listOfSql.Add(new EAL("ColumnWidth", DBColumnWidth));
            listOfSql.Add(new EAL("PageTitle", DBReportPageTitle));
            listOfSql.Add(new EAL("RemoveFromPrint", DBRemoveFromPrint));
            listOfSql.Add(new EAL("SortColumnName", DBSortColumnName));
            listOfSql.Add(new EAL("DataBaraMode", DBDataBaraMode));
            listOfSql.Add(new EAL("ReportFileName", DBReportFileName));
            listOfSql.Add(new EAL("ListButton", DBListButton));
            listOfSql.Add(new EAL("TextAlign", DBTextAlign));
            


            Service s = new Service();
            // On success only a message is shown and the window stays open; on error nothing is
            // shown here.
            s.Completed += new CompletedHandler((sender1, e1) =>
            {
                if (!e1.HasError)
                {
                    MessageBox.Show("Save Column Successfully");
                }
            });
            s.ExecuteNonQuery(listOfSql, "SaveGridColumn", QueryFormat.eStoreProcedure);
        }

        /// <summary>
        /// Saves the grid as a display format through SaveDisplayFormat, using the same '#'-joined
        /// field layout as SaveDataGridColumn.
        /// </summary>
        private void SaveDispayFormat()
        {
            List<EAL> listOfSql = new List<EAL>();
            string DBColumnName = "";
            string DBFieldId = "";
            string DBTitle = "";
            string DBColumnType = "";
            string DBSeqNo = "";
            string DBColumnWidth = "";
            string DBSelection = "";
            string DBReportFileName = "";
            string DBSortColumnName = "";
            string DBTotalRequired = "";
            string DBRemoveFromPrint = "";
            int iCntr = 0;

            DBReportFileName = this.txtReportFileName.Text;

            // Items are read with the static SelfDataObject.GetFieldValue, since here they are
            // typed only as object.
            foreach (Object dd in (this.dgColumn.ItemsSource as IEnumerable))
            {
                if (((Object)SelfDataObject.GetFieldValue(dd, "ColumnName", "")).ToString() != "")
                {
                    if (iCntr != 0)
                    {
                        DBColumnName += "#";
                        DBFieldId += "#";
                        DBTitle += "#";
                        DBColumnType += "#";
                        DBSeqNo += "#";
                        DBColumnWidth += "#";
                        DBSelection += "#";
                        DBSortColumnName += "#";
                        DBTotalRequired += "#";
                        DBRemoveFromPrint += "#";
                    }
                    DBColumnName += ((Object)SelfDataObject.GetFieldValue(dd, "ColumnName", "")).ToString();
                    DBFieldId += ((Object)SelfDataObject.GetFieldValue(dd, "FieldId", "0")).ToString();
                    // The grid's ColumnHeader field is saved as Title, and ExpId below is saved
                    // under the ExpId parameter.
                    DBTitle += ((Object)SelfDataObject.GetFieldValue(dd, "ColumnHeader", "")).ToString();
                    DBColumnType += ((Object)SelfDataObject.GetFieldValue(dd, "ColumnType", "string")).ToString();
                    DBSeqNo += ((Object)SelfDataObject.GetFieldValue(dd, "SeqNo", "0")).ToString();
                    DBColumnWidth += ((Object)SelfDataObject.GetFieldValue(dd, "ColumnWidth", "20")).ToString();
                    DBSelection += ((Object)SelfDataObject.GetFieldValue(dd, "ExpId", "0")).ToString();
                    DBSortColumnName += ((Object)SelfDataObject.GetFieldValue(dd, "SortColumnName", "")).ToString();
                    // These two default to an empty string, unlike the grid save, which uses
                    // "false" for RemoveFromPrint.
                    DBTotalRequired += ((Object)SelfDataObject.GetFieldValue(dd, "TotalRequired", "")).ToString();
                    DBRemoveFromPrint += ((Object)SelfDataObject.GetFieldValue(dd, "RemoveFromPrint", "")).ToString();
                    iCntr++;
                }
            }

            listOfSql.Add(new EAL("FormatName", this.txtPageTitle.Text));
            listOfSql.Add(new EAL("FieldId", DBFieldId));
            listOfSql.Add(new EAL("ExpId", DBSelection));
            listOfSql.Add(new EAL("ColumnName", DBColumnName));
            listOfSql.Add(new EAL("Title", DBTitle));
            listOfSql.Add(new EAL("ColumnType", DBColumnType));
            listOfSql.Add(new EAL("SeqNo", DBSeqNo));
            listOfSql.Add(new EAL("ColumnWidth", DBColumnWidth));
            listOfSql.Add(new EAL("ReportFileName", DBReportFileName));
            // FormatId and PageName come from the format constructor, not from the grid.
            listOfSql.Add(new EAL("FormatId", this.FormatId));
            listOfSql.Add(new EAL("PageName", this.DPageName));
            listOfSql.Add(new EAL("TotalRequired", DBTotalRequired));
            listOfSql.Add(new EAL("SortColumnName", DBSortColumnName));
            listOfSql.Add(new EAL("RemoveFromPrint", DBRemoveFromPrint));
            Service s = new Service();
            s.Completed += new CompletedHandler((sender1, e1) =>
            {
                if (!e1.HasError)
                {
                    // DialogResult is set to true only when the save succeeds.
                    this.DialogResult = true;
                    MessageBox.Show("Save Format Successfully", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            });
            s.ExecuteNonQuery(listOfSql, "SaveDisplayFormat", QueryFormat.eStoreProcedure);

        }
        /// <summary>
        /// Tab order runs title, file name, Go, grid, OK, Cancel, with indices 0 to 5.
        /// </summary>
        private void SetTab()
        {
            int iTabIndex = 0;
            this.txtPageTitle.TabIndex = iTabIndex++;
            this.txtReportFileName.TabIndex = iTabIndex++;
            this.btnGo.TabIndex = iTabIndex++;
            this.dgColumn.TabIndex = iTabIndex++;
            this.OKButton.TabIndex = iTabIndex++;
            this.btnCancel.TabIndex = iTabIndex++;

        }
        /// <summary>
        /// Queries the saved columns for CurrentPage, fills the title boxes from the first row,
        /// pads the rows with new entries and binds them to the grid.
        /// </summary>
        private void FillData()
        {
            // Declared outside the callback and captured by it; a non-zero value means the title
            // boxes are already filled.
            int iCntr = 0;
            Service s = new Service();
            s.Completed += new CompletedHandler((sender, e) =>
            {
                if (!e.HasError)
                {
                    ListCollectionView lcv = e.Result as ListCollectionView;
                    // With n saved rows the grid ends with max(10, n+1) rows: for n = 3 the inner
                    // loop leaves i = 4, one row is added, i becomes 5, and six more are added for
                    // 5 to 10, which makes 7 new rows.
                    for (int i = 1; i <= 10; i++)
                    {
                        if (i == 1)
                        {
                            foreach (MyDataObject PcvrOutput in lcv)
                            {
                                // Only the first returned row supplies the page title and, outside
                                // Android report mode, the report file name.
                                if (iCntr == 0)
                                {

                                    this.txtPageTitle.Text = ((Object)PcvrOutput.GetFieldValue("PageTitle", "")).ToString();
                                    if (this._SelectionOf != ColumnSelectioOf.eAnroidReport)
                                        this.txtReportFileName.Text = ((Object)PcvrOutput.GetFieldValue("ReportFileName", "")).ToString();
                                }
                                // Advancing i per saved row counts each saved row against the
                                // ten-row total, and iCntr turns non-zero after the first row.
                                i++;
                                iCntr = i;
                            }
                        }
                        // Runs once after the saved rows and once for each remaining value of i,
                        // so at least one new row always follows the saved ones.
                        lcv.AddNew();
                    }
                    this.dgColumn.ItemsSource = lcv;
                }
            });
            // Single quotes in the page name are doubled so it stays one SQL string literal; a
            // null page name queries for an empty name.
            s.ExecuteDataSet(null, "select * from eDatagridColumns where PageName='" + (this.CurrentPage ?? "").Replace("'", "''") + "'", QueryFormat.eQuery);
        }
    }
}
