/*
 * Page of paper-generation options: the back button returns to the Dashboard, and each option
 * button opens MyPage with the option string from its CommandParameter.
 */
using Concept;
using Concept.Code;
using Concept.Modal;
using eProjectLib;
using TalmeRix;
using Button = System.Windows.Controls.Button;
using SL_EAL;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Concept
{
    /// <summary>
    /// Interaction logic for PaperGeneration.xaml
    /// </summary>
    public partial class PaperGeneration : System.Windows.Controls.UserControl
    {
        public PaperGeneration()
        {
            InitializeComponent();
            btnBack.MouseLeftButtonDown += btnBack_MouseLeftButtonDown;

        }

        /// <summary>
        /// Does nothing when the main window is not a Home.
        /// </summary>
        private void btnBack_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Home Home = Application.Current.MainWindow as Home;

            if (Home != null)
            {

                Home.PageSwitcher(new Dashboard());

            }
        }
        public void btnOp_Click(object sender, RoutedEventArgs e)
        {

            // sender must be a Button with a non-null CommandParameter, or the next line throws
            // NullReferenceException.
            Button btn = sender as Button;
            String Option = btn.CommandParameter.ToString();
            MyPage Mp = new MyPage(Option);
            // Non-admin users get MyPage in paper-generation mode only; for admins, MyPage keeps
            // its own flag values.
            if (!ResourceEntity.IsAdminLogin)
            {
                Mp.IsPaperGeneration = true;
                Mp.IsExam = false;
                Mp.IsAssessment = false;
                Mp.IsAnimation = false;
            }
            Mp.MenuClick(Option);
        }
    }
}
