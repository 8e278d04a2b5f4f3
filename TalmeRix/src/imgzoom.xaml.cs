/*
 * Shows an image source in a 650 by 650 ChildWindow. Its base Escape handling is turned off, and
 * Escape or a click on the close image sets DialogResult, which closes the window.
 */
namespace TalmeRix
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Animation;


    public partial class imgZoom : ChildWindow
    {
        public imgZoom(ImageSource Is)
        {
            InitializeComponent();
            this.SetSize(650, 650);
            this.UpdateLayout();
            this.HasCloseButton = false;
            // The empty title clears the window title; the Gallery icon is ignored by
            // SetCustomTitle.
            this.SetCustomTitle("",ChildWindow.ChildWindowIcon.Gallery);
            this.imgClose.MouseLeftButtonDown +=new MouseButtonEventHandler(imgClose_MouseLeftButtonDown);
            this.KeyDown += new KeyEventHandler(imgZoom_KeyDown);
            this.imgMain.Source = Is;
        }

        void imgZoom_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape) this.DialogResult = true;
        }

        void imgClose_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DialogResult = true;
        }
    }
}
