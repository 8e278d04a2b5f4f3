/*
 * Defines what a control needs from a hosted selection list: the selected item, the items source,
 * selection-changed, commit and cancel events, forwarded key handling, and an automation peer.
 */
using System.Collections;
using System.Windows.Automation.Peers;
using System.Windows.Input;

namespace System.Windows.Controls
{
    public interface ISelectionAdapter
    {
        object SelectedItem { get; set; }

        event SelectionChangedEventHandler SelectionChanged;

        IEnumerable ItemsSource { get; set; }

        event RoutedEventHandler Commit;

        event RoutedEventHandler Cancel;

        void HandleKeyDown(KeyEventArgs e);

        AutomationPeer CreateAutomationPeer();
    }
}
