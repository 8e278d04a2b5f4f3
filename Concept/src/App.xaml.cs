using System.Linq;
using System.Windows;
using System.Windows.Threading;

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

        /// <summary>
        /// A form stops a save by throwing: "##valid##" once it has shown its own message, and
        /// ADO's "#valid# - " with the data layer's answer (e.g. "#warning#Record Already Exist"),
        /// which is shown here. The program goes on after either; other exceptions are not handled.
        /// </summary>
        private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            string Message = e.Exception.Message;
            if (Message.StartsWith("##valid##"))
                e.Handled = true;
            else if (Message.StartsWith("#valid# - "))
            {
                MessageBox.Show(Message.Replace("#valid# - ", "").Replace("#warning#", "").Replace("#error#", "").Trim());
                e.Handled = true;
            }
        }
    }
}
