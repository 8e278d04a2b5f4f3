#region [ Name Spaces(s) ]
//System
using System;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.Win32;
using System.Windows.Media.Animation;
using System.IO;
using TalmeRix;
using Window = System.Windows.Window;

#endregion

namespace Concept
{
    public partial class frmDownloader : TalmeRix.UserControl
    {
        #region [ Global Variables ]

        /// <summary>
        /// VideoPath, MainUrl and DownloadFolder are set by each AddTo* method and read later by
        /// the completion handler to rebuild the temporary and final paths, so a second start call
        /// before the first download ends overwrites the paths the first handler will use.
        /// </summary>
        private string VideoPath = "";
        private string SubjectCode = "";
        private string MainUrl = "";
        private string DownloadFolder = "";
        /// <summary>
        /// The WebClient of the latest started download, kept so btnStop_Click can cancel it; it
        /// stays null until an AddTo* method gets past its path check.
        /// </summary>
        private WebClient Client;
        #endregion

        #region [ Constractor ]

        public frmDownloader()
        {
            InitializeComponent();
            Loaded += FrmDownloader_Loaded;
            // The same handler serves as Stop while downloading and as Close after the button is
            // relabelled on failure.
            btnStop.Click += btnStop_Click;
        }
        #endregion
        #region [ Other Function ]

        /// <summary>
        /// Returns true only if every cumulative prefix of relativePath, split on '/', resolves
        /// inside basePath. With base C:\App, "Video/a.mp4" tests C:\App\Video and then
        /// C:\App\Video\a.mp4, both under C:\App\, so true; "../x" fails at the first prefix, which
        /// resolves to C:\. The comparison ignores case.
        /// </summary>
        private static bool StaysUnder(string basePath, string relativePath)
        {
            // The trailing separator is forced so that a sibling such as C:\AppData does not count
            // as being under C:\App.
            string root = Path.GetFullPath(basePath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string prefix = "";
            foreach (string part in relativePath.Split('/'))
            {
                prefix = prefix + "/" + part;
                string full = Path.GetFullPath(basePath + prefix);
                if (!full.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Used when the path check rejects VideoPath, before any new WebClient is created; MainUrl
        /// is already set, so the rejected URL is what txtMsg shows.
        /// </summary>
        private void ShowNotCompleted()
        {
            this.tbHeader.Text = "Download Not Completed !!";
            this.txtMsg.Text = MainUrl;
            this.btnStop.Content = "Close";
        }

        public void AddToDownload(String _VideoPath, string _subjectCode)
        {
            this.VideoPath = _VideoPath;
            this.MainUrl = "http://" + System.Configuration.ConfigurationManager.AppSettings["site"].ToString() + VideoPath;
            if (!StaysUnder(System.AppDomain.CurrentDomain.BaseDirectory, VideoPath))
            {
                ShowNotCompleted();
                return;
            }

            string FileName = "";
            string[] Dir = VideoPath.Split('/');
            string PathMake = "";
            FileName = Dir[Dir.Length - 1];

            // Creates every folder of the path except the last segment, which is the file name;
            // for "Video/Math/a.mp4" it ensures /Video and then /Video/Math.
            for (int j = 0; j < Dir.Length - 1; j++)
            {
                PathMake = PathMake + "/" + Dir[j];
                if (!System.IO.Directory.Exists(System.AppDomain.CurrentDomain.BaseDirectory + PathMake))
                {
                    System.IO.Directory.CreateDirectory(System.AppDomain.CurrentDomain.BaseDirectory + PathMake);
                }
            }

            WebClient wcd = new WebClient();
            wcd.DownloadProgressChanged += wcd_DownloadProgressChanged;
            wcd.DownloadFileCompleted += wcd_DownloadFileCompleted;
            // Empty because this file lands directly under the base directory; the completion
            // handler puts DownloadFolder between the base directory and VideoPath.
            this.DownloadFolder = "";
            this.Client = wcd;
            // Data goes to a "-downloading" name first and the completion handler moves it to the
            // final name only on success, so a partial transfer is not left at the final path.
            wcd.DownloadFileAsync(new Uri(MainUrl), System.AppDomain.CurrentDomain.BaseDirectory + VideoPath + "-downloading");
        }
        /// <summary>
        /// Like AddToDownload, but the URL is escaped and the file is stored under Photo/SchoolLogo
        /// in the application folder; VideoPath must pass the check against both that folder and
        /// the base directory.
        /// </summary>
        public void AddToDownloadImage(String _VideoPath, string _subjectCode)
        {
            this.VideoPath = _VideoPath;
            this.MainUrl = "http://" + System.Configuration.ConfigurationManager.AppSettings["site"].ToString() + VideoPath;
            this.MainUrl = Uri.EscapeUriString(this.MainUrl);
            if (!StaysUnder(System.AppDomain.CurrentDomain.BaseDirectory + "/Photo/SchoolLogo/", VideoPath)
                || !StaysUnder(System.AppDomain.CurrentDomain.BaseDirectory, VideoPath))
            {
                ShowNotCompleted();
                return;
            }
            string FileName = "";
            string[] Dir = VideoPath.Split('/');
            string PathMake = "";
            FileName = Dir[Dir.Length - 1];

            for (int j = 0; j < Dir.Length - 1; j++)
            {
                PathMake = PathMake + "/" + Dir[j];
                if (!System.IO.Directory.Exists(System.AppDomain.CurrentDomain.BaseDirectory + "/Photo/SchoolLogo/" + PathMake))
                {
                    System.IO.Directory.CreateDirectory(System.AppDomain.CurrentDomain.BaseDirectory + "/Photo/SchoolLogo/" + PathMake);
                }
            }

            WebClient wcd = new WebClient();
            wcd.DownloadProgressChanged += wcd_DownloadProgressChanged;
            wcd.DownloadFileCompleted += wcd_DownloadFileCompleted;
            // Must match the folder used in the target path below, since the completion handler
            // rebuilds both file paths from it.
            this.DownloadFolder = "/Photo/SchoolLogo/";
            this.Client = wcd;
            wcd.DownloadFileAsync(new Uri(MainUrl), System.AppDomain.CurrentDomain.BaseDirectory + "/Photo/SchoolLogo/" + VideoPath + "-downloading");
        }
        /// <summary>
        /// Same steps and target location as AddToDownload.
        /// </summary>
        public void AddToDownloadAssessment(String _VideoPath, string _subjectCode)
        {
            this.VideoPath = _VideoPath;
            this.MainUrl = "http://" + System.Configuration.ConfigurationManager.AppSettings["site"].ToString() + VideoPath;
            if (!StaysUnder(System.AppDomain.CurrentDomain.BaseDirectory, VideoPath))
            {
                ShowNotCompleted();
                return;
            }

            string FileName = "";
            string[] Dir = VideoPath.Split('/');
            string PathMake = "";
            FileName = Dir[Dir.Length - 1];

            for (int j = 0; j < Dir.Length - 1; j++)
            {
                PathMake = PathMake + "/" + Dir[j];
                if (!System.IO.Directory.Exists(System.AppDomain.CurrentDomain.BaseDirectory + PathMake))
                {
                    System.IO.Directory.CreateDirectory(System.AppDomain.CurrentDomain.BaseDirectory + PathMake);
                }
            }

            WebClient wcd = new WebClient();
            wcd.DownloadProgressChanged += wcd_DownloadProgressChanged;
            wcd.DownloadFileCompleted += wcd_DownloadFileCompleted;
            this.DownloadFolder = "";
            this.Client = wcd;
            wcd.DownloadFileAsync(new Uri(MainUrl), System.AppDomain.CurrentDomain.BaseDirectory + VideoPath + "-downloading");
        }
        #endregion
        #region [ Event(s) ]

        private void FrmDownloader_Loaded(object sender, RoutedEventArgs e)
        {
            ((Window)this.PlatForm).Title = "Concept Teaching Tool - Downloading Video";
        }
        void wcd_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // On an error or after Stop, the partial temporary file is removed and the button
            // turns into Close.
            if (e.Error != null || e.Cancelled)
            {
                this.tbHeader.Text = "Download Not Completed !!";
                this.txtMsg.Text = MainUrl;
                this.btnStop.Content = "Close";

                if (System.IO.File.Exists(System.AppDomain.CurrentDomain.BaseDirectory + DownloadFolder + VideoPath + "-downloading"))
                    System.IO.File.Delete(System.AppDomain.CurrentDomain.BaseDirectory + DownloadFolder + VideoPath + "-downloading");
            }
            else
            {
                if (System.IO.File.Exists(System.AppDomain.CurrentDomain.BaseDirectory + DownloadFolder + VideoPath + "-downloading"))
                {
                    // File.Copy without the overwrite flag throws if the final file already
                    // exists.
                    System.IO.File.Copy(System.AppDomain.CurrentDomain.BaseDirectory + DownloadFolder + VideoPath + "-downloading", System.AppDomain.CurrentDomain.BaseDirectory + DownloadFolder + VideoPath);
                    System.IO.File.Delete(System.AppDomain.CurrentDomain.BaseDirectory + DownloadFolder + VideoPath + "-downloading");
                }
                // Success is reported as DialogResult true, while Stop sets false on the platform.
                this.DialogResult = true;
            }
        }
        void wcd_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // Sizes are whole kilobytes by integer division: 1536000 of 3072000 bytes gives
            // "1500/3000KB - 50% Downloaded".
            this.txtMsg.Text = ((e.BytesReceived / 1024).ToString() + "/" + (e.TotalBytesToReceive / 1024).ToString() + "KB - " + e.ProgressPercentage.ToString() + "% Downloaded");
            this.proBar.Value = e.ProgressPercentage;
        }
        private void btnStop_Click(object sender, RoutedEventArgs e)
        {
            // When a download is still running, cancelling raises DownloadFileCompleted with
            // Cancelled set, which deletes the partial file.
            if (this.Client != null)
                this.Client.CancelAsync();
            this.PlatForm.DialogResult = false;
        }
        #endregion
    }
}
