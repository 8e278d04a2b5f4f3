using System.Windows;
using System.Windows.Input;

namespace TalmeRix
{
    /// <summary>
    /// Attached settings that make Enter move the focus to the next control inside a container,
    /// as Tab does; a control marked IsIgnore keeps Enter for itself (a multi-line box).
    /// </summary>
    public static class EnterKeyTraversal
    {
        public static readonly DependencyProperty IsEnabledProperty =
            DependencyProperty.RegisterAttached("IsEnabled", typeof(bool), typeof(EnterKeyTraversal), new UIPropertyMetadata(false, IsEnabledChanged));

        public static readonly DependencyProperty IsIgnoreProperty =
            DependencyProperty.RegisterAttached("IsIgnore", typeof(bool), typeof(EnterKeyTraversal), new UIPropertyMetadata(false));

        private static void IsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UIElement Element = d as UIElement;
            if (Element == null)
                return;
            Element.PreviewKeyDown -= Element_PreviewKeyDown;
            if ((bool)e.NewValue)
                Element.PreviewKeyDown += Element_PreviewKeyDown;
        }

        private static void Element_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            UIElement Source = e.OriginalSource as UIElement;
            if (e.Key != Key.Enter || Source == null || (bool)Source.GetValue(IsIgnoreProperty))
                return;
            e.Handled = Source.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
        }
    }
}
