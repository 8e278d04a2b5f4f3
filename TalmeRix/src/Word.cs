/*
 * Supplies fixed option lists for binding: a list of data type names and the strings "True" and
 * "False". It also provides a converter that replaces null with a default value.
 */
namespace TalmeRix
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using System.Data;
    using SL_EAL;
    using System;

    public class DatatypeProvider
    {
        /// <summary>
        /// Returns the list instance itself, so changes a caller makes to it are seen by later
        /// reads from the same provider.
        /// </summary>
        public List<string> RefTypeList { get { return ObjE; } }


        private List<string> ObjE = new List<string>();

        public DatatypeProvider()
        {
            ObjE.Add("int");
            ObjE.Add("unitdecimal");
            ObjE.Add("decimal");
            ObjE.Add("date");
            ObjE.Add("datewithtime");
            ObjE.Add("string");
            ObjE.Add("stringguj");
            ObjE.Add("stringrich");
            ObjE.Add("image");
        }
    }
    public class BoolProvider
    {
        public List<string> RefTypeList { get { return ObjE; } }

        private List<string> ObjE = new List<string>();

        public BoolProvider()
        {
            ObjE.Add("True");
            ObjE.Add("False");
        }
    }
    public class CommanConverterMehod : System.Windows.Data.IValueConverter
    {
        #region IValueConverter Members
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null becomes 0 for an int target and an empty string for any other target. Non-null
            // values pass through unchanged.
            if (value == null)
            {
                if (targetType == typeof(int))
                    return 0;
                else if (targetType == typeof(string))
                    return "";
                else
                    return "";
            }
            else
                return value;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                if (targetType == typeof(int))
                    return 0;
                else if (targetType == typeof(string))
                    return "";
                else
                    return "";
            }
            else
            {

                // In the back direction, a MyDataObject with a parameter yields that field's value
                // as text, with "" passed as the default. For a parameter "Name", the object's
                // Name value is returned. Any other value, or a missing parameter, returns the
                // input unchanged.
                MyDataObject mDo = value as MyDataObject;
                if (mDo != null)
                {
                    if (parameter != null)
                    {
                        return SelfDataObject.GetFieldValue(mDo, parameter.ToString(), "").ToString();
                    }
                }

                return value;
            }
        }
        #endregion
    }
}
