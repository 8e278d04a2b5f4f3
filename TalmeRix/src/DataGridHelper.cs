using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TalmeRix
{
    /// <summary>Raised after a cell's edit of the TalmeRix DataGrid is committed.</summary>
    public class DataGridCellEditEndedEventArgs : System.EventArgs
    {
        public DataGridColumn Column { get; set; }
    }

    /// <summary>Raised after a row's edit of the TalmeRix DataGrid is committed.</summary>
    public class DataGridRowEditEndedEventArgs : System.EventArgs
    {
        public DataGridRow Row { get; set; }
    }

    public static class DataGridHelper
    {
        /// <summary>The first element of type T below the given one in the visual tree.</summary>
        public static T GetVisualChild<T>(Visual Parent) where T : Visual
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(Parent); i++)
            {
                Visual Child = (Visual)VisualTreeHelper.GetChild(Parent, i);
                T Found = Child as T ?? GetVisualChild<T>(Child);
                if (Found != null)
                    return Found;
            }
            return null;
        }
    }

    /// <summary>
    /// Keeps an attached IsInEditMode flag on a DataGrid, true while one of its cells is being
    /// edited, once ProcessIsInEditMode is set on it.
    /// </summary>
    public static class DataGridIsInEditModeTracker
    {
        public static readonly DependencyProperty ProcessIsInEditModeProperty =
            DependencyProperty.RegisterAttached("ProcessIsInEditMode", typeof(bool), typeof(DataGridIsInEditModeTracker), new FrameworkPropertyMetadata(false, ProcessIsInEditModeChanged));

        private static readonly DependencyProperty IsInEditModeProperty =
            DependencyProperty.RegisterAttached("IsInEditMode", typeof(bool), typeof(DataGridIsInEditModeTracker), new FrameworkPropertyMetadata(false));

        public static void SetProcessIsInEditMode(System.Windows.Controls.DataGrid Grid, bool Value)
        {
            Grid.SetValue(ProcessIsInEditModeProperty, Value);
        }

        public static bool GetIsInEditMode(System.Windows.Controls.DataGrid Grid)
        {
            return (bool)Grid.GetValue(IsInEditModeProperty);
        }

        private static void ProcessIsInEditModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            System.Windows.Controls.DataGrid Grid = d as System.Windows.Controls.DataGrid;
            if (Grid == null)
                return;
            Grid.BeginningEdit -= Grid_BeginningEdit;
            Grid.CellEditEnding -= Grid_CellEditEnding;
            if ((bool)e.NewValue)
            {
                Grid.BeginningEdit += Grid_BeginningEdit;
                Grid.CellEditEnding += Grid_CellEditEnding;
            }
        }

        private static void Grid_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            ((DependencyObject)sender).SetValue(IsInEditModeProperty, true);
        }

        private static void Grid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            ((DependencyObject)sender).SetValue(IsInEditModeProperty, false);
        }
    }
}
