/*
 * Plays an encrypted Flash animation for a topic row inside a WPF user control and, on close,
 * records how long the page was open. On Loaded, LoadFlash reads the subject's key from
 * SubjectMaster and finds the file under the application's Video folder. It decrypts the file to a
 * fixed temp-file name and hosts a Flash player in a WindowsFormsHost; if the file is missing, it
 * starts an asynchronous download instead and shows nothing. A DispatcherTimer copies a
 * Stopwatch's elapsed parts into Hours, Minutes and Seconds, but only when the second constructor
 * receives an "assessment" or "animation" page name. Closing stops timing, looks up names for
 * nonzero ids, saves an analysis row, deletes the temp file and sets DialogResult; Unloaded
 * disposes the player.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms.Integration;
using System.Windows.Threading;
using TalmeRix;
using FormFlashLibrary;
using TalmeRix.Receiver;
using System.Diagnostics;
using SL_EAL;
using System.IO;
using alleVel;
using System.Net;
using System.Windows.Media;

namespace Concept
{
    public partial class frmAnimation : TalmeRix.UserControl
    {
        /// <summary>
        /// Page name and ids come from the second constructor. The close handler saves them and
        /// uses the nonzero ids to look up names.
        /// </summary>
        public string PgName { get; set; }
        public int Standard { get; set; }
        public int Subject { get; set; }
        public int Chapter { get; set; }
        public int Topic { get; set; }
        /// <summary>
        /// Written by timer_Tick from the stopwatch; they stay null unless StartTimer ran.
        /// </summary>
        public string Hours { get; set; }
        public string Minutes { get; set; }
        public string Seconds { get; set; }

        WindowsFormsHost host = new WindowsFormsHost();
        /// <summary>
        /// Created only after a successful decrypt in LoadFlash and null otherwise, which
        /// frmAnimation_Unloaded checks.
        /// </summary>
        FlashAxControl player = null;
        MyDataObject SelectedRow = null;
        DispatcherTimer timer = new DispatcherTimer();
        /// <summary>
        /// Only StartTimer creates this, so the close handler null-checks it.
        /// </summary>
        Stopwatch stopWatch;

        /// <summary>
        /// Filled from the ids in the close handler and saved with the analysis row; each stays
        /// empty when its id is 0.
        /// </summary>
        string StandardName = "";
        string SubjectName = "";
        string ChapterName = "";
        string TopicName = "";

        /// <summary>
        /// With this constructor PgName stays null, every id stays 0 and the timer never starts.
        /// </summary>
        public frmAnimation(MyDataObject _SelectedRow)
        {
            InitializeComponent();
            SelectedRow = _SelectedRow;
            this.Unloaded += new RoutedEventHandler(frmAnimation_Unloaded);
            this.Loaded += new RoutedEventHandler(frmAnimation_Loaded);
        }

        public frmAnimation(MyDataObject _SelectedRow, string PageName, int StandardId, int SubjectId, int ChapterId, int TopicId)
        {
            InitializeComponent();
            SelectedRow = _SelectedRow;
            PgName = PageName;
            Standard = StandardId;
            Subject = SubjectId;
            Chapter = ChapterId;
            Topic = TopicId;
            // The page-name test ignores case and surrounding spaces, so " Animation " starts
            // timing. Any other name leaves the stopwatch null.
            if (PageName.ToLower().Trim() == "assessment" || PageName.ToLower().Trim() == "animation")
            {
                StartTimer();
            }
            this.Unloaded += new RoutedEventHandler(frmAnimation_Unloaded);
            this.Loaded += new RoutedEventHandler(frmAnimation_Loaded);
        }

        /// <summary>
        /// Runs only when a player was created. A missing file or a download in progress leaves
        /// player null, so there is nothing to stop or dispose.
        /// </summary>
        private void frmAnimation_Unloaded(object sender, RoutedEventArgs e)
        {
            if (player != null)
            {
                player.Stop();
                player.Dispose();
                gdDashboard.Children.Clear();
            }
        }



        void frmAnimation_Loaded(object sender, RoutedEventArgs e)
        {

            LoadFlash();
            // Matches "Gujarati" exactly; the "Gujrati" spelling, which CurrentLanguage accepts,
            // does not switch this title font.
            if (ResourceEntity.LanguageName == "Gujarati")
            {
                ucClose.tbTitle.FontFamily = Resources["NKFonts"] as FontFamily;
            }

            ucClose.tbTitle.Text = "Animation";
            if (SelectedRow != null)
            {
                // A topic row replaces the default "Animation" title with its TopicName field.
                ucClose.tbTitle.Text = SelectedRow.GetFieldValue("TopicName", "").ToString();
            }
            ucClose.btnClose.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(btnClose_MouseLeftButtonDown);
        }

        /// <summary>
        /// Builds the player in this order: key lookup, temp-file cleanup, file search, optional
        /// download, decrypt, write temp file, host and play. Any exception ends in a message box
        /// rather than propagating.
        /// </summary>
        private void LoadFlash()
        {
            string fl = "";
            try
            {

                ADO _Ado = new ADO();
                List<EAL> _Parameter = new List<EAL>();
                _Parameter.Add(new EAL("SubjectId", SelectedRow.GetFieldValue("SubjectId", "0").ToString()));
                string qry = " select PWkey,SubjectCode from SubjectMaster Where SubjectId = @SubjectId ";
                WorkCompleted _Output = _Ado.ExecuteDataSet(_Parameter, qry, QueryFormat.Query);
                string EncryptionKey = "";
                if (_Output.HasError == false)
                {
                    EncryptionKey = _Output.ResultFirstRow.GetFieldValue("PWKey", "").ToString();
                }
                // A failed query or a blank PWKey returns here silently, with no player and no
                // message.
                if (EncryptionKey.Trim() == "") return;
                string FileName = "welcome.swf";
                if (SelectedRow != null) FileName = SelectedRow.GetFieldValue("VideoPath", "").ToString();
                // Removes any decrypted copy left from an earlier run before a new one is written
                // under the same name.
                if (File.Exists(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "bllhost.dll"))) File.Delete(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "bllhost.dll"));
                AesBase64Wrapper _aesWrap = new AesBase64Wrapper(EncryptionKey);
                // When nothing matches, GetVideoPath returns the bare file name, so File.Exists
                // then tests that name as a relative path.
                fl = GetVideoPath("Video", FileName, ""); 
                if (File.Exists(fl) == false)
                {
                    // Starts the download and leaves the control empty. The file is only played
                    // when LoadFlash runs again on a later Loaded event.
                    VideoDownloder(fl, _Output.ResultFirstRow.GetFieldValue("SubjectCode", "").ToString());
                    return;
                }

                byte[] VideoData = File.ReadAllBytes(fl);

                // The key from SubjectMaster initialises the wrapper; the whole file is read into
                // memory and decoded and decrypted in one call.
                byte[] DecData = _aesWrap.DecodeAndDecrypt(VideoData);

                string fileSave = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "bllhost.dll");
                File.WriteAllBytes(fileSave, DecData);
                File.SetAttributes(fileSave, FileAttributes.Hidden);
                File.SetAttributes(fileSave, FileAttributes.Encrypted);


                player = new FlashAxControl();

                host.Child = player;
                // The 80 px left and 55 px top margin shift the host, and the player is made 80 px
                // narrower and 50 px shorter than the host.
                host.Margin = new Thickness(80, 55, 0, 0);
                gdDashboard.Width = PlatForm.Width;
                gdDashboard.Height = PlatForm.Height;
                // Each side is at least 500 px. For example, PlatForm 400 by 768 gives a host of
                // 500 by 768 and a player of 420 by 718.
                int width = PlatForm.Width.ToInt();
                if (width < 500) width = 500;
                int height = PlatForm.Height.ToInt();
                if (height < 500) height = 500;
                host.Width = width;
                host.Height = height;
                player.Width = width - 80;
                player.Height = height - 50;
                host.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                host.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                gdDashboard.Children.Add(host);
                // The player loads the decrypted temp file, which stays on disk until the close
                // handler deletes it.
                player.LoadMovie(fileSave);
                player.Play();
            }
            catch (Exception ee)
            {
                // fl is still empty when the failure came before GetVideoPath, so the message then
                // begins with " - File Not Found".
                MessageBox.Show(fl + " - File Not Found or " + ee.Message);
            }
        }


        #region Video Downloder
        /// <summary>
        /// Downloads VideoPath, which is whatever LoadFlash's search returned, into the Video
        /// folder under a subfolder named after SubjectCode with the fixed substring removed. The
        /// call returns at once; the result arrives through the two handlers.
        /// </summary>
        void VideoDownloder(string VideoPath, string SubjectCode = "")
        {
            string url = "http://localhost:1221/Video/" + VideoPath;
            // Creates the target folder first so that WebClient has a directory to write the file
            // into.
            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Video/" + SubjectCode.Replace("1529", "")))
                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "/Video/" + SubjectCode.Replace("1529", ""));

            WebClient wcd = new WebClient();
            wcd.DownloadProgressChanged += new DownloadProgressChangedEventHandler(Wcd_DownloadProgressChanged);
            wcd.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(Wcd_DownloadFileCompleted);
            string target = AppDomain.CurrentDomain.BaseDirectory + "/Video/" + SubjectCode.Replace("1529", "") + "/" + VideoPath;
            // target is also passed as userState so the completion handler knows which file to
            // delete if the download fails.
            wcd.DownloadFileAsync(new Uri(url), target, target);
        }


        /// <summary>
        /// On error or cancellation, deletes the partial file at the userState path so a later
        /// File.Exists check does not mistake it for a complete video, then reports the failure.
        /// </summary>
        private void Wcd_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (e.Error != null || e.Cancelled)
            {
                string target = e.UserState as string;
                if (target != null && File.Exists(target)) File.Delete(target);
                MessageBox.Show("Download failed" + (e.Error != null ? " - " + e.Error.Message : ""));
                return;
            }
            MessageBox.Show("Downloaded");
        }

        private void Wcd_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // Uses integer division by 1024, so 1,536,000 bytes shows as 1500 KB. When the server
            // sends no length, TotalBytesToReceive is -1 and shows as 0.
            this.Title = (e.BytesReceived / 1024).ToString() + "/" + (e.TotalBytesToReceive / 1024).ToString() + "KB - " + e.ProgressPercentage.ToString() + "% Downloaded";
        }

        #endregion

        #region Video Path

        /// <summary>
        /// Same depth-first search as CommanFunction.GetVideoPath, but a missing start folder
        /// returns VideoPath unchanged instead of throwing.
        /// </summary>
        private string GetVideoPath(string _Path, string VideoPath, string FullPath)
        {
            string searchRoot = FullPath.Trim() != "" ? FullPath : AppDomain.CurrentDomain.BaseDirectory + "/" + _Path;
            if (!Directory.Exists(searchRoot)) return VideoPath;
            List<string> folders = Directory.GetDirectories(searchRoot).ToList();
            foreach (string folder in folders)
            {
                FileInfo[] files = new DirectoryInfo(folder).GetFiles();
                if (files.Any(f => f.Name.Contains(VideoPath)))
                {
                    return folder + "/" + VideoPath;
                }
                VideoPath = GetVideoPath(_Path, VideoPath, folder);
            }
            return VideoPath;
        }

        #endregion

        #region Close Button

        /// <summary>
        /// Close runs in this order: stop timing, resolve names, save the analysis row, delete the
        /// temp file, close with DialogResult true.
        /// </summary>
        void btnClose_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            List<EAL> _SearchParameter = new List<EAL>();
            // Joins the parts with colons and adds no zero padding. Minutes and Seconds
            // concatenate as empty strings when they are null because the timer never ran.
            string duration = Hours.ToStringE() + ":" + Minutes + ":" + Seconds;
            timer.Stop();
            if (stopWatch != null) stopWatch.Stop();
            ADO _Ado = new ADO();
            // Each nonzero id costs one scalar query; an id of 0 leaves its name empty.
            if (Standard != 0)
                StandardName = _Ado.ExecuteScalar(null, "Select StandardName from StandardMaster where StandardId=" + Standard.ToStringE(), QueryFormat.Query).ToStringE();
            if (Subject != 0)
                SubjectName = _Ado.ExecuteScalar(null, "Select SubjectName from SubjectMaster where SubjectId=" + Subject.ToStringE(), QueryFormat.Query).ToStringE();
            if (Chapter != 0)
                ChapterName = _Ado.ExecuteScalar(null, "Select ChapterName from ChapterMaster where ChapterId=" + Chapter.ToStringE(), QueryFormat.Query).ToStringE();
            if (Topic != 0)
                TopicName = _Ado.ExecuteScalar(null, "Select TopicName from TopicMaster where TopicId=" + Topic.ToStringE(), QueryFormat.Query).ToStringE();
            try
            {
                _SearchParameter.Clear();
                _SearchParameter.Add(new EAL("PgName", PgName.ToStringE(), EntityDataType.String));
                _SearchParameter.Add(new EAL("StandardId", Standard));
                _SearchParameter.Add(new EAL("SubjectId", Subject));
                _SearchParameter.Add(new EAL("ChapterId", Chapter));
                _SearchParameter.Add(new EAL("TopicId", Topic));
                _SearchParameter.Add(new EAL("PostDate", DateTime.Now));
                _SearchParameter.Add(new EAL("Duration", duration.ToStringE()));

                _SearchParameter.Add(new EAL("StandardName", StandardName, EntityDataType.String));
                _SearchParameter.Add(new EAL("SubjectName", SubjectName, EntityDataType.String));
                _SearchParameter.Add(new EAL("ChapterName", ChapterName, EntityDataType.String));
                _SearchParameter.Add(new EAL("TopicName", TopicName, EntityDataType.String));

                // Saves through the SaveAnalysisMaster stored procedure, passing this.AddEdit as
                // the AnalysisId parameter alongside the page, ids, names, timestamp and duration.
                WorkCompleted _save = Code.AdoSave.Save(this, "", "SaveAnalysisMaster", QueryFormat.SP, new EAL("AnalysisId", this.AddEdit.ToStringE(), EntityDataType.Int, true), _SearchParameter);
            }
            catch (Exception ct)
            {
                // A save failure is sent by mail and does not stop the close.
                eDAL.SendMailForError(eDAL.DataDetails(null, "frmAnimationPlay Analysis Entry", ct));
            }


            // Removes the decrypted file whether or not the save succeeded.
            if (File.Exists(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "bllhost.dll"))) File.Delete(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "bllhost.dll"));
            DialogResult = true;
        }

        #endregion

        void StartTimer()
        {
            timer.Tick += new EventHandler(timer_Tick);
            // With a 1 ms interval the tick runs as often as the dispatcher allows; the stopwatch,
            // not the number of ticks, supplies the time.
            timer.Interval = new TimeSpan(0, 0, 0, 0, 1);
            stopWatch = new Stopwatch();
            stopWatch.Start();
            timer.Start();
        }

        void timer_Tick(object sender, EventArgs e)
        {
            // Elapsed.Hours is the 0–23 hour component, so whole days are not counted. For
            // example, an elapsed 1 h 2 m 5 s gives the parts 1, 2 and 5.
            Hours = stopWatch.Elapsed.Hours.ToStringE();
            Minutes = stopWatch.Elapsed.Minutes.ToStringE();
            Seconds = stopWatch.Elapsed.Seconds.ToStringE();
        }
    }
}
