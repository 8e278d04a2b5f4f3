using System.Linq;
using System.Windows;

namespace Concept
{
    public partial class App : Application
    {
        /// <summary>
        /// The program starts at the sign-up window, which checks the licence. It may close
        /// itself (a registered client goes on to Home) or shut the program down while it is
        /// being made, so it is shown only when it is still open.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            valdaZa.SignUp Start = new valdaZa.SignUp();
            if (Windows.OfType<Window>().Contains(Start))
                Start.Show();
        }
    }
}
