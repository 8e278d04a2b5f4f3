/*
 * Sets up a generated test. The user enters an exam name, picks a subject and, if wanted,
 * chapters, then sets question count, time and marks. Handlers are wired when the control loads,
 * not in the constructor. Chapters is the state they share: the chapter dialog writes it, and both
 * the available-question count and the Next button read it. Next checks the inputs and opens an
 * exam screen in a new window, while Cancel and the close icon only set DialogResult.
 */
using alleVel;
using Microsoft.Win32;
using SL_EAL;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Concept.UserForm
{
    public partial class frmTest : TalmeRix.UserControl
    {
        /// <summary>
        /// Comma-separated chapter ids taken from the selection dialog; when empty, questions are
        /// counted for the whole subject.
        /// </summary>
        public string Chapters { get; set; }
        public frmTest()
        {
            InitializeComponent();
            this.Loaded += frmTest_Loaded;
        }
        void frmTest_Loaded(object sender, RoutedEventArgs e)
        {
            this.Title = "Generate Test";
            ucClose.tbTitle.Text = this.Title;
            DateTime d = DateTime.Now;
            State = TalmeRix.PageOn.UnHiddenScreen;
            TabSet();
               // Assigned before any handler below is attached, so it is in place before any of
               // them can run.
               ResourceEntity.MSQString = ComUtility.Utility.GetOfflineString(ResourceEntity.DBName);
               ucClose.btnClose.MouseLeftButtonDown += btnClose_MouseLeftButtonDown;
               autoSubject.LostFocus += autoSubject_LostFocus;
               btnSelect.Click += (s, ee) =>
                   {
                       // The current subject id is handed to the dialog as ExtraId2.
                       var _eForm = new frmMultiSelection(frmMultiSelection.SelectionOf.ChapterByStdSub);
                       _eForm.ExtraId2 = autoSubject.SelectedValue.ToInt();
                       _eForm.Show(); 
                       // Attaching Closed after Show still works, because the dialog closes only
                       // later, through the user.
                       _eForm.Closed += (s1, e1) =>
                           {
                               Chapters = _eForm.ReturnObject.ToStringE();
                               if (Chapters.ToStringE() != "")
                               {
                                   btnSelect.Content = "Selected";
                               }
                               else
                               {
                                   btnSelect.Content = "Chapters";
                               }
                               // Recounts available questions under the new chapter filter; sender
                               // and args are null since the handler does not read them.
                               autoSubject_LostFocus(null, null);
                           };
                   };
               btnNext.Click += (s, ee) =>
                   {
                       if (txtExamName.Text.ToStringE() == "")
                       {
                           MessageBox.Show("Please Write Exam Name");
                           return;
                       }
                       // Compares against the displayed count, so 30 requested with 25 available
                       // is refused; this runs before the subject check.
                       if (txtQuestionValue.Text.ToInt()>txtAvailableQuestions.Text.ToInt())
                           {
                                MessageBox.Show("You Can Not Select More Than Available Question. ");
                                return; 
                           }
                       if (autoSubject.SelectedValue.ToStringE().Trim() == "")
                       {
                           MessageBox.Show("Must Select Standard And Subject");
                           return;
                       }
                       // Blank mark fields are written back as "0" so ToFloat below receives a
                       // number.
                       if (txtCorrectAnsMarks.Text.ToStringE() == "") txtCorrectAnsMarks.Text = "0";
                       if (txtIncorrectAnsMarks.Text.ToStringE() == "") txtIncorrectAnsMarks.Text = "0"; 
                            var result = new frmExamScreen(autoSubject.SelectedValue.ToStringE(), Chapters, txtQuestionValue.Text.ToInt(), txtTimeInMinutes.Text.ToInt(), TalmeRix.Comman.ToFloat(txtCorrectAnsMarks.Text), TalmeRix.Comman.ToFloat(txtIncorrectAnsMarks.Text), txtExamName.Text.ToStringE());
                            new frmWindow(result).Show();
                            // Next ends with false, while Cancel and the close icon end with true,
                            // so the two outcomes can be told apart.
                            this.DialogResult = false;
                   };
               btnCancel.Click += (s, ee) =>
                   {
                       this.DialogResult = true;
                   };
        }
        void autoSubject_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (autoSubject.SelectedItem != null)
                {
                    int _SubId = autoSubject.SelectedValue.ToInt();
                    string r; 
                    // With no chapters, every question of the subject is counted; otherwise only
                    // those whose ChapterId is in the filtered list.
                    if(Chapters.ToStringE()=="")
                        r = "select COUNT(*)  from ImportQuestionMaster  left outer join SubjectMaster on SubjectMaster.subjectId = ImportQuestionMaster.subjectId  left outer join ChapterMaster on ChapterMaster.ChapterId = ImportQuestionMaster.chapterId Where SubjectMaster.SubjectId = " + _SubId + " ";
                        
                    else
                        r = "select COUNT(*)  from ImportQuestionMaster  left outer join SubjectMaster on SubjectMaster.subjectId = ImportQuestionMaster.subjectId  left outer join ChapterMaster on ChapterMaster.ChapterId = ImportQuestionMaster.chapterId Where SubjectMaster.SubjectId = " + _SubId + "  and ChapterMaster.ChapterId IN ("+SafeIdList(Chapters)+") ";
                    TalmeRix.Receiver.ADO Ado = new TalmeRix.Receiver.ADO(); 
                    // The scalar COUNT arrives in Re.Result and is shown as the upper limit that
                    // Next checks against.
                    var Re = Ado.ExecuteScalar(null, r, TalmeRix.QueryFormat.Query);
                    txtAvailableQuestions.Text = Re.Result.ToStringE();
                }
            }
            catch (Exception ex)
            {
                // The error is mailed and then rethrown, so the failure still reaches the caller.
                eDAL.SendMailForError(eDAL.DataDetails(null, "frmTest SubjectLostfocus", ex));
                throw;
            }
        }

        /// <summary>
        /// Keeps only entries that parse as integers, e.g. "3, 7,x,,12" becomes "3,7,12"; if none
        /// parse, the result is an empty string.
        /// </summary>
        static string SafeIdList(string ids)
        {
            var parts = new List<string>();
            foreach (string part in ids.ToStringE().Split(','))
            {
                int id;
                if (int.TryParse(part.Trim(), out id))
                    parts.Add(id.ToString());
            }
            return string.Join(",", parts);
        }

        #region Tooltip Controller 
        /// <summary>
        /// The close icon acts the same as Cancel.
        /// </summary>
        void btnClose_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DialogResult = true; 
        }
        #endregion

        #region  TabSet
        void TabSet()
        {
            // Queued on the dispatcher, so the tab order is assigned only after the Loaded handler
            // has returned.
            Dispatcher.BeginInvoke((Action)(() =>
            {
                // Tab order runs from 0 to 8: name, subject box, chapters, question count, time,
                // correct marks, incorrect marks, Next, Cancel.
                int i = 0;
                txtExamName.TabIndex = i++;
                autoSubject.autoC.TabIndex = i++;
                btnSelect.TabIndex = i++;
                txtQuestionValue.TabIndex = i++;
                txtTimeInMinutes.TabIndex = i++;
                txtCorrectAnsMarks.TabIndex = i++;
                txtIncorrectAnsMarks.TabIndex = i++;
                btnNext.TabIndex = i++;
                btnCancel.TabIndex = i++;
            }));
        }
        #endregion 
    }
}
