/*
 * Runs a timed multiple-choice exam inside a WPF user control. The constructor stores the exam
 * settings and calls LoadData, which queries a random set of questions for one subject and
 * optional chapters. InsertAll then shuffles each question's options into DItemList, keyed by
 * question number from 1. ShowCurrentQuestionNew renders one DItemList entry as base64 images and
 * sets the navigation buttons and option highlights; the A–D handlers write the chosen slot back
 * into the same dictionary. Once the control has loaded, a DispatcherTimer polls a Stopwatch, and
 * either reaching Minutes or End Exam hands DItemList to frmResultScreen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Diagnostics;
using SL_EAL;
using TalmeRix;
using Button = System.Windows.Controls.Button;
using Window = System.Windows.Window;
using System.Windows.Media.Imaging;
using System.IO;
using Concept.Code;

namespace Concept.UserForm
{
	public partial class frmExamScreen : TalmeRix.UserControl
	{
		/// <summary>
		/// Started in StartTimer and read by timer_Tick, so the countdown display and the time
		/// limit follow real elapsed time since loading, not the number of ticks.
		/// </summary>
		private Stopwatch stopWatch;
		/// <summary>
		/// InsertAll sets this for each row to the slot index (0–3) where that row's AnsA text
		/// landed after shuffling, and stores it in the row's ExamQue.
		/// </summary>
		private int AnswerPostion = 0;
		public int Interval { get; set; }
		public int NoOfQue { get; set; }
		public int Minutes { get; set; }
		public float CorrectAnsMarks { get; set; }
		public float InCorrectAnsMarks { get; set; }
		public string ExamName { get; set; }
		private string StandardId = "";
		private string SubjectId = "";
		private string ChaptersId = "";
		/// <summary>
		/// Rows returned by the question query; LoadData fills it, and InsertAll and btnHint_Click
		/// read from it.
		/// </summary>
		private System.Windows.Data.ListCollectionView Items = null;
		/// <summary>
		/// Maps question number (1 to the row count) to its ExamQue. Entries are never edited in
		/// place: showing or answering a question removes the entry and adds a rebuilt copy under
		/// the same key. This dictionary is what frmResultScreen receives.
		/// </summary>
		private Dictionary<int, ExamQue> DItemList = new Dictionary<int, ExamQue>();
		/// <summary>
		/// Scratch space for that rebuild: an entry is parked here, copied back into DItemList,
		/// then removed, so it is empty between calls.
		/// </summary>
		private Dictionary<int, ExamQue> NewItemList = new Dictionary<int, ExamQue>();
		private System.Windows.Threading.DispatcherTimer timer = new System.Windows.Threading.DispatcherTimer();
		public frmExamScreen(string _SubId, string _ChptrId, int _NoOfQue, int _Minutes, Single _CorrectAnsMarks, Single _InCorrectAnsMarks, string _ExamName)
		{
			this.InitializeComponent();
			this.SubjectId = _SubId;
			this.ChaptersId = _ChptrId;
			this.NoOfQue = _NoOfQue;
			this.Minutes = _Minutes;
			this.CorrectAnsMarks = _CorrectAnsMarks;
			this.InCorrectAnsMarks = _InCorrectAnsMarks;
			this.ExamName = _ExamName;
			this.Loaded += frmExamScreen_Loaded;
			// Runs during construction, so question 1 is already displayed before the Loaded
			// handler starts the timer and wires the buttons; an exception here makes construction
			// fail.
			LoadData();
		}
		private void LoadData()
		{
			try
			{
				string Qry = "";
				string TopQuery = " Top  " + this.NoOfQue + "" ?? "";
				string _Where = "";
				// Converting the id with ToInt and back to text means only a number is placed in
				// the query.
				string _SubjectId = SubjectId.ToInt().ToStringE();
				if (ChaptersId.ToStringE() != "")
				{
					// Each comma-separated chapter id is trimmed and converted the same way, so "
					// 3, 7" becomes "3,7" and the filter reads "ChapterId IN (3,7)". An empty
					// ChaptersId adds no chapter filter.
					string _ChaptersId = string.Join(",", ChaptersId.Split(',').Select(c => c.Trim().ToInt().ToStringE()).ToArray());
					_Where = " and ChapterMaster.ChapterId IN (" + _ChaptersId + ") ";
				}
				// The rows come back in random order and are limited to NoOfQue, so each exam
				// draws a different subset in a different sequence.
				Qry = "select " + TopQuery + "  * from ImportQuestionMaster" + " left outer join SubjectMaster on SubjectMaster.subjectId = ImportQuestionMaster.subjectId " + " left outer join ChapterMaster on ChapterMaster.ChapterId = ImportQuestionMaster.chapterId" + " Where SubjectMaster.SubjectId = " + _SubjectId + " " + _Where + " Order by Random()";

				TalmeRix.Receiver.ADO ado = new TalmeRix.Receiver.ADO();

				TalmeRix.Receiver.WorkCompleted o = ado.ExecuteDataSet(null, Qry, QueryFormat.NormalSql);

				// If the result is not a ListCollectionView the cast gives null, the next line
				// throws, and the catch block below runs.
				this.Items = o.Result as System.Windows.Data.ListCollectionView;

				// The total is shown as "/N", and other methods recover N by stripping the slash,
				// so this text also serves as the stored question count.
				this.tbTotalQue.Text = "/" + Items.Count.ToString();
				// InsertAll must fill DItemList before ShowCurrentQuestionNew reads entry 1 from
				// it.
				InsertAll();
				ShowCurrentQuestionNew(1);
				// The rows of number panels are sized from the requested NoOfQue, not from the
				// number of rows actually returned.
				LoadQuestionNumbers(NoOfQue.ToInt());
			}
			catch (Exception ex)
			{
				// The error is reported by mail and then rethrown, so the caller still sees the
				// failure.
				alleVel.eDAL.SendMailForError(alleVel.eDAL.DataDetails(null, "frmExam LoadData ", ex));
				throw ex;
			}
		}
		/// <summary>
		/// Shows question number Position; when Position is 0, the number comes from
		/// Items.CurrentPosition. DItemList is read by that number, so a number outside 1..N throws
		/// KeyNotFoundException. Nothing happens when Items has no current item.
		/// </summary>
		private void ShowCurrentQuestionNew(int Position)
		{
			if (this.Items.CurrentItem != null)
			{
				object o = this.Items.CurrentItem;
				if (Position == 0)
				{
					this.tbQueNo.Text = (this.Items.CurrentPosition + 1).ToString();
					o = DItemList[this.tbQueNo.Text.ToInt()];
				}
				else
				{
					tbQueNo.Text = Position.ToStringE();
					o = DItemList[this.tbQueNo.Text.ToInt()];
				}

				// Update Dic Object Answer Given When Goes Back or Next Time
				NewItemList[this.tbQueNo.Text.ToInt()] = DItemList[this.tbQueNo.Text.ToInt()];

				// The entry is removed and then re-added as a new ExamQue with the same values.
				// The only change is the boolean argument, which InsertAll passes as false and
				// which is true from here on.
				DItemList.Remove(this.tbQueNo.Text.ToInt());
				// Dictionary keys are unique, so this loop runs at most once. It enumerates
				// NewItemList while DItemList is being changed, so the enumeration is not
				// disturbed.
				foreach (KeyValuePair<int, ExamQue> p in NewItemList.Where(p => p.Key == this.tbQueNo.Text.ToInt()))
				{
					DItemList.Add(this.tbQueNo.Text.ToInt(), new ExamQue(p.Value._QuestionId, p.Value._StandardId,
								 p.Value._SubjectId, p.Value._ChapterId, p.Value._Question, p.Value._AnsA, p.Value._AnsPosA,
								 p.Value._AnsB, p.Value._AnsPosB, p.Value._AnsC, p.Value._AnsPosC, p.Value._AnsD, p.Value._AnsPosD,
								 p.Value._AnsH, p.Value._QueNo, p.Value._AnsPosition, p.Value._GivenAns, true, p.Value._Answer));
				}

				NewItemList.Remove(this.tbQueNo.Text.ToInt());
				// Update Dic Object Answer Given When Goes Back or Next Time

				if (DItemList.ContainsKey(this.tbQueNo.Text.ToInt()))
				{
					// Options are decoded from base64 text into images. An empty option text gives
					// a null image.
					foreach (KeyValuePair<int, ExamQue> p in DItemList.Where(p => p.Key == this.tbQueNo.Text.ToInt()))
					{
						this.imgQuetion.Source = TextToImage(p.Value._Question.ToStringE());
						this.imgAnswerA.Source = TextToImage(p.Value._AnsA.ToStringE());
						this.imgAnswerB.Source = TextToImage(p.Value._AnsB.ToStringE());
						if (p.Value._AnsC.ToStringE() != "")
						{
							this.imgAnswerC.Source = TextToImage(p.Value._AnsC.ToStringE());
							this.imgOpC.Visibility = Visibility.Visible;
							this.btnC.Visibility = Visibility.Visible;
							this.btnD.Visibility = Visibility.Collapsed;
							this.imgOpD.Visibility = Visibility.Collapsed;
						}
						else
						{
							this.imgAnswerC.Source = TextToImage("");
							this.imgOpC.Visibility = Visibility.Collapsed;
							this.btnC.Visibility = Visibility.Collapsed;
							this.btnD.Visibility = Visibility.Collapsed;
							this.imgOpD.Visibility = Visibility.Collapsed;
						}
						if (p.Value._AnsD.ToStringE() != "")
						{
							this.imgAnswerD.Source = TextToImage(p.Value._AnsD.ToStringE());
							this.imgOpC.Visibility = Visibility.Visible;
							this.btnC.Visibility = Visibility.Visible;
							this.btnD.Visibility = Visibility.Visible;
							this.imgOpD.Visibility = Visibility.Visible;
						}
						else
						{
							this.imgAnswerD.Source = TextToImage("");
							this.imgOpC.Visibility = Visibility.Collapsed;
							this.btnC.Visibility = Visibility.Collapsed;
							this.btnD.Visibility = Visibility.Collapsed;
							this.imgOpD.Visibility = Visibility.Collapsed;
						}
						if(p.Value._AnsH.ToStringE()!="")
						{
							this.HintPnl.Visibility = Visibility.Visible;
							this.btnHint.Visibility = Visibility.Visible;
						}
						else
						{
							this.HintPnl.Visibility = Visibility.Collapsed;
							this.btnHint.Visibility = Visibility.Collapsed;
						}
						// _GivenAns holds a slot index from 0 to 3, or -1 when no answer has been
						// given. The matching button is shaded so that an earlier choice shows
						// again on return; for example, _GivenAns 2 equals _AnsPosC (2 from
						// InsertAll), so btnC is shaded.
						if (p.Value._GivenAns.ToInt() != -1)
						{
							if (p.Value._GivenAns.ToInt() == p.Value._AnsPosA)
							{
								this.btnA.Background = new SolidColorBrush(System.Windows.Media.Colors.LightGray);
								this.btnB.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
								this.btnC.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
								this.btnD.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
							}
							else if (p.Value._GivenAns.ToInt() == p.Value._AnsPosB)
							{
								this.btnA.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
								this.btnB.Background = new SolidColorBrush(System.Windows.Media.Colors.LightGray);
								this.btnC.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
								this.btnD.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
							}
							else if (p.Value._GivenAns.ToInt() == p.Value._AnsPosC)
							{
								this.btnA.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
								this.btnB.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
								this.btnC.Background = new SolidColorBrush(System.Windows.Media.Colors.LightGray);
								this.btnD.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
							}
							else if (p.Value._GivenAns.ToInt() == p.Value._AnsPosD)
							{
								this.btnA.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
								this.btnB.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
								this.btnC.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
								this.btnD.Background = new SolidColorBrush(System.Windows.Media.Colors.LightGray);
							}
						}
						else
						{
							this.btnA.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
							this.btnB.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
							this.btnC.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
							this.btnD.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
						}
					}
				}
				// Recolours the number buttons, with the current question shown in gray.
				btnColorChange(this.tbQueNo.Text.ToInt().ToStringE());
				// Previous is hidden on question 1 and Next on the last question, which keeps the
				// ±1 navigation within DItemList's keys.
				if (this.tbQueNo.Text.ToInt() == 1)
				{
					this.btnPrevious.Visibility = Visibility.Collapsed;
				}
				else
				{
					this.btnPrevious.Visibility = Visibility.Visible;
				}
				if (this.tbQueNo.Text.ToInt() == tbTotalQue.Text.Replace("/", "").Trim().ToInt())
				{
					this.btnNext.Visibility = Visibility.Collapsed;
				}
				else
				{
					this.btnNext.Visibility = Visibility.Visible;
				}
			}
		}
		/// <summary>
		/// Decodes base64 text into a BitmapImage read from memory and returns null for an empty
		/// string. Text that is not valid base64 makes Convert.FromBase64String throw
		/// FormatException.
		/// </summary>
		private BitmapImage TextToImage(string ImageData)
		{
			if (ImageData != "")
			{
				BitmapImage image = new BitmapImage();
				image.BeginInit();
				image.StreamSource = new MemoryStream(Convert.FromBase64String(ImageData));
				image.EndInit();

				return image;
			}
			else
				return null;
		}
		/// <summary>
		/// Puts ExamName in the title of the host window, converts Minutes to seconds in Interval,
		/// starts the clock and attaches the button handlers, so the buttons do nothing until this
		/// has run.
		/// </summary>
		private void frmExamScreen_Loaded(object sender, RoutedEventArgs e)
		{
			((Window)this.PlatForm).Title = ExamName;
			Interval = this.Minutes * 60;
			StartTimer(Interval);
			btnA.Click += btnA_Click;
			btnB.Click += btnB_Click;
			btnC.Click += btnC_Click;
			btnD.Click += btnD_Click;
			btnHint.Click += btnHint_Click;
			btnPrevious.Click += btnPrevious_Click;
			btnNext.Click += btnNext_Click;
			btnEndExam.Click += btnEndExam_Click;
			btnSkip.Click += btnSkip_Click;
		}
		private void btnSkip_Click(object sender, RoutedEventArgs e)
		{
			// Skip behaves exactly like Next; the current entry keeps whatever it already holds.
			btnNext_Click(null, null);
		}
		/// <summary>
		/// Ends the exam on demand with the same steps as the timeout branch in timer_Tick: stop
		/// both clocks, open frmResultScreen with the current DItemList, then set DialogResult to
		/// false.
		/// </summary>
		private void btnEndExam_Click(object sender, RoutedEventArgs e)
		{
			this.Loaded -= frmExamScreen_Loaded;
			this.timer.Stop();
			this.stopWatch.Stop();
			var c = new frmWindow(new frmResultScreen(SubjectId, ChaptersId, NoOfQue, Minutes, CorrectAnsMarks, InCorrectAnsMarks, ExamName.ToStringE(), DItemList));
			c.Show();
			this.DialogResult = false;
		}
		/// <summary>
		/// Takes the hint from the current question's DItemList entry and falls back to the AnsH
		/// field of Items.CurrentItem when that number has no entry. A non-empty hint opens in a
		/// frmHint window; an empty one shows a message box.
		/// </summary>
		private void btnHint_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				string Hint = "";
				if (DItemList.ContainsKey(tbQueNo.Text.ToInt()))
				{
					Hint = DItemList[tbQueNo.Text.ToInt()]._AnsH.ToStringE();
				}
				else
				{
					object o = this.Items.CurrentItem;
					Hint = SelfDataObject.GetFieldValue(o, "AnsH", "").ToStringE();
				}
				if (Hint.ToStringE() != "")
				{
					var c = new frmWindow(new frmHint(Hint));
					c.Show();
				}
				else
				{
					MessageBox.Show("There Is No Hint For This Question.");
				}
			}
			catch (Exception ex)
			{
				alleVel.eDAL.SendMailForError(alleVel.eDAL.DataDetails(null, "frmExamscreen hintbtn ", ex));
				throw ex;
			}
		}

		/// <summary>
		/// Attaches timer_Tick and starts the timer with a 1 ms interval alongside a fresh
		/// Stopwatch. The tick rate only sets how often the display refreshes; elapsed time always
		/// comes from the Stopwatch.
		/// </summary>
		private void StartTimer(int Interval)
		{
			this.timer.Tick += this.timer_Tick;
			this.timer.Interval = new TimeSpan(0, 0, 0, 0, 1);
			this.stopWatch = new Stopwatch();
			this.stopWatch.Start();
			this.timer.Start();
		}
		/// <summary>
		/// For Minutes = 30, at 12 min 5 s the display shows "12" and "5". On the first tick after
		/// 30:00, the truncated TotalMinutes equals 30 and the exam ends with the result screen.
		/// Elapsed.Seconds is 0–59, so with Minutes of 1 or more (Interval at least 60) the seconds
		/// check always passes. With Minutes = 0, the first tick ends the exam.
		/// </summary>
		private void timer_Tick(object sender, EventArgs e)
		{
			string sec = stopWatch.Elapsed.Seconds.ToStringE();
			if ((int)stopWatch.Elapsed.TotalMinutes < Minutes.ToInt())
			{
				this.txtTesttimerMinute.Text = ((int)stopWatch.Elapsed.TotalMinutes).ToStringE();
				if (sec.ToInt() < Interval)
				{
					this.txtTesttimerSecond.Text = sec;
				}
			}
			else if ((int)stopWatch.Elapsed.TotalMinutes == Minutes.ToInt())
			{
				this.Loaded -= frmExamScreen_Loaded;
				this.timer.Stop();
				this.stopWatch.Stop();
				var c = new frmWindow(new frmResultScreen(SubjectId, ChaptersId, NoOfQue, Minutes, CorrectAnsMarks, InCorrectAnsMarks, ExamName.ToStringE(), DItemList));
				c.Show();
				this.DialogResult = false;
			}
		}

		/// <summary>
		/// Records option D for the current question by rebuilding its entry with _AnsPosD as the
		/// given answer and the boolean set to true, then shades D and clears the others. If the
		/// current number has no entry, only the shading changes.
		/// </summary>
		private void btnD_Click(object sender, RoutedEventArgs e)
		{
			if (DItemList.ContainsKey(tbQueNo.Text.ToInt()))
			{
				// Update Dic Object Answer Given When Goes Back or Next Time
				NewItemList[this.tbQueNo.Text.ToInt()] = DItemList[this.tbQueNo.Text.ToInt()];

				DItemList.Remove(this.tbQueNo.Text.ToInt());
				foreach (KeyValuePair<int, ExamQue> p in NewItemList.Where(p => p.Key == this.tbQueNo.Text.ToInt()))
				{
					DItemList.Add(this.tbQueNo.Text.ToInt(), new ExamQue(p.Value._QuestionId, p.Value._StandardId,
								 p.Value._SubjectId, p.Value._ChapterId, p.Value._Question, p.Value._AnsA, p.Value._AnsPosA,
								 p.Value._AnsB, p.Value._AnsPosB, p.Value._AnsC, p.Value._AnsPosC, p.Value._AnsD, p.Value._AnsPosD,
								 p.Value._AnsH, p.Value._QueNo, p.Value._AnsPosition, p.Value._AnsPosD, true, p.Value._Answer));
				}

				NewItemList.Remove(this.tbQueNo.Text.ToInt());
				// Update Dic Object Answer Given When Goes Back or Next Time
			}
			this.btnA.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
			this.btnB.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
			this.btnC.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
			this.btnD.Background = new SolidColorBrush(System.Windows.Media.Colors.LightGray);
		}
		/// <summary>
		/// Works like btnD_Click for slot C and stores _AnsPosC.
		/// </summary>
		private void btnC_Click(object sender, RoutedEventArgs e)
		{
			if (DItemList.ContainsKey(tbQueNo.Text.ToInt()))
			{
				// Update Dic Object Answer Given When Goes Back or Next Time
				NewItemList[this.tbQueNo.Text.ToInt()] = DItemList[this.tbQueNo.Text.ToInt()];

				DItemList.Remove(this.tbQueNo.Text.ToInt());
				foreach (KeyValuePair<int, ExamQue> p in NewItemList.Where(p => p.Key == this.tbQueNo.Text.ToInt()))
				{
					DItemList.Add(this.tbQueNo.Text.ToInt(), new ExamQue(p.Value._QuestionId, p.Value._StandardId,
								 p.Value._SubjectId, p.Value._ChapterId, p.Value._Question, p.Value._AnsA, p.Value._AnsPosA,
								 p.Value._AnsB, p.Value._AnsPosB, p.Value._AnsC, p.Value._AnsPosC, p.Value._AnsD, p.Value._AnsPosD,
								 p.Value._AnsH, p.Value._QueNo, p.Value._AnsPosition, p.Value._AnsPosC, true, p.Value._Answer));
				}

				NewItemList.Remove(this.tbQueNo.Text.ToInt());
				// Update Dic Object Answer Given When Goes Back or Next Time
			}
			this.btnA.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
			this.btnB.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
			this.btnC.Background = new SolidColorBrush(System.Windows.Media.Colors.LightGray);
			this.btnD.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
		}
		/// <summary>
		/// Works like btnD_Click for slot B and stores _AnsPosB.
		/// </summary>
		private void btnB_Click(object sender, RoutedEventArgs e)
		{
			if (DItemList.ContainsKey(tbQueNo.Text.ToInt()))
			{
				// Update Dic Object Answer Given When Goes Back or Next Time
				NewItemList[this.tbQueNo.Text.ToInt()] = DItemList[this.tbQueNo.Text.ToInt()];

				DItemList.Remove(this.tbQueNo.Text.ToInt());
				foreach (KeyValuePair<int, ExamQue> p in NewItemList.Where(p => p.Key == this.tbQueNo.Text.ToInt()))
				{
					DItemList.Add(this.tbQueNo.Text.ToInt(), new ExamQue(p.Value._QuestionId, p.Value._StandardId,
								 p.Value._SubjectId, p.Value._ChapterId, p.Value._Question, p.Value._AnsA, p.Value._AnsPosA,
								 p.Value._AnsB, p.Value._AnsPosB, p.Value._AnsC, p.Value._AnsPosC, p.Value._AnsD, p.Value._AnsPosD,
								 p.Value._AnsH, p.Value._QueNo, p.Value._AnsPosition, p.Value._AnsPosB, true, p.Value._Answer));
				}

				NewItemList.Remove(this.tbQueNo.Text.ToInt());
				// Update Dic Object Answer Given When Goes Back or Next Time
			}
			this.btnA.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
			this.btnB.Background = new SolidColorBrush(System.Windows.Media.Colors.LightGray);
			this.btnC.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
			this.btnD.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
		}
		/// <summary>
		/// Works like btnD_Click for slot A and stores _AnsPosA; because InsertAll shuffled the
		/// options, slot A need not hold the database's AnsA text.
		/// </summary>
		private void btnA_Click(object sender, RoutedEventArgs e)
		{
			if (DItemList.ContainsKey(tbQueNo.Text.ToInt()))
			{
				// Update Dic Object Answer Given When Goes Back or Next Time
				NewItemList[this.tbQueNo.Text.ToInt()] = DItemList[this.tbQueNo.Text.ToInt()];

				DItemList.Remove(this.tbQueNo.Text.ToInt());
				foreach (KeyValuePair<int, ExamQue> p in NewItemList.Where(p => p.Key == this.tbQueNo.Text.ToInt()))
				{
					DItemList.Add(this.tbQueNo.Text.ToInt(), new ExamQue(p.Value._QuestionId, p.Value._StandardId,
								 p.Value._SubjectId, p.Value._ChapterId, p.Value._Question, p.Value._AnsA, p.Value._AnsPosA,
								 p.Value._AnsB, p.Value._AnsPosB, p.Value._AnsC, p.Value._AnsPosC, p.Value._AnsD, p.Value._AnsPosD,
								 p.Value._AnsH, p.Value._QueNo, p.Value._AnsPosition, p.Value._AnsPosA, true, p.Value._Answer));
				}

				NewItemList.Remove(this.tbQueNo.Text.ToInt());
				// Update Dic Object Answer Given When Goes Back or Next Time
			}

			this.btnA.Background = new SolidColorBrush(System.Windows.Media.Colors.LightGray);
			this.btnB.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
			this.btnC.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
			this.btnD.Background = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
		}
		/// <summary>
		/// Adds empty horizontal StackPanels named StPnl1, StPnl2 and so on to StckPnlButtons. The
		/// count is QueNo/22 rounded, plus one when the rounded value plus 0.5 exceeds the exact
		/// quotient. For example, 30 gives 1.36, which rounds to 1, and 1.5 &gt; 1.36 makes 2; 10
		/// gives 0.45, which rounds to 0 and is raised to 1; 44 gives 2, and 2.5 &gt; 2 makes 3.
		/// </summary>
		private void LoadQuestionNumbers(int QueNo)
		{
			try
			{
				int Total = tbTotalQue.Text.Replace("/", "").Trim().ToInt();
				decimal notround = (QueNo.ToFloat() / 22).ToDecimal();
				Int32 StackPanelCount = Math.Round(notround).ToInt();
				if (StackPanelCount == 0 || StackPanelCount < 1) { StackPanelCount = 1; }
				else if ((StackPanelCount.ToFloat() + 0.5) > notround.ToFloat()) { StackPanelCount = StackPanelCount + 1; }
				for (int i = 0; i < StackPanelCount; i++)
				{
					StackPanel stk = new StackPanel();
					stk.Name = "StPnl" + (i + 1).ToStringE();
					stk.VerticalAlignment = VerticalAlignment.Center;
					stk.HorizontalAlignment = HorizontalAlignment.Stretch;
					stk.Orientation = Orientation.Horizontal;
					stk.Margin = new Thickness(2, 5, 2, 5);
					this.StckPnlButtons.Children.Add(stk);
				}
			}
			catch (Exception ex)
			{
				alleVel.eDAL.SendMailForError(alleVel.eDAL.DataDetails(null, "Load Question Numbers", ex));
				throw ex;
			}
		}
		/// <summary>
		/// On the last question only a message is shown; otherwise the next number is displayed.
		/// </summary>
		private void btnNext_Click(object sender, RoutedEventArgs e)
		{
			if (tbQueNo.Text.ToInt() == tbTotalQue.Text.Replace("/", "").Trim().ToInt())
			{
				MessageBox.Show("No More Question Available");
			}
			else
			{
				ShowCurrentQuestionNew(tbQueNo.Text.ToInt() + 1);
			}
		}
		/// <summary>
		/// Previous is collapsed on question 1, so this normally passes at least 1. Passing 0 would
		/// take the CurrentPosition branch in ShowCurrentQuestionNew.
		/// </summary>
		private void btnPrevious_Click(object sender, RoutedEventArgs e)
		{
			ShowCurrentQuestionNew(tbQueNo.Text.ToInt() - 1);
		}
		/// <summary>
		/// The button whose content matches the sender turns gray and its question is shown. Every
		/// other button i is coloured from DItemList[i + 1], so the i-th button must stand for
		/// question i + 1. Pink marks an unanswered entry with _IsSkipped set, yellow an answered
		/// one with _IsSkipped set, and white any entry without _IsSkipped. A button past
		/// DItemList's keys throws KeyNotFoundException.
		/// </summary>
		private void btn_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				var list = StckPnlButtons.GetChildrenByType<Button>();
				if (list.Count > 0)
				{
					for (int i = 0; i < list.Count; i++)
					{
						Button bb = (Button)sender;
						string bName = list[i].Content.ToStringE();
						if (bName == bb.Content.ToStringE())
						{
							list[i].Background = new SolidColorBrush(System.Windows.Media.Colors.Gray);
							ShowCurrentQuestionNew(bb.Content.ToInt());
						}
						else if (DItemList[i + 1]._GivenAns.ToInt() == -1)
						{
							if (DItemList[i + 1]._IsSkipped)
							{
								list[i].Background = new SolidColorBrush(System.Windows.Media.Colors.Pink);
							}
							else
							{
								list[i].Background = new SolidColorBrush(System.Windows.Media.Colors.White);
							}
						}
						else if (DItemList[i + 1]._GivenAns.ToInt() != -1)
						{
							if (DItemList[i + 1]._IsSkipped)
							{
								list[i].Background = new SolidColorBrush(System.Windows.Media.Colors.Yellow);
							}
							else
							{
								list[i].Background = new SolidColorBrush(System.Windows.Media.Colors.White);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				alleVel.eDAL.SendMailForError(alleVel.eDAL.DataDetails(null, "frmExamScreen Question btn Click", ex));
				throw ex;
			}
		}
		/// <summary>
		/// Applies the same colouring as btn_Click, treating value as the current question number,
		/// but leaves the displayed question unchanged; ShowCurrentQuestionNew calls it after every
		/// move.
		/// </summary>
		private void btnColorChange(string value)
		{
			var list = StckPnlButtons.GetChildrenByType<Button>();
			if (list.Count > 0)
			{
				for (int i = 0; i < list.Count; i++)
				{
					string bName = list[i].Content.ToStringE();
					if (bName == value.ToStringE())
					{
						list[i].Background = new SolidColorBrush(System.Windows.Media.Colors.Gray);
					}
					else if (DItemList[i + 1]._GivenAns.ToInt() == -1)
					{
						if (DItemList[i + 1]._IsSkipped)
						{
							list[i].Background = new SolidColorBrush(System.Windows.Media.Colors.Pink);
						}
						else
						{
							list[i].Background = new SolidColorBrush(System.Windows.Media.Colors.White);
						}
					}
					else if (DItemList[i + 1]._GivenAns.ToInt() != -1)
					{
						if (DItemList[i + 1]._IsSkipped)
						{
							list[i].Background = new SolidColorBrush(System.Windows.Media.Colors.Yellow);
						}
						else
						{
							list[i].Background = new SolidColorBrush(System.Windows.Media.Colors.White);
						}
					}
				}
			}

		}
		/// <summary>
		/// Builds DItemList from Items, one entry per row keyed 1 to Count, shuffling each row's
		/// options into slots A–D. Slot x takes the text of option ls[x] and position x, while
		/// unused slots keep empty text and position -1. Example: with AnsA–AnsC filled, a shuffle
		/// of [A, B, C] to [C, A, B] puts AnsC in slot A (PosA 0), AnsA in slot B (PosB 1,
		/// AnswerPostion 1) and AnsB in slot C (PosC 2), leaving PosD at -1.
		/// </summary>
		private void InsertAll()
		{
			if (this.Items.CurrentItem != null)
			{
				for (int i = 1; i <= this.Items.Count; i++)
				{
					object o = Items.GetItemAt(i - 1);
					// Each row overwrites the question image, so the last row's image stays until
					// ShowCurrentQuestionNew(1) replaces it.
					imgQuetion.Source = TextToImage(SelfDataObject.GetFieldValue(o, "Question", "").ToString());
					string AnsA = SelfDataObject.GetFieldValue(o, "AnsA", "").ToString();
					string AnsB = SelfDataObject.GetFieldValue(o, "AnsB", "").ToString();
					string AnsC = SelfDataObject.GetFieldValue(o, "AnsC", "").ToString();
					string AnsD = SelfDataObject.GetFieldValue(o, "AnsD", "").ToString();
					string AnsH = SelfDataObject.GetFieldValue(o, "AnsH", "").ToString();

					int AnswerCount = 1;
					Random R = new Random();
					// AnswerCount counts the filled answers, assuming A is always present: A and B give 2,
					// and C adds one only when D is empty.
					if (AnsB != "") AnswerCount++;
					if (AnsC != "") AnswerCount++;
					if (AnsD != "") AnswerCount++;

					List<string> a = new List<string>();
					a.Add("A");
					a.Add("B");
					switch (AnswerCount)
					{
						case 2:
							break;
						case 3:
							a.Add("C");
							break;
						case 4:
							a.Add("C");
							a.Add("D");
							break;
					}
					// OrderBy takes one random key per option, which shuffles the list.
					var ls = a.OrderBy(k => R.Next(1, 9999)).ToList();

					string AnsVA = ""; int PosA = -1;
					string AnsVB = ""; int PosB = -1;
					string AnsVC = ""; int PosC = -1;
					string AnsVD = ""; int PosD = -1;
					for (int x = 0; x < ls.Count(); x++)
					{
						var Ans = ls[x];
						if (Ans == "A")
						{
							// "A" is always in the list, so this field is set for every row before
							// being stored below.
							AnswerPostion = x;
						}
						switch (x)
						{
							case 0:
								AnsVA = SelfDataObject.GetFieldValue(o, "Ans" + Ans, "").ToString();
								PosA = 0;
								break;
							case 1:
								AnsVB = SelfDataObject.GetFieldValue(o, "Ans" + Ans, "").ToString();
								PosB = 1;
								break;
							case 2:
								AnsVC = SelfDataObject.GetFieldValue(o, "Ans" + Ans, "").ToString();
								PosC = 2;
								break;
							case 3:
								AnsVD = SelfDataObject.GetFieldValue(o, "Ans" + Ans, "").ToString();
								PosD = 3;
								break;
						}
					}
					// The given answer starts at -1 and the boolean at false, and the row's
					// original AnsA text goes last beside its shuffled slot. Calling InsertAll a
					// second time would throw ArgumentException, because these keys already exist.
					DItemList.Add(i, new ExamQue(SelfDataObject.GetFieldValue(o, "QuestionId").ToInt(),
						SelfDataObject.GetFieldValue(o, "StandardId").ToInt(),
						SelfDataObject.GetFieldValue(o, "SubjectId").ToInt(),
						SelfDataObject.GetFieldValue(o, "ChapterId").ToInt(),
						SelfDataObject.GetFieldValue(o, "Question").ToStringE(),
						AnsVA, PosA, AnsVB, PosB, AnsVC, PosC, AnsVD, PosD, AnsH,
						SelfDataObject.GetFieldValue(o, "QueNo").ToStringE(), AnswerPostion.ToInt(), -1, false,
						SelfDataObject.GetFieldValue(o, "AnsA").ToStringE()));
				}
			}
		}
	}
}
