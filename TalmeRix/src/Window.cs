/*
 * Base window that sets common defaults in its constructor: owned by the main window, centred,
 * sized to content and not resizable. After loading it can move focus to the first element of an
 * entry form. It tracks open or closed state through WindowClosed, and a title drag handler keeps
 * the window's top edge at 75 or lower.
 */
using System.Windows;

namespace TalmeRix
{
  public class Window : System.Windows.Window
  {
    public delegate void SaveFunction( bool IsSaveAndClose );
    public object FirstElement;

    public SaveFunction SaveMe;
    public bool ShowCloseButton { get; set; }
    public bool ShowMinimizeButton { get; set; }
    public bool ShowMaximizeButton { get; set; }
    public bool IsDialogBox { get; set; }
    public bool IsEntryForm { get; set; }

    ~Window()
    {
      SaveMe = null;
      System.GC.Collect();
      System.GC.SuppressFinalize( this );
      System.GC.WaitForPendingFinalizers();
    }
    public bool WindowClosed = false;
    /// <summary>
    /// Owner is set from Application.Current.MainWindow, so an application with a current instance
    /// must exist when a window is created.
    /// </summary>
    public Window()
    {
      Owner = Application.Current.MainWindow;

      ShowInTaskbar = false;
      ResizeMode = ResizeMode.NoResize;
      AllowsTransparency = false;
      SizeToContent = SizeToContent.WidthAndHeight;
      WindowState = WindowState.Normal;
      SizeToContent = SizeToContent.WidthAndHeight;
      WindowState = WindowState.Normal;
      WindowStartupLocation = WindowStartupLocation.CenterScreen;

      this.SetValue( System.Windows.Controls.VirtualizingStackPanel.IsVirtualizingProperty, true );
      this.SetValue( System.Windows.Controls.VirtualizingStackPanel.VirtualizationModeProperty, System.Windows.Controls.VirtualizationMode.Recycling );

      Loaded += new RoutedEventHandler( Window_Loaded );
    }

    private void Window_Loaded( object sender, RoutedEventArgs e )
    {
      this.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
      this.VerticalAlignment = System.Windows.VerticalAlignment.Center;

      // Move focus to next element (to be first element)
      System.Windows.Input.KeyboardNavigation.SetTabNavigation( this, System.Windows.Input.KeyboardNavigationMode.Local );
      // Queued with BeginInvoke so the focus move runs after Loaded has finished. The Next
      // traversal then lands on the first focusable element, kept within this window by Local tab
      // navigation.
      this.Dispatcher.BeginInvoke( new System.Action( () =>
      {
        if ( IsEntryForm )
          this.MoveFocus( new System.Windows.Input.TraversalRequest( System.Windows.Input.FocusNavigationDirection.Next ) );
      } ) );

      // These handlers are attached on Loaded, so WindowClosed is maintained only for windows that
      // have loaded.
      this.Closed += Window_Closed;
      this.Activated += Window_Activated;
    }

    /// <summary>
    /// Activation resets the flag, so WindowClosed is true only between Closed and any later
    /// activation.
    /// </summary>
    void Window_Activated( object sender, System.EventArgs e )
    {
      WindowClosed = false;
    }
    void Window_Closed( object sender, System.EventArgs e )
    {
      WindowClosed = true;
    }
    private void DefineEvents()
    {
    }
    private void title_MouseLeftButtonDown( object sender, System.Windows.Input.MouseButtonEventArgs e )
    {
      // DragMove returns only when the mouse button is released, so the check below runs once the
      // drag ends and pulls a window dragged above 75 back down to 75.
      this.DragMove();
      if ( this.Top < 75 )
        this.Top = 75;
    }
  }
}
