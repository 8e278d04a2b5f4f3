/*
 * Starts a practice question session: the user picks a subject, may narrow it to chapters, sees
 * how many imported questions match, and then opens frmPracticeScreen. Chapters carries the
 * chapter ids picked in frmMultiSelection, and autoSubject_LostFocus builds the count query from
 * it and the selected subject, so picking chapters reruns the count. btnSave_Click passes the same
 * subject and chapters on to the practice screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TalmeRix;
using SL_EAL;
using ComUtility;
using alleVel;
using TalmeRix.Receiver;

namespace Concept.UserForm
{
    public partial class frmPractice : TalmeRix.UserControl
    {
        /// <summary>
        /// Comma-separated chapter ids returned by frmMultiSelection; null or empty means every
        /// chapter of the subject is counted.
        /// </summary>
        public string Chapters { get; set; }

        public frmPractice()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(frmPractice_Loaded);
            if (!ResourceEntity.IsAdminLogin)
            {
            }

            if (ResourceEntity.LanguageName == "Gujarati")
            {
            }

        }
        void frmPractice_Loaded(object sender, RoutedEventArgs e)
        {
            Title = "Generate Practice Question";
            ucClose.tbTitle.Text = Title;
            DateTime abc = DateTime.Now;
            State = TalmeRix.PageOn.GridIndex0;
            TabSet();

           
            // MSQString is set through Utility.GetOfflineString from ResourceEntity.DBName on each
            // load, before the subject list is bound.
            ResourceEntity.MSQString = Utility.GetOfflineString(ResourceEntity.DBName);
            
            ucClose.btnClose.MouseLeftButtonDown += new MouseButtonEventHandler(btnClose_MouseLeftButtonDown);

            autoSubject.LostFocus += new RoutedEventHandler(autoSubject_LostFocus);
            btnSave.Click += new RoutedEventHandler(btnSave_Click);
            btnSelect.Click += new RoutedEventHandler(btnSelect_Click);

            btnCancel.Click += new RoutedEventHandler(btnCancel_Click);

            autoSubject.BindAuto();
        }
        /// <summary>
        /// Detaches handlers, resets the layout's controls and clears them; here it is reached only
        /// from the cancel button.
        /// </summary>
        void Close()
        {
            _DestroyEvents();
            eComman.ResetForm(true, this.LayoutRoot);
            this.LayoutRoot.Children.Clear();
        }
        void _DestroyEvents()
        {
            btnCancel.Click -= new System.Windows.RoutedEventHandler(btnCancel_Click);

            btnSave.Click -= new System.Windows.RoutedEventHandler(btnSave_Click);
            this.Loaded -= new RoutedEventHandler(frmPractice_Loaded);
        }
        void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            Close();
        }
        void autoSubject_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (autoSubject.SelectedItem != null)
                {
                    // Runs only once a subject is chosen; its id is concatenated into the query as
                    // a number.
                    int SujectID = autoSubject.SelectedValue.ToInt();
                    string Qry3 = "";
                    List<EAL> Prms = null;
                    // Without chapters only the subject filter applies and Prms stays null for
                    // ExecuteScalar.
                    if (Chapters.ToStringE() == "")
                        Qry3 = "select COUNT(*) from ImportQuestionMaster " +
                                       " left outer join SubjectMaster on SubjectMaster.subjectId = ImportQuestionMaster.subjectId " +
                                       " left outer join ChapterMaster on ChapterMaster.ChapterId = ImportQuestionMaster.chapterId " +
                                       "Where SubjectMaster.SubjectId = " + SujectID + " ";
                    else
                    {
                        Prms = new List<EAL>();
                        List<string> ChapterPrms = new List<string>();
                        // Each trimmed id becomes its own numbered parameter; for example "3, 7"
                        // gives @Chapter0 = "3" and @Chapter1 = "7", read as IN
                        // (@Chapter0,@Chapter1).
                        string[] ChapterIds = Chapters.ToStringE().Split(',');
                        for (int Idx = 0; Idx < ChapterIds.Length; Idx++)
                        {
                            Prms.Add(new EAL("Chapter" + Idx, ChapterIds[Idx].Trim()));
                            ChapterPrms.Add("@Chapter" + Idx);
                        }
                        Qry3 = "select COUNT(*) from ImportQuestionMaster " +
                                       " left outer join SubjectMaster on SubjectMaster.subjectId = ImportQuestionMaster.subjectId " +
                                       "  left outer join ChapterMaster on ChapterMaster.ChapterId = ImportQuestionMaster.chapterId " +
                                       "where SubjectMaster.SubjectId = " + SujectID + " and ChapterMaster.ChapterId IN (" + string.Join(",", ChapterPrms) + ") ";
                    }

                    ADO _ADO2 = new ADO("ConnectionString");
                    WorkCompleted _wc1 = _ADO2.ExecuteScalar(Prms, Qry3, QueryFormat.Query);

                    // The scalar COUNT(*) is shown as the number of available questions.
                    txtAvailableQuestions.Text = _wc1.Result.ToStringE();

                }
            }
            catch (Exception ex)
            {
                // The error is passed to eDAL.SendMailForError with this form's context, then
                // rethrown to the caller.
                eDAL.SendMailForError(eDAL.DataDetails(null, "frmPractice SubjectLostfocus", ex));
                throw ex;
            }
        }
        void btnSelect_Click(object sender, RoutedEventArgs e)
        {
            frmMultiSelection _eForm = new frmMultiSelection(frmMultiSelection.SelectionOf.ChapterByStdSub);
            // The chapter picker is limited to the selected subject through ExtraId2.
            _eForm.ExtraId2 = autoSubject.SelectedValue.ToInt();
            _eForm.Show();
            _eForm.Closed += (s1, e1) =>
            {
                // On close the picker's return value replaces Chapters, the button label shows
                // whether any were chosen, and the count is recomputed by calling the LostFocus
                // handler directly.
                Chapters = _eForm.ReturnObject.ToStringE();


                if (Chapters.ToStringE() != "")
                {
                    btnSelect.Content = "Selected";
                }
                else
                {
                    btnSelect.Content = "Chapters";
                }

                autoSubject_LostFocus(null, null);
            };

        }
        void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // A subject must be selected; its id and Chapters go to frmPracticeScreen in a new
            // frmWindow, and this form returns false.
            if (autoSubject.SelectedValue.ToStringE().Trim() != "")
            {               
                string Where = autoSubject.SelectedValue.ToStringE();
                frmWindow frm1 = new frmWindow(new frmPracticeScreen(Where, Chapters));
                frm1.Show();
                this.DialogResult = false;
            }
            else
            {
                MessageBox.Show("Must Select Standard And Subject");
            }
        }
        void btnClose_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DialogResult = true;
        }
        /// <summary>
        /// Tab order runs subject, chapter button, start, cancel.
        /// </summary>
        void TabSet()
        {
            int Eq = 0;
            autoSubject.TabIndex = Eq++;
            btnSelect.TabIndex = Eq++;
            btnSave.TabIndex = Eq++;
            btnCancel.TabIndex = Eq++;
        }
    }
}
