// Stand-in for Telerik UI for WPF (outside code that can't be had): the plain controls the
// program uses, each built on the WPF control it resembles, with only the members it calls.
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls.GridView")]

namespace Telerik.Windows.Controls
{
    public enum TextSearchMode
    {
        Contains,
        StartsWith
    }

    /// <summary>A WPF ComboBox with the Telerik settings the program makes.</summary>
    public class RadComboBox : System.Windows.Controls.ComboBox
    {
        public bool OpenDropDownOnFocus { get; set; }
        public bool CanAutocompleteSelectItems { get; set; }
        public bool CanKeyboardNavigationSelectItems { get; set; }
        public TextSearchMode TextSearchMode { get; set; }

        /// <summary>The look of the chosen item in the closed box.</summary>
        public DataTemplate SelectionBoxTemplate
        {
            get { return ItemTemplate; }
            set { ItemTemplate = value; }
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            if (OpenDropDownOnFocus && !IsDropDownOpen)
                IsDropDownOpen = true;
        }
    }

    /// <summary>A WPF TextBox with a hint, shown as its tool tip.</summary>
    public class RadWatermarkTextBox : TextBox
    {
        public static readonly DependencyProperty WatermarkContentProperty =
            DependencyProperty.Register("WatermarkContent", typeof(object), typeof(RadWatermarkTextBox),
                new PropertyMetadata((d, e) => ((RadWatermarkTextBox)d).ToolTip = e.NewValue));

        public object WatermarkContent
        {
            get { return GetValue(WatermarkContentProperty); }
            set { SetValue(WatermarkContentProperty, value); }
        }
    }

    /// <summary>WPF's ProgressBar; IsIndeterminate is its own.</summary>
    public class RadProgressBar : ProgressBar
    {
    }

    /// <summary>A text box holding a time of day.</summary>
    public class RadTimePicker : TextBox
    {
        /// <summary>The time typed, or null when the text is not a time.</summary>
        public DateTime? SelectedValue
        {
            get
            {
                DateTime Value;
                return DateTime.TryParse(Text, out Value) ? Value : (DateTime?)null;
            }
            set { Text = value.HasValue ? value.Value.ToShortTimeString() : ""; }
        }
    }

    /// <summary>A list of items to pick several from, shown with the given templates.</summary>
    public class RadAutoCompleteBox : ItemsControl
    {
        public string TextSearchPath { get; set; }
        public TextSearchMode TextSearchMode { get; set; }
        public Primitives.AutoCompleteMode AutoCompleteMode { get; set; }
        public Primitives.AutoCompleteSelectionMode SelectionMode { get; set; }
        public DataTemplate DropDownItemTemplate { get; set; }

        public DataTemplate BoxesItemTemplate
        {
            get { return ItemTemplate; }
            set
            {
                DisplayMemberPath = null;
                ItemTemplate = value;
            }
        }
    }

    /// <summary>Base of view models: it tells bindings that a property has changed.</summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
    }

    /// <summary>The look applied to a control; the stand-in keeps WPF's own look.</summary>
    public class Windows8Theme
    {
    }

    public static class StyleManager
    {
        public static readonly DependencyProperty ThemeProperty =
            DependencyProperty.RegisterAttached("Theme", typeof(object), typeof(StyleManager));

        public static void SetTheme(DependencyObject element, object value)
        {
            element.SetValue(ThemeProperty, value);
        }
    }
}

namespace Telerik.Windows.Controls.Primitives
{
    public enum AutoCompleteMode
    {
        SuggestAppend
    }

    public enum AutoCompleteSelectionMode
    {
        Multiple
    }
}

// Namespaces the program imports without taking a type from them.
namespace Telerik.Windows.Controls.AutoCompleteBox
{
    internal static class NamespaceHolder { }
}

namespace Telerik.Windows.Controls.ComboBox
{
    internal static class NamespaceHolder { }
}

namespace Telerik.Windows.Controls.FilterEditor
{
    internal static class NamespaceHolder { }
}

namespace Telerik.Windows.Controls.Localization
{
    internal static class NamespaceHolder { }
}
