/*
 * Value converters for WPF bindings: sign-based brush colours, dates, decimals with a configurable
 * number of places, integers, Base64 images, status icons and a group-header field lookup. The two
 * decimal converters read their place count from the application resources "DecimalPostion" and
 * "UnitDecimalPostion", adding 2 as the default on first use, so changing that resource changes
 * how every bound value is formatted. Several ConvertBack methods repeat the forward conversion or
 * return null instead of inverting it.
 */
namespace TalmeRix {
    using System;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Media;
    using System.Collections.Generic;    
    using System.Linq;
	using System.IO;
	using System.Windows.Media.Imaging;
	using System.Windows.Media.Animation;
    #region ColorConverter
    /// <summary>
    /// Negative ints become a red brush; non-negative ints and any non-int value, null included,
    /// become blue. A new brush is created on every call.
    /// </summary>
    public class ColorConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            if (!(value is int)) return new SolidColorBrush(Colors.Blue);
            else 
            {
                int iValue = (int)value;
               return  iValue < 0 ? new SolidColorBrush(Colors.Red) : new SolidColorBrush(Colors.Blue);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            return null;
        }
    }
    #endregion
	
	/// <summary>
	/// Shows DateTime.MinValue as a blank string. The parameter picks the output: "date" in any
	/// letter case returns the DateTime itself, anything else returns ToShortDateString in the
	/// thread's current culture, not the culture argument. A non-DateTime value, or a null
	/// parameter with a real date, throws.
	/// </summary>
	public class DateTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if ((DateTime)value == DateTime.MinValue)
                return "";
            else
            {
                DateTime oDate = (DateTime)value;
                if (parameter.ToString().ToLower() == "date")
                    return oDate;
                else
                    return oDate.ToShortDateString();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null maps back to MinValue, while MinValue becomes DateTime.Now, so an empty date is
            // filled with the current time.
            if (value == null)
                return DateTime.MinValue;
            else if ((DateTime)value == DateTime.MinValue)
                return DateTime.Now;
            else
            {
                DateTime oDate = (DateTime)value;
                if (parameter.ToString().ToLower() == "date")
                    return oDate;
                else
                    return oDate.ToShortDateString();
            }
        }

    }

	/// <summary>
	/// Formats a number as text with 2, 3 or 4 decimal places; any stored place count other than 3
	/// or 4 gives 2. Null, empty and zero values all show as "0".
	/// </summary>
	public class DecimalConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return "0";
            else if (value.ToString() == "")
                return "0";
            else
            {
                // Backticks are stripped before parsing; decimal.Parse uses the current culture
                // and throws on text that is still not a number.
                value = value.ToString().Replace("`", "");
                if (decimal.Parse(value.ToString()) == 0)
                    return "0";
                else
                {   if (!Application.Current.Resources.Contains("DecimalPostion")) Application.Current.Resources.Add("DecimalPostion", 2);
                    int Decimal = System.Convert.ToInt32(Application.Current.Resources["DecimalPostion"].ToString());
                    // The "##" part prints no leading zero: with 2 places, 1234.567 gives
                    // "1234.57" and 0.5 gives ".50".
                    if (Decimal == 4)
                        return decimal.Parse(value.ToString()).ToString("##.0000");
                    else if (Decimal == 3)
                        return decimal.Parse(value.ToString()).ToString("##.000");
                    else
                        return decimal.Parse(value.ToString()).ToString("##.00");
                }
            }
        }
        /// <summary>
        /// Turns edited text back: text without a dot goes through int.TryParse and returns an int,
        /// 0 when parsing fails; text with a dot returns a formatted string, as Convert does.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return "0";
            else if (value.ToString().Trim() == "")
                return "0";
            else
                if (!value.ToString().Contains("."))
                {
                    int t = 0;
                    int.TryParse(value.ToString(), out t);
                    return t;
                }
                else
                {
                    // With two dots, everything from the last dot on is cut and a zero appended,
                    // so "1.2.3" becomes "1.20"; three or more dots still leave two, and
                    // decimal.Parse then throws.
                    int numberof = value.ToString().ToCharArray().ToList().Where(ch => ch == '.').Count();
                    if (numberof > 1) value = value.ToString().Remove(value.ToString().LastIndexOf('.')) + "0";
                    // A value that parses to zero returns the string "0" without the place count
                    // applied.
                    if (decimal.Parse(value.ToString()) == 0) 
                        return "0";
                    else
                    {
                        if (!Application.Current.Resources.Contains("DecimalPostion")) Application.Current.Resources.Add("DecimalPostion", 2);
                        int Decimal = System.Convert.ToInt32(Application.Current.Resources["DecimalPostion"].ToString());
                        if (Decimal == 4)
                            return decimal.Parse(value.ToString()).ToString("##.0000");
                        else if (Decimal == 3)
                            return decimal.Parse(value.ToString()).ToString("##.000");
                        else
                            return decimal.Parse(value.ToString()).ToString("##.00");
                    }
                }
        }
    }
    /// <summary>
    /// Same as DecimalConverter, but the place count comes from "UnitDecimalPostion", which is
    /// added as 2 when missing.
    /// </summary>
    public class UnitDecimalConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return "0";
            else if (value.ToString() == "")
                return "0";
            else
            {
                // The zero test goes through TalmeRix.Comman.ToFloat, but formatting parses the
                // raw text with decimal.Parse. Backticks are not stripped here.
                if (decimal.Parse(TalmeRix.Comman.ToFloat(value).ToString()) == 0) 
                    return "0";
                else
                {   if (!Application.Current.Resources.Contains("UnitDecimalPostion")) Application.Current.Resources.Add("UnitDecimalPostion", 2);
                    int Decimal = System.Convert.ToInt32(Application.Current.Resources["UnitDecimalPostion"].ToString());
                    if (Decimal == 4)
                        return decimal.Parse(value.ToString()).ToString("##.0000");
                    else if (Decimal == 3)
                        return decimal.Parse(value.ToString()).ToString("##.000");
                    else
                        return decimal.Parse(value.ToString()).ToString("##.00");
                }
            }
        }
        /// <summary>
        /// Identical to DecimalConverter.ConvertBack except for the resource it reads.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return "0";
            else if (value.ToString().Trim() == "")
                return "0";
            else
                if (!value.ToString().Contains("."))
                {
                    int t = 0;
                    int.TryParse(value.ToString(), out t);
                    return t;
                }
                else
                {
                    int numberof = value.ToString().ToCharArray().ToList().Where(ch => ch == '.').Count();
                    if (numberof > 1) value = value.ToString().Remove(value.ToString().LastIndexOf('.')) + "0";
                    if (decimal.Parse(value.ToString()) == 0) 
                        return "0";
                    else
                    {
                        if (!Application.Current.Resources.Contains("UnitDecimalPostion")) Application.Current.Resources.Add("UnitDecimalPostion", 2);
                        int Decimal = System.Convert.ToInt32(Application.Current.Resources["UnitDecimalPostion"].ToString());
                        if (Decimal == 4)
                            return decimal.Parse(value.ToString()).ToString("##.0000");
                        else if (Decimal == 3)
                            return decimal.Parse(value.ToString()).ToString("##.000");
                        else
                            return decimal.Parse(value.ToString()).ToString("##.00");
                    }
                }
        }

    }

    /// <summary>
    /// Converts to int the same way in both directions, through SL_EAL.Extensions.ToInt.
    /// </summary>
    public class IntegerConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return SL_EAL.Extensions.ToInt(value);
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return SL_EAL.Extensions.ToInt(value);
        }
    }

	/// <summary>
	/// Decodes a Base64 string into a BitmapImage; null or empty gives null, and invalid Base64
	/// makes Convert.FromBase64String throw. ConvertBack does the same decoding rather than
	/// encoding.
	/// </summary>
	public class ImageConverterFromString : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return null;
            else
                if (value.ToString() != "")
                {
                    BitmapImage Img = new BitmapImage();
                    Img.BeginInit();
                    Img.StreamSource = new MemoryStream(System.Convert.FromBase64String(SL_EAL.Extensions.ToStringE(value)));
                    Img.EndInit();
                    return Img;
                }
                else
                    return null;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return null;
            else
                if (value.ToString() != "")
                {
                    BitmapImage Img = new BitmapImage();
                    Img.BeginInit();
                    Img.StreamSource = new MemoryStream(System.Convert.FromBase64String(SL_EAL.Extensions.ToStringE(value)));
                    Img.EndInit();
                    return Img;
                }
                else
                    return null;
        }
    }
    /// <summary>
    /// Maps "0" to ImgNot, "-1" to ImgNone, and "1" or any other value to ImgOk, returned as
    /// resource path strings; a null value throws on ToString. ConvertBack repeats the same
    /// mapping.
    /// </summary>
    public class ImageConverterA : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value.ToString() == "0")
                return "/valdaZa;component/ImgNot.png";
            else if (value.ToString() == "-1")
                return "/valdaZa;component/ImgNone.png";
            else if (value.ToString() == "1")
                return "/valdaZa;component/ImgOk.png";
            else
                return "/valdaZa;component/ImgOk.png";
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value.ToString() == "0")
                return "/valdaZa;component/ImgNot.png";
            else if (value.ToString() == "-1")
                return "/valdaZa;component/ImgNone.png";
            else if (value.ToString() == "1")
                return "/valdaZa;component/ImgOk.png";
            else
                return "/valdaZa;component/ImgOk.png";
        }
    }

    /// <summary>
    /// For a group header bound to a CollectionViewGroup, returns the field named by the converter
    /// parameter, read from the group's first item when that item is an SL_EAL.MyDataObject; an
    /// empty group or another item type gives "NO". A value that is not a CollectionViewGroup
    /// leaves the 'as' cast null, and the Items access then throws.
    /// </summary>
    public class MyConverterValue : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            System.Windows.Data.CollectionViewGroup valueGroup = value as System.Windows.Data.CollectionViewGroup;
            String valueGroupFn = parameter as string;
            if (valueGroup.Items.Count > 0)
            {
                SL_EAL.MyDataObject o = valueGroup.Items[0] as SL_EAL.MyDataObject;
                if (o != null)
                    return SL_EAL.SelfDataObject.GetFieldValue(o, valueGroupFn, "").ToString();
            }
            return "NO";
        }

        #region IValueConverter Members

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
	#endregion
}
