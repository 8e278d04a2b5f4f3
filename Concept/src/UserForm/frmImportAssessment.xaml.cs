/*
 * Imports rows from an Excel sheet into the AssessmentMaster table, one saved record per row that
 * has a chapter code. The user picks a file and may name a sheet; btnSave_Click captures both on
 * the UI thread, shows a loading indicator and runs Import on a BackgroundWorker. Import resolves
 * each chapter code against ChapterMaster to fill the standard, subject and chapter ids, then
 * saves the row through AdoSave. Success or error is reported back on the UI thread through
 * Dispatcher.BeginInvoke, which hides the indicator and re-enables the form.
 */
using Concept.Code;
using Concept.UserForm;
using TalmeRix;
using TalmeRix.Receiver;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SL_EAL;
using System.Windows.Input;
using System.Windows.Threading;
using System.Data.SQLite;

namespace Concept.UserForm
{
    public partial class frmImportAssessment : TalmeRix.UserControl
    {
        public frmImportAssessment()
        {
            InitializeComponent();
            base.State = TalmeRix.PageOn.frmImportAssessment;
            this.Loaded += new RoutedEventHandler(frmImportAssessment_Loaded);
        }

        /// <summary>
        /// Detaches the Loaded, save and browse handlers; removal matches because the same method
        /// targets are used as when they were attached.
        /// </summary>
        void _DestroyEvents()
        {
            this.Loaded -= new RoutedEventHandler(frmImportAssessment_Loaded);
            this.btnSave.Click -= new RoutedEventHandler(btnSave_Click);
            this.btnBrowse.Click -= new RoutedEventHandler(btnBrowse_Click);
        }
        #region Focus Sets
        /// <summary>
        /// Gives the five controls consecutive tab indexes 0 to 4, so Tab moves from file path to
        /// browse, sheet name, save and cancel, then puts initial focus on the save button.
        /// </summary>
        void TabSet()
        {
            Int32 tb = 0;
            this.txtBackUp.TabIndex = tb++;
            this.btnBrowse.TabIndex = tb++;
            this.txtSheetName.TabIndex = tb++;
            this.btnSave.TabIndex = tb++;
            this.CancelButton.TabIndex = tb++;

            this.btnSave.Focus();
        }
        #endregion

        #region Variables
        string ExcelPath = "";
        #endregion

        #region Events
        /// <summary>
        /// The title is copied into the ucClose header so both show the same text; the button and
        /// close handlers are attached here, once the controls are loaded.
        /// </summary>
        void frmImportAssessment_Loaded(object sender, RoutedEventArgs e)
        {
            base.Title = "Import Assessment Data";
            this.ucClose.tbTitle.Text = base.Title;
            DateTime sett = DateTime.Now;
            base.State = TalmeRix.PageOn.frmImportAssessment;
            TabSet();
            btnSave.Click += new RoutedEventHandler(btnSave_Click);
            btnBrowse.Click += new RoutedEventHandler(btnBrowse_Click);
            ucClose.btnClose.MouseLeftButtonDown += new MouseButtonEventHandler(btnClose_MouseLeftButtonDown);
        }

        void btnClose_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            base.DialogResult = true;
        }

        /// <summary>
        /// The *.xls* pattern matches .xls and any extension starting with .xls, such as .xlsx. The
        /// dialog result is not checked, so a cancelled dialog leaves FileName empty, which
        /// btnSave_Click then rejects.
        /// </summary>
        void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog fd = new System.Windows.Forms.OpenFileDialog();
            fd.Filter = "Data Sources (*.xls)|*.xls*";
            fd.ShowDialog();
            txtBackUp.Text = fd.FileName.ToString();
        }
        void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // Text box values are read here on the UI thread because the worker below runs on
            // another thread; Path and SheetName are captured by the lambda.
            String Path = txtBackUp.Text;
            
            if (txtBackUp.Text.Trim() != "")
            {
             
                // The indicator is shown and the form disabled only when LoadingIconEc exists; the
                // callbacks below undo both inside the same check.
                if (LoadingIconEc != null)
                {
                    LoadingIconEc.IsActive = true;
                    LoadingIconEc.Visibility = Visibility.Visible;
                    LoadingIconEc.LoadMessage = "Importing....";
                    this.IsEnabled = false;
                }
                String SheetName=txtSheetName.Text.Trim();
                BackgroundWorker bgWorker = new BackgroundWorker();
                // Any exception from Import lands in the catch, and its message is shown through
                // the dispatcher on the UI thread.
                bgWorker.DoWork += (abc, ee) =>
                {
                    try
                    {
                        Import(Path,SheetName);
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
            else
            {
                MessageBox.Show("Must Select Excel File. (Only Allwod 2003 With .xls)");
            }
        }


        #endregion

        #region Button

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
           
             base.DialogResult = false;
        }

        #endregion

        #region Save
        /// <summary>
        /// Column 0 of each row is the chapter code and columns 1 to 3 are topic name, video path
        /// and topic detail. An empty SheetName falls back to "Sheet1".
        /// </summary>
        private void Import(String Path,String SheetName)
        {
            List<EAL> ealList = new List<EAL>();
            OleDbCommand cmd = new OleDbCommand();
            if (SheetName != "")
            {
                cmd = ExcelFunction.ExcelConnection(Path, SheetName);
            }
            else
            {
                cmd = ExcelFunction.ExcelConnection(Path, "Sheet1");
            }
            ExcelFunction.ExcelConnectionAllSheetName(Path, 0);

            using (OleDbConnection con = cmd.Connection)
            using (cmd)
            using (OleDbDataReader dr = cmd.ExecuteReader())
            {


            ADO _Ado = new ADO();

            Int32 RowCountLoop = 0;

            while (dr.Read())
            {
                String ChapterCode = ExcelFunction.GetValueFromReader(dr, 0);

                if (ChapterCode.Trim() == "" && RowCountLoop > 10)
                {
                    RowCountLoop++;
                    return;
                }
                else
                {

                    RowCountLoop = 0;
                    // Rows with a blank chapter code are not saved; ealList is cleared because the
                    // same list is reused first for the lookup and then for the save.
                    if (ChapterCode.Trim() != "")
                    {
                        ealList.Clear();
                        ealList.Add(new EAL("ChapterCode", ChapterCode));
                        String StandardId = "0";
                        String SubjectId = "0";
                        // When a ChapterMaster row matches, ChapterCode is overwritten with its
                        // ChapterId, so the numeric id is saved. When none matches, StandardId and
                        // SubjectId stay "0" and the raw sheet value is saved as ChapterId: code
                        // "C1" with no match saves ChapterId "C1", StandardId "0", SubjectId "0".
                        WorkCompleted wc = _Ado.ExecuteDataSet(ealList, "select * from ChapterMaster Where ChapterCode = @ChapterCode", QueryFormat.SimpleQuery);
                        if (wc.ResultFirstRow != null)
                        {
                            StandardId = SelfDataObject.GetFieldValue(wc.ResultFirstRow, "StandardId", "0").ToString();
                            SubjectId = SelfDataObject.GetFieldValue(wc.ResultFirstRow 
                                , "SubjectId", "0").ToString();
                            ChapterCode = SelfDataObject.GetFieldValue(wc.ResultFirstRow, "ChapterId", "0").ToString();
                            
                           
                        }
                        ealList.Clear();
                        ealList.Add(new EAL("ChapterId", ChapterCode));
                        ealList.Add(new EAL("StandardId", StandardId));
                        ealList.Add(new EAL("SubjectId", SubjectId));                        
                        ealList.Add(new EAL("TopicName", ExcelFunction.GetValueFromReader(dr, 1)));
                        ealList.Add(new EAL("VideoPath", ExcelFunction.GetValueFromReader(dr, 2)));
                        ealList.Add(new EAL("TopicDetail", ExcelFunction.GetValueFromReader(dr, 3)));
                        
                        // Each row is saved on its own; a failed save does not stop the loop, and
                        // DataChanged is set once any row saves without error.
                        WorkCompleted wcSave = AdoSave.Save(this, "None", "AssessmentMaster", QueryFormat.DynamicQuery, new EAL("TopicId", 0, EntityDataType.Numeric), ealList);

                        if (!wcSave.HasError)
                        {
                            base.DataChanged = true;
                        }
                    }
                }
            }
            }
        }
        #endregion

     
    }
}
