/*
 * Base class for forms that sit inside a ChildWindow, held in PlatForm. Title, FirstElement, the
 * entry-form flag, size and DialogResult go to that host when it is set; otherwise they stay on
 * this control or are dropped. When loaded, the control adds a TLoading overlay to its own
 * LayoutRoot grid and then, through the dispatcher, focuses FirstElement. PlatForm should be
 * assigned before Title, FirstElement or DialogResult, because those setters copy to the host only
 * at the moment they run. OnKeyDown maps F3 and F4 to SaveMe outside View state.
 */
namespace TalmeRix
{
    using System;
    using System.Windows.Controls;
    using System.Windows;
    using Microsoft.Windows.Controls;
    using System.Windows.Input;
    using SL_EAL;

    #region UserControlActual
    /// <summary>
    /// This name hides the WPF UserControl inside TalmeRix, so the base class is written fully
    /// qualified.
    /// </summary>
    public class UserControl : System.Windows.Controls.UserControl
    {
        #region Events_and_variables
        public delegate void CloseControl(Object ob);
        public delegate void ReturnFunction(Object Obj);
        /// <summary>
        /// OnKeyDown passes true for F4, save and close, and false for F3, save only.
        /// </summary>
        public delegate void SaveFunction(bool IsSaveAndClose);

        private PageOn _State = PageOn.None;
        public UserControl.CloseControl Closed;
        public UserControl.ReturnFunction ReturnCall;
        public UserControl.SaveFunction SaveMe;
        /// <summary>
        /// Typed as object so it can hold any of the control kinds that SetFoucs checks.
        /// </summary>
        private object _FirstElement = null;
        #endregion

        public TLoading LoadingIcon = null;

        #region Properties
        public PageOn State
        {
            get { return this._State; }
            set { this._State = value; }
        }

        public ChildWindow PlatForm { get; set; }

        public bool ResetMe { get; set; }

        public object ParentControl { get; set; }

        public bool DataChanged { get; set; }

        public bool IsEntryForm { get; set; }

        public int AddEdit { get; set; }

        public bool UnderSave { get; set; }

        public object FirstElement
        {
            get { return this._FirstElement; }
            // Any assignment, null included, marks this control and its host as an entry form,
            // which makes the host's Escape ask before closing.
            set
            {
                _FirstElement = value;
                this.IsEntryForm = true;

                if (PlatForm != null)
                {
                    PlatForm.FirstElement = value;
                    PlatForm.IsEntryForm = true;
                }
            }
        }

        private bool _Maximized = false;
        /// <summary>
        /// Uses the main window's Height and Width, minus 125 and 45: 900 by 1400 gives 775 by
        /// 1355, applied to the host if there is one, else to this control. Setting false keeps the
        /// current size.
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
                    if (this.PlatForm != null)
                    {
                        this.PlatForm.Height = System.Windows.Application.Current.MainWindow.Height - 125;
                        this.PlatForm.Width = System.Windows.Application.Current.MainWindow.Width - 45;
                    }
                    else
                    {
                        this.Height = System.Windows.Application.Current.MainWindow.Height - 125;
                        this.Width = System.Windows.Application.Current.MainWindow.Width - 45;
                    }
                }
            }
        }

        /// <summary>
        /// Write-only. Without a host nothing happens; with one, the host window closes.
        /// </summary>
        public bool DialogResult
        {
            set
            {
                if (PlatForm != null) PlatForm.DialogResult = value;
            }
        } 
        #endregion

        #region Constructor

        public UserControl()
            : base()
        {
            // AddEdit starts at 0 and ResetMe at true.
            this.AddEdit = 0;
            this.ResetMe = true;
            this.Loaded += new RoutedEventHandler(UserControl_Loaded);
        }
        #endregion

        #region methods

        /// <summary>
        /// Builds the same inactive overlay as ChildWindow.AddLoading, with spans of count*2+1, but
        /// without enabling Enter-key traversal.
        /// </summary>
        private void AddLoading()
        {
            Grid LayoutRoot = this.FindName("LayoutRoot") as Grid;

            if (LayoutRoot != null)
            {
                LoadingIcon = new TalmeRix.TLoading();
                LoadingIcon.IsActive = false;
                LoadingIcon.WithoutHeader = true;
                LoadingIcon.Margin = new Thickness(0);

                LoadingIcon.SetValue(Grid.RowSpanProperty, LayoutRoot.RowDefinitions.Count * 2 + 1);
                LoadingIcon.SetValue(Grid.ColumnSpanProperty, LayoutRoot.ColumnDefinitions.Count * 2 + 1);

                LayoutRoot.Children.Add(LoadingIcon);
            }
        }
        #endregion

        #region EventHandlers

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.AddLoading();

            // Posted rather than called directly, so focusing happens after Loaded and the overlay
            // insertion have finished.
            Action action = delegate() { this.SetFoucs(); };
            this.Dispatcher.BeginInvoke(action);
        }
        #endregion

        #region Stuff_two_manage
        private string _Title;

        /// <summary>
        /// The prefix comes from State at the moment of assignment, so State should be set first.
        /// For example, Edit plus "Client" shows "Edit Client" with the Edit icon, while None shows
        /// just "Client". Only the raw value is stored and returned.
        /// </summary>
        public string Title
        {
            get { return _Title; }
            set
            {
                if (this.PlatForm != null)
                {
                    string TitleStr = "";
                    ChildWindow.ChildWindowIcon img = ChildWindow.ChildWindowIcon.Save;
                    switch (this.State)
                    {
                        case PageOn.Add:
                            TitleStr = "Add "; img = ChildWindow.ChildWindowIcon.Add;
                            break;
                        case PageOn.Edit:
                            TitleStr = "Edit "; img = ChildWindow.ChildWindowIcon.Edit;
                            break;
                        case PageOn.View:
                            TitleStr = "View "; img = ChildWindow.ChildWindowIcon.Notes;
                            break;
                        case PageOn.Delete:
                            TitleStr = "Delete "; img = ChildWindow.ChildWindowIcon.Save;
                            break;
                    }

                    this.PlatForm.SetCustomTitle(TitleStr + value, img);
                }

                _Title = value;
            }
        }

        /// <summary>
        /// Only DatePicker, TextBox, AutoCompleteBox and Button get focus; other types are left
        /// alone.
        /// </summary>
        private void SetFoucs()
        {
            if (this.FirstElement == null) return;

            if (this.FirstElement is DatePicker) (this.FirstElement as DatePicker).Focus();
            if (this.FirstElement is TextBox) (this.FirstElement as TextBox).Focus();
            if (this.FirstElement is AutoCompleteBox) (this.FirstElement as AutoCompleteBox).Focus();
            if (this.FirstElement is Button) (this.FirstElement as Button).Focus();
        }

        /// <summary>
        /// Declared without override, so WPF key routing never calls it; it runs only when code
        /// calls it directly.
        /// </summary>
        public void OnKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            if (this.State != PageOn.View)
            {
                if (e.Key == System.Windows.Input.Key.F3)
                {
                    if (SaveMe != null)
                    {
                        SaveMe(false);
                    }
                }
                else if (e.Key == System.Windows.Input.Key.F4)
                {
                    if (this.SaveMe != null)
                    {
                        this.SaveMe(true);
                    }
                }
            }

            if (e.Key == System.Windows.Input.Key.Escape)
            {
                if (this.Closed != null)
                {
                }
            }
        }


        #endregion

        #region Statements
        private bool _disposed = false;
        /// <summary>
        /// Setting FirstElement to null goes through its setter, which also sets IsEntryForm and
        /// clears the host's FirstElement if PlatForm is still set. PlatForm itself is kept.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                if (disposing) { }

                this.ParentControl = null;
                this.ReturnCall = null;
                this.SaveMe = null;
                this.Closed = null;
                this.FirstElement = null;

                System.GC.SuppressFinalize(this);
                this._disposed = true;
            }
        }
        public void Dispose()
        {
            this.Dispose(true);
        }
        ~UserControl()
        {
            this.Dispose(false);
        }
        #endregion
    } 
    #endregion
}
