/*
 * Turns a flag into a validation error for a binding. Setting ValidationError throws a
 * ValidationException with the constructor's message when ShowErrorMessage is true and otherwise
 * does nothing. Reading ValidationError always returns null.
 */
using System.Windows;
using Telerik.Windows.Controls;
using System.ComponentModel.DataAnnotations;

namespace TalmeRix.Validation
{
    public class CustomValidationMessage
    {
        private string message;

        public bool ShowErrorMessage { get; set; }

        public object ValidationError
        {
            get
            {
                return null;
            }
            set
            {
                if (ShowErrorMessage)
                {
                    throw new ValidationException(message);
                }
            }
        }
        public CustomValidationMessage(string message)
        {
            this.message = message;
        }
    }
}
