/*
 * Plays one topic's encrypted tutorial video and records how far it was watched. The constructor
 * reads the topic row from the offline database. On Loaded the control finds the previous and next
 * topics of the same chapter, decrypts the video to a uniquely named temp file, creates a VLC
 * player from the bundled libvlc folder and starts playback. Slider, keyboard and player events
 * keep the time slider, time label and volume in step, with myPositionChanging and temporary
 * unsubscription stopping player position updates from fighting a user drag. Closing, or moving to
 * another topic, stops the player, writes an AnalysisMaster row to the backup database and deletes
 * the temp file.
 */
using Cipher.NET.Handlers;
using ComUtility;
using Concept.Code;
using Concept.Modal;
using Concept.UserForm;
using TalmeRix;
using Resource = TalmeRix.Receiver.Resource;
using TalmeRix.Receiver;
using SL_EAL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Vlc.DotNet.Wpf;
using Vlc.DotNet.Core;

namespace Concept.Controls
{
    public partial class frmPlayer : TalmeRix.UserControl
    {
        private string _TopicId;
        /// <summary>
        /// True while the video plays; BtnPlay_Click toggles it and PlatForm_Closing uses it to
        /// decide whether a pause is needed.
        /// </summary>
        private bool IsViedoPlay = true;

        string VideoPath = "";
        /// <summary>
        /// Location of the encrypted file, relative to the application base directory.
        /// </summary>
        string orgVideoPath = "";
        /// <summary>
        /// Read from the topic's TName column and joined with a fixed suffix to form the decryption
        /// password.
        /// </summary>
        string PWkey = "";

        string TopicName = "";
        string StandardName = "";
        string SubjectName = "";
        string ChapterName = "";

        public string PgName { get; set; }
        public int StandardId { get; set; }
        public int SubjectId { get; set; }
        public int ChapterId { get; set; }
        public string Hours { get; set; }
        public string Minutes { get; set; }
        public string Seconds { get; set; }

        List<EAL> ObjE = new List<EAL>();

        VlcMediaPlayer player = null;

        /// <summary>
        /// The leading slash is trimmed before this name is combined with the temp directory.
        /// </summary>
        string tempFileName = "";
        string decreptedPath = "";
        /// <summary>
        /// These stay empty when the neighbouring topic is missing or its video file is absent; the
        /// matching button is hidden in that case.
        /// </summary>
        string PreTopicId = "";
        string NextTopicId = "";

        public frmPlayer(string Id)
        {

            InitializeComponent();
            _TopicId = Id;
            ADO adoo = new ADO("OfflineString");
            List<EAL> TopicPara = new List<EAL>();
            TopicPara.Add(new EAL("TopicId", _TopicId));
            // Only the first result row is read; all topic fields below come from it.
            WorkCompleted Wc = adoo.ExecuteDataSet(TopicPara, "select * from Topic where TopicId = @TopicId", QueryFormat.SQL);
            TopicName = SelfDataObject.GetFieldValue(Wc.ResultFirstRow, "TopicName", "").ToString();
            VideoPath = SelfDataObject.GetFieldValue(Wc.ResultFirstRow, "VideoPath", "").ToString();
            orgVideoPath = CommanFunction.GetVideoPath("Videos", VideoPath, "");
            PWkey = SelfDataObject.GetFieldValue(Wc.ResultFirstRow, "TName", "").ToString();
            StandardId = SelfDataObject.GetFieldValue(Wc.ResultFirstRow, "StandardId", "").ToInt();
            ChapterId = SelfDataObject.GetFieldValue(Wc.ResultFirstRow, "ChapterId", "").ToInt();
            StandardName = SelfDataObject.GetFieldValue(Wc.ResultFirstRow, "StandardName", "").ToStringE();
            SubjectName = SelfDataObject.GetFieldValue(Wc.ResultFirstRow, "SubjectName", "").ToStringE();
            ChapterName = SelfDataObject.GetFieldValue(Wc.ResultFirstRow, "ChapterName", "").ToStringE();
            // A new GUID for every instance keeps decrypted copies apart, e.g. when Next builds a
            // new player before this one has closed.
            tempFileName = "/" + Guid.NewGuid() + "winhost.mp4";
            // Decryption and player creation are deferred to the Loaded event.
            this.Loaded += FrmPlayer_Loaded;

        }

        bool IsVideStoped = false;
        /// <summary>
        /// Set on close; Player_TimeChanged checks it before and inside its dispatched action,
        /// because VLC raises events on its own thread and a queued update can run after disposal.
        /// </summary>
        bool _isDesposed = false;
        /// <summary>
        /// Called by the window's Closing event and also directly, with null arguments, by the
        /// Previous and Next buttons, so sender and e are never used.
        /// </summary>
        void PlatForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (IsViedoPlay)
                {
                    player.Audio.Volume = 0;
                    player.Pause();
                    IsViedoPlay = false;
                }
                player.Audio.Volume = 0;
                _isDesposed = true;
                List<EAL> ObjE = new List<EAL>();
                // Position is a 0 to 1 fraction, so multiplying by Length in milliseconds gives
                // the time reached: 0.25 of a 600000 ms video is 150000 ms, i.e. 2 min 30 s. It is
                // read before the player is disposed.
                string TotalDuration = (TimeSpan.FromMilliseconds(player.Position * player.Length)).ToStringE();
                // The handlers attached in FrmPlayer_Loaded are detached before the player is
                // disposed, so no late VLC or slider event reaches a disposed player.
                sliderTime.ValueChanged -= SeekToMediaPosition;
                player.Playing -= Player_Playing;
                btnPlay.Click -= BtnPlay_Click;
                player.PositionChanged -= Player_PositionChanged;
                player.TimeChanged -= Player_TimeChanged;
                sliderVolume.ValueChanged -= ChangeMediaVolume;
                sliderTime.MouseLeftButtonDown -= SliderTime_MouseLeftButtonDown;
                sliderTime.MouseLeftButtonUp -= SliderTime_MouseLeftButtonUp;
                sliderTime.MouseDoubleClick -= SliderTime_MouseDoubleClick;
                sliderTime.PreviewMouseLeftButtonDown -= SliderTime_PreviewMouseLeftButtonDown;
                mediaPlayerMain.Dispose();


                // The watch record goes to BackUp.db. The shared connection string is switched to
                // it here and switched back to Concept.db after the insert, even when an
                // exception is thrown in between.
                ResourceEntity.MSQString = Utility.GetOfflineString("BackUp.db");
                Resource.IsOnlineServer = false;
                ADO a = new ADO();
                //Add Primary Master
                ObjE.Clear();
                ObjE.Add(new EAL("PgName", "AnalysisMaster", EntityDataType.String));
                ObjE.Add(new EAL("StandardId", StandardId));
                // SubjectId is written as 0 whatever the SubjectId property holds.
                ObjE.Add(new EAL("SubjectId",0));
                ObjE.Add(new EAL("ChapterId", ChapterId));
                ObjE.Add(new EAL("TopicId", _TopicId));
                ObjE.Add(new EAL("PostDate", DateTime.Now));
                ObjE.Add(new EAL("Duration", TotalDuration.ToStringE()));
                ObjE.Add(new EAL("StandardName", StandardName, EntityDataType.String));
                ObjE.Add(new EAL("SubjectName", SubjectName, EntityDataType.String));
                ObjE.Add(new EAL("ChapterName", ChapterName, EntityDataType.String));
                ObjE.Add(new EAL("TopicName", TopicName, EntityDataType.String));
                string Query = " insert into AnalysisMaster(PageName, StandardId,SubjectId,ChapterId,TopicId,PostDate,Duration,StandardName,SubjectName,ChapterName,TopicName)  values(@PgName,@StandardId,@SubjectId,@ChapterId,@TopicId,@PostDate,@Duration,@StandardName,@SubjectName,@ChapterName,@TopicName)";
                a.ExecuteNonQuery(ObjE, Query, QueryFormat.SQL);

                // Removes the decrypted temp copy so the playable file does not stay on disk once
                // the player is closed.
                if (File.Exists(decreptedPath)) File.Delete(decreptedPath);

                ResourceEntity.MSQString = Utility.GetOfflineString("Concept.db");
            }
            catch(Exception ev) { }
            finally { ResourceEntity.MSQString = Utility.GetOfflineString("Concept.db"); }
        }
        private void FrmPlayer_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Previous topic: among other topics of the same chapter with a lower OrderNo, the
                // one with the highest; with OrderNo 1, 2, 3 and the current topic at 2, it
                // returns 1.
                string Query = "select * from Topic where  ChapterId in (select ChapterId from Topic where TopicId = @TopicId) and TopicId <> @TopicId and OrderNo < (select OrderNo from Topic where TopicId = @TopicId Limit 1) order by OrderNo Desc Limit 1";
                List<EAL> ObjE = new List<EAL>();
                ObjE.Add(new EAL("TopicId", _TopicId));
                ADO ado = new ADO("OfflineString");
                WorkCompleted Wc = ado.ExecuteDataSet(ObjE, Query, QueryFormat.SQL);
                if (Wc.ResultFirstRow == null)
                {
                    btnPre.Visibility = System.Windows.Visibility.Hidden;
                }
                else
                {
                    string VideoPah = SelfDataObject.GetFieldValue(Wc.ResultFirstRow, "VideoPath", "").ToString();
                    string orgVideoPath1 = CommanFunction.GetVideoPath("Videos", VideoPah, "");
                    // The button is hidden as well when the neighbour's encrypted file is not in
                    // the base directory, so only playable topics are offered.
                    if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + orgVideoPath1))
                    {
                        btnPre.ToolTip = SelfDataObject.GetFieldValue(Wc.ResultFirstRow, "TopicName", "").ToStringE();
                        PreTopicId = SelfDataObject.GetFieldValue(Wc.ResultFirstRow, "TopicId", 0).ToStringE();
                    }
                    else
                    {
                        btnPre.Visibility = System.Windows.Visibility.Hidden;
                    }
                }

                // Next topic: the lowest OrderNo above the current one; with 1, 2, 3 and the
                // current topic at 2, it returns 3.
                Query = "select* from Topic where  ChapterId in (select ChapterId from Topic where TopicId = @TopicId) and TopicId <> @TopicId and OrderNo > (select OrderNo from Topic where TopicId = @TopicId Limit 1) order by OrderNo Limit 1";
                // Reuses the same TopicId parameter list as the previous-topic query.
                Wc = ado.ExecuteDataSet(ObjE, Query, QueryFormat.SQL);
                if (Wc.ResultFirstRow == null)
                {
                    btnNext.Visibility = System.Windows.Visibility.Hidden;
                }
                else
                {
                    string VideoPah = SelfDataObject.GetFieldValue(Wc.ResultFirstRow, "VideoPath", "").ToString();
                    string orgVideoPath1 = CommanFunction.GetVideoPath("Videos", VideoPah, "");
                    if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + orgVideoPath1))
                    {
                        btnNext.ToolTip = SelfDataObject.GetFieldValue(Wc.ResultFirstRow, "TopicName", "").ToStringE();
                        NextTopicId = SelfDataObject.GetFieldValue(Wc.ResultFirstRow, "TopicId", 0).ToStringE();
                    }
                    else
                    {
                        btnNext.Visibility = System.Windows.Visibility.Hidden;
                    }
                }

                btnNext.Click += BtnNext_Click;
                btnPre.Click += BtnPre_Click;

                PlatForm.Title = "Tutorial Video";
                tbVideoFileName.Text = TopicName;
                // Temp directory plus the GUID name; any file already at that path is removed
                // before writing.
                decreptedPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), tempFileName.TrimStart('/'));
                if (File.Exists(decreptedPath)) File.Delete(decreptedPath);
                // The whole encrypted file is read into memory and decrypted in one step, then
                // written back as a plain file because VLC plays from a path.
                byte[] discrptedData = File.ReadAllBytes(AppDomain.CurrentDomain.BaseDirectory + orgVideoPath);

                var assembly = Assembly.GetEntryAssembly();
                string directory = new FileInfo(assembly.Location).DirectoryName;
                var crypto = new CryptoHandler(PWkey + "<KEY_SUFFIX>");

                byte[] bytes = crypto.Decrypt(discrptedData);

                File.WriteAllBytes(decreptedPath, bytes);

                // Uses the win-x86 libvlc folder beside the entry assembly.
                var libDirectory = new DirectoryInfo(System.IO.Path.Combine(directory, "libvlc", "win-x86"));
                mediaPlayerMain.SourceProvider.CreatePlayer(libDirectory);

                player = mediaPlayerMain.SourceProvider.MediaPlayer;
                IsViedoPlay = true;
                // Handlers are attached only after the player exists, because all of them
                // dereference player.
                sliderTime.ValueChanged += SeekToMediaPosition;
                player.Playing += Player_Playing;
                btnPlay.Click += BtnPlay_Click;
                player.PositionChanged += Player_PositionChanged;
                player.TimeChanged += Player_TimeChanged;
                sliderVolume.ValueChanged += ChangeMediaVolume;
                sliderTime.MouseLeftButtonDown += SliderTime_MouseLeftButtonDown;
                sliderTime.MouseLeftButtonUp += SliderTime_MouseLeftButtonUp;
                sliderTime.PreviewMouseLeftButtonDown += SliderTime_PreviewMouseLeftButtonDown;
                PlatForm.PreviewKeyDown += PlatForm_PreviewKeyDown;
                PlatForm.Closing += PlatForm_Closing;
                // Playback starts after the handlers are attached, so the first Playing event sets
                // the slider range and the volume.
                player.Play(new Uri(decreptedPath));
            }
            catch (Exception ee)
            {
                // Any failure in the lookups, decryption or player creation ends up here; if it
                // happens before the handlers are attached, none of them, Closing included, is
                // wired.
                MessageBox.Show(ee.Message);
            }
        }

        /// <summary>
        /// Finishes the current session first (watch record and temp file), then opens a new window
        /// holding a player for PreTopicId, sized to the main window, and closes this one.
        /// </summary>
        private void BtnPre_Click(object sender, RoutedEventArgs e)
        {
            PlatForm_Closing(null, null);
            // The main window is cast to Home; its Height and Width are read below.
            Home Markingnxt = Application.Current.MainWindow as Home;
            frmWindow frm = new frmWindow(new frmPlayer(PreTopicId), true);
            frm.Owner = Markingnxt;
            frm.Height = Markingnxt.Height;
            frm.Width = Markingnxt.Width;
            frm.Left = -7;
            frm.Top = 0;
            frm.Show();
            PlatForm.Close();
        }

        /// <summary>
        /// Same as BtnPre_Click but for NextTopicId.
        /// </summary>
        private void BtnNext_Click(object sender, RoutedEventArgs e)
        {
            PlatForm_Closing(null, null);
            Home Markingnxt = Application.Current.MainWindow as Home;
            frmWindow frm = new frmWindow(new frmPlayer(NextTopicId), true);
            frm.Owner = Markingnxt;
            frm.Height = Markingnxt.Height;
            frm.Width = Markingnxt.Width;
            frm.Left = -7;
            frm.Top = 0;
            frm.Show();
            PlatForm.Close();
        }

        bool myPositionChanging = false;
        /// <summary>
        /// Space toggles play, Left and Right step the position by 0.01 of the full length (6 s of
        /// a 10-minute video), and Up and Down change the volume by 5.
        /// </summary>
        void PlatForm_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Space)
            {
                BtnPlay_Click(null, null);
            }
            if (e.Key == System.Windows.Input.Key.Left)
            {
                // Position updates are suspended during the step so the player cannot move the
                // thumb back. With the flag set, the slider's ValueChanged already seeks through
                // SeekToMediaPosition, and the next lines set the same position again.
                myPositionChanging = true;
                player.PositionChanged -= Player_PositionChanged;
                // The slider coerces its value into its 0 to 1 range, so stepping at either end
                // stays at the end.
                sliderTime.Value -= 0.01;
                player.Position = (float)sliderTime.Value;
                player.PositionChanged += Player_PositionChanged;
                myPositionChanging = false;
            }
            if (e.Key == System.Windows.Input.Key.Right)
            {
                myPositionChanging = true;
                player.PositionChanged -= Player_PositionChanged;
                sliderTime.Value += 0.01;
                player.Position = (float)sliderTime.Value;
                player.PositionChanged += Player_PositionChanged;
                myPositionChanging = false;
            }
            if (e.Key == System.Windows.Input.Key.Up)
            {
                player.Audio.Volume += 5;
                // The slider follows the new volume; its ValueChanged then writes the same value
                // back through ChangeMediaVolume.
                sliderVolume.Value = player.Audio.Volume;
            }
            if (e.Key == System.Windows.Input.Key.Down)
            {
                player.Audio.Volume -= 5;
                sliderVolume.Value = player.Audio.Volume;
            }
        }


        void SliderTime_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            player.Position = (float)sliderTime.Value;
            player.PositionChanged += Player_PositionChanged;
            myPositionChanging = false;
        }

        void SliderTime_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            myPositionChanging = true;
            player.PositionChanged -= Player_PositionChanged;

        }

        void SliderTime_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            myPositionChanging = true;
            player.PositionChanged -= Player_PositionChanged;
        }

        /// <summary>
        /// On release the player jumps to where the thumb was left and position updates resume.
        /// </summary>
        void SliderTime_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            player.Position = (float)sliderTime.Value;
            player.PositionChanged += Player_PositionChanged;
            myPositionChanging = false;
        }

        /// <summary>
        /// Pressing on the slider starts a drag: playback ticks stop moving the thumb until the
        /// button is released.
        /// </summary>
        void SliderTime_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            myPositionChanging = true;
            player.PositionChanged -= Player_PositionChanged;

        }

        /// <summary>
        /// VLC raises this on its own thread, so the label is updated through the dispatcher.
        /// </summary>
        void Player_TimeChanged(object sender, VlcMediaPlayerTimeChangedEventArgs e)
        {
            if (_isDesposed) return;
            // Skips updates until the player reports a video.
            if (player.Video == null) return;
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (_isDesposed) return;

                TimeSpan totalTime = TimeSpan.FromMilliseconds(player.Length);
                TimeSpan vidCurTime = TimeSpan.FromMilliseconds(e.NewTime);

                // Only argument indices 1, 2, 4 and 5 are used, so the label shows minutes:seconds
                // of the current and total times; 125000 ms of 600000 ms reads 02:05 / 10:00.
                txtTotalTime.Text = String.Format("{1:00}:{2:00} / {4:00}:{5:00}",
                    vidCurTime.Hours, vidCurTime.Minutes, vidCurTime.Seconds,
    totalTime.Hours, totalTime.Minutes, totalTime.Seconds);
            }));
        }

        void Player_PositionChanged(object sender, VlcMediaPlayerPositionChangedEventArgs e)
        {
            // Ignored during a drag or key step so the thumb stays where the user put it.
            if (myPositionChanging) return;
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Setting the slider triggers SeekToMediaPosition; with the flag clear it only
                // refreshes the label and does not seek.
                sliderTime.Value = e.NewPosition;
            }));
        }

        /// <summary>
        /// Runs each time Playing is raised: the slider range is set to 0 to 1 to match VLC's
        /// position fraction, and the volume goes back to 100.
        /// </summary>
        void Player_Playing(object sender, VlcMediaPlayerPlayingEventArgs e)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                sliderTime.Minimum = 0;
                sliderTime.Maximum = 1;
                player.Audio.Volume = 100;
            }));
        }
        private void ChangeMediaVolume(object sender, RoutedPropertyChangedEventArgs<double> args)
        {
            // The slider's double value is rounded to VLC's integer volume.
            player.Audio.Volume = Convert.ToInt32(sliderVolume.Value);
        }
        private void ShowTime()
        {
        }

        private void SetPosition()
        {
            sliderTime.ValueChanged -= SeekToMediaPosition;
            sliderTime.Value = player.Position;
            sliderTime.ValueChanged += SeekToMediaPosition;
            ShowTime();
        }

        /// <summary>
        /// Seeks only when the change comes from the user, i.e. when the flag is set; changes
        /// driven by the player just refresh the time label.
        /// </summary>
        private void SeekToMediaPosition(object sender, RoutedPropertyChangedEventArgs<double> args)
        {
            if (myPositionChanging == true)
            {
                // A value of exactly 1, the slider's maximum, is not sent to the player.
                if (args.NewValue != 1)
                {
                    player.Position = (float)args.NewValue;
                }
            }
            if (player.Video == null) return;
            TimeSpan totalTime = TimeSpan.FromMilliseconds(player.Length);
            // Current time is the position fraction times the length in milliseconds, as in
            // PlatForm_Closing.
            TimeSpan vidCurTime = TimeSpan.FromMilliseconds(player.Position * player.Length);
            txtTotalTime.Text = String.Format("{1:00}:{2:00} / {4:00}:{5:00}",
                   vidCurTime.Hours, vidCurTime.Minutes, vidCurTime.Seconds,
   totalTime.Hours, totalTime.Minutes, totalTime.Seconds);
        }
        /// <summary>
        /// Toggles between pause and play and swaps the button image: the play icon is shown while
        /// paused, the pause icon while playing.
        /// </summary>
        private void BtnPlay_Click(object sender, RoutedEventArgs e)
        {
            if (IsViedoPlay)
            {
                player.Pause();
                IsViedoPlay = false;
                imgPlay.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Concept;component/play-button.png", UriKind.Relative));
            }
            else
            {
                player.Play();
                IsViedoPlay = true;
                imgPlay.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Concept;component/pause.png", UriKind.Relative));
            }
        }

    }
}
