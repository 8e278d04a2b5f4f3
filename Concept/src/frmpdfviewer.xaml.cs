using System;
using System.Windows;
using TalmeRix;

namespace Concept
{
    /// <summary>
    /// Interaction logic for frmPDFViewer.xaml
    /// </summary>
    public partial class frmPDFViewer : UserControl
    {
        #region [ Constractor ]

        public frmPDFViewer(String Url)
        {
            InitializeComponent();
            wB.Navigate("file:///" + Url);
            this.Loaded += FrmPDFViewer_Loaded;
        }
        #endregion
        #region [ Event(s) ]

        private void FrmPDFViewer_Loaded(object sender, RoutedEventArgs e)
        {
            // Sizes the viewer to fill its host once the host has been laid out.
            this.Width = ((FrameworkElement)this.PlatForm).ActualWidth;
            this.Height = ((FrameworkElement)this.PlatForm).ActualHeight;
        }
        #endregion
    }
}
