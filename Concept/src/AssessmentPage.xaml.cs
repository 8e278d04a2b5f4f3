/*
 * Builds one level of a Standard, Subject, Chapter, Topic drill-down menu as panels of generated
 * buttons, then opens a video player or a PDF viewer for a chosen topic. Each level is a fresh
 * AssessmentPage that Modal.Home.PageSwitcher swaps in: the constructor stores the level and ids,
 * and the Loaded handler chooses Load methods from the level, which query the OfflineString
 * database through ADO and fill the panelN containers. A clicked button's Name carries its row id,
 * which Btn_Click strips out and passes down as the next page's _Id while the current _Id shifts
 * into _BackId and _BackId2, so Back can rebuild the parent level. The _isVideo flag travels along
 * every step and decides which topics are listed, whether a topic opens as a video or a document,
 * and which file is downloaded first when it is not yet under the application's base directory.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using eProjectLib;
using TalmeRix.Receiver;
using TalmeRix;
using Button = System.Windows.Controls.Button;
using Window = System.Windows.Window;
using SL_EAL;
using Concept.UserForm;
using System.Diagnostics;
using Microsoft.Win32;
using Concept.Controls;

namespace Concept
{
    /// <summary>
    /// Interaction logic for AssessmentPage.xaml
    /// </summary>
    public partial class AssessmentPage : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// The four menu levels in drill-down order; the level sets the heading text, which Load
        /// method fills the panels, and what a click or Back does.
        /// </summary>
        public enum PageType{Standard,Subject,Chapter,Topic};
        public PageType _PageType { get; set; }
        /// <summary>
        /// Id of the parent row whose children this page lists: a StandardId on a Subject page, a
        /// SubjectId on a Chapter page, a ChapterId on a Topic page. LoadStandard does not read it.
        /// </summary>
        public string _Id = "";
        public string FirstBtn = "";
        /// <summary>
        /// Id one level above _Id, kept so Back can rebuild the parent page; on a Topic page it
        /// holds the SubjectId.
        /// </summary>
        public string _BackId = "";
        /// <summary>
        /// Id two levels above _Id; a Topic page stores the StandardId here and hands it back as
        /// the Chapter page's _BackId when going back.
        /// </summary>
        public string _BackId2 = "";
        /// <summary>
        /// True lists topics as videos and opens frmPlayer on click; false lists only topics with a
        /// ThumbPath and opens that file in frmPDFViewer.
        /// </summary>
        private bool _isVideo = true;
        /// <summary>
        /// Arguments are stored as given; Btn_Click and BtnBack_Click build each new page by
        /// passing the target level, the id to list under and the ids above it.
        /// </summary>
        public AssessmentPage(bool isVideo,PageType P = PageType.Standard,string Id = "",string BackId = "" ,string BackId2 = "")
        {
            InitializeComponent();
            
            _PageType = P;
            _Id = Id;
            _BackId = BackId;
            _BackId2 = BackId2;
            _isVideo = isVideo;

            if (P == PageType.Standard)
            {
                tbLable.Text = "Select Standard";
            }
            if (P == PageType.Subject)
            {
                tbLable.Text = "Select Subject";
            }
            else if (P == PageType.Chapter)
            {
                tbLable.Text = "Select Chapter";
            }
            else if (P == PageType.Topic)
            {
                tbLable.Text = "List Of Topic";
            }

            // Loading waits for Loaded, so the queries run once the page is shown and the main
            // window's loading indicator can be hidden at the same time.
            this.Loaded += new RoutedEventHandler(AssessmentPage_Loaded);
            btnBack.Click += new RoutedEventHandler(BtnBack_Click);
            ItemGrid.KeyDown += new KeyEventHandler(ItemGrid_KeyDown);
            this.KeyDown += new KeyEventHandler(AssessmentPage_KeyDown);
        }

        /// <summary>
        /// Rebuilds the parent level from the stored ids, e.g. a Topic page with _Id=C, _BackId=J,
        /// _BackId2=S becomes a Chapter page with _Id=J, _BackId=S, and a Subject page returns to
        /// Dashboard. A Standard page matches no branch, so Back does nothing there. sender and e
        /// are never read, which lets the Escape handlers pass null.
        /// </summary>
        void BtnBack_Click(object sender, RoutedEventArgs e)
        {
            Modal.Home M = Application.Current.MainWindow as Modal.Home;

            if (_PageType == PageType.Topic)
            {
                M.PageSwitcher(new AssessmentPage(_isVideo, PageType.Chapter, _BackId, _BackId2));
            }
            if (_PageType == PageType.Chapter)
            {
                M.PageSwitcher(new AssessmentPage(_isVideo, PageType.Subject, _BackId, _BackId2));
            } 
            if (_PageType == PageType.Subject)
            {
                M.PageSwitcher(new Dashboard());
            } 
        }

        /// <summary>
        /// Escape pressed anywhere on the page acts like the Back button.
        /// </summary>
        void AssessmentPage_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                BtnBack_Click(null, null);
            }
        }

        /// <summary>
        /// Escape pressed while focus is inside ItemGrid also goes back.
        /// </summary>
        void ItemGrid_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                BtnBack_Click(null,null);
            }
        }

        /// <summary>
        /// Lists standards as buttons in OrderNo order. With any product code other than 0, only
        /// standards that have a Subject whose PWKey is in ProductCode are kept; ProductCode is
        /// pasted into the IN clause as it stands, so it must already read as a SQL list.
        /// </summary>
        void LoadStandard()
        {
            ADO Ado = new ADO("OfflineString");
            String SQry = "select * from StandardMaster where StandardId in (select StandardId from Subject where PWKey in (" + eProjectLib.ResourceEntity.CurrentClient.ProductCode + ")) order by OrderNo";
            if (eProjectLib.ResourceEntity.CurrentClient.ProductCode == "0")
            {
                SQry = "select * from StandardMaster order by OrderNo";
            }
            // The parameter list is empty because all values are already in the SQL text. On an
            // error, or when Result is not a ListCollectionView, no buttons are added and the
            // panels stay empty.
            WorkCompleted wc = Ado.ExecuteDataSet(new List<EAL>(), SQry, QueryFormat.SQL);

            if (!wc.HasError)
            {
                ListCollectionView lst = wc.Result as ListCollectionView;
                if (lst != null)
                {
                    int Icount = 0;
                    foreach (var item in lst)
                    {
                        Button btn = new Button();
                        // The StandardId travels in the button Name; Btn_Click recovers it from
                        // there, so Name is the only link between a button and its row.
                        btn.Name = "btn" + SelfDataObject.GetFieldValue(item, "StandardId").ToStringE();
                        // FindResource throws when the key is found neither in this control's nor
                        // the application's resources, so StandardButton and
                        // ControlTitleBigFontFamily must be defined for any button to appear.
                        Style style = this.FindResource("StandardButton") as Style;
                        btn.Style = style;
                        btn.HorizontalContentAlignment = HorizontalAlignment.Center;
                        btn.VerticalContentAlignment = VerticalAlignment.Center;
                        btn.VerticalAlignment = VerticalAlignment.Center;
                        btn.HorizontalAlignment = HorizontalAlignment.Stretch;
                        btn.Width = 190;
                        btn.Height = 65;
                        btn.Margin = new Thickness(2,2,2,2);


                        TextBlock tb = new TextBlock();
                        tb.TextWrapping = TextWrapping.Wrap;
                        tb.FontSize = 20;
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.Text = SelfDataObject.GetFieldValue(item, "StandardName").ToStringE();
                        tb.FontFamily = this.FindResource("ControlTitleBigFontFamily") as FontFamily;
                        btn.Content = tb;

                        btn.Cursor = Cursors.Hand;
                        btn.Click += new RoutedEventHandler(Btn_Click);

                        // Six buttons per panel: rows 0-5 go to panel1, 6-11 to panel2, 12-17 to
                        // panel3, 18-23 to panel4, and every row from 24 on goes to panel5 however
                        // many there are, e.g. row 13 lands in panel3.
                        if (Icount < 6)
                        {
                            panel1.Children.Add(btn);
                        }
                        else if (Icount < (6 * 2))
                        {
                            panel2.Children.Add(btn);
                        }
                        else if (Icount < (6 * 3))
                        {
                            panel3.Children.Add(btn);
                        }
                        else if (Icount < (6 * 4))
                        {
                            panel4.Children.Add(btn);
                        }
                        else
                        {
                            panel5.Children.Add(btn);
                        }
                        Icount++;
                    }
                }
            }
        }

        /// <summary>
        /// Lists the subjects of the standard held in _Id, six per panel as in LoadStandard. Single
        /// quotes in the id are doubled so it stays one SQL literal, e.g. a'b becomes a''b. Product
        /// code 0 drops the PWkey filter, the same rule as for standards.
        /// </summary>
        void LoadSubject()
        {
            string sQry = "select * from Subject where StandardId = '" + _Id.Replace("'", "''") + "' and PWkey in (" + eProjectLib.ResourceEntity.CurrentClient.ProductCode + ") order by OrderNo";
            if (eProjectLib.ResourceEntity.CurrentClient.ProductCode == "0")
            {
                sQry = "select * from Subject where StandardId = '" + _Id.Replace("'", "''") + "' order by OrderNo";
            }
            ADO Ado = new ADO("OfflineString");
            WorkCompleted wc = Ado.ExecuteDataSet(new List<EAL>(), sQry, QueryFormat.SQL);

            if (!wc.HasError)
            {
                ListCollectionView lst = wc.Result as ListCollectionView;
                if (lst != null)
                {
                    int Icount = 0;
                    foreach (var item in lst)
                    {
                        Button btn = new Button();
                        btn.Name = "btn" + SelfDataObject.GetFieldValue(item, "SubjectId").ToStringE();
                        Style style = this.FindResource("StandardButton") as Style;
                        btn.Style = style;
                        btn.HorizontalContentAlignment = HorizontalAlignment.Center;
                        btn.VerticalContentAlignment = VerticalAlignment.Center;
                        btn.VerticalAlignment = VerticalAlignment.Center;
                        btn.HorizontalAlignment = HorizontalAlignment.Stretch;
                        btn.Width = 190;
                        btn.Height = 65;
                        btn.Margin = new Thickness(2, 2, 2, 2);


                        TextBlock tb = new TextBlock();
                        tb.TextWrapping = TextWrapping.Wrap;
                        tb.FontSize = 20;
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.Text = SelfDataObject.GetFieldValue(item, "SubjectName").ToStringE();
                        tb.FontFamily = this.FindResource("ControlTitleBigFontFamily") as FontFamily;
                        btn.Content = tb;

                        btn.Cursor = Cursors.Hand;
                        btn.Click += new RoutedEventHandler(Btn_Click);

                        if (Icount < 6)
                        {
                            panel1.Children.Add(btn);
                        }
                        else if (Icount < (6 * 2))
                        {
                            panel2.Children.Add(btn);
                        }
                        else if (Icount < (6 * 3))
                        {
                            panel3.Children.Add(btn);
                        }
                        else if (Icount < (6 * 4))
                        {
                            panel4.Children.Add(btn);
                        }
                        else
                        {
                            panel5.Children.Add(btn);
                        }
                        Icount++;
                    }
                }
            }
        }

        /// <summary>
        /// Lists the topics of the chapter held in _Id, four buttons per panel over ten panels.
        /// </summary>
        void LoadTopic()
        {
            string sQry = "";
            sQry = "select * from Topic where ChapterId = '" + _Id.Replace("'", "''") + "' order by OrderNo";
                
            // Document mode keeps only topics whose ThumbPath is neither NULL nor empty, since a
            // click in that mode opens the ThumbPath file.
            if (!_isVideo)
            {
                sQry = "select * from Topic where ChapterId = '" + _Id.Replace("'", "''") + "' and ISNULL(ThumbPath,'') <> '' order by OrderNo";
            }

            ADO Ado = new ADO("OfflineString");
            WorkCompleted wc = Ado.ExecuteDataSet(new List<EAL>(), sQry, QueryFormat.SQL);

            if (!wc.HasError)
            {
                ListCollectionView lst = wc.Result as ListCollectionView;
                if (lst != null)
                {
                    for(int i=0;i<lst.Count;i++)
                    {
                        object item = lst.GetItemAt(i);

                        Button btn = new Button();
                        btn.Name = "btn" + SelfDataObject.GetFieldValue(item, "TopicId").ToStringE();
                        Style style = this.FindResource("StandardButton") as Style;
                        btn.Style = style;
                        btn.HorizontalContentAlignment = HorizontalAlignment.Center;
                        btn.VerticalContentAlignment = VerticalAlignment.Center;
                        btn.VerticalAlignment = VerticalAlignment.Center;
                        btn.HorizontalAlignment = HorizontalAlignment.Stretch;
                        btn.Width = 300;
                        btn.Height = 50;
                        btn.Margin = new Thickness(2, 2, 2, 2);

                        StackPanel stack = new StackPanel();
                        TextBlock tb = new TextBlock();
                        tb.TextWrapping = TextWrapping.Wrap;
                        tb.FontSize = 14;
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.Text = SelfDataObject.GetFieldValue(item, "TopicName").ToStringE();
                        tb.FontFamily = this.FindResource("ControlTitleBigFontFamily") as FontFamily;

                        TextBlock tb2 = new TextBlock();
                        tb2.TextWrapping = TextWrapping.Wrap;
                        tb2.FontSize = 10;
                        tb2.HorizontalAlignment = HorizontalAlignment.Center;
                        // Size caption in MB, with 0 when the column has no value; it is built for
                        // every row but added to the button only under the condition below.
                        tb2.Text = "(" + SelfDataObject.GetFieldValue(item, "VSize","0").ToStringE() + " MB)";
                        tb2.FontFamily = this.FindResource("ControlTitleBigFontFamily") as FontFamily;


                        stack.Orientation = Orientation.Vertical;
                        stack.Children.Add(tb);
                        // VideoPath is resolved through CommanFunction.GetVideoPath and then
                        // joined to BaseDirectory by plain string concatenation, the same way
                        // Btn_Click checks for the file before playing it.
                        string orgVideoPath = SelfDataObject.GetFieldValue(item, "VideoPath", "").ToString();
                        string videoPath = CommanFunction.GetVideoPath("Videos",orgVideoPath,"");

                        // The size is shown only in video mode, when VSize has a value and the
                        // video is not on disk yet, that is for topics that a click would download
                        // first.
                        if (SelfDataObject.GetFieldValue(item, "VSize").ToStringE() != "" && _isVideo )
                        {
                            if(!System.IO.File.Exists(System.AppDomain.CurrentDomain.BaseDirectory + videoPath))
                            {
                                stack.Children.Add(tb2);
                            }
                        }

                        btn.Content = stack;

                        btn.Cursor = Cursors.Hand;
                        btn.Click += new RoutedEventHandler(Btn_Click);
                        // Four per panel: i=0-3 go to panel1, 4-7 to panel2, up to 32-35 in
                        // panel9, and every i from 36 on goes to panel10; e.g. i=9 lands in
                        // panel3.
                        int topicPerPage = 4;
                        if (i < topicPerPage)
                        {
                            panel1.Children.Add(btn);
                        }
                        else if (i < (topicPerPage * 2))
                        {
                            panel2.Children.Add(btn);
                        }
                        else if (i < (topicPerPage * 3))
                        {
                            panel3.Children.Add(btn);
                        }
                        else if (i < (topicPerPage * 4))
                        {
                            panel4.Children.Add(btn);
                        }
                        else if (i < (topicPerPage * 5))
                        {
                            panel5.Children.Add(btn);
                        }
                        else if (i < (topicPerPage * 6))
                        {
                            panel6.Children.Add(btn);
                        }
                        else if (i < (topicPerPage * 7))
                        {
                            panel7.Children.Add(btn);
                        }
                        else if (i < (topicPerPage * 8))
                        {
                            panel8.Children.Add(btn);
                        }
                        else if (i < (topicPerPage * 9))
                        {
                            panel9.Children.Add(btn);
                        }
                        else
                        {
                            panel10.Children.Add(btn);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lists the chapters of the subject held in _Id, using the same four-per-panel split as
        /// LoadTopic.
        /// </summary>
        void LoadChapter()
        {
            ADO Ado = new ADO("OfflineString");
            String sQry = "";
            // With product code 0 every chapter is listed and only IsDemo ones are enabled below;
            // with any other code demo chapters are left out, rows whose IsDemo is NULL count as
            // not demo, and all listed buttons stay enabled.
            if (eProjectLib.ResourceEntity.CurrentClient.ProductCode == "0")
                sQry = "select * from Chapter where SubjectId = '" + _Id.Replace("'", "''") + "' order by OrderNo";
            else
                sQry = "select * from Chapter where SubjectId = '" + _Id.Replace("'", "''") + "' and ISNULL(IsDemo,'False') = 'False' order by OrderNo";

            WorkCompleted wc = Ado.ExecuteDataSet(new List<EAL>(), sQry, QueryFormat.SQL);

            if (!wc.HasError)
            {
                ListCollectionView lst = wc.Result as ListCollectionView;
                if (lst != null)
                {
                    for (int i = 0; i < lst.Count; i++)
                    {
                        object item = lst.GetItemAt(i);

                        Button btn = new Button();
                        btn.Name = "btn" + SelfDataObject.GetFieldValue(item, "ChapterId").ToStringE();
                        Style style = this.FindResource("StandardButton") as Style;
                        btn.Style = style;
                        btn.HorizontalContentAlignment = HorizontalAlignment.Center;
                        btn.VerticalContentAlignment = VerticalAlignment.Center;
                        btn.VerticalAlignment = VerticalAlignment.Center;
                        btn.HorizontalAlignment = HorizontalAlignment.Stretch;
                        btn.Width = 300;
                        btn.Height = 50;

                        // A disabled Button raises no Click, so under product code 0 only demo
                        // chapters lead on to a Topic page.
                        if (eProjectLib.ResourceEntity.CurrentClient.ProductCode == "0")
                        {
                            if (SelfDataObject.GetFieldValue(item, "IsDemo").ToBool())
                            {
                                btn.IsEnabled = true;
                            }
                            else
                            {
                                btn.IsEnabled = false;
                            }
                        }
                  
                        btn.Margin = new Thickness(2, 2, 2, 2);

                        TextBlock tb = new TextBlock();
                        tb.TextWrapping = TextWrapping.Wrap;
                        tb.FontSize = 14;
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.Text = SelfDataObject.GetFieldValue(item, "ChapterName").ToStringE();
                        tb.FontFamily = this.FindResource("ControlTitleBigFontFamily") as FontFamily;
                        btn.Content = tb;

                        btn.Cursor = Cursors.Hand;
                        btn.Click += new RoutedEventHandler(Btn_Click);

                        int temp = 4;
                        if (i < temp)
                        {
                            panel1.Children.Add(btn);
                        }
                        else if (i < (temp * 2))
                        {
                            panel2.Children.Add(btn);
                        }
                        else if (i < (temp * 3))
                        {
                            panel3.Children.Add(btn);
                        }
                        else if (i < (temp * 4))
                        {
                            panel4.Children.Add(btn);
                        }
                        else if (i < (temp * 5))
                        {
                            panel5.Children.Add(btn);
                        }
                        else if (i < (temp * 6))
                        {
                            panel6.Children.Add(btn);
                        }
                        else if (i < (temp * 7))
                        {
                            panel7.Children.Add(btn);
                        }
                        else if (i < (temp * 8))
                        {
                            panel8.Children.Add(btn);
                        }
                        else if (i < (temp * 9))
                        {
                            panel9.Children.Add(btn);
                        }
                        else
                        {
                            panel10.Children.Add(btn);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Hides the main window's loading indicator, enables the page and fills the panels for
        /// this level; it assumes the main window is a Modal.Home.
        /// </summary>
        void AssessmentPage_Loaded(object sender, RoutedEventArgs e)
        {
           Modal.Home M = Application.Current.MainWindow as Modal.Home;
           M.ucLoading.Visibility = System.Windows.Visibility.Collapsed;
            this.IsEnabled = true;

            if (_PageType == PageType.Standard)
            {
                LoadStandard();
            }
            if (_PageType == PageType.Subject)
            {
                LoadSubject();
            }
            else if (_PageType == PageType.Chapter)
            {
                LoadChapter();
            }
            else
            {
                LoadTopic();
            }
        }

        /// <summary>
        /// Drills one level down, or for a topic opens its content. The clicked id becomes the new
        /// page's _Id and the current _Id its _BackId; only the Chapter-to-Topic step passes
        /// _BackId on as _BackId2, because a Topic page needs two ids to go back.
        /// </summary>
        void Btn_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            Modal.Home Hm = Application.Current.MainWindow as Modal.Home;
            
            if (btn != null && Hm != null)
            {
                // Strips the prefix that the Load methods put in front of the row id, e.g. btn12
                // gives 12.
                string NewId = btn.Name.Replace("btn", "").Trim();

                if (_PageType == PageType.Standard)
                {
                    Hm.PageSwitcher(new AssessmentPage(_isVideo,PageType.Subject, NewId, _Id, ""));
                }
                else if (_PageType == PageType.Subject)
                {
                    Hm.PageSwitcher(new AssessmentPage(_isVideo,PageType.Chapter, NewId, _Id, ""));
                }
                else if (_PageType == PageType.Chapter)
                {

                    // In animation mode the flag is forced to true, which changes this page's
                    // field as well as the one passed to the Topic page.
                    if (ResourceEntity.Switch == "animation")
                        _isVideo = true;

                    Hm.PageSwitcher(new AssessmentPage(_isVideo, PageType.Topic, NewId, _Id,_BackId));
                }
                else if (_PageType == PageType.Topic)
                {
                    // Reads the Topic row again because the button carries only its id; its first
                    // row supplies VideoPath or ThumbPath below.
                    ADO ado = new ADO("OfflineString");

                    WorkCompleted wc = ado.ExecuteDataSet(null, "select * from Topic where TopicId = '" + NewId.Replace("'", "''") + "'", QueryFormat.SQL);
                    

                    if (_isVideo)
                    {
                        string orgVideoPath = SelfDataObject.GetFieldValue(wc.ResultFirstRow, "VideoPath", "").ToString();
                        string videoPath = CommanFunction.GetVideoPath("Videos", orgVideoPath , "");

                        // The video is not under BaseDirectory yet: it is queued on the shared
                        // Downloader and the download window is shown modally; the player opens
                        // from the Closed handler only when that window closes with a true
                        // DialogResult.
                        if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + videoPath) == false)
                        {
                            ResourceEntity.Downloader.AddToDownload(videoPath, "");
                            frmWindow F = new frmWindow(ResourceEntity.Downloader);
                            // The handler is attached before ShowDialog so it is in place when the
                            // modal window closes; it captures NewId and Hm to build the player at
                            // that moment.
                            F.Closed += new EventHandler((ab, ee) =>
                            {
                                if (F.DialogResult)
                                {
                                    frmWindow Fp = new frmWindow(new Controls.frmPlayer(NewId),true);
                                    Fp.Owner = Hm as Window;
                                    Fp.Height = Hm.Height;
                                    Fp.Width = Hm.Width;

                                    Fp.Left = -7;
                                    Fp.Top = 0;
                                    Fp.Show();


                                }
                            });
                            F.ShowDialog();
                            // Returning keeps the player below from opening before the download
                            // window closes; when the file already exists the code falls through
                            // and opens the player at once.
                            return;
                        }

                        // Player window for a video that is already on disk, owned by the main
                        // window and given its height and width.
                        frmWindow f = new frmWindow(new Controls.frmPlayer(NewId),true);
                        f.Owner = Hm as Window;
                        f.Height = Hm.Height;
                        f.Width = Hm.Width;
                        f.Left = -7;
                        f.Top = 0;
                        f.Show();
                    }
                    else
                    {
                        // Document mode: ThumbPath names the file to show, resolved through
                        // GetVideoPath with an empty folder argument.
                        string videoPath = SelfDataObject.GetFieldValue(wc.ResultFirstRow, "ThumbPath", "").ToString();
                        string orgVideoPath = CommanFunction.GetVideoPath("", videoPath , "");

                        // The file is not under BaseDirectory yet, so it is queued with
                        // AddToDownloadAssessment and the same download window is shown before the
                        // viewer.
                        if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + orgVideoPath) == false)
                        {
                            try
                            {
                                ResourceEntity.Downloader.AddToDownloadAssessment(orgVideoPath, "");
                                frmWindow F = new frmWindow(ResourceEntity.Downloader);
                                F.Closed += new EventHandler((ab, ee) =>
                                {
                                    if (F.DialogResult)
                                    {
                                        // The viewer gets BaseDirectory plus the resolved path
                                        // with its first character removed; the direct case at the
                                        // end of this method joins the path the same way.
                                        frmWindow Fp = new frmWindow(new frmPDFViewer(AppDomain.CurrentDomain.BaseDirectory + orgVideoPath.Remove(0, 1)), true);
                                        Fp.Owner = Hm as Window;
                                        Fp.Show();


                                    }
                                });
                                F.ShowDialog();
                            }
                            catch(Exception ex)
                            {
                                // Any exception while queueing the download or showing the
                                // download window ends in this message and no viewer; the return
                                // below runs in both cases.
                                MessageBox.Show("This File Will Be Available Soon");
                            }
                            
                            return;
                        }

                        // The file is already on disk, so the viewer opens straight away, owned by
                        // the main window as in the download case.
                        frmWindow F1 = new frmWindow(new frmPDFViewer(AppDomain.CurrentDomain.BaseDirectory + orgVideoPath.Remove(0, 1)), true);
                        F1.Owner = Hm as Window;
                        F1.Show();
                    }
                }
            }
        }
    }
}
