/*
 * Imports topic rows from an Excel sheet into the Topic table, turning each chapter code into the
 * chapter, standard and subject ids stored with the topic. btnSave_Click reads the path and sheet
 * name on the UI thread, shows the loading icon, disables the form and hands both values to Import
 * on a BackgroundWorker. Import reads the sheet through an OleDb reader row by row, looks each
 * code up in ChapterMaster and saves a topic through AdoSave.Save, stopping at the first unknown
 * code or failed save. Its "success" or "error" result, or any exception, is shown back on the UI
 * thread through the Dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using TalmeRix;
using SL_EAL;
using System.Data;
using System.Data.OleDb;
using TalmeRix.Receiver;
using Concept.Code;
namespace Concept.UserForm
{
    public partial class frmImport : TalmeRix.UserControl
    {
        string ExcelPath = "";
        public frmImport()
        {
            InitializeComponent();
            State = TalmeRix.PageOn.GridIndex0;
            this.Loaded += new RoutedEventHandler(frmImport_Loaded);
        }
        void _DestroyEvents()
        {
            this.Loaded -= new RoutedEventHandler(frmImport_Loaded);
            btnSave.Click -= new RoutedEventHandler(btnSave_Click);
            btnBrowse.Click -= new RoutedEventHandler(btnBrowse_Click);
        }
        void TabSet()
        {
            int Eq = 0;
            txtBackUp.TabIndex = Eq++;
            btnBrowse.TabIndex = Eq++;
            txtSheetName.TabIndex = Eq++;
            btnSave.TabIndex = Eq++;
            CancelButton.TabIndex = Eq++;
            btnSave.Focus();
        }
        void frmImport_Loaded(object sender, RoutedEventArgs e)
        {
            Title = "Import Animation Data";
            ucClose.tbTitle.Text = Title;
            DateTime abc = DateTime.Now;
            State = TalmeRix.PageOn.GridIndex0;
            TabSet();
            btnSave.Click += new RoutedEventHandler(btnSave_Click);
            btnBrowse.Click += new RoutedEventHandler(btnBrowse_Click);
            ucClose.btnClose.MouseLeftButtonDown += new MouseButtonEventHandler(btnClose_MouseLeftButtonDown);
        }
        void btnClose_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DialogResult = true;
        }
        void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog _Open = new System.Windows.Forms.OpenFileDialog();
            // The "*.xls*" pattern lists both .xls and .xlsx files; FileName is copied to the text
            // box whatever the dialog returns.
            _Open.Filter = "Data Sources (*.xls)|*.xls*";
            _Open.ShowDialog();
            txtBackUp.Text = _Open.FileName.ToString();
        }
        void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // Path and sheet name are read here on the UI thread because WPF controls cannot be
            // read from the worker thread that runs Import.
            string Path = txtBackUp.Text;            
            if (txtBackUp.Text.Trim() != "")
            {
                // The form is disabled only when a loading icon exists, and the completion
                // callbacks re-enable it under the same check.
                if (LoadingIconEc != null)
                {
                    LoadingIconEc.IsActive = true;
                    LoadingIconEc.Visibility = System.Windows.Visibility.Visible;
                    LoadingIconEc.LoadMessage = "Importing....";
                    IsEnabled = false;
                }
                string SheetName = txtSheetName.Text.Trim();
                var worker = new System.ComponentModel.BackgroundWorker();
                worker.DoWork += (object abc, System.ComponentModel.DoWorkEventArgs ee) =>
                {
                    try
                    {
                        // Runs on the worker thread; Import returns only "success" or "error".
                        string rslt = Import(Path,SheetName);
                        // BeginInvoke queues the UI updates back onto the form's thread without
                        // making the worker wait for them.
                        Dispatcher.BeginInvoke(new Action(() =>
                        {
                            if (LoadingIconEc != null)
                            {
                                LoadingIconEc.IsActive = false;
                                LoadingIconEc.Visibility = System.Windows.Visibility.Collapsed;
                                IsEnabled = true;
                               if(rslt.ToStringE() == "success")
                               {                                   
                                   MessageBox.Show("Import Successfully.");
                                }
                                else if (rslt.ToStringE() == "error")
                                {                                    
                                    // This message is also the one shown after a failed save, or
                                    // when no row had a chapter code at all, since IsSuccess then
                                    // stays false.
                                    MessageBox.Show("Chapter Code Not Found,Please Write Correct Code And Try Again");
                                }                                     
                            }
                        }));

                    }
                    catch (Exception err)
                    {
                        // Exceptions from opening or reading the workbook or from saving end up
                        // here, and their message is shown once the UI is re-enabled.
                        Dispatcher.BeginInvoke(new Action(() =>
                        {
                            if (LoadingIconEc != null)
                            {
                                LoadingIconEc.IsActive = false;
                                LoadingIconEc.Visibility = System.Windows.Visibility.Collapsed;
                                IsEnabled = true;
                                MessageBox.Show(err.Message);
                            }
                        }));                        
                    }
                };
                worker.RunWorkerAsync();          
              }
                else
                    MessageBox.Show("Must Select Excel File. (Only Allwod 2003 With .xls)");
        }
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
        public string Import(string Path, string SheetName)
        {
            List<SL_EAL.EAL> El = new List<EAL>();
            OleDbCommand OleDbCom = new OleDbCommand();
            // An empty sheet name falls back to "Sheet1"; the caller trims the name, so a name of
            // only spaces also gets "Sheet1".
            if (SheetName != "")
                OleDbCom = ExcelFunction.ExcelConnection(Path, SheetName);
            else
                OleDbCom = ExcelFunction.ExcelConnection(Path, "Sheet1");

            ExcelFunction.ExcelConnectionAllSheetName(Path, 0);


            ADO _Ado = new ADO();
            int NullCount = 0;
            bool IsSuccess = false;
            // The using blocks dispose the reader, command and connection in that order when the
            // loop ends, including on break or an exception.
            using (OleDbConnection OleDbCon = OleDbCom.Connection)
            using (OleDbCom)
            using (OleDbDataReader OleDbDr = OleDbCom.ExecuteReader())
            while (OleDbDr.Read()) // The First Column Useful For Which Conatian The Chapter Code
            {
                // Column 0 holds the chapter code; columns 1 to 3 hold topic name, video path and
                // topic detail.
                string ChapterCode16 = ExcelFunction.GetValueFromReader(OleDbDr, 0);//--chPter code

                if (ChapterCode16.Trim() == "" && NullCount > 10)
                {
                    NullCount += 1;
                    break;// --Loop Terminated
                }
                NullCount = 0;
                // Rows with a blank first cell are skipped without any lookup.
                if (ChapterCode16.Trim() != "")
                {
                    // El is reused for both the lookup and the save, so it is cleared before each.
                    El.Clear();
                    El.Add(new EAL("ChapterCode", ChapterCode16));

                    string Stnd = "0";
                    string Subj = "0";
                    WorkCompleted Res = _Ado.ExecuteDataSet(El, "select * from ChapterMaster Where ChapterCode = @ChapterCode", QueryFormat.Query);
                    if (Res.ResultFirstRow != null)
                    {
                        Stnd = SelfDataObject.GetFieldValue(Res.ResultFirstRow, "StandardId", "0").ToString();
                        Subj = SelfDataObject.GetFieldValue(Res.ResultFirstRow, "SubjectId", "0").ToString();
                        // ChapterCode16 is reused to hold the ChapterId from the found row, so
                        // from here on it is an id rather than the code read from column 0.
                        ChapterCode16 = SelfDataObject.GetFieldValue(Res.ResultFirstRow, "ChapterId", "0").ToString();

                        El.Clear();
                        El.Add(new EAL("ChapterId", ChapterCode16));
                        El.Add(new EAL("StandardId", Stnd));
                        El.Add(new EAL("SubjectId", Subj));

                        El.Add(new EAL("TopicName", ExcelFunction.GetValueFromReader(OleDbDr, 1)));
                        El.Add(new EAL("VideoPath", ExcelFunction.GetValueFromReader(OleDbDr, 2)));
                        El.Add(new EAL("TopicDetail", ExcelFunction.GetValueFromReader(OleDbDr, 3)));

                        // One Topic record is saved per row with TopicId as its numeric key field,
                        // alongside the ids and the three text columns.
                        WorkCompleted SaveChapter = AdoSave.Save(this, "None", "Topic", QueryFormat.Execute, new EAL("TopicId", 0, EntityDataType.Numeric), El);

                        // DataChanged is raised only for rows whose save reported no error. A save
                        // error stops the import and returns "error", as a missing code does.
                        if (!SaveChapter.HasError)
                        {
                            DataChanged = true;
                        }
                        // IsSuccess follows the latest saved row and any failure breaks out, so
                        // "success" means at least one row was saved and every non-blank row read
                        // saved without error.
                        IsSuccess = !SaveChapter.HasError;
                        if (!IsSuccess) break;
                    }
                    else
                    {
                        // An unknown chapter code ends the import; rows handled before it are not
                        // revisited.
                        IsSuccess = false;
                        break;// --Termination Loop
                    }
                }
            }

            if (IsSuccess)
            {
                return "success";
            }
            else
            {
                return "error";
            }          
        }
    }
}
