/*
 * A practice quiz over the questions for a subject and optionally some chapters, shown one at a
 * time as images. LoadData fetches the rows in random database order into a ListCollectionView
 * whose cursor selects the shown question. ShowCurrentQuestion shuffles the answer images across
 * slots A to D and records in AnswerPostion which slot holds AnsA, the correct answer. Option
 * clicks colour the chosen slot green or red and reveal the correct one. An optional timer polls a
 * Stopwatch, reveals the answer after Interval seconds and moves to the next question five seconds
 * later. Prev and Next move the cursor and restart the timer while it is enabled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using TalmeRix;
using Telerik.Windows.Controls;
using Concept.Code;
using alleVel;
using SL_EAL;
using TalmeRix.Receiver;
using System.Windows.Threading;
using System.Windows.Data;
using System.Windows.Media;
using System.Diagnostics;
namespace Concept.UserForm
{
    public partial class frmPracticeScreen : TalmeRix.UserControl
    {
        string StandardId = "";
        string SubjectId = "";
        string ChaptersId = "";
        /// <summary>
        /// Its CurrentItem and CurrentPosition drive everything shown; every navigation goes
        /// through this cursor.
        /// </summary>
        ListCollectionView Items = null;
        DispatcherTimer timer = new DispatcherTimer();
        Stopwatch stopWatch;
        /// <summary>
        /// Slot index 0 to 3 of the button showing AnsA. ShowCurrentQuestion sets it, and the click
        /// handlers and ShowCorrectAns read it.
        /// </summary>
        int AnswerPostion;

        public frmPracticeScreen(string _SubjectId, string _ChaptersId)
        {
            InitializeComponent();
            SubjectId = _SubjectId;
            ChaptersId = _ChaptersId;
            this.Loaded += new RoutedEventHandler(frmPracticeScreen_Loaded);
            // Runs before Loaded, so the first question is shown before any click handler is
            // attached.
            LoadData();
        }

        void LoadData()
        {
            try
            {
                string Query = "";
                string CQuery = "";
                // Only the integer form of each id enters the SQL text; for example, chapters "3,
                // 7" become "3,7" in the IN list.
                string SafeSubjectId = SubjectId.ToInt().ToString();
                if (ChaptersId.ToStringE() != "") CQuery = " and ChapterMaster.ChapterId IN (" + string.Join(",", ChaptersId.Split(',').Select(c => c.Trim().ToInt().ToString()).ToArray()) + ") ";
                // Order by Random() shuffles the rows in the database, so each load gives a new
                // question order.
                Query = "select  * from ImportQuestionMaster left outer join SubjectMaster on SubjectMaster.subjectId = ImportQuestionMaster.subjectId  left outer join ChapterMaster on ChapterMaster.ChapterId = ImportQuestionMaster.chapterId Where   SubjectMaster.SubjectId = " + SafeSubjectId + " " + CQuery + " Order by Random()";
                ADO ob = new ADO();
                WorkCompleted objWorkCompleted = ob.ExecuteDataSet(null, Query, QueryFormat.Relation);
                // A new ListCollectionView starts with its first row as the current item.
                Items = objWorkCompleted.Result as ListCollectionView;
                // tbTotalQue shows "/N" beside the number in tbQueNo.
                tbTotalQue.Text = "/" + Items.Count.ToString();
                ShowCurrentQuestion();
            }
            catch (Exception ex)
            {
                eDAL.SendMailForError(eDAL.DataDetails(null, "frmPracticeScreen LoadData ", ex));
                throw ex;
            }
        }

        void ShowCurrentQuestion()
        {
            // With no current item, such as an empty result, the previous display is left as it
            // is.
            if (Items.CurrentItem != null)
            {
                var data = Items.CurrentItem;
                tbQueNo.Text = (Items.CurrentPosition + 1).ToString();
                imgQuetion.Source = TextToImage(SL_EAL.SelfDataObject.GetFieldValue(data, "Question", "").ToString());

                string QueA = SL_EAL.SelfDataObject.GetFieldValue(data, "AnsA", "").ToString();
                string QueB = SL_EAL.SelfDataObject.GetFieldValue(data, "AnsB", "").ToString();
                string QueC = SL_EAL.SelfDataObject.GetFieldValue(data, "AnsC", "").ToString();
                string QueD = SL_EAL.SelfDataObject.GetFieldValue(data, "AnsD", "").ToString();
                // Starts at 1 for AnsA and adds one for each non-empty AnsB, AnsC and AnsD; the
                // count decides which slots show and which letters are shuffled.
                int TotalQue = 1;
                Random R = new Random();


                if (QueB != "") TotalQue++;
                if (QueC != "") TotalQue++;
                if (QueD != "") TotalQue++;
                List<string> ListQue = new List<string>();
                ListQue.Add("A");
                ListQue.Add("B");
                // A count of 2 hides C and D, 3 hides only D, and 4 shows all four slots.
                switch (TotalQue)
                {
                    case 2:
                        imgOpC.Visibility = System.Windows.Visibility.Collapsed;
                        btnC.Visibility = System.Windows.Visibility.Collapsed;
                        btnD.Visibility = System.Windows.Visibility.Collapsed;
                        imgOpD.Visibility = System.Windows.Visibility.Collapsed;
                        break;
                    case 3:
                        ListQue.Add("C");
                        imgOpC.Visibility = System.Windows.Visibility.Visible;
                        btnC.Visibility = System.Windows.Visibility.Visible;
                        btnD.Visibility = System.Windows.Visibility.Collapsed;
                        imgOpD.Visibility = System.Windows.Visibility.Collapsed;
                        break;
                    case 4:
                        ListQue.Add("C");
                        ListQue.Add("D");
                        imgOpC.Visibility = System.Windows.Visibility.Visible;
                        btnC.Visibility = System.Windows.Visibility.Visible;
                        btnD.Visibility = System.Windows.Visibility.Visible;
                        imgOpD.Visibility = System.Windows.Visibility.Visible;
                        break;
                }

                // Sorts by a random key to shuffle. For example, A,B,C may become C,A,B, which
                // puts AnsC in slot 0, AnsA in slot 1 and AnsB in slot 2, making AnswerPostion 1.
                List<string> RandomQue = ListQue.OrderBy(a => R.Next(1, 5000)).ToList();
                for(int i=0;i<RandomQue.Count();i++)
                {
                    string Ans = RandomQue[i];
                    if (Ans == "A") AnswerPostion = i;
                    string SelectKey = "Ans" + Ans;
                    switch (i)
                    {
                        case 0: imgAnswerA.Source = TextToImage(SelfDataObject.GetFieldValue(data, SelectKey, "").ToString()); break;
                        case 1: imgAnswerB.Source = TextToImage(SelfDataObject.GetFieldValue(data, SelectKey, "").ToString()); break;
                        case 2: imgAnswerC.Source = TextToImage(SelfDataObject.GetFieldValue(data, SelectKey, "").ToString()); break;
                        case 3: imgAnswerD.Source = TextToImage(SelfDataObject.GetFieldValue(data, SelectKey, "").ToString()); break;
                    }
                }
                // Clears the green and red marks left from the previous question.
                btnA.Background = new SolidColorBrush(Colors.Transparent);
                btnB.Background = new SolidColorBrush(Colors.Transparent);
                btnC.Background = new SolidColorBrush(Colors.Transparent);
                btnD.Background = new SolidColorBrush(Colors.Transparent);
                // Prev is hidden on the first question and Next on the last, so the cursor cannot
                // be moved past either end from the buttons.
                if (Items.CurrentPosition == 0)
                    btnPrev.Visibility = System.Windows.Visibility.Collapsed;
                else
                    btnPrev.Visibility = System.Windows.Visibility.Visible;

                if (Items.Count == Items.CurrentPosition + 1)
                    btnNext.Visibility = System.Windows.Visibility.Collapsed;
                else
                    btnNext.Visibility = System.Windows.Visibility.Visible;
            }
        }

        BitmapImage TextToImage(string ImageData)
        {
            if (ImageData != "")
            {
                BitmapImage i = new BitmapImage();
                i.BeginInit();
                i.StreamSource = new MemoryStream(Convert.FromBase64String(ImageData));
                i.EndInit();
                return i;
            }
            else return null;
        }

        void frmPracticeScreen_Loaded(object sender, RoutedEventArgs e)
        {
            ((System.Windows.Window)PlatForm).Title = "Practice Test";
            this.ChkTimer.Checked += new RoutedEventHandler(ChkTimer_Checked);
            // Both events share one handler, which branches on IsChecked.
            this.ChkTimer.Unchecked += new RoutedEventHandler(ChkTimer_Checked);
            btnNext.Click += new RoutedEventHandler(btnNext_Click);
            btnPrev.Click += new RoutedEventHandler(btnPrev_Click);
            btnA.Click += new RoutedEventHandler(btnA_Click);
            btnB.Click += new RoutedEventHandler(btnB_Click);
            btnC.Click += new RoutedEventHandler(btnC_Click);
            btnD.Click += new RoutedEventHandler(btnD_Click);

        }


        void ChkTimer_Checked(object sender, RoutedEventArgs e)
        {
            if (ChkTimer.IsChecked == true)
            {
                // Interval is the number of seconds shown in the selected DDTimer item and is
                // compared with elapsed seconds in timer_Tick.
                Interval = ((ComboBoxItem)DDTimer.SelectedItem).Content.ToStringE().ToInt();
                StartTimer(Interval);
            }
            else
            {
                txttimer.Text = "0";
                stopWatch.Stop();
                timer.Stop();
            }
        }
        public int Interval { get; set; }
        void StartTimer(int Interval)
        {
            // Removing before adding keeps exactly one Tick subscription however often StartTimer
            // is called.
            timer.Tick -= new EventHandler(timer_Tick);
            timer.Tick += new EventHandler(timer_Tick);
            // A 1 ms interval just polls; elapsed time comes from the stopwatch, not from counting
            // ticks.
            timer.Interval = new TimeSpan(0, 0, 0, 0, 1);
            // A new stopwatch restarts the count at zero for each question.
            stopWatch = new Stopwatch();
            stopWatch.Start();
            timer.Start();
        }

        void timer_Tick(object sender, EventArgs e)
        {
            string ts = stopWatch.Elapsed.Seconds.ToStringE();
            // Converts to total seconds, for example 1 min 5 s gives 65.
            if (stopWatch.Elapsed.Minutes > 0) ts = (stopWatch.Elapsed.Minutes * 60 + stopWatch.Elapsed.Seconds).ToStringE();
            // Below Interval the display shows the elapsed seconds.
            if (ts.ToInt() < Interval)
            {
                txttimer.Text = ts;
            }
            else if(ts.ToInt() == Interval || ts.ToInt() > Interval)
            {
                txttimer.Text = "0";
                ShowCorrectAns();
                // Five seconds after the reveal, the timer moves on.
                if (ts.ToInt() == Interval + 5)
                {
                    stopWatch.Stop();
                    // On the last question the timer stops and the revealed answer stays shown.
                    if (Items.CurrentPosition + 1 >= Items.Count)
                    {
                        timer.Stop();
                        return;
                    }
                    // btnNext_Click already restarts the timer while ChkTimer is checked; the call
                    // below starts it again with a new stopwatch.
                    btnNext_Click(null, null);
                    if (ChkTimer.IsChecked.Value)
                    {
                        StartTimer(Interval);
                    }
                    else
                    {
                        timer.Stop();
                        stopWatch.Stop();
                    }
               }
            }
        }

        /// <summary>
        /// Colours green the slot holding AnsA; any red mark on a wrong pick stays.
        /// </summary>
        void ShowCorrectAns()
        {
            switch (AnswerPostion)
            {
                case 0: btnA.Background = new SolidColorBrush(Colors.Green); break;
                case 1: btnB.Background = new SolidColorBrush(Colors.Green); break;
                case 2: btnC.Background = new SolidColorBrush(Colors.Green); break;
                case 3: btnD.Background = new SolidColorBrush(Colors.Green); break;
            }
        }

        /// <summary>
        /// Each option button works the same way: green if its slot equals AnswerPostion, otherwise
        /// red and then the correct slot in green.
        /// </summary>
        void btnD_Click(object sender, RoutedEventArgs e)
        {
            if (AnswerPostion == 3)
                btnD.Background = new SolidColorBrush(Colors.Green);
            else
            {
                btnD.Background = new SolidColorBrush(Colors.Red);
                ShowCorrectAns();
            }

        }

        /// <summary>
        /// Slot C is index 2.
        /// </summary>
        void btnC_Click(object sender, RoutedEventArgs e)
        {
            if (AnswerPostion == 2)
                btnC.Background = new SolidColorBrush(Colors.Green);
            else
            {
                btnC.Background = new SolidColorBrush(Colors.Red);
                ShowCorrectAns();
            }
        }

        /// <summary>
        /// Slot B is index 1.
        /// </summary>
        void btnB_Click(object sender, RoutedEventArgs e)
        {
            if (AnswerPostion == 1)
                btnB.Background = new SolidColorBrush(Colors.Green);
            else
            {
                btnB.Background = new SolidColorBrush(Colors.Red);
                ShowCorrectAns();
            }
        }

        /// <summary>
        /// Slot A is index 0, which holds the correct answer only when the shuffle left AnsA there.
        /// </summary>
        void btnA_Click(object sender, RoutedEventArgs e)
        {
            if (AnswerPostion == 0)
                btnA.Background = new SolidColorBrush(Colors.Green);
            else
            {
                btnA.Background = new SolidColorBrush(Colors.Red);
                ShowCorrectAns();
            }
        }

        void btnPrev_Click(object sender, RoutedEventArgs e)
        {
            // Prev is hidden on the first question, so this move stays within the list.
            Items.MoveCurrentToPrevious();
            ShowCurrentQuestion();
            if (ChkTimer.IsChecked.Value)
            {
                StartTimer(Interval);
            }
            else
            {
                // Stops only a running timer, which means StartTimer has already created the
                // stopwatch.
                if (timer.IsEnabled)
                {
                    timer.Stop();
                    stopWatch.Stop();
                }
            }
        }

        void btnNext_Click(object sender, RoutedEventArgs e)
        {
            // Next is hidden on the last question, so the cursor does not move past the end
            // through the button.
            Items.MoveCurrentToNext();
            ShowCurrentQuestion();
            if (ChkTimer.IsChecked.Value)
            {
                StartTimer(Interval);
            }
            else
            {
                // Unchecking the timer stops it at the next navigation if it was still running.
                if (timer.IsEnabled)
                {
                    timer.Stop();
                    stopWatch.Stop();
                }
            }
        }
    }
}
