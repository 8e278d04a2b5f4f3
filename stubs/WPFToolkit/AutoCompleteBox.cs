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
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(AutoCompleteBox),
                new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((AutoCompleteBox)d).OnTextChanged()));

        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(AutoCompleteBox),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((AutoCompleteBox)d).OnSelectedItemChanged(e.OldValue, e.NewValue)));

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        /// <summary>The text the items are filtered by.</summary>
        public string SearchText
        {
            get { return Text; }
        }

        public IEnumerable ItemsSource { get; set; }
        public string ValueMemberPath { get; set; }
        public bool IsDropDownOpen { get; set; }
        public bool IsTextCompletionEnabled { get; set; }
        public Style TextBoxStyle { get; set; }
        public int MinimumPrefixLength { get; set; }
        public int MinimumPopulateDelay { get; set; }
        public AutoCompleteFilterMode FilterMode { get; set; }
        public AutoCompleteFilterPredicate<string> TextFilter { get; set; }

        public event RoutedEventHandler TextChanged;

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
        }
    }
}
