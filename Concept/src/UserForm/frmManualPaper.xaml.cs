/*
 * Builds a manual question paper from a saved template. The user picks a question type, sees the
 * template's slot details for that type, ticks questions from a bank and records them as one entry
 * per question number. On load, two service queries fetch the template header and its items. The
 * header's standard, subject and chapter values then filter the question-bank query that the Get
 * List button runs. Each tick is stored in a "chk" field on the row object, and the add action
 * copies the ticked rows into ListOfQuestion only when their count matches the template's total;
 * the generate action passes that list, with the template's standard and subject, to a separate
 * paper window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using eProjectLib;
using TalmeRix;
using CompletedHandler = TalmeRix.Receiver.CompletedHandler;
using SL_EAL;
using TalmeRix.Receiver;
using System.Windows.Markup;
using System.IO;
using System.Xml;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
namespace Concept.UserForm
{
    public partial class frmManualPaper : TalmeRix.UserControl
    {
        System.Windows.DataObject ObjDBakcup;

        #region Variable Defination
        public int SelectedTemplateId { get; set; }
        /// <summary>
        /// One slot of the paper being assembled: its main and optional sub question number,
        /// question type, per-question and total marks, how many questions are to be attempted, and
        /// a view over the question rows ticked for it.
        /// </summary>
        public class QuestionMaster
        {
            public ListCollectionView ListOfQuestion { get; set; }
            public string MainQuestionNo { get; set; }
            public string SubQuestionNo { get; set; }
            public string QTypeName { get; set; }
            public float IndivisualMark { get; set; }
            public float TotalMarks { get; set; }
            public int QTypeId { get; set; }
            public int StandardId { get; set; }
            public int SubjectId { get; set; }
            public string ChapterId { get; set; }
            public int OptinalQs { get; set; }
            public int AttendQuestion { get; set; }
        }



        public string Chapters { get; set; }
        /// <summary>
        /// Chapter filter sent with the question-list query; it goes out as "0" unless a caller
        /// assigns another value.
        /// </summary>
        public string SelectedChapter = "0";
        /// <summary>
        /// Set from the template header query on load and sent as a filter in the question-list
        /// query, so that query gets the template's values only after the load-time callback has
        /// run.
        /// </summary>
        public int SelectedSubjectId = 0;
        public int SelectedStandardId = 0;
        public int TemplateId = 0;
        ListCollectionView LcvTemplateData = null;
        ListCollectionView LcvTemplateItemData = null;
        /// <summary>
        /// Entries built by AddToListOfQuestion. Each add first drops the first existing entry with
        /// the same key, then appends the new one; the whole list is handed to the paper window.
        /// </summary>
        List<QuestionMaster> ListOfQuestion = new List<QuestionMaster>();
        List<QuestionMaster> ListOfSelectedQuestion = new List<QuestionMaster>();

        #endregion
        #region  Constructor And Destructor
        /// <summary>
        /// Both question-type pickers get the application language only when it is Gujarati; all
        /// other event wiring waits for Loaded.
        /// </summary>
        public frmManualPaper()
        {
            InitializeComponent();
            this.State = PageOn.FormOn;
            if (ResourceEntity.LanguageName == "Gujarati")
            {
                autoQType.LanguageName = autoQTypeSelected.LanguageName = ResourceEntity.LanguageName;
            }
            this.Loaded += new RoutedEventHandler(frmManualPaper_Loaded);
        }

        /// <summary>
        /// Detaches the Loaded and Get List handlers. Removing with a newly created delegate works
        /// because delegate equality compares target and method.
        /// </summary>
        void _DestroyEvents()
        {
            this.Loaded -= new RoutedEventHandler(frmManualPaper_Loaded);
            this.btnGetList.Click -= new RoutedEventHandler(btnGetList_Click);

        }

        /// <summary>
        /// Tears the form down: detach handlers, reset the controls under LayoutRoot through
        /// eComman.ResetForm, then remove every child.
        /// </summary>
        void Close()
        {
            _DestroyEvents();
            eComman.ResetForm(true, LayoutRoot);
            LayoutRoot.Children.Clear();
        }
        #endregion
        #region Methods and Events
        /// <summary>
        /// Sets tab order and title, builds the grid columns before any data arrives, and starts
        /// the template queries. It then hands the template id to both pickers as ExtraId and
        /// attaches the button, grid and picker handlers.
        /// </summary>
        void frmManualPaper_Loaded(object sender, RoutedEventArgs e)
        {
            TabSet();
            this.Title = "Genrate Manual Paper";
            SetColumn();
            LoadData(true);


            autoQType.ExtraId = SelectedTemplateId;
            autoQTypeSelected.ExtraId = SelectedTemplateId;
            this.btnGetList.Click += new RoutedEventHandler(btnGetList_Click);
            this.dgQsList.KeyDown += new KeyEventHandler(dgQsList_KeyDown);
            this.dgQsList.MouseLeftButtonDown += new MouseButtonEventHandler(dgQsList_MouseLeftButtonDown);
            this.btnGenratePaper.Click += new RoutedEventHandler(btnGenratePaper_Click);
            this.btnAddToQs.Click += new RoutedEventHandler(btnAddToQs_Click);
            autoQType.LostFocus += new RoutedEventHandler(autoQType_LostFocus);
            btnGetSelectedList.Click += new RoutedEventHandler(btnGetSelectedList_Click);


        }

        /// <summary>
        /// Shows in the lower grid the ticked questions already recorded for the type chosen in
        /// autoQTypeSelected. Every entry is checked, so when several entries share that type the
        /// last match in list order is displayed. With no match the grid keeps its previous source.
        /// Errors are logged and shown.
        /// </summary>
        void btnGetSelectedList_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                for (int i = 0; i < ListOfQuestion.Count; i++)
                {
                    if (ListOfQuestion[i].QTypeId == (autoQTypeSelected.SelectedItem).GetFieldValue("QTypeId").ToInt())
                    {
                        dgSelectedQsList.ItemsSource = ListOfQuestion[i].ListOfQuestion;
                    }
                }



            }
            catch (Exception ex)
            {

                LogHandler.Write(ex.Message.ToStringE());
                MessageBox.Show(ex.Message.ToStringE());
            }
        }
        /// <summary>
        /// When the question-type picker loses focus, asks the service for the current template's
        /// item row for that type. It copies the first row into the text boxes: attempt count,
        /// per-question marks, question and sub-question numbers, total questions, optional count
        /// and total marks. AddToListOfQuestion and IsCountEqalToSelected later read these boxes.
        /// If no row comes back, the boxes keep their previous values.
        /// </summary>
        private void autoQType_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                Service ws = new Service();
                List<EAL> lst;
                lst = new List<EAL>();
                lst.Clear();
                lst.Add(new EAL("PageName", "GetTemplateITMData"));
                lst.Add(new EAL("QTypeId", (autoQType.SelectedItem).GetFieldValue("QTypeId").ToInt()));
                lst.Add(new EAL("TemplateId", SelectedTemplateId));
                ws.ExecuteDataSet(lst, "ExecuteData", QueryFormat.Text);
                // The result is applied asynchronously; a service error leaves the boxes
                // untouched.
                ws.Completed += new CompletedHandler((s, as_e) =>
                {
                    if (!as_e.HasError)
                    {
                        object resultDataItem = as_e.ResultFirstRow;
                        if (resultDataItem != null)
                        {
                            txtAttendQuestion.Text = resultDataItem.GetFieldValue("NoOfQuestion").ToStringE();
                            txtIndivisualMark.Text = resultDataItem.GetFieldValue("Marks").ToStringE();
                            txtQuestion.Text = resultDataItem.GetFieldValue("QuestionNo").ToStringE();
                            txtSubQuestion.Text = resultDataItem.GetFieldValue("SubQuestionNo").ToStringE();
                            txtTotalQuestion.Text = resultDataItem.GetFieldValue("TotalQS").ToStringE();
                            txtOptionalQs.Text = resultDataItem.GetFieldValue("OptinalQS").ToStringE();
                            txtTotalMarks.Text = resultDataItem.GetFieldValue("ITMTotalMarks").ToStringE();



                        }
                    }
                });
            }
            catch (Exception ex)
            {
                LogHandler.Write(ex.Message);
                MessageBox.Show(ex.Message.ToStringE());
            }
        }

        private void btnAddToQs_Click(object sender, RoutedEventArgs e)
        {
            AddToListOfQuestion();
        }



        /// <summary>
        /// Opens the paper generator for the questions recorded so far. It does nothing until the
        /// template header query has filled LcvTemplateData, and it takes standard and subject from
        /// that result's first row.
        /// </summary>
        void btnGenratePaper_Click(object sender, RoutedEventArgs e)
        {
            if (LcvTemplateData == null || LcvTemplateData.Count == 0)
                return;
            int StandardId = LcvTemplateData.GetItemAt(0).GetFieldValue("StandardId").ToInt();
            int SubjectId = LcvTemplateData.GetItemAt(0).GetFieldValue("SubjectId").ToInt();

            // In demo mode only the single standard and subject pair checked below may be used;
            // any other pair shows a message and stops.
            if (eProjectLib.ResourceEntity.IsDemo)
            {
                if (StandardId != 28 || SubjectId != 64)
                {
                    MessageBox.Show("Your Are Running Demo Verion This Standard not Avaliable in Demo mode");
                    return;
                }


            }
            // The generator receives ListOfQuestion, the template's standard and subject, and the
            // chapter string from the header, and is shown inside a frmWindow.
            frmPaperGenrate fpg = new frmPaperGenrate();
            fpg.ListOfQuestion = ListOfQuestion;
            fpg.StandardId = StandardId;
            fpg.SubjectId = SubjectId;
            fpg.Chapters = Chapters.ToStringE();
            frmWindow fndt = new frmWindow(fpg);
            fndt.Show();
        }

        /// <summary>
        /// Records the ticked bank rows as the entry for the current question number. The ticked
        /// count must first equal the template's total question count. For example, with a total of
        /// 5 and 4 ticks, the user is asked to select 5 and nothing changes.
        /// </summary>
        void AddToListOfQuestion()
        {
            try
            {

                string QType = "";
                if (autoQType.SelectedItem != null)
                    QType = (autoQType.SelectedItem).GetFieldValue("QTypeName", "").ToString();

                if (!IsCountEqalToSelected())
                {
                    MessageBox.Show("Please Select " + txtTotalQuestion.Text + " Questions.");
                }
                else
                {
                    // With no sub-question number the entry is keyed by the main number alone, and
                    // the first existing entry with that main number is dropped before the new one
                    // is built.
                    if (txtSubQuestion.Text.Trim() == "")
                    {
                        QuestionMaster QmRemove = ListOfQuestion.Where(w => w.MainQuestionNo == txtQuestion.Text).FirstOrDefault();
                        if (QmRemove != null)
                        {
                            ListOfQuestion.Remove(QmRemove);
                        }


                        QuestionMaster qm = new QuestionMaster();
                        qm.MainQuestionNo = txtQuestion.Text;
                        qm.QTypeName = QType;
                        qm.SubQuestionNo = txtSubQuestion.Text;
                        qm.IndivisualMark = txtIndivisualMark.Text.ToFloat();
                        qm.AttendQuestion = txtAttendQuestion.Text.ToInt();
                        // The ticked rows are copied into a fresh list and view, so later ticks in
                        // the upper grid do not change which rows belong to this entry.
                        qm.ListOfQuestion = new ListCollectionView(GetLisOfSelectedData());
                        // The optional count stays 0 unless the box holds a positive number.
                        if (txtOptionalQs.Text.ToInt() > 0)
                            qm.OptinalQs = txtOptionalQs.Text.ToInt();

                        qm.QTypeId = (autoQType.SelectedItem).GetFieldValue("QTypeId").ToInt();
                        // An entry is added only when at least one row is ticked. Total marks is
                        // per-question marks times questions to attempt, e.g. 2 × 5 = 10. With no
                        // ticks, the old entry is removed and nothing replaces it.
                        if (qm.ListOfQuestion.Count > 0)
                        {
                            qm.TotalMarks = txtIndivisualMark.Text.ToFloat() * qm.AttendQuestion.ToFloat();
                            ListOfQuestion.Add(qm);
                        }
                    }
                    else
                    {
                        // With a sub-question number the key is the main and sub number pair, so
                        // several sub-questions can sit under one main number.
                        QuestionMaster QmRemove = ListOfQuestion.Where(w => w.MainQuestionNo == txtQuestion.Text && w.SubQuestionNo == txtSubQuestion.Text).FirstOrDefault();
                        if (QmRemove != null)
                        {
                            ListOfQuestion.Remove(QmRemove);
                        }
                        QuestionMaster qm = new QuestionMaster();
                        qm.MainQuestionNo = txtQuestion.Text;
                        qm.QTypeName = QType;
                        qm.SubQuestionNo = txtSubQuestion.Text;
                        qm.IndivisualMark = txtIndivisualMark.Text.ToFloat();
                        qm.AttendQuestion = txtAttendQuestion.Text.ToInt();
                        qm.QTypeId = (autoQType.SelectedItem).GetFieldValue("QTypeId").ToInt();
                        if (txtOptionalQs.Text.ToInt() > 0)
                            qm.OptinalQs = txtOptionalQs.Text.ToInt();
                        qm.ListOfQuestion = new ListCollectionView(GetLisOfSelectedData());
                        if (qm.ListOfQuestion.Count > 0)
                        {
                            qm.TotalMarks = txtIndivisualMark.Text.ToFloat() * qm.AttendQuestion.ToFloat();
                            ListOfQuestion.Add(qm);
                        }
                    }
                    // After saving, the lower grid shows the rows just ticked and the upper grid
                    // is emptied, so the bank must be fetched again with Get List.
                    dgSelectedQsList.ItemsSource = new ListCollectionView(GetLisOfSelectedData());
                    dgQsList.ItemsSource = null;
                }
            }
            catch (Exception)
            {

                throw;
            }

        }



        /// <summary>
        /// Clicking flips the selected row's "chk" value: a stored 0 or false (any case) becomes
        /// true, and any other value becomes false.
        /// </summary>
        void dgQsList_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            if (dgQsList.SelectedItem != null)
            {

                bool chk = true;
                string val = (dgQsList.SelectedItem).GetFieldValue("chk", false).ToString();
                if (val == "0" || string.Equals(val, "false", StringComparison.OrdinalIgnoreCase))
                    chk = true;
                else
                    chk = false;
                dgQsList.SelectedItem.SetFieldValue("chk", chk);
                GetLisOfSelectedData();
            }
        }
        /// <summary>
        /// The Space key applies the same toggle to the selected row as a left click.
        /// </summary>
        void dgQsList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {

                if (dgQsList.SelectedItem != null)
                {

                    bool chk = true;
                    string val = (dgQsList.SelectedItem).GetFieldValue("chk", false).ToString();
                    if (val == "0" || string.Equals(val, "false", StringComparison.OrdinalIgnoreCase))
                        chk = true;
                    else
                        chk = false;
                    dgQsList.SelectedItem.SetFieldValue("chk", chk);
                    GetLisOfSelectedData();
                }
            }
        }

        void btnGetList_Click(object sender, RoutedEventArgs e)
        {
            LoadData(false);
        }

        /// <summary>
        /// With IsForPageLoad false, a question type is required; the method then loads the bank
        /// rows matching the template's standard, subject and chapter and that type into the upper
        /// grid and updates the available-count label. With it true, only the template header and
        /// template item queries run. Each query uses its own Service instance and completes
        /// asynchronously.
        /// </summary>
        private void LoadData(bool IsForPageLoad)
        {
            int AttendQuestion = 0;
            int Marks = 0;
            int Question = 0;
            int QTypeId = 0;

            List<EAL> lst;
            if (!IsForPageLoad)
            {
                if (autoQType.SelectedItem == null)
                {
                    if (!IsForPageLoad)
                        Microsoft.Windows.Controls.MessageBox.Show("Please Select  Question Type.", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                Service ws;

                if (autoQType.SelectedItem != null)
                    QTypeId = (autoQType.SelectedItem).GetFieldValue("QTypeId", "0").ToInt();
                lst = new List<EAL>();

                lst.Add(new EAL("StandardId", SelectedStandardId, EntityDataType.Number));
                lst.Add(new EAL("SubjectId", SelectedSubjectId, EntityDataType.Number));
                lst.Add(new EAL("ChapterId", SelectedChapter, EntityDataType.Number));
                lst.Add(new EAL("QTypeId", QTypeId, EntityDataType.Number));
                ws = new Service();
                ws.ExecuteDataSet(lst, "GetSelectedQuestionList", QueryFormat.Text);
                ws.Completed += new CompletedHandler((sender, e) =>
                {
                    // When the service errors or returns no rows, the label shows zero and the
                    // grid keeps its previous rows.
                    if (!e.HasError)
                    {
                        object resultDataItem = e.ResultFirstRow;
                        if (resultDataItem != null)
                        {
                            ListCollectionView lcvQsList = e.Result as ListCollectionView;
                            dgQsList.ItemsSource = lcvQsList;
                            // Selecting the first row gives the click and Space toggles a target
                            // at once.
                            dgQsList.SelectedIndex = 0;
                            txtAvailableQuestion.Text = "Total Available Question : " + lcvQsList.Count + " ";
                        }
                        else
                        {
                            txtAvailableQuestion.Text = "Total Available Question : 0 ";
                        }
                    }
                    else
                    {
                        txtAvailableQuestion.Text = "Total Available Question : 0 ";
                    }
                });
            }

            lst = new List<EAL>();
            if (IsForPageLoad)
            {
                lst.Clear();
                lst.Add(new EAL("PageName", "GetTemplateData"));
                lst.Add(new EAL("TemplateId", SelectedTemplateId));
                Service ws = new Service();

                ws.ExecuteDataSet(lst, "ExecuteData", QueryFormat.Text);
                ws.Completed += new CompletedHandler((sender, e) =>
                {
                    if (!e.HasError)
                    {
                        object resultDataItem = e.ResultFirstRow;
                        if (resultDataItem != null)
                        {
                            // The whole header result is kept for the generate action. Chapter,
                            // subject and standard are copied from its first row into the fields
                            // that the question-list query sends.
                            LcvTemplateData = e.Result as ListCollectionView;
                            Chapters = resultDataItem.GetFieldValue("ChapterId").ToStringE();
                            SelectedSubjectId = resultDataItem.GetFieldValue("SubjectId").ToInt();
                            SelectedStandardId = resultDataItem.GetFieldValue("StandardId").ToInt();

                        }
                    }
                });

                // A separate service object and list are used for the template item query.
                lst = new List<EAL>();
                ws = new Service();
                lst.Add(new EAL("PageName", "GetTemplateITM"));
                lst.Add(new EAL("TemplateId", SelectedTemplateId));

                ws.ExecuteDataSet(lst, "ExecuteData", QueryFormat.Text);
                ws.Completed += new CompletedHandler((sender, e) =>
                {
                    if (!e.HasError)
                    {
                        object resultDataItem = e.ResultFirstRow;
                        if (resultDataItem != null)
                        {
                            LcvTemplateItemData = e.Result as ListCollectionView;


                        }
                    }
                });
            }
        }

        /// <summary>
        /// Adds to the bank grid a check-box column whose header uses the "chkHeader" resource
        /// style, and adds a blank-cell column to the selected grid.
        /// </summary>
        private void AddColumns()
        {
            GridViewDataColumn gvDataColumn = new GridViewDataColumn();
            gvDataColumn.HeaderCellStyle = AddStyleToColumns();
            gvDataColumn.CellTemplate = GetCellTemplate();
            gvDataColumn.CellEditTemplate = GetCellTemplate();
            dgQsList.Columns.Add(gvDataColumn);

            gvDataColumn = new GridViewDataColumn();
            gvDataColumn.CellTemplate = GetCellTemplate2();
            gvDataColumn.CellEditTemplate = GetCellTemplate2();
            dgSelectedQsList.Columns.Add(gvDataColumn);


        }

        private Style AddStyleToColumns()
        {

            return (Style)this.Resources["chkHeader"];
        }
        /// <summary>
        /// Builds the bank grid's check-box cell template by parsing XAML text. The two-way binding
        /// with PropertyChanged writes each tick straight into the row's "chk" field, which
        /// GetLisOfSelectedData and IsCountEqalToSelected read. The same template serves for
        /// display and edit, so the box looks and acts the same in both modes.
        /// </summary>
        private DataTemplate GetCellTemplate()
        {
            string strTemplate = "";

            strTemplate += "<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' xmlns:controls='clr-namespace:System.Windows.Controls;assembly=PresentationFramework'>";
            strTemplate += "  <CheckBox IsChecked=\"{Binding Path=chk,UpdateSourceTrigger=PropertyChanged, Mode=TwoWay}\" Margin=\"2\"  HorizontalAlignment=\"Center\" VerticalAlignment=\"Center\"></CheckBox>";
            strTemplate += "  </DataTemplate>";


            StringReader stringReader = new StringReader(strTemplate);
            XmlReader xmlReader = XmlReader.Create(stringReader);
            DataTemplate cellTemplate = (DataTemplate)XamlReader.Load(xmlReader);

            return cellTemplate;
        }
        /// <summary>
        /// Parses an empty DataTemplate, so the extra column in the selected grid draws nothing in
        /// its cells.
        /// </summary>
        private DataTemplate GetCellTemplate2()
        {
            string strTemplate = "";

            strTemplate += "<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' xmlns:controls='clr-namespace:System.Windows.Controls;assembly=PresentationFramework'>";
            strTemplate += "  </DataTemplate>";


            StringReader stringReader = new StringReader(strTemplate);
            XmlReader xmlReader = XmlReader.Create(stringReader);
            DataTemplate cellTemplate = (DataTemplate)XamlReader.Load(xmlReader);

            return cellTemplate;
        }
        /// <summary>
        /// Sets "chk" true on every bank row that is a MyDataObject. Rows of other types are
        /// skipped, and nothing happens when the grid has no source.
        /// </summary>
        void ChecBoxAll_Checked(object sender, RoutedEventArgs e)
        {
            if (dgQsList.ItemsSource == null)
                return;

            foreach (var item in dgQsList.ItemsSource as IEnumerable)
            {
                MyDataObject filterscreendata = item as MyDataObject;
                if (filterscreendata != null)
                {
                    filterscreendata.SetFieldValue("chk", true);
                }
            }
        }
        /// <summary>
        /// Clears "chk" on the same rows that the check-all handler sets.
        /// </summary>
        void ChecBoxAll_UnChecked(object sender, RoutedEventArgs e)
        {
            if (dgQsList.ItemsSource == null)
                return;

            foreach (var item in dgQsList.ItemsSource as IEnumerable)
            {
                MyDataObject filterscreendata = item as MyDataObject;
                if (filterscreendata != null)
                {
                    filterscreendata.SetFieldValue("chk", false);
                }
            }
        }



        /// <summary>
        /// Returns, in grid order, the bank rows whose "chk" field exists and converts to true.
        /// Rows with no "chk" value are left out, and an empty list is returned when the grid has
        /// no source.
        /// </summary>
        private List<object> GetLisOfSelectedData()
        {
            List<object> ListOfQS = new List<object>();
            if (dgQsList.ItemsSource != null)
            {
                foreach (var item in dgQsList.ItemsSource as IEnumerable)
                {

                    if (item != null)
                    {
                        object ischeck = item.GetFieldValue("chk");
                        if (ischeck != null)
                        {
                            bool isSelected = ischeck.ToBool();
                            if (isSelected)
                                ListOfQS.Add(item);

                        }
                    }
                }
            }
            return ListOfQS;
        }

        /// <summary>
        /// Counts ticked rows by the same test as GetLisOfSelectedData and reports whether that
        /// count equals the number in txtTotalQuestion.
        /// </summary>
        private bool IsCountEqalToSelected()
        {
            int SelectedCount = 0;
            if (dgQsList.ItemsSource != null)
            {
                foreach (var item in dgQsList.ItemsSource as IEnumerable)
                {

                    if (item != null)
                    {
                        object ischeck = item.GetFieldValue("chk");
                        if (ischeck != null)
                        {
                            bool isSelected = ischeck.ToBool();
                            if (isSelected)
                                SelectedCount = SelectedCount + 1;

                        }
                    }
                }
            }
            if (SelectedCount == txtTotalQuestion.Text.ToInt())
                return true;
            else
                return false;
        }

        /// <summary>
        /// Puts both grids in SimpleGrid mode and adds the check-box columns through AddColumns
        /// first. It then adds a one-way bound TopicName text column, 250 wide, to each grid.
        /// </summary>
        private void SetColumn()
        {
            this.dgSelectedQsList.SimpleGrid = true;
            this.dgQsList.SimpleGrid = true;
            AddColumns();
            this.dgQsList.AddColumnsPara("TopicName", "Question", 250, EntityDataType.Text, BindingMode.OneWay, HorizontalAlignment.Left, false, "", false, 0, "English", true);
            this.dgSelectedQsList.AddColumnsPara("TopicName", "Selected Question", 250, EntityDataType.Text, BindingMode.OneWay, HorizontalAlignment.Left, false, "", false, 0, "English", true);


        }

        /// <summary>
        /// Sets the bank picker's language. Gujarati and Hindi are applied as given, Sanskrit uses
        /// the application language from ResourceEntity, and any other name leaves the picker
        /// unchanged.
        /// </summary>
        private void SetLanuage(string LanguageName)
        {
            if (LanguageName == "Gujarati")
            {
                autoQType.LanguageName = LanguageName;
            }
            else if (LanguageName.In("Hindi", "Sanskrit"))
            {
                if (LanguageName.In("Sanskrit"))
                    autoQType.LanguageName = ResourceEntity.LanguageName;
                else
                    autoQType.LanguageName = LanguageName;
            }
        }
        /// <summary>
        /// Tab order starts at the question-type picker (0), followed by the Get List button (1).
        /// </summary>
        private void TabSet()
        {
            int i = 0;
            autoQType.TabIndex = i++;
            btnGetList.TabIndex = i++;

        }
        #endregion



    }
}
