/*
 * Shows a hint image decoded from a Base64 string given to the constructor; an empty string leaves
 * the image unset. Load errors are sent to eDAL.SendMailForError and rethrown, so the constructor
 * fails.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using TalmeRix;
using Telerik.Windows.Controls;
using alleVel;
using SL_EAL;
namespace Concept.UserForm
{
    public partial class frmHint : TalmeRix.UserControl
    {
        string Image = "";
        public frmHint(string ImageText)
        {
            Image = ImageText.ToStringE();
            InitializeComponent();

            LoadData();
        }
        void LoadData()
        {
            try
            {
                if (Image.ToStringE() != "")
                {
                    // The image is decoded once, in the constructor, right after the controls are
                    // created.
                    imgHint.Source = TextToImage(this.Image);
                }
            }
            catch (Exception ex)
            {
                eDAL.SendMailForError(eDAL.DataDetails(null, "frmHint LoadData ", ex));
                throw ex;
            }
        }
        BitmapImage TextToImage(string ImageData)
        {
            if (ImageData != "")
            {
                BitmapImage i = new BitmapImage();
                i.BeginInit();
                // Malformed Base64 throws here and reaches LoadData's catch.
                i.StreamSource = new MemoryStream(Convert.FromBase64String(ImageData));
                i.EndInit();
                return i;
            }
            else return null;
        }
    }
}
