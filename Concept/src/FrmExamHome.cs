/*
 * Shows the MCQ home for one standard and keeps that standard's exam database file under the Data
 * folder up to date. LoadStandard reads the standard's row from the local database, resolves its
 * file name and publishes the standard's details through ResourceEntity. If the file is missing,
 * it starts a download. If the file exists, CheckDBVersion asks the online server for the version
 * and shows the download button when it differs from the local one. Downloads are written to a
 * "-downloading" file and moved into place only when they complete without an error.
 */
using TalmeRix.Receiver;
using SL_EAL;
using System;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Concept
{
    public partial class frmExamHome : UserControl
    {
        /// <summary>
        /// StandardId is assigned before LoadStandard because LoadStandard reads it. A call without
        /// arguments uses "0".
        /// </summary>
        public frmExamHome(string _StandardId = "0")
        {
            InitializeComponent();
            StandardId = _StandardId; LoadStandard();
            btnDownload.Click += BtnDownload_Click;
            btnBack.MouseLeftButtonDown += btnBack_MouseLeftButtonDown;
            this.KeyDown += FrmExamHome_KeyDown;


        }
        #region FrmExamHome_KeyDown

        private void FrmExamHome_KeyDown(object sender, KeyEventArgs e)
        {

        }

        #endregion
        /// <summary>
        /// Set by the constructor and by LoadStandard. DBName is the file name under Data that is
        /// downloaded and checked.
        /// </summary>
        public string StandardId = "";
        public string StandardName = "";
        public string DBName = "";
        #region BtnDownload_Click
        /// <summary>
        /// Runs the download only when LoadStandard resolved a file name. It is also called
        /// directly with null arguments when the file is missing.
        /// </summary>
        void BtnDownload_Click(object sender, RoutedEventArgs e)
        {
            if (DBName != "" && DBName != null) { DownloadAllData(); }
            else {MessageBox.Show("No Data found !!"); }

        }
        #endregion
        #region DownloadDB


        public void DownloadAllData()
        {
            Concept.Modal.Home oHome = Application.Current.MainWindow as Modal.Home;
            oHome.ucLoading.Visibility = Visibility.Visible; this.IsEnabled = false;
            string _URI = "http://" + ConfigurationManager.AppSettings["site"].ToString() + "/Data/" + DBName;
            WebClient webClient = new WebClient();
            webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(wcd_DownloadFileCompleted);
            // Writing to a temporary name keeps a partial download from replacing the usable file;
            // for example, "G8MCQ.db" is first saved as "G8MCQ.db-downloading".
            webClient.DownloadFileAsync(new Uri(_URI), AppDomain.CurrentDomain.BaseDirectory + "/Data/" + DBName + "-downloading");

        }
        /// <summary>
        /// Cleans up after the async download. On failure it removes the partial file and
        /// re-enables the page, and on success it moves the temporary file over the real one and
        /// hides the download button.
        /// </summary>
        private void wcd_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (e.Error != null) {
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Data/" + DBName + "-downloading"))
                    File.Delete(AppDomain.CurrentDomain.BaseDirectory + "/Data/" + DBName + "-downloading");

                // A 404 is detected by searching the error text; in that case the user is told no
                // data exists and is sent back to Dashboard.
                if (e.Error.ToString().Contains("404")) {
                    Concept.Modal.Home oHome = Application.Current.MainWindow as Modal.Home;
                    oHome.ucLoading.Visibility = Visibility.Collapsed; MessageBox.Show("No Data found !!"); btnBack_MouseLeftButtonDown(null, null); this.IsEnabled = true;
                }
                else {
                    Concept.Modal.Home oHome = Application.Current.MainWindow as Modal.Home;
                    oHome.ucLoading.Visibility = Visibility.Collapsed; this.IsEnabled = true;
                }
            }
            else {
                // The old file is deleted first because File.Copy without an overwrite flag throws
                // when the destination exists.
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Data/" + DBName)) {
                    File.Delete(AppDomain.CurrentDomain.BaseDirectory + "/Data/" + DBName);
                }
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Data/" + DBName + "-downloading")) {
                    File.Copy(AppDomain.CurrentDomain.BaseDirectory + "/Data/" + DBName + "-downloading", AppDomain.CurrentDomain.BaseDirectory + "/Data/" + DBName);
                    File.Delete(AppDomain.CurrentDomain.BaseDirectory + "/Data/" + DBName + "-downloading");
                }

                Concept.Modal.Home oHome = Application.Current.MainWindow as Modal.Home;
                oHome.ucLoading.Visibility = Visibility.Collapsed; btnDownload.Visibility = Visibility.Collapsed;
                MessageBox.Show("MCQ Downloaded !!");
                this.IsEnabled = true;
            }
        }

        #endregion
        #region LoadStandard

        /// <summary>
        /// Does nothing with the database when StandardId is empty. Otherwise it loads the
        /// standard's row, derives DBName from DBPath and stores the standard's id, name, file name
        /// and connection string in ResourceEntity for later pages. It then hides the overlay and
        /// checks the version when the file is present.
        /// </summary>
        void LoadStandard()
        {
            if (StandardId != "") {
                TalmeRix.Receiver.ADO client = new TalmeRix.Receiver.ADO("OfflineString");
                object stdDetail = client.ExecuteDataSet(null, "select * from StandardMaster where StandardId = '" + StandardId.ToString().ToInt() + "'", TalmeRix.QueryFormat.SQL).ResultFirstRow;
                DBName = SelfDataObject.GetFieldValue(stdDetail, "DBPath", "G8MCQ.db").ToString();
                // A DBPath without ".db" gets it appended; for example, "G8Science" becomes
                // "G8Science.db".
                if (!DBName.Contains(".db")) DBName += ".db";
                // The missing file starts downloading here, but the download is asynchronous, so
                // the rest of this method still runs right away.
                if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Data/" + DBName)) BtnDownload_Click(null, null);
                StandardName = tbLblStandard.Text = SelfDataObject.GetFieldValue(stdDetail, "StandardName", "").ToString();
                ResourceEntity.StandardName = SelfDataObject.GetFieldValue(stdDetail, "StandardName", "").ToString();
                ResourceEntity.StandardId = SelfDataObject.GetFieldValue(stdDetail, "StandardId", "").ToString();
                ResourceEntity.DBName = DBName;
                ResourceEntity.MSQString = ComUtility.Utility.GetOfflineString(DBName);
            }
            //^^^ DisableLoading Screen ^^^
            Concept.Modal.Home oHome = Application.Current.MainWindow as Modal.Home;
            // This hides the overlay and re-enables the page even when a download has just been
            // started above.
            oHome.ucLoading.Visibility = Visibility.Collapsed; this.IsEnabled = true;
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Data/" + DBName))
                CheckDBVersion();

        }

        #endregion
        #region CheckDBVersion
        /// <summary>
        /// Sends the StandardMaster query to the online service and compares its DBVersion with the
        /// DBVersion in the first SubjectMaster row, read through an ADO client created without a
        /// connection name. It shows the download button only when the two differ. With no local
        /// row, the old version is empty, so any non-empty online version counts as newer.
        /// </summary>
        private void CheckDBVersion()
        {
            string NewVersion = "", OldVersion = "";
            // The online flag is set before the Service is created and cleared in the completion
            // handler, once the reply has arrived.
            TalmeRix.Receiver.Resource.IsOnlineServer = true;
            TalmeRix.Receiver.Service oService = new TalmeRix.Receiver.Service();
            string DBQuery = "select * from StandardMaster where StandardId = '" + StandardId.ToString().ToInt() + "' ";
            // The handler is attached before ExecuteDataSet runs so a completion raised during the
            // call is not missed.
            oService.Completed += delegate (object a, WorkCompleted e)
            {
                TalmeRix.Receiver.Resource.IsOnlineServer = false;
                // An error or an empty reply leaves the button's visibility unchanged.
                if (!e.HasError) {
                    if (e.ResultFirstRow != null) {
                        var NewDB = e.ResultFirstRow;
                        TalmeRix.Receiver.ADO client = new TalmeRix.Receiver.ADO();
                        NewVersion = SelfDataObject.GetFieldValue(NewDB, "DBVersion", "").ToString();
                        object OldDB = client.ExecuteDataSet(null, "select * from SubjectMaster", TalmeRix.QueryFormat.SQL).ResultFirstRow;
                        if (OldDB != null) {
                            OldVersion = SelfDataObject.GetFieldValue(OldDB, "DBVersion", "").ToStringE();
                        }
                        if (OldVersion != NewVersion) {
                            btnDownload.Visibility = Visibility.Visible;
                        }
                        else btnDownload.Visibility = Visibility.Collapsed;
                    }
                }
            };
            oService.ExecuteDataSet(null, DBQuery, TalmeRix.QueryFormat.SQL);
        }
        #endregion
        #region btnBack_MouseLeftButtonDown

        /// <summary>
        /// Returns by creating a new Dashboard, which queries the standards again. The download
        /// completion handler also calls this after a 404.
        /// </summary>
        private void btnBack_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Concept.Modal.Home oHome = Application.Current.MainWindow as Modal.Home;
            if (oHome != null) {
                oHome.PageSwitcher(new Concept.Dashboard());
            }
        }
        #endregion
        #region btnOp_Click
        /// <summary>
        /// Reads the clicked button's CommandParameter as a text name and passes it both to the
        /// MyPage constructor and to its MenuClick.
        /// </summary>
        public void btnOp_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            string strPageFunction = btn.CommandParameter.ToString();
           Code.MyPage op = new Code.MyPage(strPageFunction);
            op.MenuClick(strPageFunction);
        }
        #endregion
    }
}
