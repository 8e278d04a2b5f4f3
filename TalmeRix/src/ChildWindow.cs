/*
 * Hosts a form as a WPF dialog window. Setting its own DialogResult stores the value and closes
 * the window. OnClosed then reactivates the owner and, through the dispatcher, removes the window
 * from the first Grid found under the application's main window. Key presses outside View state
 * send F3 and F4 to SaveMe as false and true, and Escape closes the window, asking first on entry
 * forms. When loaded, the window adds an inactive TLoading overlay over its own grid named
 * LayoutRoot. Dispose clears the callbacks and stored data and forces a full garbage collection.
 */
namespace TalmeRix
{
    using System;
    using System.Windows.Controls;
    using Microsoft.Windows.Controls;
    using System.Windows;
    using System.Windows.Input;
    using SL_EAL;

    #region Class_ChildWindow
    public partial class ChildWindow : Window
    {
        #region properties
        public string GUID { get; set; }
        private object DataObject;

        /// <summary>
        /// A non-null value also becomes the DataContext. Null clears only the stored object and
        /// leaves the DataContext as it was, which is what Dispose gets when it assigns null.
        /// </summary>
        public object DataObjectBackUp
        {
            get { return this.DataObject; }
            set
            {
                this.DataObject = value;
                if (value != null)
                {
                    this.DataContext = value;
                }
            }
        }

        public int AddEdit { get; set; }

        public bool DataChanged { get; set; }

        /// <summary>
        /// Gear and ProcessAutomation share ClipBoard's value and View shares Notes', so these
        /// pairs can't be told apart once assigned.
        /// </summary>
        public enum ChildWindowIcon { Add, Edit, Save, Client, Folder, Notes, Email, Gallery, ClipBoard, Gear = ClipBoard, ProcessAutomation = ClipBoard, View = Notes };

        public object ParentObject { get; set; }

        public bool IsSaveAndClose { get; set; }

        public PageOn State { get; set; }

        public string CurrentPageName { get; set; }

        public bool ResetMe { get; set; }

        /// <summary>
        /// When false, OnKeyDown ignores Escape, leaving the window to close some other way.
        /// </summary>
        private bool _HasCloseButtion = true;

        public bool HasCloseButton
        {
            get { return _HasCloseButtion; }
            set { _HasCloseButtion = value; }
        }

        private bool _Maximized = false;
        /// <summary>
        /// Setting true moves the window to 50,20 and makes it 75 px shorter and 45 px narrower
        /// than the main window's actual size, e.g. 800 by 1200 gives 725 by 1155. Setting false
        /// only stores the flag and leaves size and position alone.
        /// </summary>
        public bool IsMaximized
        {
            get
            {
                return this._Maximized;
            }
            set
            {
                this._Maximized = value;

                if (this._Maximized)
                {
                    this.WindowStartupLocation = System.Windows.WindowStartupLocation.Manual;
                    this.Top = 50;
                    this.Left = 20;

                    this.SizeToContent = System.Windows.SizeToContent.Manual;
                    this.Height = System.Windows.Application.Current.MainWindow.ActualHeight - 75;
                    this.Width = System.Windows.Application.Current.MainWindow.ActualWidth - 45;
                }
            }
        }

        /// <summary>
        /// Searched again on every read, in the main window rather than this one, and indexing [0]
        /// assumes at least one Grid is found there.
        /// </summary>
        private System.Windows.Controls.Grid LayoutRoot
        {
            get
            {
                System.Windows.Window w = System.Windows.Application.Current.MainWindow;
                return w.GetChildrenByType<System.Windows.Controls.Grid>()[0];
            }
        }

        private bool _DialogResult = false;

        /// <summary>
        /// Hides Window.DialogResult. Any assignment, false included, closes the window at once, so
        /// this setter is the close path used by OnKeyDown and imgZoom.
        /// </summary>
        public new bool DialogResult
        {
            get
            {
                return this._DialogResult;
            }

            set
            {
                this._DialogResult = value;
                this.WindowClosed = true;
                this.Close();
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            // Also set here so that a close which bypasses the DialogResult setter is marked as
            // well.
            WindowClosed = true;
            if (Owner != null) Owner.Activate();
            // Posted to the dispatcher, so the removal runs after this method and base.OnClosed
            // have returned.
            this.Dispatcher.BeginInvoke(new Action(() => { this.LayoutRoot.Children.Remove(this); }));
            base.OnClosed(e);
        }

        public TLoading LoadingIcon { get; set; }

        #endregion

        #region delegates_and_constructors
        public delegate void ReturnFunction(Object Obj);
        public ReturnFunction ReturnCall;
        public ReturnFunction ReturnCall2;

        /// <summary>
        /// Starts collapsed with State None; ChildWindow_StateChanged makes it visible on any state
        /// other than Minimized.
        /// </summary>
        public ChildWindow()
            : base()
        {
            this.State = PageOn.None;
            this.Visibility = System.Windows.Visibility.Collapsed;
            this.Loaded += new RoutedEventHandler(ChildWindow_Loaded);
            this.StateChanged += new EventHandler(ChildWindow_StateChanged);

        }
        #endregion

        #region methods

        public void SetSize(double H, double W)
        {
            // Switched to Manual so that H and W become the fixed size.
            this.SizeToContent = System.Windows.SizeToContent.Manual;

            this.Height = H;
            this.Width = W;
        }

        private void ChildWindow_StateChanged(object sender, EventArgs e)
        {
            if (this.WindowState == System.Windows.WindowState.Minimized) this.Visibility = System.Windows.Visibility.Collapsed;
            else this.Visibility = System.Windows.Visibility.Visible;
        }

        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.AddLoading();
        }

        private void AddLoading()
        {
            // FindName looks inside this window; the local variable hides the LayoutRoot property,
            // which points into the main window. Without such a grid nothing is added and
            // LoadingIcon stays null.
            Grid LayoutRoot = this.FindName("LayoutRoot") as Grid;

            if (LayoutRoot != null)
            {
                LayoutRoot.SetValue(EnterKeyTraversal.IsEnabledProperty, true);

                LoadingIcon = new TalmeRix.TLoading();
                LoadingIcon.IsActive = false;
                LoadingIcon.Margin = new Thickness(0);
                LoadingIcon.WithoutHeader = true;
                // Spans are count*2+1 so the overlay covers every defined row and column, e.g. 3
                // rows and 2 columns give spans of 7 and 5.
                LoadingIcon.SetValue(Grid.RowSpanProperty, LayoutRoot.RowDefinitions.Count * 2 + 1);
                LoadingIcon.SetValue(Grid.ColumnSpanProperty, LayoutRoot.ColumnDefinitions.Count * 2 + 1);

                LayoutRoot.Children.Add(LoadingIcon);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // In View state F3 and F4 do nothing, and they also do nothing when no SaveMe handler
            // is set.
            if (this.State != PageOn.View)
            {
                if (e.Key == Key.F3)
                {
                    if (SaveMe != null)
                    {
                        SaveMe(false);
                    }
                }
                else if (e.Key == Key.F4)
                {
                    if (this.SaveMe != null)
                    {
                        this.SaveMe(true);
                    }
                }
            }
            if (_HasCloseButtion)
            {
                if (e.Key == Key.Escape)
                {
                    if (IsEntryForm)
                    {
                        // Yes closes the window through DialogResult; No reactivates and refocuses
                        // it so keys come back here.
                        MessageBoxResult msg = Microsoft.Windows.Controls.MessageBox.Show("Want To Close this Window?", "Warning ", MessageBoxButton.YesNo);

                        if (msg == MessageBoxResult.Yes)
                        {
                            ShowActivated = false;
                            DialogResult = false;
                        }
                        else
                        {
                            this.Activate();
                            this.Focus();
                        }
                    }
                    else DialogResult = false;
                }
            }

            // Runs after any close that Escape triggered.
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Cw is not used. A null title keeps the current one, while an empty string clears it.
        /// </summary>
        public void SetCustomTitle(string _Title, ChildWindowIcon Cw)
        {
            if (_Title == null) return;
            this.Title = _Title;
        }
        #endregion

        #region Stmts
        private bool _disposed = false;
        /// <summary>
        /// The first call clears ReturnCall, SaveMe and the stored object, whether it comes from
        /// Dispose or the finalizer, and forces a blocking collection of every generation. Later
        /// calls do nothing because of _disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                if (disposing)
                {
                }

                this.ReturnCall = null;

                this.SaveMe = null;
                this.DataObjectBackUp = null;

                System.GC.Collect(System.GC.MaxGeneration, GCCollectionMode.Forced);
                System.GC.SuppressFinalize(this);
                this._disposed = true;
            }
        }
        public void Dispose()
        {
            this.Dispose(true);
        }
        ~ChildWindow()
        {
            this.Dispose(false);
        }
        #endregion

    }
    #endregion
}
