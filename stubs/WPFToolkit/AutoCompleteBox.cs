// Stand-in for the WPF Toolkit's AutoCompleteBox (outside code, absent from modern WPF): a plain
// control holding a text, a list of items and a chosen item, with the members the program calls.
using System.Collections;
using System.Windows.Controls.Primitives;

namespace System.Windows.Controls
{
    public enum AutoCompleteFilterMode
    {
        Custom
    }

    public delegate bool AutoCompleteFilterPredicate<T>(string search, T item);

    public class AutoCompleteBox : Control
    {
        private string _Text = "";
        private object _SelectedItem;

        public string Text
        {
            get { return _Text; }
            set
            {
                if (_Text == value)
                    return;
                _Text = value;
                OnTextChanged();
            }
        }

        /// <summary>
        /// Choosing an item here leaves Text unchanged, unlike the toolkit control, which writes
        /// the item's text into Text.
        /// </summary>
        public object SelectedItem
        {
            get { return _SelectedItem; }
            set
            {
                if (ReferenceEquals(_SelectedItem, value))
                    return;
                object OldValue = _SelectedItem;
                _SelectedItem = value;
                OnSelectedItemChanged(OldValue, value);
            }
        }

        /// <summary>The text the items are filtered by.</summary>
        public string SearchText
        {
            get { return Text; }
        }

        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(AutoCompleteBox));

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }
        public string ValueMemberPath { get; set; }
        public bool IsDropDownOpen { get; set; }
        public bool IsTextCompletionEnabled { get; set; }
        public Style TextBoxStyle { get; set; }
        public int MinimumPrefixLength { get; set; }
        public int MinimumPopulateDelay { get; set; }
        public AutoCompleteFilterMode FilterMode { get; set; }
        public AutoCompleteFilterPredicate<string> TextFilter { get; set; }

        public event RoutedEventHandler TextChanged;
        public event SelectionChangedEventHandler SelectionChanged;

        private void OnTextChanged()
        {
            if (TextChanged != null)
                TextChanged(this, new RoutedEventArgs());
        }

        private void OnSelectedItemChanged(object oldValue, object newValue)
        {
            OnSelectionChanged(new SelectionChangedEventArgs(Selector.SelectionChangedEvent,
                oldValue == null ? new object[0] : new[] { oldValue }, newValue == null ? new object[0] : new[] { newValue }));
        }

        protected virtual void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            if (SelectionChanged != null)
                SelectionChanged(this, e);
        }
    }
}
