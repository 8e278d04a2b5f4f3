/*
 * Shows a per-question review as a list of image rows, each with a question image, a
 * correct-answer image and a correct or incorrect marker. The constructor chooses the source:
 * either a dictionary of ExamQue objects passed in by the caller, or a stored-procedure call keyed
 * by ResultId. Both paths go through LoadData, which decodes base64 text into BitmapImage objects
 * via TextToImage and assigns the built list to RptQuestion. Loading runs inside the constructor,
 * so any decoding or query exception escapes it; the close button is wired later, in Loaded.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Data;
using SL_EAL;
using alleVel;
using TalmeRix.Receiver;
using TalmeRix;
using System.Linq;
using System.IO;
using Concept.Code;


namespace Concept.UserForm
{
    public partial class frmDetailResultScreen : TalmeRix.UserControl
    {
        public int Interval { get; set; }
        public int NoOfQue { get; set; }
        public int Minutes { get; set; }
        public float CorrectAnsMarks { get; set; }
        public float InCorrectAnsMarks { get; set; }
        public string ExamName { get; set; }
        public int ResultId { get; set; }

        string StandardId = "";
        string SubjectId = "";
        string ChaptersId = "";        
        ListCollectionView Items = null;
        /// <summary>
        /// Maps question number to question; LoadData reads keys starting at 1.
        /// </summary>
        Dictionary<int,ExamQue> DItemList = new Dictionary<int,ExamQue>();

        public frmDetailResultScreen(string _SubId, string _ChptrId, int _NoOfQue, int _Minutes, float _CorrectAnsMarks, float _InCorrectAnsMarks, string _ExamName, Dictionary<int, ExamQue> ItemList)
        {
            this.InitializeComponent();
            this.SubjectId = _SubId;
            this.ChaptersId = _ChptrId;
            this.NoOfQue = _NoOfQue;
            this.Minutes = _Minutes;
            this.CorrectAnsMarks = _CorrectAnsMarks;
            this.InCorrectAnsMarks = _InCorrectAnsMarks;
            this.ExamName = _ExamName;
            this.DItemList = ItemList;
            this.Title = _ExamName;
            
            this.Loaded += new RoutedEventHandler(frmDetailResultScreen_Loaded);
            // Data loads synchronously after InitializeComponent, because RptQuestion exists only
            // once the XAML has been built. The "None" path ignores ResultId.
            LoadData("None");
        }

        public frmDetailResultScreen(int ResultId,string _ExamName)
        {
            this.InitializeComponent();   
            this.ExamName = _ExamName;
            this.ResultId = ResultId;
            this.Title = _ExamName;
            this.Loaded += new RoutedEventHandler(frmDetailResultScreen_Loaded);
            // This path leaves the question count, timing and marks properties at their defaults;
            // only ExamName, ResultId and the title are set.
            LoadData("FromList");
        }

        private void LoadData(string Type)
        {
            try
            {
                List<RList> Li = new List<RList>();
                Li.Clear();
                // Type is trimmed and compared case-insensitively; any value other than "none" or
                // "fromlist" leaves Li empty, so the repeater shows no rows.
                if (Type.ToLower().Trim().ToStringE() == "none")
                {
                    // Visits keys 1 through Count and skips absent ones, so it expects contiguous
                    // numbering. With keys {1, 2, 4}, Count is 3, so key 3 is skipped and key 4 is
                    // never shown.
                    for (int i = 1; !(i > this.DItemList.Count); i++)
                    {
                        if (DItemList.ContainsKey(i))
                        {
                            // The three branches compare integers. AnsPosition 2 with GivenAns 2
                            // shows the correct marker, and GivenAns 3 shows the incorrect marker.
                            // A GivenAns of -1 or lower falls to the last branch, which also shows
                            // the incorrect marker.
                            if (this.DItemList[i]._AnsPosition.ToInt() == this.DItemList[i]._GivenAns.ToInt())
                            {
                                // Marker visibilities are stored as Visibility member names, and
                                // in every branch exactly one of the pair is "Visible".
                                Li.Add(new RList { ImgQuestion = this.TextToImage(this.DItemList[i]._Question.ToStringE()), ImgCorrect = this.TextToImage(this.DItemList[i]._Answer.ToStringE()), ImgIsCorrect = "Visible", ImgIsInCorrect="Collapsed" });
                            }
                            else if (this.DItemList[i]._AnsPosition.ToInt() != this.DItemList[i]._GivenAns.ToInt() && this.DItemList[i]._GivenAns.ToInt() > -1)
                            {
                                Li.Add(new RList { ImgQuestion = this.TextToImage(this.DItemList[i]._Question.ToStringE()), ImgCorrect = this.TextToImage(this.DItemList[i]._Answer.ToStringE()), ImgIsCorrect = "Collapsed" , ImgIsInCorrect = "Visible" });
                            }
                            else
                            {
                                Li.Add(new RList { ImgQuestion = this.TextToImage(this.DItemList[i]._Question.ToStringE()), ImgCorrect = this.TextToImage(this.DItemList[i]._Answer.ToStringE()), ImgIsCorrect = "Collapsed" , ImgIsInCorrect = "Visible" });
                            }
                        }
                    }
                }
                else if (Type.ToLower().Trim().ToStringE() == "fromlist")
                {
                    List<EAL> ParamList = new List<EAL>();
                    ParamList.Clear();
                    ParamList.Add(new EAL("PageName", "DetailResult"));
                    ParamList.Add(new EAL("ResultId", this.ResultId));

                    ADO ado = new ADO();
                    // Runs the ExecuteData stored procedure with PageName "DetailResult" and the
                    // ResultId. If the result reports an error, no rows are added and the repeater
                    // gets an empty list.
                    WorkCompleted WC = ado.ExecuteDataSet(ParamList, "ExecuteData", QueryFormat.StoreProcedure);
                    if (!WC.HasError)
                    {
                        ListCollectionView LCV = WC.Result as ListCollectionView;

                        // p only counts rows. Each row is read from CurrentItem and advanced with
                        // MoveCurrentToNext, so this relies on the view's current position
                        // starting at its first row.
                        for (int p = 0; p < LCV.Count; p++)
                        {
                            if (LCV.CurrentItem.GetFieldValue("AnsPosition").ToInt() == LCV.CurrentItem.GetFieldValue("GivenAns").ToInt())
                            {
                                Li.Add(new RList { ImgQuestion = this.TextToImage(LCV.CurrentItem.GetFieldValue("Question").ToStringE()), ImgCorrect = this.TextToImage(LCV.CurrentItem.GetFieldValue("Answer").ToStringE()), ImgIsCorrect = "Visible", ImgIsInCorrect = "Collapsed" });
                            }
                            else if (LCV.CurrentItem.GetFieldValue("AnsPosition").ToInt() != LCV.CurrentItem.GetFieldValue("GivenAns").ToInt() && LCV.CurrentItem.GetFieldValue("GivenAns").ToInt() > -1)
                            {
                                Li.Add(new RList { ImgQuestion = this.TextToImage(LCV.CurrentItem.GetFieldValue("Question").ToStringE()), ImgCorrect = this.TextToImage(LCV.CurrentItem.GetFieldValue("Answer").ToStringE()), ImgIsCorrect = "Collapsed" , ImgIsInCorrect = "Visible" });
                            }
                            else
                            {
                                Li.Add(new RList { ImgQuestion = this.TextToImage(LCV.CurrentItem.GetFieldValue("Question").ToStringE()), ImgCorrect = this.TextToImage(LCV.CurrentItem.GetFieldValue("Answer").ToStringE()), ImgIsCorrect = "Collapsed" , ImgIsInCorrect = "Visible" });
                            }

                            LCV.MoveCurrentToNext();
                        }                       
                    }
                }

                RptQuestion.ItemsSource = Li;
            }
            catch (Exception ex)
            {
                // Errors are reported through eDAL with a context label and then rethrown, so the
                // calling constructor still fails.
                eDAL.SendMailForError(eDAL.DataDetails(null, "frmDetailResult LoadData ", ex));
                throw ex;
            }
        }

        private BitmapImage TextToImage(string ImageData)
        {
            // An empty string yields null, leaving the row without that image. Anything else must
            // be valid base64; otherwise Convert.FromBase64String throws FormatException, which
            // LoadData reports and rethrows.
            if (ImageData != "")
            {
                BitmapImage AnsImg = new BitmapImage();
                // The BeginInit/EndInit pair lets StreamSource be set before the image is
                // initialised from the decoded bytes.
                AnsImg.BeginInit();
                AnsImg.StreamSource = new MemoryStream(Convert.FromBase64String(ImageData));
                AnsImg.EndInit();
                return AnsImg;
            }
            else
                return null;
        }

        void frmDetailResultScreen_Loaded(object sender, RoutedEventArgs e)
        {
            // The close handler is attached on Loaded, and setting DialogResult to true is its
            // only action.
            this.btnClose.Click += new RoutedEventHandler(btnClose_Click);
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        /// <summary>
        /// Row model for the repeater; LoadData fills ImgQuestion, ImgCorrect and the two
        /// visibility strings.
        /// </summary>
        public class RList 
        {
            public BitmapImage ImgQuestion { get; set; }
            public BitmapImage ImgGivenCorrect { get; set; }
            public BitmapImage ImgCorrect { get; set; }
            public bool IsCorrect { get; set; }
            public string ImgIsCorrect { get; set; }
            public string ImgIsInCorrect { get; set; }
        }
    }
}
