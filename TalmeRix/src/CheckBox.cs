/*
 * Checkbox that binds IsChecked once to the data-context member named by ColumnName, toggles on
 * Enter, and tints its background while focused.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace TalmeRix
{
    public class CheckBox : System.Windows.Controls.CheckBox
    {
        private string eColumnName;

        /// <summary>
        /// Setting ColumnName replaces the IsChecked binding with a OneTime binding on that path.
        /// The box takes the value once; later source changes are not picked up, and clicks are not
        /// written back.
        /// </summary>
        public string ColumnName
        {
            get { return eColumnName; }
            set
            {
                eColumnName = value;

                System.Windows.Data.Binding b = new System.Windows.Data.Binding(eColumnName);
                b.Mode = System.Windows.Data.BindingMode.OneTime;
                this.SetBinding(CheckBox.IsCheckedProperty, b);
            }
        }

        public bool NotForSave { get; set; }

        public CheckBox()
        {
            KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.Local);

            KeyDown += CheckBox_KeyDown;
        }

        /// <summary>
        /// Return flips IsChecked. An indeterminate state stays null, because negating a null bool?
        /// gives null.
        /// </summary>
        private void CheckBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                IsChecked = !IsChecked;
            }
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            Background = new SolidColorBrush(Comman.BackGroundColor);
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            Background = new SolidColorBrush(Colors.White);
            base.OnLostFocus(e);
        }
    }
}
