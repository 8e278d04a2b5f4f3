/*
 * Builds a start screen that lists the standards stored in the local "OfflineString" database as
 * buttons and rotates a header image through Photo/1.png, 2.png and 3.png. The query and the
 * header label depend on ResourceEntity.Switch, and the product code narrows which standards
 * appear. Each button's Name carries its StandardId, and Btn_Click reads that id back to open the
 * next page in the main Home window. Loaded starts the image rotation and shows Home's analysis
 * button. Unloaded stops the rotation so no storyboard keeps running on a page that is no longer
 * shown.
 */
using TalmeRix.Receiver;
using SL_EAL;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace Concept
{
    public partial class Dashboard : UserControl
    {
        /// <summary>
        /// SQL text built by LoadStandard from the mode and product code; it is read nowhere else
        /// in this class.
        /// </summary>
        string Query = "";
        public enum PageType { Subject = 0, };
        public PageType _PageType { get; set; }
        /// <summary>
        /// Passed unchanged to AssessmentPage from Btn_Click; nothing in this class assigns it, so
        /// it stays empty unless a caller sets it.
        /// </summary>
        public string _Id = "";
        public string FirstBtn = "";
        public string _BackId = "";
        public string _BackId2 = "";
        /// <summary>
        /// Sent to AssessmentPage as its first argument; it is false unless changed elsewhere.
        /// </summary>
        bool _isVideo = false;
        /// <summary>
        /// Number of the next image to show; it starts at 2 because Loaded already displays 1.png.
        /// </summary>
        int i = 2;
        /// <summary>
        /// Storyboard that is currently running, kept so StopRotator can detach its Completed
        /// handler and stop it.
        /// </summary>
        Storyboard _rotator;
        /// <summary>
        /// LoadStandard runs here rather than in Loaded, so the buttons are built once per instance
        /// even if the control is loaded more than once.
        /// </summary>
        public Dashboard()
        {
            InitializeComponent();
            #region Setting up the Images
            this.Loaded += Dashboard_Loaded;
            this.Unloaded += Dashboard_Unloaded;

            LoadStandard();

            #endregion
        }


        private void Dashboard_Loaded(object sender, RoutedEventArgs e)
        {
           
                #region Config Base Directory
            

                // The first picture is set directly, and the rotation only replaces it after the
                // first five-second storyboard completes.
                Image1.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "/Photo//1.png"));



           
            // Invoke runs the delegate synchronously on this control's UI thread, which the
            // storyboard and Image1 require.
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
            {

                imagerotator();

            }));



            // The main window is cast to Home; its btnAnalysis is made visible while this page is
            // shown.
            Concept.Modal.Home oHome = Application.Current.MainWindow as Modal.Home;


            oHome.btnAnalysis.Visibility = Visibility.Visible;
            #endregion
        }
        /// <summary>
        /// Uses a five-second DoubleAnimation from 1 to 1 on Image1's opacity only as a timer, so
        /// the picture never fades. Its Completed event drives the next image change, which chains
        /// one storyboard after another.
        /// </summary>
        private void imagerotator()
        {
            var sb = new System.Windows.Media.Animation.Storyboard();
            sb.SpeedRatio = 5;
            var da = new System.Windows.Media.Animation.DoubleAnimation()
            {
                From = 1,
                To = 1,
                Duration = TimeSpan.FromSeconds((double)5)
            };
            Storyboard.SetTarget(da, Image1);
            Storyboard.SetTargetProperty(da, new PropertyPath(UIElement.OpacityProperty));
            var storyboard = new Storyboard();
            storyboard.Children.Add(da);
            // Clears any earlier storyboard before storing the new one, so only one Completed
            // chain drives the images at a time.
            StopRotator();
            storyboard.Completed += Sb_Completed;
            _rotator = storyboard;
            storyboard.Begin();
        }
        /// <summary>
        /// Detaching the handler before Stop keeps a stopped storyboard from firing Sb_Completed
        /// and restarting the chain; setting null makes repeated calls harmless.
        /// </summary>
        private void StopRotator()
        {
            if (_rotator != null)
            {
                _rotator.Completed -= Sb_Completed;
                _rotator.Stop();
                _rotator = null;
            }
        }
        /// <summary>
        /// Shows image i, then advances and wraps i. Starting from i = 2, the loads are 2.png (i
        /// becomes 3), 3.png (i becomes 4, which is over 3, so it resets to 1), then 1.png (i
        /// becomes 2). This gives the repeating order 1, 2, 3.
        /// </summary>
        private void Sb_Completed(object sender, EventArgs e)
        {
            var url = String.Format(AppDomain.CurrentDomain.BaseDirectory + "/Photo//{0}.png", i.ToString());
            i++;
            if (i > 3)
            {
                i = 1;
            }
            Image1.Source = new BitmapImage(new Uri(url));
            imagerotator();

        }


        /// <summary>
        /// Queries the standards, builds one styled button per row, and places the buttons in
        /// panels in groups of four. It then sets the header text for the current mode. In "mcq"
        /// mode only standards with a non-empty DBPath are listed, because those have an exam
        /// database to open.
        /// </summary>
        void LoadStandard()
        {
            TalmeRix.Receiver.ADO client = new TalmeRix.Receiver.ADO("OfflineString");
            if (ResourceEntity.Switch == "mcq")
                Query = "select * from StandardMaster where StandardId in (select StandardId from Subject where PWKey in (" + eProjectLib.ResourceEntity.CurrentClient.ProductCode + ")) and ISNULL(DBPath,'') <> '' order by OrderNo";
            else
                Query = "select * from StandardMaster Where StandardId in (select StandardId from Subject where PWKey in (" + eProjectLib.ResourceEntity.CurrentClient.ProductCode + ")) order by OrderNo";
            // A product code of "0" or null drops the Subject filter, so every standard is listed
            // in OrderNo order.
            if (eProjectLib.ResourceEntity.CurrentClient.ProductCode == "0" || eProjectLib.ResourceEntity.CurrentClient.ProductCode == null)
            {
                Query = "select * from StandardMaster order by OrderNo";
            }
            WorkCompleted Result = client.ExecuteDataSet(new System.Collections.Generic.List<EAL>(), Query, TalmeRix.QueryFormat.SQL);

            // On an error, or when the result is not a ListCollectionView, no buttons are created,
            // but the label below is still set.
            if (!Result.HasError)
            {
                ListCollectionView oList = Result.Result as ListCollectionView;
                if (oList != null)
                {
                    int i = 0;
                    foreach (var item in oList)
                    {

                        Button clickbutton = new Button();
                        // Btn_Click recovers the StandardId by removing "btn", so the id is kept
                        // in the Name. The prefix also keeps the name starting with a letter,
                        // which WPF requires for Name.
                        clickbutton.Name = "btn" + SelfDataObject.GetFieldValue(item, "StandardId").ToStringE();
                        Style style = this.FindResource("StandardButton") as Style;
                        clickbutton.Style = style;
                        clickbutton.HorizontalContentAlignment = HorizontalAlignment.Center;
                        clickbutton.VerticalContentAlignment = VerticalAlignment.Center;
                        clickbutton.VerticalAlignment = VerticalAlignment.Center;
                        clickbutton.HorizontalAlignment = HorizontalAlignment.Stretch;
                        clickbutton.Width = 190;
                        clickbutton.Height = 65;
                        clickbutton.Margin = new System.Windows.Thickness(3,3,3,3);
                        TextBlock tb = new TextBlock();
                        tb.TextWrapping = TextWrapping.Wrap;
                        tb.FontSize = 20;
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.Text = SelfDataObject.GetFieldValue(item, "StandardName").ToStringE();
                        tb.FontFamily = this.FindResource("ControlTitleBigFontFamily") as FontFamily;
                        clickbutton.Content = tb;
                        clickbutton.Cursor = Cursors.Hand;
                        clickbutton.Click += Btn_Click;

                     
                        // Rows go to panels in order by position. Indexes 0–3 go to panel1, 4–7 to
                        // panel2, and so on up to 16–19 in panel5, with every row from index 20 on
                        // in panel6. For example, the tenth row (i = 9) lands in panel3.
                        if (i < 4)
                        {
                            panel1.Children.Add(clickbutton);
                        }
                        else if (i < 8)
                        {
                            panel2.Children.Add(clickbutton);
                        }
                        else if (i < 12)
                        {
                            panel3.Children.Add(clickbutton);
                        }
                        else if (i < 16)
                        {
                            panel4.Children.Add(clickbutton);
                        }
                        else if (i < 20)
                        {
                            panel5.Children.Add(clickbutton);
                        }
                        else
                        {
                            panel6.Children.Add(clickbutton);
                        }
                        i++;
                    }
                }
            }


            // Modes other than these three leave tbLable's text as it is.
            if (ResourceEntity.Switch == "mcq")
            {
                tbLable.Text = "Select MCQ Standard";
            }

            else if (ResourceEntity.Switch == "animation")
            {
                tbLable.Text = "Play Animation";
            }
            else if (ResourceEntity.Switch == "assignment")
            {
                tbLable.Text = "Assignment";
            }


        }


        /// <summary>
        /// Shows Home's loading overlay and disables this control before creating the next page. In
        /// "animation" and "assignment" modes it opens AssessmentPage for the clicked standard, and
        /// in "mcq" mode it opens frmExamHome.
        /// </summary>
        void Btn_Click(object sender, RoutedEventArgs e)
        {

            Concept.Modal.Home oHome = Application.Current.MainWindow as Modal.Home;
            oHome.ucLoading.Visibility = Visibility.Visible;

            oHome.ucLoading.LoadHeader = "Loading...";
            oHome.ucLoading.LoadMessage = "Please Wait.. !!";
            this.IsEnabled = false;
            if (ResourceEntity.Switch == "animation")
            {
                Button stParams = sender as Button;
                if (stParams != null)
                {
                    if (oHome != null)
                    {
                        // For example, a button named "btn12" yields the id "12".
                        string id = stParams.Name.Replace("btn", "").Trim();

                        oHome.PageSwitcher(new AssessmentPage(_isVideo, AssessmentPage.PageType.Subject, id, _Id, ""));

                    }
                }
            }
            else if (ResourceEntity.Switch == "assignment")
            {
                Button stParams = sender as Button;
                if (stParams != null)
                {
                    if (oHome != null)
                    {
                        string id = stParams.Name.Replace("btn", "").Trim();

                        oHome.PageSwitcher(new AssessmentPage(_isVideo, AssessmentPage.PageType.Subject, id, _Id, ""));

                    }
                }
            }
            else if (ResourceEntity.Switch == "mcq")
            {
                Button stParams = sender as Button;
                if (stParams != null)
                {
                    if (oHome != null)
                    {
                        string id = stParams.Name.Replace("btn", "").Trim();

                        // frmExamHome receives only the standard id and looks up the rest of the
                        // standard's details itself.
                        oHome.PageSwitcher(new frmExamHome(id));

                    }
                }


            }

        }


        /// <summary>
        /// Stops the timer chain when the page leaves the tree, so the completed storyboard does
        /// not keep swapping images.
        /// </summary>
        void Dashboard_Unloaded(object sender, RoutedEventArgs e)
        {
            StopRotator();

        }
    }
}
