/*
 * Telerik time picker with an added ColumnName string and no other behavior.
 */
using TalmeRix.Filter;
using System.Windows;
using Telerik.Windows.Controls;

namespace TalmeRix
{
    public class TimePicker : RadTimePicker
    {
        public string ColumnName { get; set; }
        public TimePicker()
        {

        }
    }
}
