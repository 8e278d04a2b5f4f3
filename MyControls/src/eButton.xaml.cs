/*
 * A user control that shows a caption and an image, with the image's look chosen from named styles
 * in the control's own resources and an optional hover highlight. ButtonName, StyleName, FontColor
 * and RemoveMouseOverEffect are read once, in the Loaded handler, so changing them later has no
 * visible effect unless ChangeButtonName or ChangeButtonImage is called directly. When hover is
 * enabled, the enter, leave and lost-focus handlers swap the backgrounds of bdrNew and stkNew and
 * the caption colour, and leave and lost focus restore FontColor.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace MyControls
{
    public partial class eButton : UserControl
    {
        /// <summary>
        /// Backing field for RemoveMouseOverEffect. It defaults to false, so the hand cursor and
        /// hover handlers are attached unless the property is set to true before Loaded fires.
        /// </summary>
        private Boolean eMouseEffect = false;

        public string ButtonName { get; set; }

        public Boolean RemoveMouseOverEffect
        {
            get { return eMouseEffect; }
            set { eMouseEffect = value; }
        }

        public eButtonStyle StyleName { get; set; }
        public Brush FontColor { get; set; }

        /// <summary>
        /// Each value is turned into a resource style key by ChangeButtonImage. Undo and File have
        /// no case there, so they get DefaultButton.
        /// </summary>
        public enum eButtonStyle
        {
            Add = 0, Edit, Refresh, Delete, Mail, RecycleBin, Undo, Save, Back, Client,
            File, Browser, Xp, Master, Chart, Notes, Restore, FullScreen, HalfScreen, GoRight,
            Gallery, Excel, Print, Priview, Exit,Advance
           
        };

        public enum ButtonOpperation
        {
            None = 0, Add,Edit,View,Delete,CSV
        };

        public ButtonOpperation ButtonFor { get; set; }


        public eButton()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(eButton_Loaded);
        }

        /// <summary>
        /// If FontColor was not supplied, the caption keeps its XAML foreground, but FontColor is
        /// set to white. That white is what the leave and lost-focus handlers later assign to the
        /// caption.
        /// </summary>
        void eButton_Loaded(object sender, RoutedEventArgs e)
        {
            ChangeButtonName(ButtonName);
            ChangeButtonImage(StyleName);
            if (FontColor != null)
            {
                txtNew.Foreground = FontColor;
            }
            else
            {
                FontColor = new SolidColorBrush(Colors.White);
            }
            if (!eMouseEffect)
            {
                this.Cursor = System.Windows.Input.Cursors.Hand;
                bdrNew.MouseLeave += new System.Windows.Input.MouseEventHandler(bdrNew_MouseLeave);
                bdrNew.MouseEnter += new System.Windows.Input.MouseEventHandler(bdrNew_MouseEnter);
                bdrNew.LostFocus += new RoutedEventHandler(bdrNew_LostFocus);
            }
        }

        /// <summary>
        /// Resets the look the same way the mouse-leave handler does, so a focus change also clears
        /// a hover highlight.
        /// </summary>
        private void bdrNew_LostFocus(object sender, RoutedEventArgs e)
        {
            bdrNew.Background = new SolidColorBrush(Colors.Transparent);
            stkNew.Background = bdrNew.Background;
            txtNew.Foreground = FontColor;
        }

        public void ChangeButtonName(string NewButtonName)
        {
            txtNew.Text = NewButtonName;
        }

        /// <summary>
        /// Maps the enum to a style key. Back and Exit share ExitButton, and Browser and Xp use the
        /// keys ie and xp.
        /// </summary>
        public void ChangeButtonImage(eButtonStyle NewButtonImage)
        {

            string style = "DefaultButton";
            switch (NewButtonImage)
            {
                case eButtonStyle.Add:
                    style = "NewButton";  
                    break;
                case eButtonStyle.Edit:
                    style = "EditButton"; 
                    break;
                case eButtonStyle.Delete:
                    style = "DeleteButton"; 
                    break;
                case eButtonStyle.Refresh:
                    style = "RefreshButton"; 
                    break;
                case eButtonStyle.RecycleBin:
                    style = "RecycleBin";  
                    break;
                case eButtonStyle.Restore:
                    style = "Restore";   
                    break;
                case eButtonStyle.Mail:
                    style = "Mail";   
                    break;
                case eButtonStyle.Back:
                    style = "ExitButton"; 
                    break;
                case eButtonStyle.GoRight:
                    style = "GoRight"; 
                    break;
                case eButtonStyle.Browser:
                    style = "ie";    
                    break;
                case eButtonStyle.Xp:
                    style = "xp";    
                    break;
                case eButtonStyle.Master:
                    style = "Master";  
                    break;
                case eButtonStyle.Save:
                    style = "Save";   
                    break;
                case eButtonStyle.Client:
                    style = "Client";   
                    break;
                case eButtonStyle.Gallery:
                    style = "Gallery";
                    break;
                case eButtonStyle.Excel:
                    style = "Excel"; 
                    break;
                case eButtonStyle.Notes:
                    style = "Notes";   
                    break;
                case eButtonStyle.Print:
                    style = "Print";   
                    break;
                case eButtonStyle.Priview:
                    style = "Priview";   
                    break;
                case eButtonStyle.Exit:
                    style = "ExitButton";   
                    break;
                case eButtonStyle.HalfScreen:
                    style = "HalfScreen";   
                    break;
                case eButtonStyle.FullScreen:
                    style = "FullScreen";   
                    break;
                case eButtonStyle.Chart:
                    style = "Chart";   
                    break;
                case eButtonStyle.Advance:
                    style = "Advance";   
                    break;
                default:
                    style = "DefaultButton";   
                    break;

            }

            // The key is looked up in this control's own Resources dictionary only, so every key
            // used above must be defined there.
            newimage.Style = (Style)this.Resources[style];

        }

        void bdrNew_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            bdrNew.Background = new SolidColorBrush(Colors.Transparent);
            stkNew.Background = bdrNew.Background;
            txtNew.Foreground = FontColor;
        }

        /// <summary>
        /// The border and the stack panel get the same brush instance, and the caption turns black
        /// so it stays readable on the hover brush.
        /// </summary>
        void bdrNew_MouseEnter(object sender, MouseEventArgs e)
        {
            bdrNew.Background = (Brush)this.Resources["ImageButtonHoverBrush"];
            stkNew.Background = bdrNew.Background;
            txtNew.Foreground = new SolidColorBrush(Colors.Black);
        }
    }
}
