/*
 * Loads one page's column layout from eDataGridColumns and then its rows, and opens that page's
 * form for the selected row. The first Loaded makes the form page and starts the column load, and
 * the column load always ends by loading the rows. The rows are read again after a form closes
 * with its flag set, after a successful delete, on refresh, and after the column editor closes.
 * Each data load and each delete uses a fresh MyPage with the same four flags, so their Completed
 * handlers are never added to the shared form page.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using Concept.Code;
using SL_EAL;
using TalmeRix;
using TalmeRix.Receiver;

namespace Concept
{
    /// <summary>
    /// The list screen of a page: its rows, shown with the columns eDataGridColumns holds for the
    /// page, and the page's form to add, edit or view a row; a row that nothing uses can be
    /// deleted. The list is read again after a form changes data.
    /// </summary>
    public partial class eDataGrid : TalmeRix.UserControl
    {
        /// <summary>
        /// PageName selects both the column rows and the MyPage, and the four flags are copied onto
        /// every MyPage made here.
        /// </summary>
        private readonly string PageName;
        private readonly bool IsAnimation, IsAssessment, IsExam, IsPaperGeneration;
        /// <summary>
        /// Null until the first Loaded, so a form button pressed before then has no page to use.
        /// </summary>
        private MyPage Page;

        /// <summary>
        /// A plain list page, with all four flags false.
        /// </summary>
        public eDataGrid(string PageName)
            : this(PageName, false, false, false, false)
        {
        }

        public eDataGrid(string PageName, bool IsAnimation, bool IsAssessment, bool IsExam, bool IsPaperGeneration)
        {
            InitializeComponent();
            this.PageName = PageName;
            this.IsAnimation = IsAnimation;
            this.IsAssessment = IsAssessment;
            this.IsExam = IsExam;
            this.IsPaperGeneration = IsPaperGeneration;
            Loaded += new RoutedEventHandler(eDataGrid_Loaded);
            btnAdd.Click += (s, e) => ShowForm(PageOn.Add);
            btnEdit.Click += (s, e) => ShowForm(PageOn.Edit);
            btnView.Click += (s, e) => ShowForm(PageOn.View);
            btnDelete.Click += new RoutedEventHandler(btnDelete_Click);
            btnColumns.Click += new RoutedEventHandler(btnColumns_Click);
            btnRefresh.Click += (s, e) => LoadGrid();
            dgGrid.DoubleClick += (s, e) => ShowForm(PageOn.Edit);
            // PlatForm may still be null when the control has no host, and the check skips the
            // close then.
            ucClose.btnClose.MouseLeftButtonDown += (s, e) => { if (PlatForm != null) PlatForm.Close(); };
        }

        private MyPage NewPage()
        {
            MyPage Pg = new MyPage(PageName, PlatForm);
            Pg.IsAnimation = IsAnimation;
            Pg.IsAssessment = IsAssessment;
            Pg.IsExam = IsExam;
            Pg.IsPaperGeneration = IsPaperGeneration;
            return Pg;
        }

        void eDataGrid_Loaded(object sender, RoutedEventArgs e)
        {
            // The page that opens the forms, made once the host window is known.
            if (Page == null)
            {
                Page = NewPage();
                // Forms that close with Flag false leave the list as it is.
                Page.Closed += (o, we) => { if (we.Flag) LoadGrid(); };
                LoadColumns();
            }
        }

        /// <summary>The page's columns in their order, then its rows.</summary>
        private void LoadColumns()
        {
            Service Sr = new Service();
            Sr.Completed += (o, e) =>
            {
                // The columns are cleared before the error check, so a failed query leaves no
                // columns while the rows are still loaded below.
                dgGrid.RemoveAllColumns();
                if (!e.HasError)
                {
                    foreach (object Column in (IEnumerable)e.Result)
                    {
                        // Every column row rewrites the title, so the last row's PageTitle is the
                        // one that stays.
                        ucClose.tbTitle.Text = Column.GetFieldValue("PageTitle", PageName).ToString();
                        // Lower-casing lets any casing match; for example "StringGuj" becomes
                        // "stringguj", which DataTypeOf maps to String and only the language
                        // argument sets apart.
                        string Type = Column.GetFieldValue("ColumnType", "string").ToString().ToLower();
                        dgGrid.AddColumnsPara(Column.GetFieldValue("ColumnName", "").ToString(), Column.GetFieldValue("ColumnHeader", "").ToString(),
                            Column.GetFieldValue("ColumnWidth", 100).ToInt(), DataTypeOf(Type), BindingMode.OneWay,
                            Column.GetFieldValue("TextAlign", "Left").ToString() == "Right" ? HorizontalAlignment.Right : HorizontalAlignment.Left,
                            false, "", true, 0, Type == "stringguj" ? "Gujarati" : "English", Type == "stringrich");
                    }
                }
                LoadGrid();
            };
            List<EAL> Para = new List<EAL>();
            Para.Add(new EAL("PageName", PageName));
            // Columns come in SeqNo order, and PageName is passed as a parameter, not pasted into
            // the SQL.
            Sr.ExecuteDataSet(Para, "select * from eDataGridColumns where PageName = @PageName order by SeqNo", QueryFormat.SQL);
        }

        /// <summary>How a column type of eDataGridColumns is shown, as the report grid reads it (Report/ReportFrame).</summary>
        private static EntityDataType DataTypeOf(string ColumnType)
        {
            // Any type not listed, including "string", "stringguj" and "stringrich", is shown as
            // String.
            switch (ColumnType)
            {
                case "date":
                    return EntityDataType.Date;
                case "decimal":
                    return EntityDataType.Decimal;
                case "bool":
                    return EntityDataType.Bool;
                case "int":
                    return EntityDataType.Int;
                case "unitdecimal":
                    return EntityDataType.UnitDecimal;
                default:
                    return EntityDataType.String;
            }
        }

        private void LoadGrid()
        {
            MyPage Loading = NewPage();
            Loading.Completed += (o, e) =>
            {
                if (!e.HasError)
                    dgGrid.ItemsSource = e.Result;
            };
            Loading.LoadGridData();
        }

        private void ShowForm(PageOn State)
        {
            // Add opens an empty form, while Edit and View pass the selected row, which is null
            // when nothing is selected.
            Page.Show(State, State == PageOn.Add ? null : dgGrid.SelectedItem, "", true);
        }

        void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (dgGrid.SelectedItem == null)
                return;
            // The default answer is No, so only an explicit Yes deletes.
            if (Microsoft.Windows.Controls.MessageBox.Show("Want To Delete This Item,Once it Deleted it can't retrive back", "Warning", MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No) != MessageBoxResult.Yes)
                return;
            MyPage Deleting = NewPage();
            // The list is reloaded only when the delete succeeds.
            Deleting.Completed += (o, we) => { if (!we.HasError) LoadGrid(); };
            Deleting.Delete(dgGrid.SelectedItem);
        }

        void btnColumns_Click(object sender, RoutedEventArgs e)
        {
            frmedgColumn Columns = new frmedgColumn(PageName, frmedgColumn.ColumnSelectioOf.eDataGrid);
            // ShowDialog blocks, so the columns are reloaded after the editor closes, whether or
            // not anything changed.
            Columns.ShowDialog();
            LoadColumns();
        }
    }
}
