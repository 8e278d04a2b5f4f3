/*
 * Lets a user pick a JPEG or PNG image, shows it, holds its bytes in memory and, on SaveImage,
 * writes them to a Photo folder under the application base directory, storing the relative path in
 * ColumnValue. ProcessState drives the flow: in None, assigning ColumnValue loads the image at
 * that path; picking a file moves it to FileUploaded; clearing moves it to FileEmpty. SaveImage
 * writes only in FileUploaded, so a host should call it after a pick and before reading
 * ColumnValue back.
 */
using TalmeRix;
using static TalmeRix.WebCapture;
using SL_EAL;
using Microsoft.Windows.Controls;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.CSharp;
using System.IO;
using System.Windows.Threading;
using System.Windows.Controls.Primitives;
namespace Concept.CustomControls
{
    public partial class ImageUploader : System.Windows.Controls.UserControl
    {
        string _FileName;
        public string FileName { get { return _FileName; } }
        byte[] _FileBytes; public byte[] FileBytes { get { return _FileBytes; } set { _FileBytes = value; } }
        public string ColumnName { get; set; }
        string _ColumnValue;
        /// <summary>
        /// A non-blank value set while ProcessState is None loads the image at the base directory
        /// plus the value. Blank text, or any other state, only stores the field.
        /// </summary>
        public string ColumnValue
        {
            get { return _ColumnValue; }
            set
            {
                _ColumnValue = value;
                if (_ColumnValue.Trim() != "" && ProcessState == Process.None)
                {
                    Uri path = new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "/" + _ColumnValue);
                    if (path != null)
                        FillImage(path);
                    else
                        System.Windows.Forms.MessageBox.Show("Image Path Not Set");
                }
            }
        }
        public Process ProcessState { get; set; }
        public ImageBrush capturedImage;

        public ImageUploader()
        {
            InitializeComponent();
            ProcessState = Process.None;
            webcamDisplay.Visibility = Visibility.Collapsed;
            imgCapture.Visibility = Visibility.Collapsed;
            Loaded += new RoutedEventHandler(ImageUploader_Loaded);
            Unloaded += new RoutedEventHandler(ImageUploader_Unloaded);
        }

        void ImageUploader_Loaded(object sender, RoutedEventArgs e)
        {
            // A control under 75 in either dimension gets the small clear and zoom icons. For
            // example, a 60 by 200 control gets them.
            if (this.ActualHeight < 75 || this.ActualWidth < 75)
            {
                imgClear.Width = 8;
                imgClear.Height = 8;
                imgLarge.Width = 10;
                imgLarge.Height = 10;
            }
        }

        void ImageUploader_Unloaded(object sender, RoutedEventArgs e)
        {
            Dispose();
        }

        public void Reset()
        {
            // The state goes back to None first, so later ColumnValue assignments load images
            // again. The blank value itself loads nothing.
            ProcessState = Process.None;
            ColumnValue = "";
        }

        private void imgImagePath_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            UploadImage();
        }

        private void UploadImage()
        {
            System.Windows.Forms.OpenFileDialog ForPhotoOpen = new System.Windows.Forms.OpenFileDialog();
            ForPhotoOpen.Multiselect = false;
            ForPhotoOpen.Filter = "JPEG And PNG files|*.jpg;*.png";
            if (ForPhotoOpen.ShowDialog().In(System.Windows.Forms.DialogResult.OK, System.Windows.Forms.DialogResult.Yes))
            {
                BitmapImage SelectImageBit = new BitmapImage(new Uri(ForPhotoOpen.FileName));
                imgImagePath.Source = SelectImageBit;
                // SafeFileName has no folder part. SaveImage appends it to the generated prefix.
                _FileName = ForPhotoOpen.SafeFileName;
                Stream s = ForPhotoOpen.OpenFile();
                // This is cleared before reading, so an empty stream leaves FileBytes null rather
                // than keeping the previous file's bytes.
                _FileBytes = null;
                if (s != null && s.Length > 0)
                {
                    using (BinaryReader br = new BinaryReader(s))
                    {
                        _FileBytes = br.ReadBytes((Int32)s.Length);
                    }
                }
                // Marks the pick as pending, so SaveImage will write it.
                ProcessState = Process.FileUploaded;
            }
        }

        private void imgClear_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            FillImage(new Uri("../ImagesLib/NoImage.png", UriKind.RelativeOrAbsolute));
            // ColumnValue is blank here, so its setter loads nothing and the placeholder stays
            // shown.
            ColumnValue = _FileName = "";
            ProcessState = Process.FileEmpty;
        }

        public void SaveImage()
        {
            if (ProcessState == Process.FileUploaded)
            {
                try
                {
                    if (!Directory.Exists(System.AppDomain.CurrentDomain.BaseDirectory + "/Photo"))
                    {
                        Directory.CreateDirectory(System.AppDomain.CurrentDomain.BaseDirectory + "/Photo");
                    }
                    // The first four characters of a new GUID are prefixed to lower the chance of
                    // overwriting an earlier file. A GUID starting 3f2a and the file cat.png give
                    // 3f2acat.png.
                    string m_fileName = Guid.NewGuid().ToString().Remove(4) + FileName;
                    using (FileStream fileStream = File.Create(System.AppDomain.CurrentDomain.BaseDirectory + "/Photo/" + m_fileName))
                    {
                        fileStream.Write(FileBytes, 0, FileBytes.Length);
                    }
                    // ProcessState is still FileUploaded here, so the setter stores the path
                    // without reloading the image.
                    ColumnValue = "/Photo/" + m_fileName;
                }
                catch (Exception ex)
                {
                    Microsoft.Windows.Controls.MessageBox.Show("Image Not Saved", "You Don't Have System Permission to Write Images, :" + ex.Message, MessageBoxButton.OK);
                }
            }
        }

        private void imgLarge_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            new imgZoom(imgImagePath.Source).Show();
        }

        public void SetDefault()
        {
            // The state is None before ColumnValue is blanked, so a saved path assigned later will
            // load its image.
            ProcessState = Process.None;
            FillImage(new Uri("ImagesLib/NoImage.png", UriKind.RelativeOrAbsolute));
            ColumnValue = _FileName = "";
        }

        void FillImage(Uri path)
        {
            // Load failures are swallowed, which leaves the current Source shown.
            try
            {
                BitmapImage bi = new BitmapImage(path);
                imgImagePath.Source = bi;
            }
            catch { }
        }

        #region Dispose

        private bool _disposed = false;

        protected virtual void Dispose(bool disposing)
        {
            // Only the first call, whether from Unloaded or the finalizer, suppresses finalization
            // and sets the flag. Later calls do nothing.
            if (!this._disposed)
            {
                GC.SuppressFinalize(this);
                this._disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        ~ImageUploader()
        {
            Dispose(false);
        }
        #endregion

    }
}
