/*
 * Hosts the main window, which shows one content page at a time in gdPageSwitcher and moves
 * between four sections by recording the choice in ResourceEntity.Switch before building a new
 * Dashboard. On load it compares the server's DBVersion with the local offline database. When the
 * versions differ, or when the window was opened from sign-up, it downloads Concept.db from the
 * configured site, swaps it in, and refills SchoolMaster from the W_GetSchool stored procedure.
 * The school header is filled from the LAN service when a connection test passes, and from the
 * offline database otherwise. Other buttons open dialogs hosted in frmWindow, or run a background
 * job that reapplies the ComUtility.Lite updates to the backup database and to each listed school
 * database.
 */
using Concept.Code;
using ComUtility;
using TalmeRix;
using TalmeRix.Receiver;
using MyControls;
using SL_EAL;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace Concept.Modal
{
    /// <summary>
    /// Interaction logic for Home.xaml
    /// </summary>
    public partial class Home : System.Windows.Window
    {
        /// <summary>
        /// Reads the school list saved at Res.FileName, or returns an empty list when that file
        /// does not exist, so callers can enumerate the result without a null check.
        /// </summary>
        public List<School> LoadList()
        {
            List<School> Loadlst = new List<School>();
            if (File.Exists(Res.FileName))
                Loadlst = Res.Retrieve<List<School>>(Res.FileName);

            return Loadlst;
        }

        /// <summary>
        /// Clears gdPageSwitcher before adding the new page, so only one page is hosted at a time;
        /// every section change goes through here.
        /// </summary>
        public void PageSwitcher(System.Windows.Controls.UserControl Page)
        {
            gdPageSwitcher.Children.Clear();
            gdPageSwitcher.Children.Add(Page);
        }

        /// <summary>
        /// Filled from LoadList inside the background job started by btnIndex_Click, so it is
        /// written on the worker thread.
        /// </summary>
        List<School> LstFm = new List<School>();
        /// <summary>
        /// Shared query text that CheckDatabaseVersion and LoadSchoolData overwrite before each
        /// service call; SaveSchoolData declares its own local variable with the same name and
        /// leaves this field alone.
        /// </summary>
        string Query = "";
        List<SL_EAL.EAL> ObjE = new List<EAL>();
        /// <summary>
        /// Both values are read from ResourceEntity once, when the window is constructed; the
        /// length of SchoolCode later sets the offset used to cut LogoPath in LoadSchoolData.
        /// </summary>
        private int SchoolId = ResourceEntity.SchoolId.ToInt();
        private string SchoolCode = ResourceEntity.SchoolCode.ToStringE();
        /// <summary>
        /// Licence client fetched in Home_Loaded; LoadSchoolData stops after filling the name and
        /// client code while this is null.
        /// </summary>
        public eProjectLib.LIC.Client CN = null;

        /// <summary>
        /// True when the window follows sign-up; Home_Loaded then forces a full download, and
        /// CheckDatabaseVersion does not queue a second one.
        /// </summary>
        bool _FromSignUp = false;

        /// <summary>
        /// Only sets up the window and wires handlers; all data loading waits for Home_Loaded.
        /// </summary>
        public Home(bool _fsu = false)
        {
            InitializeComponent();

            _FromSignUp = _fsu;
            // Registering this window as MainWindow lets BtnAnalysis_Click find this instance
            // through Application.Current.MainWindow.
            Application.Current.MainWindow = this;
            Left = -7;
            Top = 0;
            WindowState = WindowState.Normal;
            ResizeMode = ResizeMode.CanMinimize;
            WindowStyle = WindowStyle.ThreeDBorderWindow;

            AllowDrop = true;
            KeyDown += Home_KeyDown;

            btnMCQ.Click += BtnMCQ_Click;
            btnAnalysis.Click += BtnAnalysis_Click;
            btnAnimation.Click += BtnAnimation_Click;
            btnAssignment.Click += BtnAssignment_Click;
            btnLicInfo.Click += BtnLicInfo_Click;

            Loaded += Home_Loaded;
        }

        /// <summary>
        /// Shows the licence info form in a borderless frmWindow without making it modal, so this
        /// handler returns at once.
        /// </summary>
        void BtnLicInfo_Click(object sender, RoutedEventArgs e)
        {
            UserForm.frmLicenceInfo _eOP = new UserForm.frmLicenceInfo();
            UserForm.frmWindow F = new UserForm.frmWindow(_eOP);
            F.WindowStyle = WindowStyle.None;
            F.AllowsTransparency = false;
            F.Show();
        }

        /// <summary>
        /// Each section handler disables its own button and enables the other three, so the
        /// disabled button marks the current section; Switch is set before the new Dashboard is
        /// constructed.
        /// </summary>
        private void BtnAnimation_Click(object sender, RoutedEventArgs e)
        {
            btnMCQ.IsEnabled = true;
            btnAssignment.IsEnabled = true;
            btnAnimation.IsEnabled = false;
            btnAnalysis.IsEnabled = true;

            ResourceEntity.Switch = "animation";
            PageSwitcher(new Dashboard());
        }

        private void BtnAssignment_Click(object sender, RoutedEventArgs e)
        {
            // A ProductCode of "0" is treated as demo mode: a message is shown and the buttons and
            // current page stay as they were.
            if (eProjectLib.ResourceEntity.CurrentClient.ProductCode == "0")
            {
                MessageBox.Show("Assignment Will Not Work On Demo Mode - Licensing Not Found. !!");
            }
            else
            {
                btnMCQ.IsEnabled = true;
                btnAssignment.IsEnabled = false;
                btnAnimation.IsEnabled = true;
                btnAnalysis.IsEnabled = true;

                ResourceEntity.Switch = "assignment";
                PageSwitcher(new Dashboard());
            }
        }

        private void BtnAnalysis_Click(object sender, RoutedEventArgs e)
        {
            // Switches the page through Application.Current.MainWindow instead of this; if
            // MainWindow is not a Home, no page is shown but the buttons still change.
            Home home = Application.Current.MainWindow as Home;
            if (home != null)
            {
                home.PageSwitcher(new AnalysisPage());
            }
            btnAnimation.IsEnabled = true;
            btnAnalysis.IsEnabled = false;
            btnMCQ.IsEnabled = true;
            btnAssignment.IsEnabled = true;
        }

        private void BtnMCQ_Click(object sender, RoutedEventArgs e)
        {
            if (eProjectLib.ResourceEntity.CurrentClient.ProductCode == "0")
            {
                MessageBox.Show("MCQ Will Not Work On Demo Mode - Licensing Not Found. !!");
            }
            else
            {
                btnMCQ.IsEnabled = false;
                btnAssignment.IsEnabled = true;
                btnAnimation.IsEnabled = true;
                btnAnalysis.IsEnabled = true;

                ResourceEntity.Switch = "mcq";
                PageSwitcher(new Dashboard());
            }
        }

        /// <summary>
        /// Shows the loading overlay and disables the window; it is re-enabled only in the error
        /// path of Wcd_DownloadFileCompleted or in the SaveSchoolData callback. The file is saved
        /// under a "-downloading" name so the current Concept.db stays in place until the download
        /// succeeds.
        /// </summary>
        public void DownloadAllData()
        {
            ucLoading.Visibility = Visibility.Visible;
            this.IsEnabled = false;
            string fileUrl1 = "http://" + System.Configuration.ConfigurationManager.AppSettings["site"].ToString() + "/Data/Concept.db";
            WebClient wcd = new WebClient();
            wcd.DownloadFileCompleted += Wcd_DownloadFileCompleted;
            wcd.DownloadFileAsync(new Uri(fileUrl1), AppDomain.CurrentDomain.BaseDirectory + "/Data/Concept.db-downloading");
        }

        /// <summary>
        /// Runs when the async download ends. On error it deletes the partial file, chooses the
        /// message by whether the error text contains "connect", and re-enables the window. On
        /// success it swaps the downloaded file in and hands over to SaveSchoolData, which leaves
        /// the window disabled until its own callback runs.
        /// </summary>
        private void Wcd_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Data/Concept.db-downloading"))
                    File.Delete(AppDomain.CurrentDomain.BaseDirectory + "/Data/Concept.db-downloading");

                if (e.Error.ToString().Contains("connect"))
                {
                    System.Windows.MessageBox.Show("Please Connect Internet !!");
                }
                else
                {
                    System.Windows.MessageBox.Show("Error : " + e.Error.Message);
                }
                ucLoading.Visibility = Visibility.Hidden;
                this.IsEnabled = true;
            }
            else
            {
                // The old database is deleted first because File.Copy without the overwrite flag
                // throws when the target already exists.
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Data/Concept.db"))
                {
                    File.Delete(AppDomain.CurrentDomain.BaseDirectory + "/Data/Concept.db");
                }

                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Data/Concept.db-downloading"))
                {
                    // The file is copied and then deleted, so if the copy throws, the downloaded
                    // file is still there.
                    File.Copy(AppDomain.CurrentDomain.BaseDirectory + "/Data/Concept.db-downloading", AppDomain.CurrentDomain.BaseDirectory + "/Data/Concept.db");
                    File.Delete(AppDomain.CurrentDomain.BaseDirectory + "/Data/Concept.db-downloading");
                }

                SaveSchoolData();
            }
        }

        /// <summary>
        /// Asks the service to run W_GetSchool with this client's code as SystemId. In the
        /// completion callback it empties SchoolMaster in the offline database and inserts each
        /// returned row.
        /// </summary>
        void SaveSchoolData()
        {
            TalmeRix.Receiver.Service sr = new TalmeRix.Receiver.Service();
            string Query = "W_GetSchool";
            List<SL_EAL.EAL> param = new List<EAL>();
            param.Add(new EAL("SystemId", eProjectLib.ResourceEntity.CurrentClient.ClientCode));

            sr.Completed += delegate
            (object o, WorkCompleted e)
            {
                if (!e.HasError)
                {
                    // The offline connection string is read again for the Concept.db that was just
                    // replaced, before ADO opens "OfflineString".
                    ResourceEntity.OfflineString = Utility.GetOfflineString("Concept.db");

                    ADO dbcs = new ADO("OfflineString");
                    // Existing rows are removed first, so afterwards the table holds only what the
                    // server returned.
                    dbcs.ExecuteNonQuery(null, "delete from SchoolMaster", TalmeRix.QueryFormat.QuestionMark);

                    System.Windows.Data.ListCollectionView lcv = e.Result as System.Windows.Data.ListCollectionView;
                    if (lcv.Count > 0)
                    {
                        for (int i = 0; i < lcv.Count; i++)
                        {
                            dynamic f1 = lcv.GetItemAt(i);
                            // Each of the twelve columns is copied by name from the dynamic row
                            // into a parameter with the same name as its placeholder.
                            Query = "insert into SchoolMaster(SystemId,SchoolName,ContactPerson,MobileNo,EmailId,City,EducationBoard,Sitekey,SystemOS,SystemUser,Secondarykey,PostDate) values (@SystemId,@SchoolName,@ContactPerson,@MobileNo,@EmailId,@City,@EducationBoard,@Sitekey,@SystemOS,@SystemUser,@Secondarykey,@PostDate)";
                            List<EAL> param1 = new List<EAL>();
                            param1.Add(new EAL("SystemId", SelfDataObject.GetFieldValue(f1, "SystemId")));
                            param1.Add(new EAL("SchoolName", SelfDataObject.GetFieldValue(f1, "SchoolName")));
                            param1.Add(new EAL("ContactPerson", SelfDataObject.GetFieldValue(f1, "ContactPerson")));
                            param1.Add(new EAL("MobileNo", SelfDataObject.GetFieldValue(f1, "MobileNo")));
                            param1.Add(new EAL("EmailId", SelfDataObject.GetFieldValue(f1, "EmailId")));
                            param1.Add(new EAL("City", SelfDataObject.GetFieldValue(f1, "City")));
                            param1.Add(new EAL("EducationBoard", SelfDataObject.GetFieldValue(f1, "EducationBoard")));
                            param1.Add(new EAL("Sitekey", SelfDataObject.GetFieldValue(f1, "Sitekey")));
                            param1.Add(new EAL("SystemOS", SelfDataObject.GetFieldValue(f1, "SystemOS")));
                            param1.Add(new EAL("SystemUser", SelfDataObject.GetFieldValue(f1, "SystemUser")));
                            param1.Add(new EAL("Secondarykey", SelfDataObject.GetFieldValue(f1, "Secondarykey")));
                            param1.Add(new EAL("PostDate", SelfDataObject.GetFieldValue(f1, "PostDate")));
                            dbcs.ExecuteNonQuery(param1, Query, QueryFormat.QuestionMark);

                            System.Windows.MessageBox.Show("Data Downloaded !!");
                            ucLoading.Visibility = Visibility.Hidden;
                            this.IsEnabled = true;
                            LoadSchoolData();
                        }
                    }
                    else
                    {
                        // When the server returns no rows, the table stays empty and the window is
                        // re-enabled without reloading the header.
                        System.Windows.MessageBox.Show("Data Downloaded !!");
                        ucLoading.Visibility = Visibility.Hidden;
                        this.IsEnabled = true;
                    }
                }
                else
                {
                    // On a service error SchoolMaster was never touched, because the delete only
                    // runs on success.
                    System.Windows.MessageBox.Show("Error : " + e.ErrorMessage.ToString());
                    ucLoading.Visibility = Visibility.Hidden;
                    this.IsEnabled = true;
                }
            };
            // The completion handler is attached before this call, so it is already in place when
            // the result comes back.
            sr.ExecuteDataSet(param, Query, TalmeRix.QueryFormat.StoredProcedure);

        }

        private void Sr_Completed(object o, WorkCompleted e)
        {

        }

        private void btnChangePass_Click(object sender, RoutedEventArgs e)
        {
            ChangePassword logUser = new ChangePassword();
            UserForm.frmWindow F = new UserForm.frmWindow(logUser);
            F.WindowState = WindowState.Normal;
            F.ResizeMode = ResizeMode.CanMinimize;
            F.WindowStyle = WindowStyle.ThreeDBorderWindow;
            F.AllowsTransparency = false;
            F.Show();
        }

        /// <summary>
        /// First asks the service to run CheckAndInsertIfDataNotExistInBackUp. It then starts a
        /// worker that, for each school from LoadList, runs the three ComUtility.Lite updates with
        /// the "ConnectionString" resource pointing at BackUp.db, and then again with it pointing
        /// at that school's database.
        /// </summary>
        private void btnIndex_Click(object sender, RoutedEventArgs e)
        {
            List<SL_EAL.EAL> param = new List<EAL>();
            Service s1 = new Service();
            s1.ExecuteNonQuery(param, "CheckAndInsertIfDataNotExistInBackUp", TalmeRix.QueryFormat.StoredProcedure);

            BackgroundWorker MyWorker = new BackgroundWorker();
            MyWorker.RunWorkerCompleted += MyWorker_RunWorkerCompleted;
            MyWorker.DoWork += delegate (object o, DoWorkEventArgs we)
            {
                try
                {
                    LstFm = LoadList();

                    foreach (School ss in LstFm)
                    {
                        bool chk = false;
                        string con1 = "";
                        string con2 = "";
                        // DataBasePath is appended directly to the base directory, and schools
                        // whose database file is missing are skipped.
                        if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + ss.DataBasePath))
                        {
                            con1 = "Data Source=" + AppDomain.CurrentDomain.BaseDirectory + ss.DataBasePath + ";Version=3;PRAGMA cache_size=200000; PRAGMA page_size=65536;PRAGMA synchronous=off;Password=<sqlite-password>";
                            con2 = @"Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "Data\\BackUp.db;Version=3;PRAGMA cache_size=200000; PRAGMA page_size=65536;PRAGMA synchronous=off;Password=<sqlite-password>";
                            chk = true;
                        }

                        if (chk)
                        {
                            // The key is removed before Add because ResourceDictionary.Add throws
                            // on a duplicate key.
                            if (Application.Current.Resources.Contains("ConnectionString"))
                                Application.Current.Resources.Remove("ConnectionString");

                            // Sets the backup first and the school database second; after the loop
                            // the last processed school's connection string is left in the
                            // resource.
                            Application.Current.Resources.Add("ConnectionString", con2);
                            ComUtility.Lite.UpdateMaster();
                            ComUtility.Lite.UpdateDisplayFormat();
                            ComUtility.Lite.UpdateEDataGrid();

                            if (Application.Current.Resources.Contains("ConnectionString"))
                                Application.Current.Resources.Remove("ConnectionString");

                            Application.Current.Resources.Add("ConnectionString", con1);
                            ComUtility.Lite.UpdateMaster();
                            ComUtility.Lite.UpdateDisplayFormat();
                            ComUtility.Lite.UpdateEDataGrid();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A caught exception is returned as a string Result, so the completion handler
                    // shows it through the Result branch rather than e.Error; the remaining
                    // schools are not processed.
                    we.Result = ex.Message;
                }

            };
            // The window stays disabled until MyWorker_RunWorkerCompleted runs.
            this.IsEnabled = false;
            MyWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the UI thread and always re-enables the window. A normal run leaves Result null
        /// and shows nothing; a caught failure shows its message through Result.
        /// </summary>
        private void MyWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.IsEnabled = true;
            if (e.Error != null)
            {

                System.Windows.MessageBox.Show(e.Error.Message);
            }
            else if (e.Result != null)
            {
                System.Windows.MessageBox.Show(Convert.ToString(e.Result));
            }
        }

        /// <summary>
        /// Runs in this order: version check, licence client, backup offline string, Videos folder,
        /// default section, first Dashboard, a queued download when coming from sign-up, and
        /// finally the header.
        /// </summary>
        private void Home_Loaded(object sender, RoutedEventArgs e)
        {
           CheckDatabaseVersion();

            CN = new eProjectLib.LIC.QNA().GetClient();
            // GetClient is retried once; if both calls return null, CN stays null and the header
            // shows only the name and client code.
            if (CN == null) CN = new eProjectLib.LIC.QNA().GetClient();

            Utility.GetOfflineString("BackUp.db");

            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Videos/"))
                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "/Videos");

            // "0" means no section has been chosen yet, so it defaults to animation and disables
            // that button to match.
            if (ResourceEntity.Switch == "0")
            {
                ResourceEntity.Switch = "animation";
                btnAnimation.IsEnabled = false;
            }

            // For every section except mcq, the offline string points at Concept.db before the
            // first Dashboard is built.
            if (ResourceEntity.Switch != "mcq")
                ResourceEntity.OfflineString = Utility.GetOfflineString("Concept.db");
            PageSwitcher(new Dashboard());

            // Queued on the dispatcher so the download starts after Loaded has finished showing
            // the first page and header.
            this.Dispatcher.BeginInvoke(new Action(() =>{
                if (_FromSignUp)
                {
                    DownloadAllData();
                }
            }));

            LoadSchoolData();
        }

        /// <summary>
        /// Reads DBVersion from the first ResourceMst row on the service and from the local offline
        /// database; a missing local row leaves the old version as "". When the two differ and the
        /// window did not come from sign-up, DownloadAllData is queued. A service error or an empty
        /// service result does nothing.
        /// </summary>
        private void CheckDatabaseVersion() 
        {
            string NewVersion = "";
            string OldVersion = "";

            ADO OffSr = new ADO("OfflineString");

            TalmeRix.Receiver.Service sr = new TalmeRix.Receiver.Service();
            Query = "select * from ResourceMst";
            sr.Completed += delegate
            (object o, WorkCompleted e)
            {
                if (!e.HasError)
                {
                    if (e.ResultFirstRow != null)
                    {
                        dynamic f1 = e.ResultFirstRow;
                        NewVersion = SelfDataObject.GetFieldValue(f1, "DBVersion", "").ToString();

                        dynamic f2 = OffSr.ExecuteDataSet(null, "select * from ResourceMst", TalmeRix.QueryFormat.QuestionMark).ResultFirstRow;

                        if (f2 != null)
                        {
                            OldVersion = SelfDataObject.GetFieldValue(f2, "DBVersion", "").ToString();
                        }

                        if (OldVersion != NewVersion && !_FromSignUp)
                        {
                            // BeginInvoke runs DownloadAllData on the window's dispatcher thread,
                            // which owns ucLoading and the window.
                            this.Dispatcher.BeginInvoke(new Action(DownloadAllData));
                        }
                    }

                }
            };
            sr.ExecuteDataSet(null, Query, TalmeRix.QueryFormat.QuestionMark);
        }

        /// <summary>
        /// Sets the name from ResourceEntity and the client code first. If CN is set, it reads
        /// school details from SchoolMaster, through the LAN service when TestAndIntConnection
        /// passes and from the offline database otherwise. In both branches the logo is taken from
        /// Photo/SchoolLogo/logo.png when that file exists.
        /// </summary>
        private void LoadSchoolData()
        {
            tbSchoolName.Text = ResourceEntity.SchoolName;
            if (eProjectLib.ResourceEntity.CurrentClient != null)
                tbClientId.Text = eProjectLib.ResourceEntity.CurrentClient.ClientCode.ToStringE();

            if (CN == null) return;
            string LogoPath = "";
            string FileName = "";
            // For example, a 5-character SchoolCode gives 18, so FileName is LogoPath from its
            // 19th character onward.
            int count = SchoolCode.Count() + 13;

            if (Utility.TestAndIntConnection(ComUtility.Company.CompanyMode.LAN))
            {
                TalmeRix.Receiver.Service sr = new TalmeRix.Receiver.Service();
                Query = "select * from SchoolMaster where SystemId=@SystemId";
                List<EAL> param = new List<EAL>();
                param.Add(new EAL("SystemId", CN.ClientCode.ToString()));
                sr.Completed += delegate
                (object o, WorkCompleted e)
                {
                    if (!e.HasError)
                    {
                        dynamic f1 = e.ResultFirstRow;
                        LogoPath = SelfDataObject.GetFieldValue(f1, "LogoPath", "").ToString();
                        tbSchoolName.Text = SelfDataObject.GetFieldValue(f1, "SchoolName", "").ToString();
                        // The address is only overwritten when City is non-empty, so an earlier
                        // value stays otherwise.
                        if (SelfDataObject.GetFieldValue(f1, "City", "").ToString() != "") txtSchoolAddress.Text = SelfDataObject.GetFieldValue(f1, "City", "").ToString() ?? "";
                        txtSchoolMobile.Text = SelfDataObject.GetFieldValue(f1, "MobileNo", "").ToString();
                        if (LogoPath != "")
                        {
                            FileName = LogoPath.Substring(count);
                        }
                        if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Photo/SchoolLogo/"))
                        {
                            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "/Photo/SchoolLogo/");
                        }
                        if (System.IO.File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Photo/SchoolLogo/logo.png") == true)
                        {
                            imgSchoolLogo.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "/Photo/SchoolLogo/logo.png"));
                        }
                    }
                    
                };
                sr.ExecuteDataSet(param, Query, TalmeRix.QueryFormat.QuestionMark);
            }
            else
            {
                // The offline branch runs synchronously; with no matching row, the fields keep the
                // values set at the top of this method.
                ADO OffSr = new ADO("OfflineString");
                List<EAL> param = new List<EAL>();
                param.Add(new EAL("SystemId", CN.ClientCode.ToString()));
                dynamic f1 = OffSr.ExecuteDataSet(param, "select * from SchoolMaster where SystemId = @SystemId", TalmeRix.QueryFormat.QuestionMark).ResultFirstRow;

                if (f1 != null)
                {
                    LogoPath = SelfDataObject.GetFieldValue(f1, "LogoPath", "").ToString();
                    tbSchoolName.Text = SelfDataObject.GetFieldValue(f1, "SchoolName", "").ToString();
                    if (SelfDataObject.GetFieldValue(f1, "City", "").ToString() != "") txtSchoolAddress.Text = SelfDataObject.GetFieldValue(f1, "City", "").ToString();
                    if (SelfDataObject.GetFieldValue(f1, "MobileNo", "").ToString() != "") txtSchoolMobile.Text = SelfDataObject.GetFieldValue(f1, "MobileNo", "").ToString();
                }
                if (LogoPath != "") FileName = LogoPath.Substring(count);

                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Photo/SchoolLogo/")) Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "/Photo/SchoolLogo/");

                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Photo/SchoolLogo/logo.png") == true)
                {
                    imgSchoolLogo.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "/Photo/SchoolLogo/logo.png"));
                }
            }
        }

        /// <summary>
        /// Keyboard.Modifiers must equal Shift exactly, so Ctrl+Shift+F5 does nothing; plain
        /// Shift+F5 calls ResetPassword for Concept.db.
        /// </summary>
        private void Home_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (Keyboard.Modifiers == ModifierKeys.Shift && e.Key == Key.F5)
            {
                Utility.ResetPassword("Concept.db");
            }
        }

        private void btnLan_Click(object sender, RoutedEventArgs e)
        {
            frmLangauge _eLogin = new frmLangauge();
            UserForm.frmWindow F = new UserForm.frmWindow(_eLogin);

            F.WindowState = WindowState.Normal;
            F.ResizeMode = ResizeMode.CanMinimize;
            F.WindowStyle = WindowStyle.ThreeDBorderWindow;
            F.AllowsTransparency = false;
            F.Show();

            F.Closed += (sender1, e1) =>
            {
            };
        }

        /// <summary>
        /// Opens LoginPage in a frmWindow. When that window closes, its IsLogin value is copied to
        /// ResourceEntity.IsAdminLogin, however the window was closed.
        /// </summary>
        private void btnSetting_Click(object sender, RoutedEventArgs e)
        {
            LoginPage _eLogin = new LoginPage();
            UserForm.frmWindow F = new UserForm.frmWindow(_eLogin);

            F.WindowState = WindowState.Normal;
            F.ResizeMode = ResizeMode.CanMinimize;
            F.WindowStyle = WindowStyle.ThreeDBorderWindow;
            F.AllowsTransparency = false;
            F.Show();

            F.Closed += (sender1, e1) =>
            {
                ResourceEntity.IsAdminLogin = _eLogin.IsLogin;
            };
        }

        /// <summary>
        /// The sender is expected to be a MenuItem whose CommandParameter names the document; a new
        /// MyPage is created for that name and handles the click.
        /// </summary>
        public void btnOp_Click(object sender, RoutedEventArgs e)
        {
            MenuItem mi = sender as MenuItem;
            string vDocName = mi.CommandParameter.ToString();

            MyPage P1 = new MyPage(vDocName);
            P1.MenuClick(vDocName);
        }
    }

}
