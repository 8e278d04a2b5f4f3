/*
 * Turns a DateTime into short-date display text and parses text back into a DateTime for a WPF
 * binding. DateTime.MinValue stands for "no date" both ways: it shows as an empty string, and any
 * text that fails to parse comes back as MinValue.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Ink;
using System.Windows.Markup;

namespace MyControls.Converter
{
    public class DateTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value is unboxed straight to DateTime. ToShortDateString formats with the
            // current thread culture, not the culture argument.
            if ((DateTime)value == DateTime.MinValue)
                return "";
            else
                return ((DateTime)value).ToShortDateString();
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null input parses as an empty string, which fails TryParse and yields DateTime.MinValue.
            string theDateStr = "";
            if (value.IsNotNull())
                theDateStr = value.ToString();

            DateTime temp;
            // TryParse also uses the current culture, so a string from Convert on the same thread
            // parses back to the same date.
            if (DateTime.TryParse(theDateStr, out temp))
            {
                // Returns the parsed DateTime for the source property.
                return temp;
            }
            else return DateTime.MinValue;
        }
    }
}
