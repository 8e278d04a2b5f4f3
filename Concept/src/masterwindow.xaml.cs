/*
 * Hosts the main window of the authoring shell: it switches resources to local mode, loads them,
 * maximizes itself and routes menu and toolbar clicks to pages and child windows. The Index button
 * rebuilds data for every listed school on a background worker by swapping the application's
 * "ConnectionString" resource to each school's database in turn, then putting back the open
 * school's. The window stays disabled until the worker finishes. Closing the window or pressing
 * Exit shuts the whole application down.
 */
namespace Concept {
    using System;
    using System.Collections.Generic;
    using SL_EAL;
    using System.ComponentModel;
    using System.Windows;
    using System.Linq;
    using System.IO;
    using ComUtility;
    
    public partial class MasterWindow : System.Windows.Window {
        /// <summary>
        /// Schools read by LoadList; filled on the worker thread during Index.
        /// </summary>
        private List<School> LstFm = new List<School>();
        
        public MasterWindow() {
            this.InitializeComponent();
            // The authoring shell works on this machine's databases.
            TalmeRix.Receiver.Resource.IsOnlineServer = false;
            LoadResource();

            Application.Current.MainWindow = this;
            this.WindowState = WindowState.Maximized;

            this.Loaded += MasterWindow_Loaded;
            this.btnExit.Click += new System.Windows.RoutedEventHandler(this.btnExit_Click);
            this.Closed += new EventHandler(this.MasterWindow_Closed);


            this.btnExportData.Click += new System.Windows.RoutedEventHandler(this.btnExportData_Click);
            this.btnImportData.Click += new System.Windows.RoutedEventHandler(this.btnImportData_Click);

            this.btnIndex.Click += btnIndex_Click;
            this.btnAboutUs.Click += btnAboutUs_Click;
        }

        public void btnOp_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.Controls.MenuItem mi = sender as System.Windows.Controls.MenuItem;
            // CommandParameter from the menu XAML names the page, for example "StandardMaster" or
            // "QuestionList". A menu item without one throws here.
            string R = mi.CommandParameter.ToString();
            Code.MyPage db = new Code.MyPage(R);
            db.MenuClick(R);
        }

        private void LoadResource()
        {
            // The eResourceEntity constructor is called only for its effects; the instance is not
            // kept.
            new eResourceEntity(true);
        }

        private void MenuReportSetup_Click(object sender, RoutedEventArgs e)
        {
            Concept.UserForm.frmWindow lst = new Concept.UserForm.frmWindow(new Concept.UserForm.frmReportSetup());
            lst.Show();
        }

        private void MenuExportStandard_Click(object sender, RoutedEventArgs e)
        {
            new Concept.UserForm.frmWindow(new Concept.UserForm.frmExportStandard()).Show();
        }

        /// <summary>
        /// Returns an empty list when Res.FileName does not exist, otherwise the list Res.Retrieve
        /// reads from that file.
        /// </summary>
        public List<School> LoadList()
        {
            List<School> _LstFm = new List<School>();
            if (File.Exists(Res.FileName))
                _LstFm = Res.Retrieve<List<School>>(Res.FileName);
            return _LstFm;
        }
        void btnIndex_Click(object sender, RoutedEventArgs e)
        {
            // Captured before the worker changes the resource, so it can be put back afterwards.
            object OpenSchool = Application.Current.Resources["ConnectionString"];
            BackgroundWorker MyWorker = new BackgroundWorker();
            MyWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(MyWorker_RunWorkerCompleted);
            MyWorker.DoWork += new DoWorkEventHandler((ab, ee) =>
            {
                try
                {
                    LstFm = this.LoadList();
                    foreach (School Fm in LstFm)
                    {
                        bool FileExist = false;
                        string onnString = "";
                        // Schools whose database file is missing under the application folder are
                        // skipped without a message.
                        if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + Fm.DataBasePath))
                        {
                            onnString = "Data Source=" + AppDomain.CurrentDomain.BaseDirectory + Fm.DataBasePath + ";Version=3;PRAGMA cache_size=20000; PRAGMA page_size=65536; PRAGMA synchronous=off;Password=<sqlite-password>";
                            FileExist = true;
                        }

                        if (FileExist)
                        {
                            // The "ConnectionString" resource is replaced before the Lite updates
                            // so they run against this school's database. After the loop it goes
                            // back to the open school's.
                            if (Application.Current.Resources.Contains("ConnectionString")) Application.Current.Resources.Remove("ConnectionString");
                            Application.Current.Resources.Add("ConnectionString", onnString);
                            Lite.UpdateMaster();
                            Lite.UpdateDisplayFormat();
                            Lite.UpdateEDataGrid();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A caught exception ends the whole loop; its message travels as the worker
                    // result, so the completed handler shows it instead of "Index Completed".
                    ee.Result = ex.Message;
                }
                // Runs whether or not the loop threw, because it sits after the catch.
                Application.Current.Resources.Remove("ConnectionString");
                Application.Current.Resources.Add("ConnectionString", OpenSchool);
            });
            // The window stays disabled until MyWorker_RunWorkerCompleted enables it again.
            this.IsEnabled = false;
            MyWorker.RunWorkerAsync();
        }

        void MyWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.IsEnabled = true;
            // Three outcomes: an exception that escaped DoWork, such as one while restoring the
            // resource; a message caught inside the loop; or neither, which means success.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
            }
            else
            {
                if (e.Result != null)
                {
                    MessageBox.Show(Convert.ToString(e.Result));
                }
                else
                {

                    MessageBox.Show("Index Completed");
                }
            }
        }
        private void btnAboutUs_Click(object sender, RoutedEventArgs e)
        {
            // Shows the splash image without auto-closing and not topmost, then fades it out over
            // 20 seconds.
            SplashScreen MySplashScreen = new SplashScreen("SplashScreen.png");
            MySplashScreen.Show(false, false);
            MySplashScreen.Close(new TimeSpan(0, 0, 20));
            MySplashScreen = null;
        }

        private void MasterWindow_Loaded(object sender, RoutedEventArgs e)
        {

        }
        private void btnImportData_Click(object sender, RoutedEventArgs e)
        { 
           // frmBackUp gets true for import and false for export.
           Concept.UserForm.frmBackUp frm = new Concept.UserForm.frmBackUp(true);
            Concept.UserForm.frmWindow win = new Concept.UserForm.frmWindow(frm);
            win.Show();
        }
        private void btnExportData_Click(object sender, RoutedEventArgs e)
        {
            Concept.UserForm.frmBackUp frm = new Concept.UserForm.frmBackUp(false);
            Concept.UserForm.frmWindow win = new Concept.UserForm.frmWindow(frm);
            win.Show();
        }
        #region [ Application Shutdown Buttons ]


        private void btnExit_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Closing the main window by any means shuts down the application, just like Exit.
        /// </summary>
        private void MasterWindow_Closed(object sender, EventArgs e)
        {
            Application.Current.Shutdown();
        }

        #endregion

        
    }
}
