/*
 * Imports a folder of PNG question images into ImportQuestionMaster for one chosen standard,
 * subject and chapter. Choosing a standard rebinds the subject list and choosing a subject rebinds
 * the chapter list, through the LostFocus handlers. btnSave_Click validates the three choices and
 * the folder, then on a BackgroundWorker deletes that chapter's earlier imported questions and
 * saves one row per question image, with its option images as extra columns. Images are stored as
 * Base64 strings from ImageToText, and the outcome is reported on the UI thread through the
 * Dispatcher.
 */
using Concept.Code;
using Concept.UserForm;
using TalmeRix;
using TalmeRix.Receiver;
using SL_EAL;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Concept.UserForm
{
    public partial class frmImportQuestions : TalmeRix.UserControl
    {
        public frmImportQuestions()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(frmImportQuestions_Loaded);
            // Only Gujarati is pushed to the three autocomplete controls; for any other language
            // they keep their own setting.
            if (ResourceEntity.LanguageName == "Gujarati")
            {
                autoStandard.LanguageName = autoSubject.LanguageName = autoChapter.LanguageName = ResourceEntity.LanguageName;
            }
        }
        #region Events
        void frmImportQuestions_Loaded(object sender, RoutedEventArgs e)
        {
            base.Title = "Import Questions";
            this.ucClose.tbTitle.Text = base.Title;
            DateTime sett = DateTime.Now;
            // State is set to the same PageOn value that the assessment import form uses.
            base.State = TalmeRix.PageOn.frmImportAssessment;
            btnBrowse.Click += new RoutedEventHandler(btnBrowse_Click);
            btnSave.Click += new RoutedEventHandler(btnSave_Click);
            ucClose.btnClose.MouseLeftButtonDown += new MouseButtonEventHandler(btnClose_MouseLeftButtonDown);
            autoStandard.LostFocus += new RoutedEventHandler(autoStandard_LostFocus);
            autoSubject.LostFocus += new RoutedEventHandler(autoSubject_LostFocus);
        }

        /// <summary>
        /// Passes the chosen subject's SubjectId to the chapter list as ExtraId and rebinds it, so
        /// chapter choices follow the subject. With no subject selected nothing happens and the
        /// previous chapter list stays.
        /// </summary>
        void autoSubject_LostFocus(object sender, RoutedEventArgs e)
        {
            if (autoSubject.SelectedItem != null)
            {
                Int32 SubjectId = Extensions.ToInt(SelfDataObject.GetFieldValue(autoSubject.SelectedItem, "SubjectId", "0"));
                autoChapter.ExtraId = SubjectId;
                autoChapter.BindAuto();
            }
        }

        /// <summary>
        /// Same cascade one level up: the chosen StandardId goes to autoSubject.ExtraId before it
        /// rebinds; the chapter list is rebound only when the subject box later loses focus.
        /// </summary>
        void autoStandard_LostFocus(object sender, RoutedEventArgs e)
        {
            if (autoStandard.SelectedItem != null)
            {
                Int32 StandardId = Extensions.ToInt(SelfDataObject.GetFieldValue(autoStandard.SelectedItem, "StandardId", "0"));
                autoSubject.ExtraId = StandardId;
                autoSubject.BindAuto();
            }
        }

        void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // Checks run in the order standard, subject, chapter, folder and stop at the first
            // that fails; a selected value that converts to 0 counts as not selected.
            if (autoStandard.SelectedValue.ToInt() == 0)
            {
                MessageBox.Show("Select Standard");
                return;
            }
            else if (autoSubject.SelectedValue.ToInt() == 0)
            {
                MessageBox.Show("Select Subject");
                return;
            }
            else if (autoChapter.SelectedValue.ToInt() == 0)
            {
                MessageBox.Show("Select Chapter");
                return;
            }
            else if (txtPath.Text.ToStringE() == "")
            {
                MessageBox.Show("Select Folder");
                return;
            }
            if (LoadingIconEc != null)
            {
                LoadingIconEc.IsActive = true;
                LoadingIconEc.Visibility = Visibility.Visible;
                LoadingIconEc.LoadMessage = "Importing....";
                this.IsEnabled = false;
            }
            // Ids and folder are copied to locals on the UI thread because the worker lambda below
            // runs on another thread and must not read the controls.
            Int32 StandardId = autoStandard.SelectedValue.ToInt();
            Int32 SubjectId = autoSubject.SelectedValue.ToInt();
            Int32 ChapterId = autoChapter.SelectedValue.ToInt();
            String FolderPath = txtPath.Text.ToStringE();
            BackgroundWorker bgWorker = new BackgroundWorker();
            bgWorker.DoWork += (abc, ee) =>
            {
                try
                {
                    #region Delete OldData
                    // The chapter's earlier imported questions are deleted before any file is
                    // read, so a re-import replaces them; this delete has already run even if the
                    // folder yields nothing or a save fails.
                    String Query = "delete from ImportQuestionMaster  Where StandardId=@StandardId  and SubjectId=@SubjectId  and ChapterId=@ChapterId ";
                    List<EAL> deleteList = new List<EAL>();
                    deleteList.Add(new EAL("StandardId", StandardId, EntityDataType.Numeric));
                    deleteList.Add(new EAL("SubjectId", SubjectId, EntityDataType.Numeric));
                    deleteList.Add(new EAL("ChapterId", ChapterId, EntityDataType.Numeric));
                    ADO _Ado = new ADO();
                    _Ado.ExecuteNonQuery(deleteList, Query, QueryFormat.SimpleQuery);
                    #endregion
                    Int32 TotalFIle = Directory.GetFiles(FolderPath).Length;
                    #region Select Given Folder Only png Files
                    // Both searches include subfolders. PNG names without an underscore are
                    // questions; names with one are options, gathered per question below. HED is
                    // used only to check that some PNG exists.
                    FileInfo[] HED = new DirectoryInfo(FolderPath).GetFiles("*.png", SearchOption.AllDirectories);
                    var QueFiles = new DirectoryInfo(FolderPath).GetFiles("*.png", SearchOption.AllDirectories).Where(w => !w.Name.Contains("_")).ToList();
                    #endregion
                    List<EAL> ealList = new List<EAL>();
                    #region Where Any Files Found
                    if (HED.Count() > 0)
                    {
                        #region If No Option Found
                        if (QueFiles.Count() > 0)
                        {
                            #region Loop
                            for (Int32 kk = 0; kk < QueFiles.Count(); kk++)
                            {
                                #region Get File
                                String QueFile = QueFiles[kk].FullName;
                                // The question number is the file name with "opt" and ".png"
                                // removed: "12.png" and "opt12.png" both give 12.
                                Int32 QueNo = (QueFiles[kk].Name.ToStringE().Replace("opt", "").Replace(".png", "").Trim()).ToInt();
                                String Question = this.ImageToText(QueFile);
                                #endregion
                                #region Save Question
                                ealList.Clear();
                                ealList.Add(new EAL("QueNo", QueNo, EntityDataType.Numeric));
                                ealList.Add(new EAL("Question", Question, EntityDataType.String));
                                ealList.Add(new EAL("ChapterId", ChapterId, EntityDataType.Numeric));
                                ealList.Add(new EAL("StandardId", StandardId, EntityDataType.Numeric));
                                ealList.Add(new EAL("SubjectId", SubjectId, EntityDataType.Numeric));
                                ealList.Add(new EAL("PostDate", DateTime.Now, EntityDataType.DateTime));
                                #endregion
                                #region Get Options For Given Questions
                                // Options for a question are PNG files whose name contains its
                                // base name plus an underscore, so "12_" matches "12_a.png".
                                String Name = QueFiles[kk].Name.Replace(".png", "").ToStringE().Trim();
                                Name = Name + "_";
                                var Opt = new DirectoryInfo(FolderPath).GetFiles("*_*.png", SearchOption.AllDirectories).Where(w => w.Name.Contains(Name.Trim())).ToList();
                                #endregion
                                #region once Get Options
                                if (Opt.Count() > 0)
                                {
                                    for (Int32 nn = 0; nn < Opt.Count(); nn++)
                                    {
                                        #region Get Option Single
                                        var str = Opt[nn].Name;
                                        String OptFile = this.ImageToText(Opt[nn].FullName);
                                        // Example: "12_A.png" lower-cased is "12_a.png"; removing
                                        // "opt", ".png" and "_" leaves "12a", and removing the
                                        // question number 12 leaves "a", so the image goes to
                                        // column AnsA. Each option adds one column to the same
                                        // ealList as its question.
                                        String Key = (str.ToString().ToLower().Replace("opt", "").Replace(".png", "").Replace("_", "").Replace(QueNo.ToStringE(), "").Trim()).ToStringE();
                                        #endregion
                                        #region Save Option
                                        ealList.Add(new EAL("Ans" + Key.ToUpper(), OptFile, EntityDataType.String));
                                        #endregion
                                    }
                                }
                                #endregion
                                #region Save Questions With Options
                                // One save per question writes the question image, ids, PostDate
                                // and all Ans columns together. On an error the loop stops at that
                                // question, so later questions in the folder are not saved.
                                WorkCompleted wcSave = AdoSave.Save(this, "", "ImportQuestionMaster", QueryFormat.DynamicQuery, new EAL("QuestionId", AddEdit.ToStringE(), EntityDataType.Numeric, true), ealList);
                                if (!wcSave.HasError)
                                {
                                }
                                else
                                {
                                    // The indicator reset goes through the Dispatcher, but the
                                    // message box below is shown straight from the worker thread,
                                    // and the return skips the success message further down.
                                    this.Dispatcher.BeginInvoke(new Action(() =>
                                    {
                                        if (LoadingIconEc != null)
                                        {
                                            LoadingIconEc.IsActive = false;
                                            LoadingIconEc.Visibility = Visibility.Hidden;
                                        }
                                        this.IsEnabled = true;
                                    }));
                                    MessageBox.Show("Error While Save Data");
                                    return;
                                }
                                #endregion
                            }
                            #endregion
                        }
                        #endregion
                    }
                    #endregion
                    // Also reached when no PNG or no question image was found; nothing was saved
                    // then, yet the success path still runs.
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (LoadingIconEc != null)
                        {
                            LoadingIconEc.IsActive = false;
                            LoadingIconEc.Visibility = Visibility.Hidden;
                            this.IsEnabled = true;
                            MessageBox.Show("Import Successfully");
                        }
                    }));
                }
                catch (Exception err)
                {
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (LoadingIconEc != null)
                        {
                            LoadingIconEc.IsActive = false;
                            LoadingIconEc.Visibility = Visibility.Hidden;
                            this.IsEnabled = true;
                            MessageBox.Show(err.Message);
                        }
                    }));
                }
            };
            bgWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Returns the Base64 encoding of the file's raw bytes; no text is extracted, so the stored
        /// Question and Ans values are the encoded images.
        /// </summary>
        public String ImageToText(String ImagePath)
        {
            byte[] ee = File.ReadAllBytes(ImagePath);
            string utf8 = Convert.ToBase64String(ee);
            return utf8;
        }

        private void btnClose_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            base.DialogResult = true;
        }

        /// <summary>
        /// The dialog result is not checked; cancelling a fresh dialog leaves SelectedPath empty,
        /// which btnSave_Click rejects with "Select Folder".
        /// </summary>
        void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog fd = new System.Windows.Forms.FolderBrowserDialog();
            fd.ShowDialog();
            txtPath.Text = fd.SelectedPath.ToString();
        }
        #endregion
        #region Destroy
        /// <summary>
        /// Detaches the Loaded, save and browse handlers; the LostFocus and close handlers attached
        /// in frmImportQuestions_Loaded are not removed here.
        /// </summary>
        void _DestroyEvents()
        {
            this.Loaded -= new RoutedEventHandler(frmImportQuestions_Loaded);
            this.btnSave.Click -= new RoutedEventHandler(btnSave_Click);
            this.btnBrowse.Click -= new RoutedEventHandler(btnBrowse_Click);
        }
        #endregion
    }
}
