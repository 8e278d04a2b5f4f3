/*
 * Lets a WPF element show a validation error on demand by binding its Tag property two-way to a
 * CustomValidation object. That object's ValidationError setter throws while its ShowErrorMessage
 * flag is on. SetValidation must run first. RaiseValidationError and ClearValidationError then
 * find that binding, set or clear the flag, and push the value back so that the binding engine
 * records or drops the error. The other static methods are plain string checks that return true or
 * false.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel.DataAnnotations;
namespace TalmeRix.Validation
{
    public static class eValidate
    {
        public static void SetValidation(this FrameworkElement frameworkElement, string message)
        {
            var customValidation = new CustomValidation(message);
            var myBinding = new System.Windows.Data.Binding("ValidationError")
            {
                Mode = System.Windows.Data.BindingMode.TwoWay,
                NotifyOnValidationError = true,
                ValidatesOnExceptions = true,
                Source = customValidation

            };
            // Any existing Tag value or binding is replaced, so Tag is not free for other uses
            // once validation is set.
            frameworkElement.SetBinding(FrameworkElement.TagProperty, myBinding);
           

        }

        public static void RaiseValidationError(this FrameworkElement frameworkElement)
        {
            // This is null when SetValidation was never called on this element, and then the call
            // does nothing.
            var bindingExpression = frameworkElement.GetBindingExpression(FrameworkElement.TagProperty);
            if (bindingExpression != null)
            {
                ((CustomValidation)bindingExpression.DataItem).ShowErrorMessage = true;
                // Pushes Tag back into ValidationError. With the flag on, the setter throws, and
                // ValidatesOnExceptions turns that into a validation error carrying the stored
                // message.
                bindingExpression.UpdateSource();
            }
        }

        public static void ClearValidationError(this FrameworkElement frameworkElement)
        {
            var bindingExpression = frameworkElement.GetBindingExpression(FrameworkElement.TagProperty);
            if (bindingExpression != null)
            {
                ((CustomValidation)bindingExpression.DataItem).ShowErrorMessage = false;
                bindingExpression.UpdateSource();
            }
        }

        public static bool IsTextValid(string Text)
        {
            return !string.IsNullOrWhiteSpace(Text);
        }

        public static bool IsEmailValid(string Text)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(Text ?? "", @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }

        public static bool IsNumberValid(string Text)
        {
            decimal Number;
            return decimal.TryParse(Text, out Number);
        }

        /// <summary>Ten digits, with an optional leading +country code or 0.</summary>
        public static bool IsMobileValidate(string Text)
        {
            // Spaces are removed first, so "0 12345 67890" becomes "01234567890", which is a
            // leading 0 followed by ten digits, and it passes.
            return System.Text.RegularExpressions.Regex.IsMatch((Text ?? "").Replace(" ", ""), @"^(\+\d{1,3}|0)?\d{10}$");
        }

        /// <summary>The number lies within the box's MinValueForRangeValidator and MaxValueForRangeValidator.</summary>
        public static bool IsRangeValidate(string Text, TextBox Box)
        {
            decimal Number, Min, Max;
            if (!decimal.TryParse(Text, out Number))
                return false;
            // A bound that is missing or does not parse is skipped. With Min "10" and no Max, "5"
            // fails and "50" passes.
            if (decimal.TryParse(Box.MinValueForRangeValidator, out Min) && Number < Min)
                return false;
            if (decimal.TryParse(Box.MaxValueForRangeValidator, out Max) && Number > Max)
                return false;
            return true;
        }
    }
    public class CustomValidation
    {
        string message;
        public bool ShowErrorMessage { get; set; }

        public object ValidationError
        {
            get { return null; }
            set
            {
                if (ShowErrorMessage)
                {
                    throw new ValidationException(message);
                }
            }
        }
        public CustomValidation(string message)
        {
            this.message = message;
        }
    }
}
