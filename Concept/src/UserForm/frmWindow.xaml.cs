/*
 * Child window that hosts one TalmeRix.UserControl in LayoutRoot. Hosting, by constructor or by
 * Navigate, gives the control this window as its PlatForm, keeps it in ChildRef and copies its
 * State into the window. A passed TalmeRix.ChildWindow is shown on its own instead of being placed
 * inside. When the window closes, the hosted content is removed from LayoutRoot.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Concept.UserForm
{
    public partial class frmWindow : TalmeRix.ChildWindow
    {
        public TalmeRix.UserControl ChildRef = null;
        public frmWindow() // constructor
        {
            InitializeComponent();
            IsMaximized = false;
        }
        public frmWindow(UIElement Ob)
        {
            InitializeComponent();
            IsMaximized = false;
            IntOperation(Ob);
        }
        public frmWindow(UIElement Ob, bool Maximized)
        {
            InitializeComponent();
            IsMaximized = Maximized;
            IntOperation(Ob);
        }

        void IntOperation(UIElement Ob)
        {
            // Only a TalmeRix.UserControl is added to LayoutRoot and gets the Closed handler;
            // other element types are not placed in the window.
            TalmeRix.UserControl EUC = Ob as TalmeRix.UserControl;
            if (EUC is TalmeRix.UserControl)
            {
                EUC.PlatForm = this;
                ChildRef = EUC;
                State = EUC.State;
                LayoutRoot.Children.Add(Ob);
                Closed += new EventHandler(frmWindow_Closed);
            }

            TalmeRix.ChildWindow ECW = Ob as TalmeRix.ChildWindow;

            if (ECW is TalmeRix.ChildWindow) ECW.Show();
            Loaded += new RoutedEventHandler(frmWindow_Loaded);
            KeyDown += new KeyEventHandler(frmWindow_KeyDown);
        }

        void frmWindow_Loaded(object sender, RoutedEventArgs e)
        {
        }

        void frmWindow_KeyDown(object sender, KeyEventArgs e)
        {
        }

        public void Navigate(UIElement Ob)
        {
            // The current content is dropped first, so the new control replaces the old one.
            LayoutRoot.Children.Clear();

            TalmeRix.UserControl EUC = Ob as TalmeRix.UserControl;
            if (EUC is TalmeRix.UserControl)
            {
                EUC.PlatForm = this;
                ChildRef = EUC;
                State = EUC.State;
                LayoutRoot.Children.Add(Ob);
                Closed += new EventHandler(frmWindow_Closed);
            }
        }

        void frmWindow_Closed(object sender, EventArgs e)
        {
            // The first child is detached as a logical child before clearing, leaving LayoutRoot
            // empty.
            if (LayoutRoot.Children.Count > 0) RemoveLogicalChild(LayoutRoot.Children[0]);
            LayoutRoot.Children.Clear();
        }
    }
}
