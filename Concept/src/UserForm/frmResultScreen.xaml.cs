/*
 * Scores a finished exam from its question dictionary, stores the result and each question's
 * answer, and shows the totals. All the work happens in LoadData, which the constructor calls. By
 * the time the screen loads, the counts are computed and the summary row is saved with SaveResult.
 * After the newest ResultID is read, every question is saved with SaveDetailResult under it. The
 * text blocks are filled only when the summary save succeeds; OK reports true, while Detail Result
 * opens a detailed screen with the same inputs and reports false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;

using Concept.Code;
using TalmeRix;
using Comman = TalmeRix.Comman;
using TalmeRix.Receiver;
using SL_EAL;
using System.Data;
using System.Windows.Data;
using MyControls;
using Telerik.Windows.Controls;
using alleVel;
using ComUtility;
namespace Concept.UserForm
{
    public partial class frmResultScreen : TalmeRix.UserControl
    {
        public int NoOfQue { get; set; }
        public int Minutes { get; set; }
        public float CorrectAnsMarks { get; set; }
        public float InCorrectAnsMarks { get; set; }
        public string ExamName { get; set; }
        string SubjectId = "";
        string ChaptersId = "";
        private string StandardName = "", SubjectName = "", ChapterName = "";
        /// <summary>
        /// Questions keyed by integer, each holding the correct position _AnsPosition and the
        /// chosen _GivenAns, where -1 marks a skipped question.
        /// </summary>
        Dictionary<int, ExamQue> DItemList = new Dictionary<int, ExamQue>();
        public frmResultScreen(string _SubId, string _ChptrId, int _NoOfQue, int _Minutes, float _CorrectAnsMarks, float _InCorrectAnsMarks, string _ExamName, Dictionary<int, ExamQue> ItemList)
        {
            InitializeComponent();
            SubjectId = _SubId;
            ChaptersId = _ChptrId;
            NoOfQue = _NoOfQue;
            Minutes = _Minutes;
            CorrectAnsMarks = _CorrectAnsMarks;
            InCorrectAnsMarks = _InCorrectAnsMarks;
            ExamName = _ExamName;
            DItemList = ItemList;

            // The subject name is always shown in the NKFonts font from the resources, whatever
            // the language.
            txtSubject.FontFamily = Resources["NKFonts"] as FontFamily;
           
            Loaded += new RoutedEventHandler(frmResultScreen_Loaded);
            btnOK.Click += new RoutedEventHandler(btnOK_Click);
            btnDetailResult.Click += new RoutedEventHandler(btnDetailResult_Click);
            // LoadData runs inside the constructor, so an exception it rethrows reaches whoever
            // creates this screen.
            LoadData();
        }
        void btnDetailResult_Click(object sender, RoutedEventArgs e)
        {
            // Hands the same exam settings and question dictionary to a detail screen shown in a
            // new frmWindow, then reports false as this screen's result.
            new frmWindow(new frmDetailResultScreen(SubjectId, ChaptersId, NoOfQue, Minutes, CorrectAnsMarks, InCorrectAnsMarks, ExamName.ToStringE(), DItemList)).Show();
            DialogResult = false;
        }

        void btnOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void LoadData()
        {
            try
            {
                // The connection string points at the offline database named by
                // ResourceEntity.DBName for the subject lookup; it is switched to Concept.db later
                // for the result queries.
                ResourceEntity.MSQString = Utility.GetOfflineString(ResourceEntity.DBName);
                List<EAL> eal = new List<EAL>();
                ADO ADO = new ADO();

                // SubjectId is converted to an integer before it goes into the query text; the
                // subject name is later read from the view's current item.
                string qry = "Select * From SubjectMaster Where SubjectId = " + SubjectId.ToInt() + " ";
                TalmeRix.Receiver.WorkCompleted response = ADO.ExecuteDataSet(null, qry, QueryFormat.text);
                ListCollectionView lCV = response.Result as ListCollectionView;

                int RigthAnsCount = 0, WrongAnsCount = 0, SkippedQue = 0;
                int AttemptedQue = 0;
                // Full marks assume every question is answered correctly, e.g. 10 questions at 2
                // marks give 20.
                float TotalMarks = Comman.ToFloat(NoOfQue) * Comman.ToFloat(CorrectAnsMarks);
                float Result = 0;
                #region Result and Set Valiable
                // Keys 0 through Count are probed and missing keys are passed over, so a question
                // is counted only when its key falls in that range. An answer is right when the
                // given position equals the correct one, skipped when it is -1, and wrong when it
                // differs and is 0 or more; a non-matching value below -1 lands in no count.
                for (int i = 0; i <= DItemList.Count; i++)
                {
                    if (DItemList.ContainsKey(i))
                    {
                        if (DItemList[i]._AnsPosition.ToInt() == DItemList[i]._GivenAns.ToInt())
                        {
                            RigthAnsCount++;
                        }
                        if (DItemList[i]._GivenAns.ToInt() == -1)
                        {                           
                            SkippedQue++;
                        }
                            if (DItemList[i]._AnsPosition.ToInt() != DItemList[i]._GivenAns.ToInt() && DItemList[i]._GivenAns.ToInt() > -1)
                            {
                                WrongAnsCount++;
                            }
                    }
                }
                // Questions absent from the dictionary count as skipped. With 10 questions, 8
                // entries and 1 skipped entry, attempted becomes 10 - (2 + 1) = 7 and skipped
                // becomes 3.
                if (DItemList.Count == NoOfQue)
                {
                    AttemptedQue = NoOfQue.ToInt() - SkippedQue;
                }
                else
                {
                    AttemptedQue = NoOfQue.ToInt() - ((NoOfQue - DItemList.Count) + SkippedQue);
                    SkippedQue = (NoOfQue - DItemList.Count) + SkippedQue;
                }
              
                // Without negative marking, the score is right answers times the marks. Otherwise
                // it starts from full marks, takes off the marks of each skipped question, and for
                // each wrong one takes off its marks plus the penalty. For example, 10 questions
                // at 2 marks with a penalty of 0.5, 6 right, 2 wrong and 2 skipped give 20 - 4 - 5
                // = 11, the same as 6*2 - 2*0.5.
                if (Comman.ToFloat(this.InCorrectAnsMarks) == 0)
                {
                    Result = Comman.ToFloat(RigthAnsCount) * Comman.ToFloat(CorrectAnsMarks);
                }
                else
                {
                    if (SkippedQue > 0) Result = TotalMarks - (SkippedQue * CorrectAnsMarks) - (WrongAnsCount * (CorrectAnsMarks + this.InCorrectAnsMarks));
                    else Result = TotalMarks - (WrongAnsCount * (CorrectAnsMarks + this.InCorrectAnsMarks));

                }
                
                #endregion
                SubjectName = SelfDataObject.GetFieldValue(lCV.CurrentItem, "SubjectName", "").ToStringE();
                #region Save Insert And Max Id

                // The summary row mixes this exam's settings, the session's standard from
                // ResourceEntity, and the counts and marks computed above.
                eal.Clear();
                eal.Add(new EAL("ExamName", ExamName.ToStringE(), EntityDataType.String));
                eal.Add(new EAL("CorrectAnsMarks", CorrectAnsMarks, EntityDataType.Decimal));
                eal.Add(new EAL("InCorrectAnsMarks", InCorrectAnsMarks, EntityDataType.Decimal));
                eal.Add(new EAL("Duration", Minutes.ToStringE(), EntityDataType.String));
                eal.Add(new EAL("StandardId", ResourceEntity.StandardId, EntityDataType.Int));
                eal.Add(new EAL("StandardName", ResourceEntity.StandardName, EntityDataType.String));
                
                eal.Add(new EAL("SubjectId", SubjectId, EntityDataType.String));
                eal.Add(new EAL("SubjectName", SubjectName, EntityDataType.String));
                eal.Add(new EAL("NRChapterId", ChaptersId, EntityDataType.String));
                eal.Add(new EAL("ChapterName", ChapterName, EntityDataType.String));

                eal.Add(new EAL("TotalQue", NoOfQue, EntityDataType.Int));
                eal.Add(new EAL("AttemptedQue", AttemptedQue, EntityDataType.Int));
                eal.Add(new EAL("SkippedQue", SkippedQue, EntityDataType.Int));
                eal.Add(new EAL("WrongAns", WrongAnsCount, EntityDataType.Int));
                eal.Add(new EAL("RightAns", RigthAnsCount, EntityDataType.Int));
                eal.Add(new EAL("TotalMarks", TotalMarks, EntityDataType.Decimal));
                eal.Add(new EAL("GainedMarks", Result, EntityDataType.Decimal));
                eal.Add(new EAL("PostDate", DateTime.Now, EntityDataType.DateTime));


                string conBackup = Utility.GetOfflineString("BackUp.db");
                // ResultId is passed with AddEdit as its value; if this save fails the user sees a
                // message and no question rows are saved.
                response = AdoSave.Save(this, "", "SaveResult", QueryFormat.system, new EAL("ResultId", AddEdit.ToStringE(), EntityDataType.Int,true), eal, null);
                if (!response.HasError)
                {
                    // The displayed subject is read again from the lookup row, and the totals
                    // shown are the same values just saved.
                    txtExamName.Text = ExamName.ToStringE();
                    txtSubject.Text = SelfDataObject.GetFieldValue(lCV.CurrentItem, "SubjectName").ToStringE();
                    txtCorrecAns.Text = RigthAnsCount.ToStringE();
                    txtInCorrecAns.Text = WrongAnsCount.ToStringE();
                    txtSkipped.Text = SkippedQue.ToStringE();
                    txtTotalMarks.Text = TotalMarks.ToStringE();
                    txtResult.Text = Result.ToStringE();
                    
                    // The connection moves to Concept.db before the GetMaxResultId lookup, whose
                    // ResultID becomes the parent key for every detail row.
                    ResourceEntity.MSQString = Utility.GetOfflineString("Concept.db");
                    eal.Clear();
                    eal.Add(new EAL("PageName", "GetMaxResultId"));
                    response = ADO.ExecuteDataSet(eal, "ExecuteData", QueryFormat.system);
                    string MaxId = SelfDataObject.GetFieldValue(response.ResultFirstRow, "ResultID").ToString();
                    // Probes the same keys as the scoring loop, so each question it visited gets a
                    // detail row with its text, options, positions and given answer.
                    for (int i = 0; i <= DItemList.Count; i++)
                    {
                        if (DItemList.ContainsKey(i))
                        {
                            eal.Clear();
                            eal.Add(new EAL("ResultId", MaxId.ToInt(), EntityDataType.Int));
                            eal.Add(new EAL("StandardId", ResourceEntity.StandardId, EntityDataType.Int));
                            eal.Add(new EAL("StandardName", ResourceEntity.StandardName, EntityDataType.String));
                            eal.Add(new EAL("SubjectId", SubjectId, EntityDataType.Int));
                            eal.Add(new EAL("SubjectName", SubjectName, EntityDataType.String));
                            eal.Add(new EAL("NChapterId", ChaptersId, EntityDataType.String));
                            eal.Add(new EAL("ChapterName", ChapterName, EntityDataType.String));

                            eal.Add(new EAL("QueNo", DItemList[i]._QueNo.ToInt(), EntityDataType.Int));
                            eal.Add(new EAL("Question", DItemList[i]._Question.ToStringE(), EntityDataType.String));
                            eal.Add(new EAL("AnsA", DItemList[i]._AnsA.ToStringE(), EntityDataType.String));
                            eal.Add(new EAL("AnsB", DItemList[i]._AnsB.ToStringE(), EntityDataType.String));
                            eal.Add(new EAL("AnsC", DItemList[i]._AnsC.ToStringE(), EntityDataType.String));
                            eal.Add(new EAL("AnsD", DItemList[i]._AnsD.ToStringE(), EntityDataType.String));
                            eal.Add(new EAL("AnsPosition", DItemList[i]._AnsPosition.ToInt(), EntityDataType.Int));
                            eal.Add(new EAL("AnsPosA", DItemList[i]._AnsPosA.ToInt(), EntityDataType.Int));
                            eal.Add(new EAL("AnsPosB", DItemList[i]._AnsPosB.ToInt(), EntityDataType.Int));
                            eal.Add(new EAL("AnsPosC", DItemList[i]._AnsPosC.ToInt(), EntityDataType.Int));
                            eal.Add(new EAL("AnsPosD", DItemList[i]._AnsPosD.ToInt(), EntityDataType.Int));
                            eal.Add(new EAL("GivenAns", DItemList[i]._GivenAns.ToInt(), EntityDataType.Int));
                            eal.Add(new EAL("Answer", DItemList[i]._Answer.ToStringE(), EntityDataType.String));
                            eal.Add(new EAL("PostDate", DateTime.Now, EntityDataType.DateTime));
                            response = AdoSave.Save(this, "", "SaveDetailResult", QueryFormat.system, new EAL("Id", AddEdit.ToStringE(), EntityDataType.Int,true), eal, null);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Error While Generating Result.");
                    return;
                }
                #endregion
            }
            catch (Exception Ex)
            {
                // Failures are mailed through eDAL with this screen and method named, then
                // rethrown.
                eDAL.SendMailForError(eDAL.DataDetails(null, "frmResultScreen LoadData ", Ex));
                throw Ex;
            }
        }

        /// <summary>
        /// Sets the hosting window's title once the control has loaded.
        /// </summary>
        void frmResultScreen_Loaded(object sender, RoutedEventArgs e)
        {
            ((System.Windows.Window)PlatForm).Title = "Result";
        }
    }
}
