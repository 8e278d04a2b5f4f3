/*
 * WPF value converter that halves a height to get a radius, so a 40-unit element gets a radius of
 * 20.
 */
using System;using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Data;

namespace Concept
{
    public class HeightToRadiusConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // value must be a boxed double; any other type makes this unboxing cast throw.
            double height = (double)value;
            double radius = height / 2;
            return radius;
        }
        
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return new NotImplementedException();
        }
    }  
}
