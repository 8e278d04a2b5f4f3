/*
 * Header strip that shows the application and database versions and runs data maintenance: logout,
 * a full download through the main window, a backup and a restore. Backup copies a bundled
 * database file into a folder the user picks and calls ChangePassword on the copy. Restore reads
 * six tables from a chosen SQLite file and saves each row through the SaveData stored procedure.
 * Both long tasks run on a BackgroundWorker behind a loading overlay that disables the header, and
 * report back through the Dispatcher. The MainPath field carries the picked path from the button
 * handlers to ExecuteData, so it must be set before ImportData runs.
 */
using Concept.Code;
using Concept.Modal;
using eProjectLib;
using LIC = eProjectLib.LIC;
using TalmeRix;
using TalmeRix.Receiver;
using SL_EAL;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Concept
{
    /// <summary>
    /// Interaction logic for Header.xaml
    /// </summary>
    public partial class Header : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Returns the School list read from Res.FileName with Res.Retrieve, or an empty list when
        /// that file does not exist, so a missing file never yields null.
        /// </summary>
        public List<School> LoadList()
        {
            List<School> th;

            th = new List<School>();
            if (File.Exists(Res.FileName))
                th = Res.Retrieve<List<School>>(Res.FileName);
            return th;
        }

        /// <summary>
        /// Path of the last file or folder picked in the import or backup dialog. ExecuteData
        /// builds its connection string from it, so a backup click also changes what a later
        /// ExecuteData call reads.
        /// </summary>
        string MainPath="";
        List<School> LstFm = new List<School>();

        /// <summary>
        /// Read once from ResourceEntity when the control is constructed; later changes there are
        /// not seen by these fields.
        /// </summary>
        int SchoolId = ResourceEntity.SchoolId.ToInt();
        string SchoolCode = ResourceEntity.SchoolCode.ToStringE();

        /// <summary>
        /// Instance field; ImportData declares a local list with the same name, so the rows it
        /// builds never touch this field.
        /// </summary>
        List<EAL> ObjE = new List<EAL>();
        /// <summary>
        /// Client from LIC.QNA, assigned in Header_Loaded; it stays null until the control has
        /// loaded.
        /// </summary>
        public LIC.Client CN = null;
        public Header()
        {
            InitializeComponent();
            // The client lookup, version text and the Click wiring for clear-data and logout
            // happen in Header_Loaded, not in the constructor.
            this.Loaded += Header_Loaded;
        }
        
        void Header_Loaded(object sender, RoutedEventArgs e)
        {
            CN = new LIC.QNA().GetClient();
            // One retry: a second QNA instance is asked when the first returns null; if that also
            // returns null, CN stays null.
            if (CN == null) CN = new LIC.QNA().GetClient();

            Assembly assembly = Assembly.GetExecutingAssembly();
            string version = assembly.FullName.Split(',')[1];
                       
            txtVersion.Text = version.Replace("Version=", "");
            LoadDBVersion();

            btnClearData.Click +=new RoutedEventHandler(btnClearData_Click);
            btnLogout.Click += BtnLogout_Click;

        }
        /// <summary>
        /// Runs the ResourceMst query through the OfflineString connection and shows its scalar
        /// result in tbDbVersion wrapped as "(V: ...)", e.g. a DbVersion of 7 gives "(V: 7)".
        /// </summary>
        private void LoadDBVersion()
        {
            String Query = "";
            ADO ado = new ADO("OfflineString");
            Query = "select DbVersion from ResourceMst";
            String DbV = ado.ExecuteScalar(null, Query, QueryFormat.SQL).Result.ToStringE();

            tbDbVersion.Text = "(V: "+ado.ExecuteScalar(null, Query, QueryFormat.SQL).Result.ToStringE()+")";

        }
        /// <summary>
        /// Logout ends the whole application through App.Current.Shutdown instead of switching to
        /// another page.
        /// </summary>
        private void BtnLogout_Click(object sender, RoutedEventArgs e)
        {
            App.Current.Shutdown();
        }
        /// <summary>
        /// This handler calls DownloadAllData on the main window. The cast uses as, so when the
        /// main window is not a Home the call throws NullReferenceException, which the catch logs
        /// without showing anything to the user.
        /// </summary>
        void btnClearData_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Home Home = Application.Current.MainWindow as Home;
                    Home.DownloadAllData();
            }
            catch (Exception ex)
            {
                LogHandler.Write("Download Data Click : " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Restore: picks a .db file, then imports its tables on a BackgroundWorker while the
        /// loading overlay is shown.
        /// </summary>
        private void btnImport_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog OFD = new System.Windows.Forms.OpenFileDialog();
            OFD.Filter = "Database |*.db";
            OFD.ShowDialog();
            
                    
            
            // MainPath must hold the file before the worker starts, because ExecuteData reads
            // MainPath rather than ImportData's DBPath argument.
            MainPath = OFD.FileName.ToString();
            ShowHideLoadingIcon("Processing Restore Data ....", true);


            BackgroundWorker ImportDataBW = new BackgroundWorker();

            // DoWork runs on a thread-pool thread, so every UI update inside it is posted through
            // Dispatcher.BeginInvoke.
            ImportDataBW.DoWork += new DoWorkEventHandler((object abc, DoWorkEventArgs ee) =>
            {
                try
                {

                    ImportData(MainPath);

                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {

                        ShowHideLoadingIcon("Processing Restore Data ....", false);

                        MessageBox.Show("Data Restore Successfully.");
                    }));

                }
                catch (Exception err)
                {
                    // ImportData throws after all tables when any row failed, and a null DataSet
                    // from a failed ExecuteData also surfaces as an exception; both end here,
                    // where the overlay is hidden and the message is shown and logged.
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {

                        ShowHideLoadingIcon("Processing Restore Data ....", false);

                        MessageBox.Show(err.Message);

                        LogHandler.Write("Restore Click : " + err.Message.ToString());

                    }));

                }

            });

            // RunWorkerAsync returns at once; the click handler ends while the import runs, and
            // the overlay stays up until a Dispatcher callback hides it.
            ImportDataBW.RunWorkerAsync();

        }
        /// <summary>
        /// Toggles the busy state on the main window: hides gdPageSwitcher and shows LoadingIconEc,
        /// or the reverse. The loading control's IsActive, LoadMessage and LoadHeader are set by
        /// name through SelfDataObject.SetFieldValue.
        /// </summary>
        private void ShowHideLoadingIcon(String LoadingMessage, Boolean Visibile)
        {
            var window = Application.Current.MainWindow;

            var gdPageSwitcher = window.FindName("gdPageSwitcher") as Grid;

            var LoadingIcon = window.FindName("LoadingIconEc") as System.Windows.Controls.UserControl;

            // Nothing changes unless LoadingIcon.HasValue() holds; the header's IsEnabled is also
            // toggled only inside this branch.
            if (LoadingIcon.HasValue())
            {
                if (Visibile)
                {
                    gdPageSwitcher.Visibility = System.Windows.Visibility.Hidden;
                    LoadingIcon.Visibility = System.Windows.Visibility.Visible;

                    SelfDataObject.SetFieldValue(LoadingIcon, "IsActive", true);
                    SelfDataObject.SetFieldValue(LoadingIcon, "LoadMessage", LoadingMessage);
                    SelfDataObject.SetFieldValue(LoadingIcon, "LoadHeader", LoadingMessage);

                    // Disables this header, so its buttons cannot start another backup or restore
                    // until the overlay is hidden again.
                    this.IsEnabled = false;
                }
                else
                {
                    gdPageSwitcher.Visibility = System.Windows.Visibility.Visible;
                    LoadingIcon.Visibility = System.Windows.Visibility.Hidden;

                    // Only IsActive is reset on hide; LoadMessage and LoadHeader keep the last
                    // text until the next show.
                    SelfDataObject.SetFieldValue(LoadingIcon, "IsActive", false);
                    this.IsEnabled = true;
                }
            }
        }
        /// <summary>
        /// Restores six tables in a fixed order. For each table ExecuteData loads all rows from the
        /// source file; each row becomes a name/value list whose first entry is TableName, and that
        /// list is passed to the SaveData stored procedure. Save errors are logged per row and
        /// collected in hasFailure, and the method throws once at the end so the caller reports the
        /// restore as failed.
        /// </summary>
        private void ImportData(String DBPath)
        {

            // Reused for every row and cleared before each one is built, so values from one row
            // never carry into the next save.
            List<EAL> ObjE = new List<EAL>();
            WorkCompleted work = null;
            bool hasFailure = false;
            // The split gives six names, and each matches one case label below. A name without a
            // case would still have its table read, but nothing from it would be saved.
            String Query = "PaperMaster,TemplateMaster,TemplateITMMst,AnalysisMaster,ResultMaster,DetailResultMaster";
            string[] DataEntity = Query.Split(',');

            for (int i = 0; i < DataEntity.Length; i++)
            {
                // Reads from the file in MainPath, not DBPath. A null DataSet from a failed read
                // makes ds.Tables throw, which ends the import for this and all later tables.
                DataSet ds = ExecuteData(DataEntity[i].ToStringE());
                switch (DataEntity[i].ToStringE())
                {
                    case "PaperMaster":

                        // One SaveData call per row. A column missing from the source table makes
                        // the dr lookup throw ArgumentException and stops the whole import, unlike
                        // a save error, which only flags the row.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            ObjE.Clear();

                            ObjE.Add(new EAL("TableName", DataEntity[i].ToStringE(), EntityDataType.String));
                            ObjE.Add(new EAL("PaperId", dr["PaperId"].ToInt(), EntityDataType.Integer));
                            ObjE.Add(new EAL("PaperDate", dr["PaperDate"].ToDateTime(), EntityDataType.DateTime));
                            ObjE.Add(new EAL("LanguageName", dr["LanguageName"].ToStringE(), EntityDataType.String));
                            ObjE.Add(new EAL("StandardId", dr["StandardId"].ToInt(), EntityDataType.Integer));
                            ObjE.Add(new EAL("SubjectId", dr["SubjectId"].ToInt(), EntityDataType.Integer));
                            ObjE.Add(new EAL("ChapterId", dr["ChapterId"].ToStringE(), EntityDataType.String));
                            ObjE.Add(new EAL("QuestionPaper", dr["QuestionPaper"].ToStringE()));
                            ObjE.Add(new EAL("WithAnswer", dr["WithAnswer"].ToBool(), EntityDataType.Boolean));

                            work = AdoSave.Save(ObjE, "SaveData", QueryFormat.StoreProcedure);

                            // A failed row is logged and the loop moves on. The restore can
                            // therefore finish partly applied, and it is then reported as failed.
                            if (work.HasError)
                            {
                                LogHandler.Write("ImportData: " + DataEntity[i].ToStringE() + " <br />" + work.ErrorMessage.ToStringE() + " ");
                                hasFailure = true;

                            }
                        }
                        break;
                    case "TemplateMaster":
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            ObjE.Clear();
                            ObjE.Add(new EAL("TableName", DataEntity[i].ToStringE(), EntityDataType.String));
                            ObjE.Add(new EAL("TemplateId", dr["TemplateId"].ToInt()));
                            ObjE.Add(new EAL("TemplateName", dr["TemplateName"].ToStringE(), EntityDataType.String));
                            ObjE.Add(new EAL("ETemplateName", dr["ETemplateName"].ToStringE(), EntityDataType.String));
                            ObjE.Add(new EAL("TotalMarks", dr["TotalMarks"].ToStringE()));
                            ObjE.Add(new EAL("TotalQuestion", dr["TotalQuestion"].ToStringE()));
                            ObjE.Add(new EAL("IsActive", dr["IsActive"].ToBool(), EntityDataType.Boolean));
                            ObjE.Add(new EAL("StandardId", dr["StandardId"].ToInt(), EntityDataType.Integer));
                            ObjE.Add(new EAL("SubjectId", dr["SubjectId"].ToInt(), EntityDataType.Integer));
                            ObjE.Add(new EAL("ChapterId", dr["ChapterId"].ToStringE(), EntityDataType.String));
                            work = AdoSave.Save(ObjE, "SaveData", QueryFormat.StoreProcedure);
                            if (work.HasError)
                            {
                                LogHandler.Write("ImportData: " + DataEntity[i].ToStringE() + " <br />" + work.ErrorMessage.ToStringE() + " ");
                                hasFailure = true;

                            }
                        }
                        break;
                    case "TemplateITMMst":
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            ObjE.Clear();

                            ObjE.Add(new EAL("TableName", DataEntity[i].ToStringE()));
                            ObjE.Add(new EAL("Uniq_ID", dr["Uniq_ID"].ToInt()));
                            ObjE.Add(new EAL("TemplateId", dr["TemplateId"].ToInt(), EntityDataType.Integer));
                            ObjE.Add(new EAL("QuestionNo", dr["QuestionNo"].ToStringE()));
                            ObjE.Add(new EAL("SubQuestionNo", dr["SubQuestionNo"].ToStringE()));
                            ObjE.Add(new EAL("SubjectId", dr["SubjectId"].ToInt(), EntityDataType.Integer));
                            ObjE.Add(new EAL("StandardId", dr["StandardId"].ToInt(), EntityDataType.Integer));
                            ObjE.Add(new EAL("QTypeId", dr["QTypeId"].ToInt()));
                            ObjE.Add(new EAL("Marks", dr["Marks"].ToStringE()));
                            ObjE.Add(new EAL("QSrno", dr["QSrno"].ToStringE()));
                            ObjE.Add(new EAL("NoOfQuestion", dr["NoOfQuestion"].ToStringE()));
                            ObjE.Add(new EAL("AvailableQs", dr["AvailableQs"].ToStringE()));
                            ObjE.Add(new EAL("TotalQS", dr["TotalQS"].ToStringE()));
                            ObjE.Add(new EAL("ITMTotalMarks", dr["ITMTotalMarks"].ToStringE()));
                            ObjE.Add(new EAL("OptinalQS", dr["OptinalQS"].ToStringE()));

                            work = AdoSave.Save(ObjE, "SaveData", QueryFormat.StoreProcedure);

                            if (work.HasError)
                            {
                                LogHandler.Write("ImportData: " + DataEntity[i].ToStringE() + " <br />" + work.ErrorMessage.ToStringE() + " ");
                                hasFailure = true;

                            }

                        }
                        break;
                    case "AnalysisMaster":
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            ObjE.Clear();

                            ObjE.Add(new EAL("TableName", DataEntity[i].ToStringE()));
                            ObjE.Add(new EAL("AnalysisId", dr["AnalysisId"].ToInt()));
                            ObjE.Add(new EAL("PageName", dr["PageName"].ToStringE(), EntityDataType.String));
                            // Here StandardId, SubjectId, ChapterId and TopicId are sent as
                            // strings, unlike the integer StandardId and SubjectId sent for
                            // PaperMaster and TemplateMaster.
                            ObjE.Add(new EAL("StandardId", dr["StandardId"].ToStringE()));
                            ObjE.Add(new EAL("SubjectId", dr["SubjectId"].ToStringE()));
                            ObjE.Add(new EAL("ChapterId", dr["ChapterId"].ToStringE()));
                            ObjE.Add(new EAL("TopicId", dr["TopicId"].ToStringE()));
                            ObjE.Add(new EAL("PostDate", dr["PostDate"].ToDateTime(), EntityDataType.DateTime));
                            ObjE.Add(new EAL("ExamName", dr["ExamName"].ToStringE(), EntityDataType.String));
                            ObjE.Add(new EAL("Duration", dr["Duration"].ToStringE()));


                            work = AdoSave.Save(ObjE, "SaveData", QueryFormat.StoreProcedure);

                            if (work.HasError)
                            {
                                LogHandler.Write("ImportData: " + DataEntity[i].ToStringE() + " <br />" + work.ErrorMessage.ToStringE() + " ");
                                hasFailure = true;

                            }
                        }
                        break;
                    case "ResultMaster":
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            ObjE.Clear();

                            ObjE.Add(new EAL("TableName", DataEntity[i].ToStringE()));
                            ObjE.Add(new EAL("ResultId", dr["ResultId"].ToInt()));
                            ObjE.Add(new EAL("NRChapterId", dr["NRChapterId"].ToStringE()));
                            ObjE.Add(new EAL("SubjectId", dr["SubjectId"].ToStringE()));
                            ObjE.Add(new EAL("ChapterId", dr["ChapterId"].ToStringE()));
                            ObjE.Add(new EAL("TotalQue", dr["TotalQue"].ToStringE()));
                            ObjE.Add(new EAL("AttemptedQue", dr["AttemptedQue"].ToStringE()));
                            ObjE.Add(new EAL("SkippedQue", dr["SkippedQue"].ToStringE()));
                            ObjE.Add(new EAL("WrongAns", dr["WrongAns"].ToStringE()));
                            ObjE.Add(new EAL("RightAns", dr["RightAns"].ToStringE()));
                            ObjE.Add(new EAL("TotalMarks", dr["TotalMarks"].ToStringE()));
                            ObjE.Add(new EAL("GainedMarks", dr["GainedMarks"].ToStringE()));
                            ObjE.Add(new EAL("PostDate", dr["PostDate"].ToDateTime(), EntityDataType.DateTime));
                            ObjE.Add(new EAL("ExamName", dr["ExamName"].ToStringE(), EntityDataType.String));
                            ObjE.Add(new EAL("CorrectAnsMarks", dr["CorrectAnsMarks"].ToStringE()));
                            ObjE.Add(new EAL("InCorrectAnsMarks", dr["InCorrectAnsMarks"].ToStringE()));
                            ObjE.Add(new EAL("Duration", dr["Duration"].ToStringE()));
                            ObjE.Add(new EAL("StandardId", dr["StandardId"].ToStringE()));

                            work = AdoSave.Save(ObjE, "SaveData", QueryFormat.StoreProcedure);
                            if (work.HasError)
                            {
                                LogHandler.Write("ImportData: " + DataEntity[i].ToStringE() + " <br />" + work.ErrorMessage.ToStringE() + " ");
                                hasFailure = true;

                            }
                        }
                        break;
                    case "DetailResultMaster":
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            ObjE.Clear();

                            ObjE.Add(new EAL("TableName", DataEntity[i].ToStringE()));
                            // Id and ResultId are converted with ToInt, while the other ids in
                            // this table are sent as strings.
                            ObjE.Add(new EAL("Id", dr["Id"].ToInt()));
                            ObjE.Add(new EAL("ResultId", dr["ResultId"].ToInt()));
                            ObjE.Add(new EAL("StandardId", dr["StandardId"].ToStringE()));
                            ObjE.Add(new EAL("NChapterId", dr["NChapterId"].ToStringE()));
                            ObjE.Add(new EAL("SubjectId", dr["SubjectId"].ToStringE()));
                            ObjE.Add(new EAL("QueNo", dr["QueNo"].ToStringE()));
                            ObjE.Add(new EAL("Question", dr["Question"].ToStringE()));
                            ObjE.Add(new EAL("AnsA", dr["AnsA"].ToStringE()));
                            ObjE.Add(new EAL("AnsB", dr["AnsB"].ToStringE()));
                            ObjE.Add(new EAL("AnsC", dr["AnsC"].ToStringE()));
                            ObjE.Add(new EAL("AnsD", dr["AnsD"].ToStringE()));
                            ObjE.Add(new EAL("AnsPosition", dr["AnsPosition"].ToStringE()));
                            ObjE.Add(new EAL("AnsPosA", dr["AnsPosA"].ToStringE()));
                            ObjE.Add(new EAL("AnsPosB", dr["AnsPosB"].ToStringE()));
                            ObjE.Add(new EAL("AnsPosC", dr["AnsPosC"].ToStringE()));
                            ObjE.Add(new EAL("AnsPosD", dr["AnsPosD"].ToStringE()));
                            ObjE.Add(new EAL("GivenAns", dr["GivenAns"].ToStringE()));
                            ObjE.Add(new EAL("Answer", dr["Answer"].ToStringE()));
                            ObjE.Add(new EAL("PostDate", dr["PostDate"].ToDateTime(), EntityDataType.DateTime));

                            work = AdoSave.Save(ObjE, "SaveData", QueryFormat.StoreProcedure);
                            if (work.HasError)
                            {
                    LogHandler.Write("ImportData: " + DataEntity[i].ToStringE() + " <br />" + work.ErrorMessage.ToStringE() + " ");
                                hasFailure = true;

                            }
                        }
                        break;
                }
            }

            // Thrown only after every table has been attempted, so rows that saved stay saved; the
            // worker in btnImport_Click shows this message.
            if (hasFailure)
                throw new Exception("Some rows could not be restored. See the log for details.");

        }
        /// <summary>
        /// Backup: after a folder is chosen, the worker deletes any BackUp.db already in it, copies
        /// Data\BackUp.db from the application folder there and calls ResetPassword on the copy.
        /// </summary>
        private void btnBackUp_Click(object sender, RoutedEventArgs e)
        {
            // Starts as "0", and the worker treats both "0" and an empty path as no folder. The
            // next assignment replaces it with SelectedPath, which is empty when the dialog is
            // cancelled.
            String SavePath = "0";
            System.Windows.Forms.FolderBrowserDialog dig = new System.Windows.Forms.FolderBrowserDialog();

            dig.ShowDialog();
            // Also writes MainPath, so a later ExecuteData call would use this folder path until a
            // restore picks a file again.
            SavePath = MainPath = dig.SelectedPath.ToString();
            ShowHideLoadingIcon("Processing Backup ....", true);
            BackgroundWorker BackUpDataBW = new BackgroundWorker();

            BackUpDataBW.DoWork += new DoWorkEventHandler((object abc, DoWorkEventArgs ee) =>
            {
                try
                {
                    // With no folder the copy is skipped, and control falls through to the success
                    // message below.
                    if (SavePath != "0" && SavePath != "")
                    {
                        String Query = "";
                        // File.Copy without the overwrite flag throws IOException when the target
                        // exists, so an earlier BackUp.db is deleted first.
                        if (System.IO.File.Exists(SavePath + @"\BackUp.db")) System.IO.File.Delete(SavePath + @"\BackUp.db");

                        System.IO.File.Copy(System.AppDomain.CurrentDomain.BaseDirectory + @"Data\BackUp.db", SavePath + @"\BackUp.db");
                        // If ResetPassword fails it shows its own message box and returns
                        // normally, so the success message still follows.
                        ResetPassword(SavePath + @"\BackUp.db");

                    }

                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {

                        ShowHideLoadingIcon("Processing Backup ....", false);

                        MessageBox.Show("Backup Successfully.");
                    }));

                }
                catch (Exception err)
                {
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {

                        ShowHideLoadingIcon("Processing Backup ....", false);

                        MessageBox.Show(err.Message);

                        LogHandler.Write(err.Message.ToStringE());

                    }));

                }

            });

            BackUpDataBW.RunWorkerAsync();

        }
        /// <summary>
        /// Loads every row of one table from the SQLite file at MainPath into a new DataSet, whose
        /// Tables[0] holds the result. On any exception it shows the message and returns null, so
        /// callers get no DataSet at all.
        /// </summary>
        public DataSet ExecuteData(String TableName)
        {
            DataSet ds = null;
            String sqlConnectionString = "";
            try
            {

                    sqlConnectionString = @"Data Source=" + MainPath + " ;Version=3;PRAGMA cache_size=200000; PRAGMA page_size=65536;PRAGMA synchronous=off;";
                    SQLiteConnection sqlConnection = new SQLiteConnection(sqlConnectionString);
                    SQLiteCommand sqlCmd = new SQLiteCommand();

                    
                    if (sqlConnection.State != System.Data.ConnectionState.Open)
                        sqlConnection.Open();

                    // Double quotes inside the name are doubled before the name is wrapped in
                    // quotes, e.g. a"b becomes "a""b", so the whole name is read as one quoted
                    // identifier.
                    sqlCmd.CommandText = "Select * from  \"" + TableName.Replace("\"", "\"\"") + "\" ";
                    sqlCmd.Connection = sqlConnection;

                   
                    SQLiteDataAdapter dA = new SQLiteDataAdapter(sqlCmd);

                    ds = new DataSet();
                    // The connection is already open, so Fill leaves it open; it adds one
                    // DataTable named Table.
                    dA.Fill(ds);
                    dA.Dispose();
                    sqlConnection.Close();
                    sqlConnection.Dispose();

            }

            catch (Exception es)
            {
                System.Windows.MessageBox.Show(es.Message.ToString());
            }
            return ds;
        }
        /// <summary>
        /// Opens the copied database with the password from the connection string and calls
        /// ChangePassword with an empty string. A missing file is skipped without notice; a failure
        /// to open or change is shown in a message box and not rethrown.
        /// </summary>
        private void ResetPassword(String CmpDbPath)
        {
            var sqlConnectionString = "";

            if (System.IO.File.Exists(CmpDbPath))
            {

                sqlConnectionString = @"Data Source=" + CmpDbPath + ";Version=3;PRAGMA cache_size=200000; PRAGMA page_size=65536;PRAGMA synchronous=off;Password=<sqlite-password>";
                SQLiteConnection sqlConnection = new SQLiteConnection(sqlConnectionString);

             
                try
                {
                    sqlConnection.Open();
                    sqlConnection.ChangePassword(string.Empty);

                    sqlConnection.Close();
                    sqlConnection.Dispose();




                }
                catch (Exception es)
                {
                    System.Windows.MessageBox.Show(es.Message.ToString());
                }

            }

        }
        /// <summary>
        /// Same effect as BtnLogout_Click, but for a left mouse press instead of a Click.
        /// </summary>
        private void btnLogout_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            App.Current.Shutdown();
        }
    }
}
