/*
 * Builds a page that, once loaded, shows an eDataGrid bound to "TopicMaster" and adds it to
 * gdAnimation. Admin logins get the grid made with the name alone; other users get it with four
 * extra flags. The back button returns to the Dashboard through the Home window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Windows.Controls;
using Concept.Modal;

namespace Concept
{
    /// <summary>
    /// Interaction logic for AnimationPage.xaml
    /// </summary>
    public partial class AnimationPage : UserControl
    {
        public AnimationPage()
        {
            this.InitializeComponent();
            this.Loaded += new RoutedEventHandler(AnimationPage_Loaded);
            btnBack.MouseLeftButtonDown += new MouseButtonEventHandler(btnBack_MouseLeftButtonDown);
        }

        void AnimationPage_Loaded(object sender, RoutedEventArgs e)
        {
            if (ResourceEntity.IsAdminLogin)
            {
                eDataGrid eDG = new eDataGrid("TopicMaster");
                eDG.ucClose.Visibility = System.Windows.Visibility.Collapsed;
                // Setting the first row's height to 0 hides the grid's top row along with the
                // collapsed close control.
                eDG.wpfLayoutRoot.RowDefinitions[0].Height = new GridLength(0);
                gdAnimation.Children.Add(eDG);
            }
            else
            {
                // The same grid is built for non-admins, with the flags true, false, false, false
                // passed after the name.
                eDataGrid eDG = new eDataGrid("TopicMaster", true, false, false, false);
                eDG.ucClose.Visibility = System.Windows.Visibility.Collapsed;
                eDG.wpfLayoutRoot.RowDefinitions[0].Height = new GridLength(0);
                gdAnimation.Children.Add(eDG);
            }
        }

        void btnBack_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The click does nothing unless the main window is a Home, because PageSwitcher is
            // only reached through that type.
            if (Application.Current.MainWindow is Home)
            {
                
                Home home = Application.Current.MainWindow as Home;
                home.PageSwitcher(new Dashboard());
            }
        }

    }
}
