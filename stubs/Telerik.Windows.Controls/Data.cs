// Stand-in for Telerik UI for WPF's data types (Telerik.Windows.Data): aggregates, group and
// filter descriptors and the grid's item list, with only the members the program uses.
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace Telerik.Windows.Data
{
    /// <summary>A figure under a column (a sum, a count); the stand-in keeps its settings.</summary>
    public abstract class AggregateFunction
    {
        public string Caption { get; set; }
        public string ResultFormatString { get; set; }
        public string SourceField { get; set; }
        public Type SourceFieldType { get; set; }
    }

    public class SumFunction : AggregateFunction
    {
    }

    public class CountFunction : AggregateFunction
    {
    }

    public class AggregateFunctionCollection : Collection<AggregateFunction>
    {
    }

    public interface IGroupDescriptor
    {
    }

    /// <summary>Groups the rows by a field.</summary>
    public class GroupDescriptor : DependencyObject, IGroupDescriptor
    {
        public static readonly DependencyProperty MemberProperty =
            DependencyProperty.Register("Member", typeof(string), typeof(GroupDescriptor));

        public string Member
        {
            get { return (string)GetValue(MemberProperty); }
            set { SetValue(MemberProperty, value); }
        }

        public Type MemberType { get; set; }
    }

    public class GroupDescriptorCollection : ObservableCollection<IGroupDescriptor>
    {
    }

    public interface IFilterDescriptor
    {
    }

    public class FilterDescriptorCollection : Collection<IFilterDescriptor>
    {
    }

    /// <summary>The rows a grid shows, in its order.</summary>
    public class DataItemCollection : System.Collections.IEnumerable
    {
        private readonly System.Windows.Controls.ItemCollection Items;

        internal DataItemCollection(System.Windows.Controls.ItemCollection items)
        {
            Items = items;
        }

        public int Count
        {
            get { return Items.Count; }
        }

        /// <summary>All rows; the stand-in shows them on one page.</summary>
        public int TotalItemCount
        {
            get { return Items.Count; }
        }

        public object this[int index]
        {
            get { return Items[index]; }
        }

        public int IndexOf(object item)
        {
            return Items.IndexOf(item);
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return ((System.Collections.IEnumerable)Items).GetEnumerator();
        }
    }

    public class RowEventArgs : EventArgs
    {
    }
}
