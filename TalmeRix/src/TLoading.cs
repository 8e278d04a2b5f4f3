/*
 * A centred loading panel whose header and message text go straight to its XAML elements, so
 * InitializeComponent must run before any of these properties are used. IsActive shows or
 * collapses the panel. WithoutHeader switches between a bordered white box with a header row and a
 * bare, transparent one.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace TalmeRix
{
    public partial class TLoading : System.Windows.Controls.UserControl
    {        
        private bool _WithoutHeader = false;

        public TLoading()
        {
            InitializeComponent();
            this.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            this.VerticalAlignment = System.Windows.VerticalAlignment.Center;
        }

        public string LoadHeader
        {
            get { return this.tbHeader.Text.ToString(); }
            set { this.tbHeader.Text = value; }
        }

        public string LoadMessage
        {
            get { return this.lblMsg.Text.ToString(); }
            set { this.lblMsg.Text = value; }
        }

        /// <summary>
        /// Only Visible counts as active; a panel set to Hidden elsewhere reads as false.
        /// </summary>
        public bool IsActive
        {
            set
            {
                if (value)
                    this.Visibility = Visibility.Visible;
                else
                    this.Visibility = Visibility.Collapsed;               
            }
            get
            {
                if (this.Visibility == Visibility.Visible)
                    return true;
                else
                    return false;
            }
        }

        public bool WithoutHeader
        {
            get { return _WithoutHeader; }
            set
            {
                _WithoutHeader = value;
                if (_WithoutHeader == true)
                {
                    // A zero-height first row together with the collapsed content panel removes
                    // the header area, and the zero border and transparent background leave just
                    // the remaining content showing.
                    this.gdMainGrid.RowDefinitions[0].Height = new GridLength(0);
                    this.stkContent.Visibility = Visibility.Collapsed;
                    this.brdMainBorder.BorderThickness = new Thickness(0);
                    this.brdMainBorder.Background = new SolidColorBrush(Colors.Transparent);
                }
                else
                {
                    // These values bring back the default look: a 35-pixel header row, a 2-pixel
                    // border and a white background.
                    this.gdMainGrid.RowDefinitions[0].Height = new GridLength(35);
                    this.stkContent.Visibility = Visibility.Visible;
                    this.brdMainBorder.BorderThickness = new Thickness(2);
                    this.brdMainBorder.Background = new SolidColorBrush(Colors.White);
                }
            }
        }
    }
}
