/*
 * Keeps a saved list of schools, each with its own database file, and lets the user open, add,
 * delete or re-index them. LoadList reads the list from Res.FileName, and LoadFamily turns it into
 * one button per school, also refreshing the LstFm field that the other handlers read. Opening a
 * school checks its connection with Res.TestAndIntConnection, puts the school into
 * application-wide resources, hides this window and shows the next one. Adding copies a template
 * database and stores the extended list, while indexing walks every school on a background worker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Windows.Shapes;
using Vlc.DotNet.Wpf;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using System.Xml.Serialization;
using Concept;
using System.ComponentModel;
namespace Concept.Modal
{
    /// <summary>
    /// Interaction logic for FamilyList.xaml
    /// </summary>
    public partial class FamilyList : Window
    {
        /// <summary>
        /// Cached copy of the stored list, replaced by each LoadFamily and by the indexing worker;
        /// the delete and open handlers search it rather than the file.
        /// </summary>
        List<School> LstFm = new List<School>();
        public FamilyList()
        {
            InitializeComponent();
            this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;

            this.WindowState = System.Windows.WindowState.Normal;
            this.ResizeMode = ResizeMode.CanMinimize;
            this.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            this.AllowDrop = true;
            this.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
            this.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
            // Runs before the handlers below are attached, so the list buttons exist as soon as
            // the window is built.
            LoadFamily();


            NewButton.Click += new RoutedEventHandler(NewButton_Click);
            DeleteButton.Click += new RoutedEventHandler(DeleteButton_Click);
            CancelButton.Click += new RoutedEventHandler(CancelButton_Click);
            btnCancle.Click += new RoutedEventHandler(btnCancle_Click);
            btnSave.Click += new RoutedEventHandler(btnSave_Click);
            btnIndex.Click += new RoutedEventHandler(btnIndex_Click);
            // Loaded opens the first stored school at once, so the list stays on screen only when
            // none is stored or its connection test fails.
            this.Loaded += new RoutedEventHandler(FamilyList_Loaded);
        }

        void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            if (btn != null)
            {
                // The target is always the first cached school, not a selected button; if the list
                // is empty nothing happens.
                School Cmp = LstFm.FirstOrDefault();
                if (Cmp != null)
                {
                    // Finds that school again by name and database name, then removes it, saves
                    // the shorter list and rebuilds the buttons; its database file is not deleted.
                    School glpb = LstFm.Where(cd => cd.SchoolName == Cmp.SchoolName && cd.DataBaseName == Cmp.DataBaseName).FirstOrDefault();
                    LstFm.Remove(glpb);
                    Res.Store(Res.FileName, LstFm);
                    LoadFamily();
                }
            }
        }

        void FamilyList_Loaded(object sender, RoutedEventArgs e)
        {


            OpenFamily_Click(null,null);
        }
        void btnIndex_Click(object sender, RoutedEventArgs e)
        {
            System.ComponentModel.BackgroundWorker bg = new BackgroundWorker();
            bg.RunWorkerCompleted += new RunWorkerCompletedEventHandler(MyWorker_RunWorkerCompleted);
            bg.DoWork += (ab, ee) =>
                {
                    try
                    {
                        // Rereads the stored list on the worker thread and overwrites the LstFm
                        // field with it.
                        LstFm = LoadList();
                        foreach (var itm in LstFm)
                        {
                            bool ap = false;
                            string connectionString = "";
                            // Schools whose database file is missing under the application folder
                            // are skipped without an error.
                            if (System.IO.File.Exists(AppDomain.CurrentDomain.BaseDirectory + itm.DataBasePath))
                            {
                                connectionString = "Data Source=" + AppDomain.CurrentDomain.BaseDirectory + itm.DataBasePath + ";Version=3;PRAGMA cache_size=20000; PRAGMA page_size=65536; PRAGMA synchronous=off;Password=<sqlite-password>";
                                ap = true;
                            }

                            if (ap)
                            {
                                // Each pass replaces the shared "ConnectionString" resource, so
                                // the two update calls after it work on the current school's
                                // database.
                                if (Application.Current.Resources.Contains("ConnectionString"))
                                    Application.Current.Resources.Remove("ConnectionString");
                                Application.Current.Resources.Add("ConnectionString", connectionString);
                                ComUtility.Lite.UpdateMaster();
                                ComUtility.Lite.UpdateDisplayFormat();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors are rethrown so the completion handler shows the message through
                        // Error.
                        ee.Result = ex.Message;
                        throw;
                    }
                };
                // The loading overlay is set up and the window disabled before the worker starts;
                // the completion handler undoes both.
                ucLoading.LoadHeader = "Indexing";
                ucLoading.LoadMessage = "Please Wait : Updating Company";
                ucLoading.Visibility = System.Windows.Visibility.Visible;
                IsEnabled = false;
                bg.RunWorkerAsync();

        }
        void MyWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs once the worker ends, whether it finished or threw.
            this.IsEnabled = true;
            ucLoading.Visibility = System.Windows.Visibility.Collapsed;
            // An exception rethrown in DoWork arrives here as e.Error, so its message is shown
            // instead of "Index Completed".
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
            }
            else
            {
                if (e.Cancelled)
                {
                    MessageBox.Show(Convert.ToString(e.Result));
                }
                else
                {
                    MessageBox.Show("Index Completed");
                }
            }
        }

        void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // Only an empty box is refused; a name of only spaces passes and, with spaces
            // stripped, gives the file "E01.db".
            if (txtFamilyName.Text != "")
            {

                School Sch = new School();
                Sch.CreationDate = DateTime.Now;
                Sch.SchoolName = txtFamilyName.Text;
                Sch.SchoolNo = "1";
                Sch.Index = 0;
                Sch.IsLoginReq = false;

                // Name is "E0" + SchoolNo + the school name with spaces and characters not allowed
                // in file names removed, e.g. "My School" gives "E01MySchool.db".
                string safeName = string.Concat(Sch.SchoolName.Replace(" ", "").Trim().Split(System.IO.Path.GetInvalidFileNameChars()));
                string fileName = "E0" + Sch.SchoolNo + safeName + ".db";
                int keys = 1;
                // On a clash a counter goes in after "E0": if "E01MySchool.db" exists, the next
                // try is "E011MySchool.db", then "E021MySchool.db", until a free name turns up.
                while (System.IO.File.Exists(System.AppDomain.CurrentDomain.BaseDirectory + "Data/" + fileName))
                {
                    fileName = "E0" +keys.ToString()+ Sch.SchoolNo + safeName + ".db";
                    keys++;
                }

                // Every new school starts from a copy of the template Data/Concept.db; overwrite
                // is false, but the loop above has already picked a name not in use.
                System.IO.File.Copy(System.AppDomain.CurrentDomain.BaseDirectory + "Data/Concept.db", System.AppDomain.CurrentDomain.BaseDirectory + "Data/" + fileName, false);

                // This local list, read fresh from the file, hides the LstFm field; the field
                // catches up in LoadFamily below.
                List<School> LstFm = LoadList();
                Sch.DataBaseName = fileName;
                // The stored path is relative to the application folder, which is where the
                // indexing and open code look for it.
                Sch.DataBasePath = @"Data\" + fileName;
                bool vld = Res.TestAndIntConnection(Sch);
                // The school is added and saved only when its connection test passes; either way
                // the list is redrawn and the add panel closed.
                if (vld)
                {
                    LstFm.Add(Sch);
                    vld = Res.Store(Res.FileName, LstFm);
                    ComUtility.Lite.UpdateMaster();
                    ComUtility.Lite.UpdateDisplayFormat();
                    ComUtility.Lite.UpdateEDataGrid();
                }
                LoadFamily();
                gdAddNewFamily.Visibility = System.Windows.Visibility.Collapsed;
                gdFamilyList.IsEnabled = true;
            }
            else
                MessageBox.Show("Please Enter School Name", "Warning", MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }

        void btnCancle_Click(object sender, RoutedEventArgs e)
        {
            gdAddNewFamily.Visibility = System.Windows.Visibility.Collapsed;
            gdFamilyList.IsEnabled = true;
        }
        void CancelButton_Click(object sender, RoutedEventArgs e)
        {

            // Cancel here closes the whole application, not just this window.
            Application.Current.Shutdown();
        }
        void NewButton_Click(object sender, RoutedEventArgs e)
        {
            gdAddNewFamily.Visibility = System.Windows.Visibility.Visible;
            // Disabling the list while the add panel is open keeps its buttons from being used
            // until Save or Cancel closes the panel.
            gdFamilyList.IsEnabled = false;
        }



        public List<School> LoadList()
        {
            List<School> LstFm = new List<School>();
            // With no list file yet, an empty list is returned, so callers never have to handle
            // null for that case.
            if (System.IO.File.Exists(Res.FileName)) LstFm = Res.Retrieve<List<School>>(Res.FileName);
            return LstFm;
        }

        private void LoadFamily()
        {
            LstFm = LoadList();
            RecentFilesStackPanel.Children.Clear();
            foreach (School itm in LstFm)
            {
                Button btn = new Button();
                // Path.GetFileName keeps only the text after the last path separator, so a plain
                // school name shows unchanged.
                btn.Content = System.IO.Path.GetFileName(itm.SchoolName);
                // OpenFamily_Click uses this database name to find the school again in LstFm.
                btn.CommandParameter = itm.DataBaseName;
                btn.Style = (Style)this.FindResource("RecentFileButtonStyle");
                btn.Click += new RoutedEventHandler(OpenFamily_Click);
                RecentFilesStackPanel.Children.Add(btn);
            }
        }

        private void OpenFamily_Click(object sender, RoutedEventArgs e)
        {
            // A null sender means the call came from FamilyList_Loaded rather than from a list
            // button.
            Button btn = sender as Button;
            if (btn != null)
            {
                // Matches on DataBaseName, which the save code makes unique by picking a file name
                // not already present in the Data folder.
                School Cmp = LstFm.Where(a => a.DataBaseName.ToString() == btn.CommandParameter.ToString()).FirstOrDefault();
                if (Cmp != null)
                {

                    {
                        if (Res.TestAndIntConnection(Cmp))
                        {
                            // Each key is removed before Add so that opening a second school
                            // replaces the first one's entries.
                            if (Application.Current.Resources.Contains("CompanyName"))
                                Application.Current.Resources.Remove("CompanyName");
                            if (Application.Current.Resources.Contains("CurrentCompany"))
                                Application.Current.Resources.Remove("CurrentCompany");
                            Application.Current.Resources.Add("CompanyName", Cmp.SchoolName);
                            Application.Current.Resources.Add("CurrentCompany", Cmp);
                            // "GUIDCMP" is set through the indexer, so an earlier value is
                            // replaced.
                            Application.Current.Resources["GUIDCMP"] = Guid.NewGuid().ToString();
                            TalmeRix.Receiver.ADO adoo = new TalmeRix.Receiver.ADO();
                            // The window is only hidden, not closed, before MasterWindow is shown.
                            this.Visibility = System.Windows.Visibility.Collapsed;
                            new MasterWindow().Show();
                        }
                    }
                }
            }
            else
            {
                // Checks the count by reading the file again but then takes the first school from
                // the cached LstFm; this path opens Home(false) instead of MasterWindow.
                if (LoadList().Count > 0)
                {
                    School Cmp = LstFm.FirstOrDefault();
                    if (Res.TestAndIntConnection(Cmp))
                    {
                        if (Application.Current.Resources.Contains("CompanyName"))
                            Application.Current.Resources.Remove("CompanyName");
                        if (Application.Current.Resources.Contains("CurrentCompany"))
                            Application.Current.Resources.Remove("CurrentCompany");
                        Application.Current.Resources.Add("CompanyName", Cmp.SchoolName);
                        Application.Current.Resources.Add("CurrentCompany", Cmp);
                        Application.Current.Resources["GUIDCMP"] = Guid.NewGuid().ToString();
                        TalmeRix.Receiver.ADO adoo = new TalmeRix.Receiver.ADO();
                        this.Visibility = System.Windows.Visibility.Collapsed;
                        new Home(false).Show();
                    }
                }
            }
        }



    }
}
