using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Concept
{
    /// <summary>
    /// Interaction logic for AnalysisPage.xaml
    /// </summary>
    public partial class AnalysisPage : UserControl
    {
        #region Ctor
        public  AnalysisPage()
        {
            InitializeComponent();


            btnBack.MouseLeftButtonDown += new MouseButtonEventHandler(btnBack_MouseLeftButtonDown);
            
        }

        #endregion

        #region Private Helper Methods
        /// <summary>
        /// Back returns to the Dashboard and sets the main window's menu so that only Animation is
        /// disabled.
        /// </summary>
        private void btnBack_MouseLeftButtonDown(object sender,MouseButtonEventArgs e)
        {
            Modal.Home M =  Application.Current.MainWindow as Modal.Home;

            if(M != null)
            {
                M.PageSwitcher(new Dashboard());

                M.btnAnimation.IsEnabled = false;
                M.btnAnalysis.IsEnabled = true;
                M.btnAssignment.IsEnabled = true;
                M.btnMCQ.IsEnabled = true;
            }
        }
        #endregion

        /// <summary>
        /// CommandParameter from the XAML (AnimationList, ResultList, PaperMaster, AssessmentList)
        /// names the list page. It must be set on every button wired here, or ToString throws.
        /// </summary>
        public void btnOp_Click(object sender,RoutedEventArgs e)
        {
            Button btn = sender as Button;

            string btnName = btn.CommandParameter.ToString();
            
            Code.MyPage _myPage = new Concept.Code.MyPage(btnName);
            _myPage.MenuClick(btnName);
        }
    }
}
