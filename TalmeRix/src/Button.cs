/*
 * Adds a pre-click check and focus colouring to the standard button. Unless IsCauseValidation is
 * set, a click is cancelled when a TextBox sharing the button's parent Grid fails IsValidate().
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TalmeRix
{
    public class Button : System.Windows.Controls.Button
    {
        public bool IsCauseValidation { get; set; }

        public object ItemObject { get; set; }

        public Button() : base()
        {
        }

        /// <summary>
        /// Only direct children of a parent Grid are checked; a button in another panel clicks
        /// normally. The first failing TextBox returns before base.OnClick, so no Click event
        /// fires.
        /// </summary>
        protected override void OnClick()
        {
            if (IsCauseValidation)
            {
                base.OnClick();
            }
            else
            {
                var parentGrid = this.Parent as Grid;
                if (parentGrid != null)
                {
                    foreach (var ConTrol in parentGrid.Children)
                    {
                        bool Isok = true;
                        var textBox = ConTrol as TextBox;
                        if (textBox != null)
                        {
                            if (!textBox.IsValidate())
                            {
                                Isok = false;
                            }
                        }
                        if (!Isok) return;
                    }
                }

                base.OnClick();
            }
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            Foreground = new SolidColorBrush(Colors.Black);
            base.OnLostFocus(e);
        }

        ~Button()
        {
            ItemObject = null;
            GC.SuppressFinalize(this);
        }
    }
}
