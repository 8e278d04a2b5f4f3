/*
 * Picks and shows one image for a record field. Clicking the image opens a file dialog for a JPG
 * or PNG, displays it, and keeps its name and bytes. Clicking clear shows a NoImage placeholder,
 * and the enlarge icon opens the current picture in an imgZoom window. State tracks what happened
 * since the last reset: Changed after a pick, Deleted after clear, NotChanged otherwise. A stored
 * relative path assigned to ColumnValue is loaded from the application base directory only while
 * State is NotChanged. The webcam display and capture elements are collapsed at construction.
 */
namespace TalmeRix
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Shapes;
    using System.Windows.Forms;
    using SL_EAL;
    using System.Windows.Media.Imaging;
    using System.IO;

    public partial class WebCapture : System.Windows.Controls.UserControl
    {
        #region Variables
        private string _FileName;
        private byte[] _FileBytes;
        private string _ColumnValue;

        public ImageBrush capturedImage;
        #endregion

        #region Constructors
        public WebCapture()
        {
            InitializeComponent();

            this.State = WebCapture.Process.NotChanged;
            this.webcamDisplay.Visibility = Visibility.Collapsed;
            this.imgCapture.Visibility = Visibility.Collapsed;

            this.Loaded += new RoutedEventHandler(WebCapture_Loaded);
            this.Unloaded += new RoutedEventHandler(WebCapture_Unloaded);

        }

        private void WebCapture_Loaded(object sender, RoutedEventArgs e)
        {
            // A host smaller than 75 px in either direction shrinks the clear and enlarge icons to
            // 8 and 10 px.
            if (this.ActualHeight < 75 || this.ActualWidth < 75)
            {
                this.imgClear.Width = 8;
                this.imgClear.Height = 8;
                this.imgLarge.Width = 10;
                this.imgLarge.Height = 10;
            }
        }

        private void WebCapture_Unloaded(object sender, RoutedEventArgs e)
        {
            // Dispose only marks the object disposed and suppresses finalization.
            this.Dispose();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Does not clear the shown image, FileName or FileBytes.
        /// </summary>
        public void Reset()
        {
            this.State = WebCapture.Process.NotChanged;
            this.ColumnValue = "";
        }
        #endregion

        #region Properties
        public string FileName
        {
            get
            {
                return this._FileName;
            }
        }

        public byte[] FileBytes
        {
            get
            {
                return this._FileBytes;
            }

            set
            {
                this._FileBytes = value;
            }
        }

        public string ColumnName { get; set; }

        /// <summary>
        /// Trim throws on null, so callers pass "" rather than null. The load is skipped for blank
        /// values and whenever State is not NotChanged, so a user's pick or clear is not
        /// overwritten; "Photos/a.png" becomes BaseDirectory + "/Photos/a.png".
        /// </summary>
        public string ColumnValue
        {
            get { return this._ColumnValue; }
            set
            {
                this._ColumnValue = value;
                if (this._ColumnValue.Trim() != "" && this.State == WebCapture.Process.NotChanged)
                {
                    Uri URI = new Uri(AppDomain.CurrentDomain.BaseDirectory + "/" + this._ColumnValue);
                    if (URI != null) FillImage(URI); else System.Windows.Forms.MessageBox.Show("Image Path Not Set");
                }
            }
        }

        /// <summary>
        /// ProcessEnd and FileUploaded equal Changed, None equals NotChanged, and FileEmpty equals
        /// Deleted.
        /// </summary>
        public enum Process { NotChanged, Changed, Deleted, ProcessEnd = Changed, None = NotChanged, FileUploaded = Changed, FileEmpty = Deleted };
        public Process State { get; set; }

        #endregion

        #region File Stuff

        private void imgImagePath_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.UploadImage();
        }

        private void UploadImage()
        {
            OpenFileDialog ofDi = new OpenFileDialog();
            ofDi.Multiselect = false;
            // Limits the dialog to one file, either .jpg or .png.
            ofDi.Filter = "JPEG And PNG files|*.jpg;*.png";

            if (ofDi.ShowDialog().In(System.Windows.Forms.DialogResult.OK,System.Windows.Forms.DialogResult.Yes))
            {
                BitmapImage img = new BitmapImage(new Uri(ofDi.FileName));
                this.imgImagePath.Source = img;
                // SafeFileName is the name without its folder.
                this._FileName = ofDi.SafeFileName;

                Stream sr = ofDi.OpenFile();
                // Reset first so an empty file leaves FileBytes null; State still becomes Changed
                // either way.
                this._FileBytes = null;

                if (sr != null && sr.Length > 0)
                {
                    using (BinaryReader bs = new BinaryReader(sr))
                    {
                        // The whole stream is read in one call, its length cast to int; disposing
                        // the reader also closes the stream.
                        this._FileBytes = bs.ReadBytes((int)sr.Length);
                    }
                }

                this.State = WebCapture.Process.Changed;
            }

        }

        private void imgClear_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.FillImage(new Uri("../ImagesLib/NoImage.png", UriKind.RelativeOrAbsolute));
            // ColumnValue becomes "" while State is not yet Deleted; the blank value means nothing
            // is loaded. FileBytes is kept.
            this.ColumnValue = this._FileName = "";
            this.State = WebCapture.Process.Deleted;
        } 
        #endregion

        private void imgLarge_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            new imgZoom(this.imgImagePath.Source).Show();
        }

        public void SetDefault()
        {
            // NotChanged is set first, so later ColumnValue assignments load again.
            this.State = WebCapture.Process.NotChanged;
            this.FillImage(new Uri("ImagesLib/NoImage.png", UriKind.RelativeOrAbsolute));
            this.ColumnValue = this._FileName = "";
        }

        /// <summary>
        /// Any failure building the bitmap is swallowed, and the previous image stays on screen.
        /// </summary>
        void FillImage(Uri path)
        {
            try
            {
                BitmapImage img = new BitmapImage(path);
                this.imgImagePath.Source = img;
            }
            catch { }

        }

        #region Disposal
        protected virtual void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                System.GC.SuppressFinalize(this);
                this._disposed = true;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        ~WebCapture()
        {
            this.Dispose(false);
        }

        private bool _disposed = false;
        #endregion

    }
}
