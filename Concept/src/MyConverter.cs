/*
 * Builds a group total for a grouped WPF view. The converter parameter names a field, and Convert
 * adds that field's value across the items of the CollectionViewGroup and returns the sum as text.
 */
namespace Concept
{
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using eProjectLib;
    using SL_EAL;
    using System.Data;
    using System;
    using TalmeRix;
    using System.Windows.Data;
    using TalmeRix.Receiver;
    using System.Windows;
    using System.Windows.Forms;
    using ComUtility;

    public class MyConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            CollectionViewGroup y = value as CollectionViewGroup;
            string qr = parameter as string;
            if (qr.Trim() != "")
            {
                decimal TotalSum = 0;
                MyDataObject MyO = y.Items[0] as MyDataObject;
                if (MyO != null)
                {
                    foreach (MyDataObject ff in y.Items)
                    {
                        // Each item's field is read with 0 as the default and then parsed as a
                        // decimal. Items holding 1.5 and 2 therefore give 3.5.
                        TotalSum += decimal.Parse(SelfDataObject.GetFieldValue(ff, qr, 0).ToString());

                    }
                    // The "#0.0#" format shows one or two decimals: 3.5 shows as "3.5", 3 as "3.0"
                    // and 3.456 as "3.46".
                    return TotalSum.ToString("#0.0#");
                }
            }
            // A blank parameter, or a first item that is not a MyDataObject, returns an empty
            // string instead of a total.
            return "";
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
