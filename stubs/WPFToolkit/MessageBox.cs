// Stand-in for the WPF Toolkit's Microsoft.Windows.Controls.MessageBox: hands each call on to
// WPF's own MessageBox, which has the same overloads.
using System.Windows;

namespace Microsoft.Windows.Controls
{
    /// <summary>
    /// In this stub each overload shows WPF's standard system dialog, whereas the toolkit's class
    /// shows its own styled WPF window.
    /// </summary>
    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText)
        {
            return System.Windows.MessageBox.Show(messageBoxText);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption)
        {
            return System.Windows.MessageBox.Show(messageBoxText, caption);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            return System.Windows.MessageBox.Show(messageBoxText, caption, button);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return System.Windows.MessageBox.Show(messageBoxText, caption, button, icon);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            return System.Windows.MessageBox.Show(messageBoxText, caption, button, icon, defaultResult);
        }
    }
}
