/*
 * Lets the user filter a question bank by standard, subject, chapter and question type, tick rows
 * in a grid, and file the ticked rows under a question number before passing the groups to a
 * paper-generation window. The pickers cascade: leaving the standard rebinds subjects, leaving the
 * subject rebinds chapters and question types and switches fonts for the subject's language, and
 * the chapter multi-selection dialog rebinds question types again. LoadData fetches rows
 * asynchronously through the "GetSelectedQuestionList" service call into dgQsList, whose first
 * column is a check box bound to each row's "chk" field. GetLisOfSelectedData reads those flags,
 * and AddToListOfQuestion turns them into entries in the shared ListOfQuestion, which
 * btnGenratePaper_Click hands to frmPaperGenrate. Most handlers are attached when Loaded fires,
 * not in the constructor.
 */
using Microsoft.Windows.Controls;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;

using System.Windows.Media.Animation;

using System.Windows.Xps.Packaging;
using System.Xml;
using TalmeRix;
using System.Windows.Documents.Serialization;
using System.Windows.Xps;
using System.Windows.Threading;

using SL_EAL;
using System.Collections;
using System.Windows.Threading;
using TalmeRix.Receiver;
using System.Windows.Media;
using eProjectLib;
using System.Data.SQLite;
using Telerik.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Runtime.InteropServices;
using Telerik.Windows.Data;
using alleVel;
using Concept.UserForm;
namespace Concept.UserForm
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;


    public partial class frmManualPaperGenrate : TalmeRix.UserControl
    {
        /// <summary>
        /// Holds the string returned by the chapter multi-selection dialog. While it is non-empty,
        /// btnSelect reads "Selected". It is passed to both autoQType and frmPaperGenrate.
        /// </summary>
        public string Chapters { get; set; }

        public string SelectedChapter = "0";
        public int TemplateId = 0;

        System.Windows.DataObject ObjDBakcup = null;

        /// <summary>
        /// Accumulates question groups for the life of the form. A group is found by MainQuestionNo
        /// alone when no sub-question number is typed, or by MainQuestionNo plus SubQuestionNo when
        /// one is.
        /// </summary>
        private List<frmManualPaper.QuestionMaster> ListOfQuestion = new List<frmManualPaper.QuestionMaster>();

        public frmManualPaperGenrate()
        {
            InitializeComponent();
            this.State = TalmeRix.PageOn.Popup;

            // For non-admin logins, the standard picker is put into paper-generation mode.
            if (ResourceEntity.IsAdminLogin == false)
            {
                this.autoStandard.IsPaperGeneration = true;
            }
            // A Gujarati login sets the language on all four pickers and the NKFonts resource on
            // the four text boxes. SetLanuage may change these again once a subject is chosen.
            if (ResourceEntity.LanguageName == "Gujarati")
            {
                autoStandard.LanguageName = autoSubject.LanguageName = autoChapter.LanguageName = autoQType.LanguageName = ResourceEntity.LanguageName;
                this.txtQuestion.FontFamily = this.txtSubQuestion.FontFamily = this.txtIndivisualMark.FontFamily = this.txtAttendQuestion.FontFamily =
               (FontFamily)this.Resources["NKFonts"];
            }



            this.Loaded += new RoutedEventHandler(frmManualPaperGenrate_Loaded);
        }

        /// <summary>
        /// Removes the Loaded handler and the handlers that Loaded attached to autoStandard,
        /// autoSubject and btnGetList.
        /// </summary>
        private void _DestroyEvents()
        {
            this.Loaded -= new RoutedEventHandler(frmManualPaperGenrate_Loaded);
            this.autoStandard.LostFocus -= new RoutedEventHandler(autoStandard_LostFocus);
            this.autoSubject.LostFocus -= new RoutedEventHandler(autoSubject_LostFocus);
            this.btnGetList.Click -= new RoutedEventHandler(btnGetList_Click);
        }

        /// <summary>
        /// Unwires those handlers, resets the form's controls through eComman.ResetForm, and then
        /// empties LayoutRoot so the form's content is dropped.
        /// </summary>
        private void Close()
        {
            this._DestroyEvents();
            eComman.ResetForm(true, LayoutRoot);
            this.LayoutRoot.Children.Clear();
        }

        /// <summary>
        /// SetColumn must run before LoadData so the check box, question and answer columns already
        /// exist when rows arrive. LoadData(true) stays silent if the pickers are still empty on
        /// first show.
        /// </summary>
        private void frmManualPaperGenrate_Loaded(object sender, RoutedEventArgs e)
        {

            TabSet();

            this.Title = "Genrate Manual Paper";
            SetColumn();
            LoadData(true);
            autoStandard.LostFocus += new RoutedEventHandler(autoStandard_LostFocus);
            autoSubject.LostFocus += new RoutedEventHandler(autoSubject_LostFocus);
            btnGetList.Click += new RoutedEventHandler(btnGetList_Click);

            dgQsList.KeyDown += new KeyEventHandler(dgQsList_KeyDown);
            dgQsList.MouseLeftButtonDown += new MouseButtonEventHandler(dgQsList_MouseLeftButtonDown);
            btnShowSelected.Click += new RoutedEventHandler(btnShowSelected_Click);
            btnGenratePaper.Click += new RoutedEventHandler(btnGenratePaper_Click);
            btnAddToQs.Click += new RoutedEventHandler(btnAddToQs_Click);
            btnSelect.Click += new RoutedEventHandler(btnSelect_Click);
        }

        /// <summary>
        /// Opens the chapter multi-selection dialog, filtered by the current standard and subject
        /// values. When that dialog closes, its result is stored in Chapters and autoQType is
        /// rebound with those chapters, so the type list follows the chosen chapters.
        /// </summary>
        void btnSelect_Click(object sender, RoutedEventArgs e)
        {
            frmMultiSelection _eForm = new frmMultiSelection(frmMultiSelection.SelectionOf.ChapterByStdSub);
            _eForm.ExtraId = autoStandard.SelectedValue.ToInt();
            _eForm.ExtraId2 = autoSubject.SelectedValue.ToInt();

            _eForm.Show();
             _eForm.Closed += (s1, e1) =>
             {
                 Chapters = _eForm.ReturnObject.ToStringE();

                 if (this.Chapters.ToStringE() != "")
                 {
                     this.btnSelect.Content = "Selected";
                 }
                 else
                 {
                     this.btnSelect.Content = "Chapters";
                 }

                 autoQType.PageNM = "ManualPaperGenrate";
                 autoQType.Chapters = Chapters;
                 autoQType.BindAuto();
             };
        }

        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            try
            {

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                LogHandler.Write(ex.Message);
            }

        }

        /// <summary>
        /// Files the currently ticked grid rows under the typed question number.
        /// </summary>
        private void btnAddToQs_Click(object sender, RoutedEventArgs e)
        {
            AddToListOfQuestion();
        }


        private void btnGenratePaper_Click(object sender, RoutedEventArgs e)
        {

            // In demo mode, generation is refused unless the selected standard and subject ids
            // equal the two fixed values tested here.
            if (eProjectLib.ResourceEntity.IsDemo == true)
            {
                if (autoStandard.SelectedItem.GetFieldValue("StandardId", 0).ToInt() != 28 || autoSubject.SelectedItem.GetFieldValue("SubjectId", 0).ToInt() != 64)
                {
                    MessageBox.Show("Your Are Running Demo Verion This Standard not Avaliable in Demo mode");
                    return;
                }
            }

            // Flushes the rows that are ticked but not yet added into ListOfQuestion before the
            // paper window reads it. The handler ignores its arguments, so nulls are passed. As a
            // side effect the grid and the four text boxes are cleared.
            this.btnAddToQs_Click(null, null);//Add Selected Records to Ques Claction

            frmPaperGenrate frmPaper = new frmPaperGenrate();
            frmPaper.StandardId = autoStandard.SelectedItem.GetFieldValue("StandardId").ToInt();
            frmPaper.SubjectId = autoSubject.SelectedItem.GetFieldValue("SubjectId").ToInt();
            frmPaper.Chapters = Chapters.ToStringE();
            frmPaper.ListOfQuestion = ListOfQuestion;
            frmWindow frm = new frmWindow(frmPaper);
            frm.Show();
        }

        /// <summary>
        /// Checks the inputs, shows the ticked rows in frmSelectedData, and commits them with
        /// AddToListOfQuestion when that window closes. TryParse leaves 0 on text it cannot read,
        /// so "abc" and "0" both fail the mark/attend check. The attend count is used only for this
        /// check.
        /// </summary>
        private void btnShowSelected_Click(object sender, RoutedEventArgs e)
        {
            float IndividualMark = 0;
            float.TryParse(txtIndivisualMark.Text, out IndividualMark);

            int QuestionAttend = 0;
            int.TryParse(txtAttendQuestion.Text, out QuestionAttend);

            if (this.txtQuestion.Text.Trim() == "")
            {
                Microsoft.Windows.Controls.MessageBox.Show("Please Enter Question No.", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            if (IndividualMark == 0 || QuestionAttend == 0)
            {

                Microsoft.Windows.Controls.MessageBox.Show("Please Enter Individual Mark, and Attend Question.", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            frmSelectedData frm = new frmSelectedData();

            frm.SelectedData = GetLisOfSelectedData();
            frmWindow comFrm = new frmWindow(frm, false);

            comFrm.Show();
            comFrm.Closed += (sender1, e1) =>
            {
                AddToListOfQuestion();
            };

        }

        /// <summary>
        /// Inserts or updates one question group from the current ticks. For an existing group the
        /// row list is replaced, not appended, and TotalMarks is recomputed as the group's stored
        /// mark times the row count. Example: a stored mark of 2 with 5 ticked rows gives 10. A new
        /// group takes its mark from txtIndivisualMark, and it is stored only if at least one row
        /// is ticked. An existing group can be updated to zero rows and a total of 0.
        /// </summary>
        private void AddToListOfQuestion()
        {
            string QType = "";
            // QType stays empty when no question type is selected.
            if (autoQType.SelectedItem != null)
                QType = autoQType.SelectedItem.GetFieldValue("QTypeName", "").ToString();

            // The blank test trims, but the lookups below compare the untrimmed text, so " 1" and
            // "1" are treated as different question numbers.
            if (this.txtSubQuestion.Text.Trim() == "")
            {
                // Finds the group by question number alone, for questions that have no sub-number.
                frmManualPaper.QuestionMaster IsQuestionExist = ListOfQuestion.Where(w => w.MainQuestionNo == txtQuestion.Text).FirstOrDefault();
                if (IsQuestionExist != null)
                {
                    // Only the question list and TotalMarks are updated on an existing group. Its
                    // mark and type stay as they were when the group was first added.
                    IsQuestionExist.ListOfQuestion = new ListCollectionView(GetLisOfSelectedData());
                    IsQuestionExist.TotalMarks = IsQuestionExist.IndivisualMark * IsQuestionExist.ListOfQuestion.Count;
                }
                else
                {
                    frmManualPaper.QuestionMaster qm = new frmManualPaper.QuestionMaster();
                    qm.MainQuestionNo = this.txtQuestion.Text;
                    qm.QTypeName = QType;
                    qm.SubQuestionNo = this.txtSubQuestion.Text;
                    qm.IndivisualMark = this.txtIndivisualMark.Text.ToFloat();
                    qm.ListOfQuestion = new ListCollectionView(GetLisOfSelectedData());
                    // A new group with no ticked rows is discarded, so an empty selection adds
                    // nothing.
                    if (qm.ListOfQuestion.Count > 0)
                    {
                        qm.TotalMarks = this.txtIndivisualMark.Text.ToFloat() * qm.ListOfQuestion.Count;
                        ListOfQuestion.Add(qm);
                    }
                }
            }
            else
            {
                 // With a sub-question number, the group is found by the main and sub numbers
                 // together, so 1(a) and 1(b) are kept as separate groups.
                 frmManualPaper.QuestionMaster IsQuestionExist = ListOfQuestion.Where(w => w.MainQuestionNo == txtQuestion.Text && w.SubQuestionNo==txtSubQuestion.Text).FirstOrDefault();
                if (IsQuestionExist != null)
                {
                    IsQuestionExist.ListOfQuestion = new ListCollectionView(GetLisOfSelectedData());
                    IsQuestionExist.TotalMarks = IsQuestionExist.IndivisualMark * IsQuestionExist.ListOfQuestion.Count;
                }
                else
                {

                    frmManualPaper.QuestionMaster qm = new frmManualPaper.QuestionMaster();
                    qm.MainQuestionNo = this.txtQuestion.Text;
                    qm.QTypeName = QType;
                    qm.SubQuestionNo = this.txtSubQuestion.Text;
                    qm.IndivisualMark = this.txtIndivisualMark.Text.ToFloat();
                    qm.ListOfQuestion = new ListCollectionView(GetLisOfSelectedData());
                    if (qm.ListOfQuestion.Count > 0)
                    {
                        qm.TotalMarks = this.txtIndivisualMark.Text.ToFloat() * qm.ListOfQuestion.Count;
                        ListOfQuestion.Add(qm);
                    }
                }
            }
            // Clearing ItemsSource drops every tick. GetLisOfSelectedData then returns an empty
            // list until LoadData fills the grid again.
            dgQsList.ItemsSource=null;
            this.txtQuestion.Text = this.txtSubQuestion.Text = this.txtIndivisualMark.Text = this.txtAttendQuestion.Text = "";
        }

        /// <summary>
        /// Flips the "chk" flag of the selected row. A stored value of 0, "false" in any case, or a
        /// missing field (default false) becomes true, and anything else becomes false. The
        /// recomputed selection list is not kept here.
        /// </summary>
        void dgQsList_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (dgQsList.SelectedItem != null)
            {
                bool Result = true;
                string oValue = (dgQsList.SelectedItem.GetFieldValue("chk", false)).ToString();
                if (oValue == "0" || string.Equals(oValue, "false", StringComparison.OrdinalIgnoreCase))
                    Result = true;
                else
                    Result = false;
                dgQsList.SelectedItem.SetFieldValue("chk", Result);
                GetLisOfSelectedData();
            }
        }


        /// <summary>
        /// The Space key gives keyboard users the same tick toggle that a mouse click gives.
        /// </summary>
        private void dgQsList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                if (dgQsList.SelectedItem != null)
                {
                    bool Result = true;
                    string oValue = (dgQsList.SelectedItem.GetFieldValue("chk", false)).ToString();
                    if (oValue == "0" || string.Equals(oValue, "false", StringComparison.OrdinalIgnoreCase))
                        Result = true;
                    else
                        Result = false;
                    dgQsList.SelectedItem.SetFieldValue("chk", Result);
                    GetLisOfSelectedData();
                }
            }
        }

        private void btnGetList_Click(object sender, RoutedEventArgs e)
        {
            LoadData(false);
        }

        /// <summary>
        /// Needs a standard, a subject and a question type. The chapter is optional and is sent as
        /// 0 when none is picked. All four ids are sent as ints. When the call succeeds and returns
        /// a first row, the result becomes the grid source, the first row is selected and the count
        /// is shown. When the call fails or returns nothing, only the label is set to 0, and the
        /// grid keeps whatever it showed before.
        /// </summary>
        private void LoadData(bool IsForPageLoad)
        {
            int StandardId = 0;
            int SubjectId = 0;
            int ChapterId = 0;
            int QTypeId = 0;

            if (autoStandard.SelectedItem != null && autoSubject.SelectedItem != null &&
                autoQType.SelectedItem != null)
            {
                if (this.autoChapter.SelectedItem != null)
                    ChapterId = this.autoChapter.SelectedItem.GetFieldValue("ChapterId", "0").ToInt();

                if (autoStandard.SelectedItem != null)
                    StandardId = autoStandard.SelectedItem.GetFieldValue("StandardId", "0").ToInt();

                if (autoSubject.SelectedItem != null)
                    SubjectId = autoSubject.SelectedItem.GetFieldValue("SubjectId", "0").ToInt();

                if (autoQType.SelectedItem != null)
                    QTypeId = this.autoQType.SelectedItem.GetFieldValue("QTypeId", "0").ToInt();

                List<EAL> AL = new List<EAL>();
                AL.Add(new EAL("StandardId", StandardId, EntityDataType.Int));
                AL.Add(new EAL("SubjectId", SubjectId, EntityDataType.Int));
                AL.Add(new EAL("ChapterId", ChapterId, EntityDataType.Int));
                AL.Add(new EAL("QTypeId", QTypeId, EntityDataType.Int));

                Service objService = new Service();
                objService.ExecuteDataSet(AL, "GetSelectedQuestionList", QueryFormat.EAL);
                objService.Completed += (sender, e) =>
                    {
                        if (e.HasError == false)
                        {
                            if (e.ResultFirstRow != null)
                            {
                                ListCollectionView dataSource = e.Result as ListCollectionView;
                                dgQsList.ItemsSource = dataSource;
                                dgQsList.SelectedIndex = 0;
                                txtAvailableQuestion.Text = "Total Available Question : " + dataSource.Count + " ";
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
                    };
            }
            else
            {
                // The warning appears only when Get List was pressed, not on the silent first
                // load.
                if (IsForPageLoad == false)
                    Microsoft.Windows.Controls.MessageBox.Show("Please Select Chapter, Subject, Standard And Question Type.", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
              
        }




        /// <summary>
        /// Adds the tick column, styled with the "chkHeader" resource. It uses the same check-box
        /// template for display and editing, so the cell looks the same in both modes.
        /// </summary>
        private void AddColumns()
        {
            GridViewDataColumn templateColumn = new GridViewDataColumn();
            

            templateColumn.HeaderCellStyle = this.AddStyleToColumns();
            templateColumn.CellTemplate = this.GetCellTemplate();
            templateColumn.CellEditTemplate = this.GetCellTemplate();

            this.dgQsList.Columns.Add(templateColumn);
        }

        private System.Windows.Style AddStyleToColumns()
        {
            return (System.Windows.Style)this.Resources["chkHeader"];
        }
        /// <summary>
        /// Parses the XAML string at run time into a new DataTemplate on each call. The binding is
        /// TwoWay with PropertyChanged, so ticking a box writes straight into the row's "chk"
        /// field, which GetLisOfSelectedData then reads.
        /// </summary>
        System.Windows.DataTemplate GetCellTemplate()
        {
            string s = "";

            s = "<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' xmlns:controls='clr-namespace:System.Windows.Controls;assembly=PresentationFramework'>  <CheckBox IsChecked=\"{Binding Path=chk,UpdateSourceTrigger=PropertyChanged, Mode=TwoWay}\" Margin=\"2\"  HorizontalAlignment=\"Center\" VerticalAlignment=\"Center\"></CheckBox>  </DataTemplate>";

            System.IO.StringReader stringReader = new System.IO.StringReader(s);
            System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(stringReader);
            return (System.Windows.Markup.XamlReader.Load(xmlReader) as System.Windows.DataTemplate);
        }
        /// <summary>
        /// Sets "chk" to true on every grid row that is a MyDataObject. Rows of any other type are
        /// skipped.
        /// </summary>
        private void ChecBoxAll_Checked(object sender, RoutedEventArgs e)
        {
            if (this.dgQsList.ItemsSource == null) return;
            foreach (var x in this.dgQsList.ItemsSource as IEnumerable)
            {
                MyDataObject mydata = x as MyDataObject;
                if (mydata != null)
                {
                    mydata.SetFieldValue("chk", true);
                }
            }
        }

        /// <summary>
        /// Clears "chk" to false on every MyDataObject row, the reverse of ChecBoxAll_Checked.
        /// </summary>
        private void ChecBoxAll_UnChecked(object sender, RoutedEventArgs e)
        {
            if (this.dgQsList.ItemsSource == null) return;
            foreach (var x in this.dgQsList.ItemsSource as IEnumerable)
            {
                MyDataObject mydata = x as MyDataObject;
                if (mydata != null)
                {
                    mydata.SetFieldValue("chk", false);
                }
            }
        }


        /// <summary>
        /// Returns the rows whose "chk" value converts to true through ToBool, in grid order. Null
        /// rows and rows without "chk" are skipped. The list is empty when the grid has no source.
        /// </summary>
        private List<object> GetLisOfSelectedData()
        {
            List<object> Result = new List<object>();
            if (this.dgQsList.ItemsSource != null)
            {
                foreach (var x in this.dgQsList.ItemsSource as IEnumerable)
                {
                    if (x != null)
                    {
                        object chk = x.GetFieldValue("chk");
                        if (chk != null)
                        {
                            bool sel = chk.ToBool();
                            if (sel) Result.Add(x);
                        }
                    }
                }
            }
            return Result;
        }

        /// <summary>
        /// Column order is the tick box, then TopicName shown as "Question", then TopicDetail shown
        /// as "Answer". Both text columns are 250 wide and bound one way, so they are read-only.
        /// </summary>
        private void SetColumn()
        {
            dgQsList.SimpleGrid = true;
            AddColumns();
            this.dgQsList.AddColumnsPara("TopicName", "Question", 250, EntityDataType.String, BindingMode.OneWay, HorizontalAlignment.Left, false, "", false, 0, "English", true);
            this.dgQsList.AddColumnsPara("TopicDetail", "Answer", 250, EntityDataType.String, BindingMode.OneWay, HorizontalAlignment.Left, false, "", false, 0, "English", true);
        }

        /// <summary>
        /// Applies the subject's language to the fonts first, then rebinds the chapter and
        /// question-type lists filtered by the subject id. The order of these two steps is kept as
        /// written here.
        /// </summary>
        private void autoSubject_LostFocus(object sender, RoutedEventArgs e)
        {
            if (autoSubject.SelectedItem != null)
            {
                string LanguageName = autoSubject.SelectedItem.GetFieldValue("LanguageName", "").ToString();
                SetLanuage(LanguageName);
                int SubjectId = autoSubject.SelectedItem.GetFieldValue("SubjectId", "0").ToInt();
                autoChapter.ExtraId = SubjectId;
                autoChapter.BindAuto();

                autoQType.ExtraId = SubjectId;
                autoQType.BindAuto();
            }
        }
        /// <summary>
        /// Gujarati uses the NKFonts resource, and Hindi or Sanskrit use NKFontsH. For Sanskrit,
        /// autoQType takes the login language instead of the subject language. Any other language
        /// changes nothing, so fonts set for an earlier subject stay in place.
        /// </summary>
        private void SetLanuage(string LanguageName)
        {
            if (LanguageName == "Gujarati")
            {
                autoStandard.LanguageName = autoSubject.LanguageName = autoChapter.LanguageName = LanguageName;

                this.txtQuestion.FontFamily = this.txtSubQuestion.FontFamily = this.txtIndivisualMark.FontFamily = this.txtAttendQuestion.FontFamily =
               (FontFamily)this.Resources["NKFonts"];

                autoQType.LanguageName = LanguageName;
            }
            else if (LanguageName.In("Hindi", "Sanskrit"))
            {
                autoStandard.LanguageName = autoSubject.LanguageName = autoChapter.LanguageName = LanguageName;

                this.txtQuestion.FontFamily = this.txtSubQuestion.FontFamily = this.txtIndivisualMark.FontFamily = this.txtAttendQuestion.FontFamily =
              (FontFamily)this.Resources["NKFontsH"];

                if (LanguageName.In("Sanskrit"))
                    autoQType.LanguageName = ResourceEntity.LanguageName;
                else
                    autoQType.LanguageName = LanguageName;
            }
        }
        /// <summary>
        /// Rebinds the subject list filtered by the chosen standard id. The chapter and type lists
        /// change only later, when the subject picker loses focus.
        /// </summary>
        private void autoStandard_LostFocus(object sender, RoutedEventArgs e)
        {
            if (autoStandard.SelectedItem != null)
            {
                int StandardId = autoStandard.SelectedItem.GetFieldValue("StandardId", "0").ToInt();
                autoSubject.ExtraId = StandardId;
                autoSubject.BindAuto();
            }
        }

        /// <summary>
        /// Tab order runs 0 to 5: standard, subject, chapter, chapter selection, question type, Get
        /// List.
        /// </summary>
        private void TabSet()
        {
            int i = 0;
            this.autoStandard.TabIndex = i++;
            this.autoSubject.TabIndex = i++;
            this.autoChapter.TabIndex = i++;
            this.btnSelect.TabIndex = i++;
            this.autoQType.TabIndex = i++;
            this.btnGetList.TabIndex = i++;
        }

        /// <summary>
        /// Holds one question group: its rows, main and optional sub number, type name,
        /// per-question and total marks, and the standard, subject and chapter it belongs to.
        /// </summary>
        public class QuestionMaster
        {
            public ListCollectionView ListOfQuestion { get; set; }
            public string MainQuestionNo { get; set; }
            public string SubQuestionNo { get; set; }
            public string QTypeName { get; set; }
            public float IndivisualMark { get; set; }
            public float TotalMarks { get; set; }
            public int StandardId { get; set; }
            public int SubjectId { get; set; }
            public string ChapterId { get; set; }
        }

    }
}
