/*
 * Builds a question paper as formatted text in the rich text box `txtPaper`, from one of two
 * sources, and can save it as a Word document. On load, a non-empty `ListOfQuestion` selects the
 * manual source, which `LoadDataFromSelected` renders group by group through
 * `AddToRichTextBoxManual`. Otherwise `LoadData` fetches rows for `TemplateId` and
 * `SelectedChapter` asynchronously and caches them in `OldLvc`. Those rows are grouped by
 * `QuestionNo` and each group is rendered by `AddToRichTextBox`. Generate and With Answer rebuild
 * the text from whichever source is present, reading `chkWithAnswer` to decide whether answers are
 * written. Save stores a paper record using the ids `LoadData` took from the first row, writes the
 * text as RTF, re-saves it through Word and opens it, and Print reopens the same file.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using TalmeRix;
using SL_EAL;
using System.Windows.Data;
using MyControls;
using TalmeRix.Receiver;
using System.Windows.Media;
using Concept.Code;
using System.Windows.Interop;
using System.IO;
using Microsoft.Office.Interop.Word;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Automation.Provider;
using System.Data.SqlClient;
using System.Reflection;
using System.Collections;
using System.Linq;
using Telerik.Windows.Controls.GridView;

using System.Windows.Threading;
using Telerik.Windows.Data;
using RichTextBox = TalmeRix.RichTextBox;

namespace Concept.UserForm
{
    public partial class frmPaperGenrate : TalmeRix.UserControl
    {
        DataObject ObjDBakcup = null;
        /// <summary>
        /// Sent as the `ChapterId` string parameter of the server query in `LoadData`; it defaults
        /// to "0" when the caller sets nothing.
        /// </summary>
        public String SelectedChapter = "0";
        /// <summary>
        /// Sent as the `TemplateId` parameter of the server query that produces the automatic
        /// paper.
        /// </summary>
        public int TemplateId = 0;
        /// <summary>
        /// This and the next two fields are overwritten from the first result row in `LoadData` and
        /// are sent by `btnSave_Click`. On the manual path they keep whatever the caller assigned.
        /// </summary>
        public int StandardId = 0;
        public int SubjectId = 0;
        public String Chapters = "";
        /// <summary>
        /// Holds the full path of the document written by the last successful save and is the file
        /// Print opens. It stays empty until a save succeeds.
        /// </summary>
        public String SavedFileName = "";

        /// <summary>
        /// When this holds any entries at load time, every rebuild uses these entries and never the
        /// server rows.
        /// </summary>
        public List<frmManualPaper.QuestionMaster> ListOfQuestion = new List<frmManualPaper.QuestionMaster>();
        /// <summary>
        /// Caches the last non-empty server result so that Generate and With Answer can rebuild the
        /// paper without querying again. It stays null until `LoadData` receives rows.
        /// </summary>
        private ListCollectionView OldLvc = null;
        #region Form Event
        /// <summary>
        /// The rest of the setup waits for `Loaded`, because the handler needs the named controls
        /// and the caller's field values.
        /// </summary>
        public frmPaperGenrate()
        {
            this.InitializeComponent();
            this.State = PageOn.Custom;
            this.Loaded += new RoutedEventHandler(frmPaperGenrate_Loaded);
        }


        /// <summary>
        /// Removes the `Loaded` subscription. A freshly built delegate for the same method and
        /// target matches the one added in the constructor, so it removes that one.
        /// </summary>
        private void _DestroyEvents()
        {
            Loaded -= new RoutedEventHandler(frmPaperGenrate_Loaded);
        }


        /// <summary>
        /// Detaches the load handler, resets the controls under `LayoutRoot`, then removes them all
        /// from the layout.
        /// </summary>
        private void Close()
        {
            _DestroyEvents();
            eComman.ResetForm(true, this.LayoutRoot);
            LayoutRoot.Children.Clear();
        }

        /// <summary>
        /// Picks the data source once, then wires the button handlers, so each button acts on the
        /// source chosen here.
        /// </summary>
        private void frmPaperGenrate_Loaded(object sender, RoutedEventArgs e)
        {
            TabSet();
            Title = "Genrate Paper";
            // An empty `ListOfQuestion` means the paper comes from the server template. Otherwise
            // the caller's prepared groups are shown directly.
            if(ListOfQuestion.Count == 0)
               LoadData();
            else
                LoadDataFromSelected();
            btnGenrate.Click += new RoutedEventHandler(btnGenrate_Click);
            btnReGenrate.Click += new RoutedEventHandler(btnReGenrate_Click);
            btnPrint.Click += new RoutedEventHandler(btnPrint_Click);
            btnClose.Click += new RoutedEventHandler(btnClose_Click);
            btnSave.Click += new RoutedEventHandler(btnSave_Click);
            btnWithAnswer.Click += new RoutedEventHandler(btnWithAnswer_Click);

        }

        /// <summary>
        /// The button's own label holds the answer mode. "With Answer" turns answers on and
        /// relabels the button to "Without Answer", and the reverse turns them off. Any other label
        /// leaves the checkbox unchanged but still rebuilds the text.
        /// </summary>
        private void btnWithAnswer_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (btnWithAnswer.Content.ToStringE() == "With Answer")
                {
                    chkWithAnswer.IsChecked = true;
                    btnWithAnswer.Content = "Without Answer";
                }
                else if (btnWithAnswer.Content.ToStringE() == "Without Answer")
                {
                    chkWithAnswer.IsChecked = false;
                    btnWithAnswer.Content = "With Answer";
                }
                // The render methods only append, so the box is emptied first to keep the old
                // paper from staying above the new one.
                txtPaper.Document.Blocks.Clear();
                if (ListOfQuestion.Count > 0)
                    LoadDataFromSelected();
                else
                {
                    // Copies the cached view into a list so that LINQ can filter it. The rows are
                    // then split into one group per distinct `QuestionNo`, for example rows
                    // numbered 1, 1, 2 give a call for "1" with two rows and a call for "2" with
                    // one row.
                    List<object> Lvc = new List<object>();
                    foreach (object obj in OldLvc)
                        Lvc.Add(obj);
                    IEnumerable<string> ids = Lvc.Select(s => SelfDataObject.GetFieldValue(s, "QuestionNo", "").ToString()).Distinct();
                    foreach (string _QNO in ids)
                    {
                        var QMian = Lvc.Where(w => SelfDataObject.GetFieldValue(w, "QuestionNo", "").ToString() == _QNO).ToList();
                        AddToRichTextBox(QMian, _QNO);

                    }
                }

            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Saves the paper record first and only writes the document when that save reports no
        /// error.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                List<EAL> _ExtraParam = new List<EAL>();

                // Today's date is passed as text in `yyyy-MM-dd` form but typed as DateTime for
                // the save layer.
                _ExtraParam.Add(new EAL("PaperDate", System.DateTime.Now.ToString("yyyy-MM-dd"), EntityDataType.DateTime));
                _ExtraParam.Add(new EAL("LanguageName", ResourceEntity.LanguageName, EntityDataType.String));
                _ExtraParam.Add(new EAL("StandardId", StandardId, EntityDataType.Numeric));
                _ExtraParam.Add(new EAL("SubjectId", SubjectId, EntityDataType.Numeric));
                // The chapter value goes as a string, exactly as `LoadData` read it from the first
                // row.
                _ExtraParam.Add(new EAL("ChapterId", Chapters, EntityDataType.String));
                WorkCompleted WrkRes;
                // The key parameter `PaperId` carries `AddEdit` converted to text, and the stored
                // procedure name is passed as plain text.
                WrkRes = AdoSave.Save(this, "", "SavePaperMaster", QueryFormat.Text, new EAL("PaperId", this.AddEdit.ToString(), EntityDataType.Numeric), _ExtraParam, this.LayoutRoot);
                if ((WrkRes.HasError == false))
                {
                    this.DataChanged = true;
                    // The name is "/" plus the first five characters of a new GUID in upper case
                    // plus ".doc", for example "/3F2A9.doc". It is appended to the application's
                    // base directory.
                    String _fileName = "/" + Guid.NewGuid().ToStringE().Substring(0, 5).ToUpper() + ".doc";
                    // If a file with the same short name already exists it is deleted, so the new
                    // paper replaces it.
                    if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + _fileName))
                        File.Delete(AppDomain.CurrentDomain.BaseDirectory + _fileName);
                    // The range spans the whole document, so everything in the box, including
                    // fonts and colours, is written out as RTF bytes into the ".doc" file.
                    TextRange range = new TextRange(txtPaper.Document.ContentStart, txtPaper.Document.ContentEnd);
                    using (FileStream fStream = new FileStream(AppDomain.CurrentDomain.BaseDirectory + _fileName, FileMode.Create))
                    {
                        range.Save(fStream, System.Windows.DataFormats.Rtf);
                        fStream.Close();
                        fStream.Dispose();
                    }
                    // The save fails into the outer catch when Word is not installed.
                    Microsoft.Office.Interop.Word.Application wordApp = new Microsoft.Office.Interop.Word.Application();
                    // Word opens the RTF file and saves it back to the same path in Word's binary
                    // document format. `Type.Missing` fills every optional COM argument.
                    Documents docs = wordApp.Documents;
                    object _f = AppDomain.CurrentDomain.BaseDirectory + _fileName;
                    object m = Type.Missing;
                    Microsoft.Office.Interop.Word.Document doc = docs.Open(ref _f, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m);
                    object start = doc.Content.Start;
                    object end = doc.Content.End;
                    Microsoft.Office.Interop.Word.Range r = doc.Range(ref start, ref end);

                    // A failure of `SaveAs` is caught here, Word is quit, and the method carries
                    // on, so the file on disk is then still the RTF written above.
                    try
                    {
                        doc.SaveAs(ref _f, WdSaveFormat.wdFormatDocument, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m);
                    }
                    catch (Exception ex)
                    {
                        wordApp.Quit(ref m, ref m, ref m);
                    }

                    wordApp.Quit(ref m, ref m, ref m);
                   
                    // Recorded so that Print can open this exact file later.
                    SavedFileName = AppDomain.CurrentDomain.BaseDirectory + _fileName;

                    // Shell execute opens the file in whatever program is associated with ".doc"
                    // on the machine.
                    Process.Start(new ProcessStartInfo(AppDomain.CurrentDomain.BaseDirectory + _fileName) { UseShellExecute = true });

                    // After one successful save, Save is hidden and Print is shown, so each form
                    // instance saves its paper once.
                    btnSave.Visibility = Visibility.Collapsed;
                    btnPrint.Visibility = Visibility.Visible;
                }
                else
                {
                    // A save-layer error is shown to the user and logged, and no file is written.
                    MessageBox.Show(WrkRes.ErrorMessage.ToStringE());
                    eProjectLib.LogHandler.Write(WrkRes.ErrorMessage.ToStringE());

                }
            }
            catch(Exception ex)
            {
                // Any exception from the save, file or Word steps is appended to the local log
                // file, shown to the user and logged.
                Write("Exception : " + ex.Message.ToStringE());
                MessageBox.Show(ex.Message);
                eProjectLib.LogHandler.Write(ex.Message);
            
            }

        }
        /// <summary>
        /// Appends one line to "NLog.html". The path is relative, so the file lands in the current
        /// working directory. Any I/O error is ignored so that logging never interrupts the caller.
        /// </summary>
        private void Write(string Message)
        {

            try
            {
                using (StreamWriter w = File.AppendText("NLog.html"))
                {
                    w.WriteLine(Message);

                }
            }
            catch (Exception ex)
            { 
            
            }
        }
        /// <summary>
        /// Closes the form by setting `DialogResult` to true.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        /// <summary>
        /// Opens the saved document through the shell. With an empty `SavedFileName` the start call
        /// throws, and the message is shown and logged.
        /// </summary>
        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start(new ProcessStartInfo(SavedFileName) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                eProjectLib.LogHandler.Write(ex.Message);
            
            }
       
        }

        /// <summary>
        /// Queries the server again and redraws the paper, whatever `ListOfQuestion` holds. If the
        /// new result is empty, the box stays cleared.
        /// </summary>
        private void btnReGenrate_Click(object sender, RoutedEventArgs e)
        {
            LoadData();
        }

        /// <summary>
        /// Rebuilds from data already held, with no server call. If there are neither manual
        /// entries nor cached rows, the box is just left empty.
        /// </summary>
        private void btnGenrate_Click(object sender, RoutedEventArgs e)
        {
            txtPaper.Document.Blocks.Clear();
            if (ListOfQuestion.Count > 0)
                LoadDataFromSelected();
            else if (OldLvc != null)
            {
                List<object> Lvc = new List<object>();
                foreach (object obj in OldLvc)
                    Lvc.Add(obj);
                IEnumerable<string> ids = Lvc.Select(s => SelfDataObject.GetFieldValue(s, "QuestionNo", "").ToString()).Distinct();
                foreach (string _QNO in ids)
                {
                    var QMian = Lvc.Where(w => SelfDataObject.GetFieldValue(w, "QuestionNo", "").ToString() == _QNO).ToList();
                    AddToRichTextBox(QMian, _QNO);

                }
            }


        }

        #endregion Form Event

        #region MyRegion

        /// <summary>
        /// Sends `TemplateId` and `SelectedChapter` to the "GetAutoGenratedPaper" query. The result
        /// arrives later in the `Completed` callback, which does all the rendering and sets the ids
        /// used by Save.
        /// </summary>
        private void LoadData()
        {
            txtPaper.Document.Blocks.Clear();
            List<EAL> _lstEAL = new List<EAL>();
            _lstEAL.Add(new EAL("TemplateId", TemplateId, EntityDataType.Numeric));
            _lstEAL.Add(new EAL("ChapterId", SelectedChapter, EntityDataType.String));
            Service s = new Service();
            s.ExecuteDataSet(_lstEAL, "GetAutoGenratedPaper", QueryFormat.Text);
            s.Completed += delegate(object sender1, WorkCompleted e1)
            {
                if ((e1.HasError == false))
                {
                    // An empty result leaves OldLvc as it was. On first load it stays null, and a
                    // later Generate then only clears the box.
                    if (e1.ResultFirstRow != null)
                    {
                        // `as` yields null if the result is not a `ListCollectionView`.
                        OldLvc = e1.Result as ListCollectionView;
                        List<object> Lvc = new List<object>();
                        foreach (object obj in OldLvc)
                        {
                            Lvc.Add(obj);
                        }
                        // Each distinct `QuestionNo` becomes one main question, and all rows
                        // sharing that number are rendered together under it.
                        IEnumerable<string> ids = Lvc.Select(w => SelfDataObject.GetFieldValue(w, "QuestionNo", "").ToString()).Distinct();
                        foreach (string _QNO in ids)
                        {
                            var QMian = Lvc.Where(w => SelfDataObject.GetFieldValue(w, "QuestionNo", "").ToString() == _QNO).ToList();
                            AddToRichTextBox(QMian, _QNO);
                        }
                        // After rendering, the whole box font is switched to the first of five
                        // font names, checked in this order, that appears anywhere in the
                        // generated text.
                        if (txtPaper.Text.Contains("Amiga Girdhar"))
                        {
                            txtPaper.FontFamily = new System.Windows.Media.FontFamily("Amiga Girdhar");
                        }
                        else if (txtPaper.Text.Contains("Hindi Saral-1"))
                        {
                            txtPaper.FontFamily = new System.Windows.Media.FontFamily("Hindi Saral-1");
                        }
                        else if (txtPaper.Text.Contains("Hindi Saral-2"))
                        {
                            txtPaper.FontFamily = new System.Windows.Media.FontFamily("Hindi Saral-2");
                        }
                        else if (txtPaper.Text.Contains("Hindi Saral-3"))
                        {
                            txtPaper.FontFamily = new System.Windows.Media.FontFamily("Hindi Saral-3");
                        }
                        else if (txtPaper.Text.Contains("NILKANTH"))
                        {
                            txtPaper.FontFamily = new System.Windows.Media.FontFamily("NILKANTH");
                        }
                        // Standard, subject and chapter come from the first row only, with "0"
                        // used when a field is missing. They are what `btnSave_Click` stores.
                        StandardId = SelfDataObject.GetFieldValue(OldLvc.GetItemAt(0), "StdId", "0").ToInt();
                        SubjectId = SelfDataObject.GetFieldValue(OldLvc.GetItemAt(0), "SubId", "0").ToInt();
                        Chapters = SelfDataObject.GetFieldValue(OldLvc.GetItemAt(0), "ChpId", "0").ToStringE();

                     
                    }
                }

            };
        }

        /// <summary>
        /// Renders the caller's groups when there are any, otherwise the cached server rows.
        /// `btnGenrate_Click` and `btnWithAnswer_Click` call this on the manual path.
        /// </summary>
        private void LoadDataFromSelected()
        {
            txtPaper.Document.Blocks.Clear();
            if (ListOfQuestion.Count > 0)
            {
                txtPaper.Document.Blocks.Clear();

                // Entries are grouped by `MainQuestionNo`. Each distinct number is written once as
                // a heading line in the English font, then every entry with that number is
                // rendered below it.
                IEnumerable<string> MainQuesions = ListOfQuestion.Select(s => s.MainQuestionNo).Distinct();
                foreach (string _MainQuestion in MainQuesions)
                {
                    var MainObj = ListOfQuestion.Where(w => w.MainQuestionNo == _MainQuestion);

                    txtPaper.AddText(_MainQuestion, RichTextBox.SelectFont.English);

                    txtPaper.AddNewLine();
                    foreach (frmManualPaper.QuestionMaster MainQs in MainObj)
                    {
                        AddToRichTextBoxManual(MainQs);
                    }

                }
                // This is the same font switch as in `LoadData`. The first matching name in this
                // order sets the font for the whole box.
                if (txtPaper.Text.Contains("Amiga Girdhar"))
                {
                    txtPaper.FontFamily = new System.Windows.Media.FontFamily("Amiga Girdhar");
                }
                else if (txtPaper.Text.Contains("Hindi Saral-1"))
                {
                    txtPaper.FontFamily = new System.Windows.Media.FontFamily("Hindi Saral-1");
                }
                else if (txtPaper.Text.Contains("Hindi Saral-2"))
                {
                    txtPaper.FontFamily = new System.Windows.Media.FontFamily("Hindi Saral-2");
                }
                else if (txtPaper.Text.Contains("Hindi Saral-3"))
                {
                    txtPaper.FontFamily = new System.Windows.Media.FontFamily("Hindi Saral-3");
                }
                else if (txtPaper.Text.Contains("NILKANTH"))
                {
                    txtPaper.FontFamily = new System.Windows.Media.FontFamily("NILKANTH");
                }
            }
            else
            {


                // This fallback renders `OldLvc` exactly as Generate does, one `AddToRichTextBox`
                // call per distinct `QuestionNo`.
                List<object> Lvc = new List<object>();
                foreach (object obj in OldLvc)
                    Lvc.Add(obj);
                IEnumerable<string> ids = Lvc.Select(s => SelfDataObject.GetFieldValue(s, "QuestionNo", "").ToString()).Distinct();
                foreach (string _QNO in ids)
                {
                    var QMian = Lvc.Where(w => SelfDataObject.GetFieldValue(w, "QuestionNo", "").ToString() == _QNO).ToList();
                    AddToRichTextBox(QMian, _QNO);
                }
               
            }

        }
        /// <summary>
        /// Appends `text` at the end of `box` and colours it with `color`. `BrushConverter` accepts
        /// a colour name or a hex form such as "#FF0000".
        /// </summary>
        public void AppendGujartiText(RichTextBox box, string text, String color)
        {
            // Create color converter instance  
            var converter = new System.Windows.Media.BrushConverter();

            // An empty range placed at the document end. Setting its `Text` inserts the new text
            // there and leaves the range covering just that text, so only it gets coloured.
            var rt = new TextRange(box.Document.ContentEnd, box.Document.ContentEnd);

            rt.Text = text;
            try
            {
                // An unparsable colour throws `FormatException`, which is swallowed, so the text
                // stays in the default colour.
                rt.ApplyPropertyValue(System.Windows.Documents.TextElement.ForegroundProperty, converter.ConvertFromString(color));
            }
            catch (FormatException)
            {
                //arrived here if the supplied color is not valid so we don't apply it  
            }

        }

        /// <summary>
        /// Renders one main question from its rows. A group with sub-question numbers gets a
        /// heading per sub-question, each followed by its numbered items. A group without them gets
        /// one heading followed by all its rows as items.
        /// </summary>
        private void AddToRichTextBox(List<object> Lvc, String MainQs)
        {
            if (Lvc != null)
            {
                Boolean IsQuestion = false;
                // Collects the distinct non-empty `SubQuestionNo` values of this main question. An
                // empty set selects the plain layout in the outer `else`.
                IEnumerable<string> SubQuestions = Lvc.Where(w => SelfDataObject.GetFieldValue(w, "QuestionNo", "").ToString() == MainQs && SelfDataObject.GetFieldValue(w, "SubQuestionNo", "").ToString() != "").Select(s => SelfDataObject.GetFieldValue(s, "SubQuestionNo", "").ToString()).Distinct();

                if (SubQuestions.Count() > 0)
                {
                    // `I` counts sub-questions. Only the first one is prefixed with the main
                    // number, and later ones get three spaces. For main question "2" with
                    // sub-questions "a" and "b", this gives "2. (a) ..." and then "    (b) ...".
                    int I = 0;
                    foreach (string _SQNO in SubQuestions)
                    {
                        I++;
                        if (I == 1)
                            txtPaper.AppendText(MainQs + ".", ResourceEntity.CurrentLanguage, false, 0);
                        else
                            txtPaper.AppendText("   ", ResourceEntity.CurrentLanguage, false, 0);


                        // `Lvc` holds only this main question's rows, so filtering on the
                        // sub-question number alone is enough. The first matching row supplies the
                        // heading fields.
                        List<object> QFinal = Lvc.Where(r => SelfDataObject.GetFieldValue(r, "SubQuestionNo", "").ToString() == _SQNO).ToList();
                        object MainSubQs = QFinal[0];

                        //Main Question and Total questions
                        if (SelfDataObject.GetFieldValue(MainSubQs, "SubQuestionNo", "").ToString().Trim() != "")
                        {
                            // The heading reads " (a) TypeName", then an optional choice count,
                            // then the marks in brackets.
                            txtPaper.AppendText(" (", RichTextBox.SelectFont.EnglishFont, false, 0);
                            txtPaper.AppendText(SelfDataObject.GetFieldValue(MainSubQs, "SubQuestionNo", "").ToStringE(), RichTextBox.SelectFont.EnglishFont, false, 0);
                            txtPaper.AppendText(") ", RichTextBox.SelectFont.EnglishFont, false, 0);
                            txtPaper.AppendText(SelfDataObject.GetFieldValue(MainSubQs, "QTypeName", "").ToStringE(), ResourceEntity.CurrentLanguage, false, 0);
                            if (SelfDataObject.GetFieldValue(MainSubQs, "OptionalQS", "").ToInt() > 0)
                            {
                                // The number to attempt is the total minus the optional ones. For
                                // example, `NoOfQuestion` 10 with `OptionalQS` 2 gives 8. The
                                // count is shown only when `OptionalQS` is above 0.
                                int _attempt = SelfDataObject.GetFieldValue(MainSubQs, "NoOfQuestion", "").ToInt() - SelfDataObject.GetFieldValue(MainSubQs, "OptionalQS", "").ToInt();
                                txtPaper.AppendText(" ( ", RichTextBox.SelectFont.English, false, 0);

                                // The label's encoding follows the text: HindiItalic if any of
                                // three font names already appears in the box, otherwise the Hindi
                                // font when the current language is Hindi, otherwise the English
                                // word "Any".
                                if (txtPaper.Text.Contains("Hindi Saral-1") || txtPaper.Text.Contains("Hindi Saral-2") || txtPaper.Text.Contains("Hindi Saral-3"))
                                    txtPaper.AppendText("ikNhI  " + _attempt, RichTextBox.SelectFont.HindiItalic, true, 20);
                                else if (ResourceEntity.CurrentLanguage == RichTextBox.SelectFont.Hindi)
                                    txtPaper.AppendText("ki[EpN  " + _attempt, RichTextBox.SelectFont.Hindi, true, 20);
                                else
                                    txtPaper.AppendText("Any  " + _attempt, RichTextBox.SelectFont.EnglishFont, true, 20);
                                txtPaper.AppendText(" )", RichTextBox.SelectFont.English, false, 0);
                            }
                            txtPaper.AppendText(" [", RichTextBox.SelectFont.EnglishFont, false, 0);
                            // A missing `TotalMarks` field is printed as -1.
                            txtPaper.AppendText(SelfDataObject.GetFieldValue(MainSubQs, "TotalMarks", "-1").ToStringE(), ResourceEntity.CurrentLanguage, true, 20);
                            txtPaper.AppendText("]", RichTextBox.SelectFont.EnglishFont, false, 0);

                            // `IsQuestion` switches item rendering to the indented "(1) question"
                            // style. It is never reset, so it stays on for the later sub-questions
                            // of this group.
                            IsQuestion = true;
                        }
                        else
                        {
                            // This heading uses curly braces around the number and follows the
                            // marks with a second "QuestionNo.TypeName [marks]" part.
                            txtPaper.AppendText("   {", ResourceEntity.CurrentLanguage, false, 0);

                            txtPaper.AppendText(SelfDataObject.GetFieldValue(MainSubQs, "SubQuestionNo", "").ToStringE() + ".", RichTextBox.SelectFont.EnglishFont, false, 0);
                            txtPaper.AppendText("} ", ResourceEntity.CurrentLanguage, false, 0);

                            txtPaper.AppendText(SelfDataObject.GetFieldValue(MainSubQs, "QTypeName", "").ToStringE(), ResourceEntity.CurrentLanguage, false, 0);
                            if (SelfDataObject.GetFieldValue(MainSubQs, "OptionalQS", "").ToInt() > 0)
                            {
                                int _attempt = SelfDataObject.GetFieldValue(MainSubQs, "NoOfQuestion", "").ToInt() - SelfDataObject.GetFieldValue(MainSubQs, "OptionalQS", "").ToInt();
                                txtPaper.AppendText(" ( ", RichTextBox.SelectFont.English, false, 0);
                                if (txtPaper.Text.Contains("Hindi Saral-1") || txtPaper.Text.Contains("Hindi Saral-2") || txtPaper.Text.Contains("Hindi Saral-3"))
                                    txtPaper.AppendText("ikNhI  " + _attempt, RichTextBox.SelectFont.HindiItalic, true, 20);
                                else if (ResourceEntity.CurrentLanguage == RichTextBox.SelectFont.Hindi)
                                    txtPaper.AppendText("ki[EpN  " + _attempt, RichTextBox.SelectFont.Hindi, true, 20);
                                else
                                    txtPaper.AppendText("Any  " + _attempt, RichTextBox.SelectFont.EnglishFont, true, 20);
                                txtPaper.AppendText(" )", RichTextBox.SelectFont.English, false, 0);
                            }
                            txtPaper.AppendText(" [", RichTextBox.SelectFont.EnglishFont, false, 0);
                            txtPaper.AppendText(SelfDataObject.GetFieldValue(MainSubQs, "TotalMarks", "-1").ToStringE(), ResourceEntity.CurrentLanguage, true, 20);
                            txtPaper.AppendText("]", RichTextBox.SelectFont.EnglishFont, false, 0);
                            txtPaper.AppendText(SelfDataObject.GetFieldValue(MainSubQs, "QuestionNo", "").ToStringE() + "."+SelfDataObject.GetFieldValue(MainSubQs, "QTypeName", "").ToString(), ResourceEntity.CurrentLanguage, false, 0);
                            txtPaper.AppendText(" [", RichTextBox.SelectFont.EnglishFont, false, 0);
                            txtPaper.AppendText(SelfDataObject.GetFieldValue(MainSubQs, "TotalMarks", "-1").ToString(), ResourceEntity.CurrentLanguage, true, 20);
                            txtPaper.AppendText("]", RichTextBox.SelectFont.EnglishFont, false, 0);
                        }
                        
                        // Ends the heading line. `Counter` restarts at 1 for each sub-question, so
                        // items read (1), (2) and so on under every heading.
                        txtPaper.AppendText(System.Environment.NewLine, RichTextBox.SelectFont.English, false, 0);
                        int Counter = 1;
                        foreach (object ListQS in QFinal)
                        {
                            if (IsQuestion)
                            {
                                txtPaper.AppendText("        (", RichTextBox.SelectFont.EnglishFont, false, 0);
                                txtPaper.AppendText(Counter.ToString(), ResourceEntity.CurrentLanguage, false, 0);
                                txtPaper.AppendText(")", RichTextBox.SelectFont.EnglishFont, false, 0);
                                txtPaper.AppendText(" ", ResourceEntity.CurrentLanguage, false, 0);
                                txtPaper.AddText(SelfDataObject.GetFieldValue(ListQS, "Question").ToStringE(), ResourceEntity.CurrentLanguage);
                                // Answers are written only while the With Answer checkbox is
                                // ticked. The label is in the Hindi font when the current language
                                // is Hindi, otherwise "Answer".
                                if (chkWithAnswer.IsChecked == true)
                                {
                                    if (ResourceEntity.CurrentLanguage == RichTextBox.SelectFont.Hindi)
                                        txtPaper.AppendText("     jvib : ", RichTextBox.SelectFont.Hindi, false, 0);
                                    else
                                        txtPaper.AppendText("     Answer : ", RichTextBox.SelectFont.EnglishFont, false, 0);
                                    txtPaper.AddText(SelfDataObject.GetFieldValue(ListQS, "Answer").ToStringE(), ResourceEntity.CurrentLanguage);
                                }
                            }
                            else
                            {
                                // This style writes items flat as "1.Question" with no brackets or
                                // indent.
                                txtPaper.AddText(Counter + "." + SelfDataObject.GetFieldValue(ListQS, "Question").ToStringE(), ResourceEntity.CurrentLanguage);
                                if (chkWithAnswer.IsChecked == true)
                                {
                                    if (ResourceEntity.CurrentLanguage == RichTextBox.SelectFont.Hindi)
                                    {
                                        txtPaper.AppendText("     jvib : ", RichTextBox.SelectFont.Hindi, false, 0);
                                    }
                                    else
                                        txtPaper.AppendText("     Answer : ", RichTextBox.SelectFont.EnglishFont, false, 0);
                                    txtPaper.AddText(SelfDataObject.GetFieldValue(ListQS, "Answer").ToStringE(), ResourceEntity.CurrentLanguage);
                                }
                            }
                            // Each item ends on its own line before the counter moves on.
                            txtPaper.AddNewLine();
                            Counter++;
                        }

                    }
                }
                else
                {
                    // With no sub-questions, every row of this main question becomes an item, and
                    // the first row supplies the heading.
                    var QM = Lvc.Where(r => SelfDataObject.GetFieldValue(r, "QuestionNo", "").ToString() == MainQs).ToList();
                    object MainObj = QM[0];
                    // Without a sub-question number, the heading is "QuestionNo.TypeName {marks}
                    // ", with missing marks shown as 0, for example "3.Short Answer {6} ".
                    if (SelfDataObject.GetFieldValue(MainObj, "SubQuestionNo", "").ToString().Trim() != "")
                    {
                        txtPaper.AppendText("     " + SelfDataObject.GetFieldValue(MainObj, "SubQuestionNo", "").ToString() + "." + SelfDataObject.GetFieldValue(MainObj, "QTypeName", "").ToString() + " {" + SelfDataObject.GetFieldValue(MainObj, "TotalMarks", "-1").ToString() + "} ", ResourceEntity.CurrentLanguage, false, 0);
                        IsQuestion = true;
                    }
                    else
                        txtPaper.AppendText(SelfDataObject.GetFieldValue(MainObj, "QuestionNo", "").ToString() + "." + SelfDataObject.GetFieldValue(MainObj, "QTypeName", "").ToString() + " {" + SelfDataObject.GetFieldValue(MainObj, "TotalMarks", "0").ToString() + "} ", ResourceEntity.CurrentLanguage, false, 0);
                    // Ends the heading line so that the numbered items start below it.
                    txtPaper.AppendText(System.Environment.NewLine, RichTextBox.SelectFont.English, false, 0);
                    int Counter = 1;
                    foreach (object ListQS in QM)
                    {
                        if (IsQuestion)
                        {
                            txtPaper.AppendText("        (", RichTextBox.SelectFont.EnglishFont, false, 0);
                            txtPaper.AppendText(Counter.ToString(), ResourceEntity.CurrentLanguage, false, 0);
                            txtPaper.AppendText(")", RichTextBox.SelectFont.EnglishFont, false, 0);
                            txtPaper.AppendText(" ", ResourceEntity.CurrentLanguage, false, 0);
                            txtPaper.AddText(SelfDataObject.GetFieldValue(ListQS, "Question").ToString(), ResourceEntity.CurrentLanguage);
                            if (chkWithAnswer.IsChecked == true)
                            {
                                if (ResourceEntity.CurrentLanguage == RichTextBox.SelectFont.Hindi)
                                {
                                    txtPaper.AppendText("     jvib : ", RichTextBox.SelectFont.Hindi, false, 0);
                                }
                                else
                                    txtPaper.AppendText("     Answer : ", RichTextBox.SelectFont.EnglishFont, false, 0);
                                txtPaper.AddText(SelfDataObject.GetFieldValue(ListQS, "Answer").ToStringE(), ResourceEntity.CurrentLanguage);
                            }
                        }
                        else
                        {
                            // Items are numbered "(1)", "(2)" and so on. In this style the answer
                            // label has no leading spaces.
                            txtPaper.AppendText("        (", RichTextBox.SelectFont.EnglishFont, false, 0);
                            txtPaper.AppendText(Counter.ToString(), ResourceEntity.CurrentLanguage, false, 0);
                            txtPaper.AppendText(")", RichTextBox.SelectFont.EnglishFont, false, 0);
                            txtPaper.AppendText(" ", ResourceEntity.CurrentLanguage, false, 0);
                            txtPaper.AddText(SelfDataObject.GetFieldValue(ListQS, "Question").ToString(), ResourceEntity.CurrentLanguage);
                            if (chkWithAnswer.IsChecked == true)
                            {
                                if (ResourceEntity.CurrentLanguage == RichTextBox.SelectFont.Hindi)
                                {
                                    txtPaper.AppendText("jvib : ", RichTextBox.SelectFont.Hindi, false, 0);
                                }
                                else
                                    txtPaper.AppendText("Answer : ", RichTextBox.SelectFont.EnglishFont, false, 0);
                                txtPaper.AddText(SelfDataObject.GetFieldValue(ListQS, "Answer").ToStringE(), ResourceEntity.CurrentLanguage);

                            }
                        }
                        txtPaper.AddNewLine();
                        Counter++;
                    }
                }

            }
        }

        /// <summary>
        /// Renders one caller-supplied entry. Its heading comes from the entry's own fields, and
        /// its items come from the entry's `ListOfQuestion`, where `TopicName` is the question text
        /// and `TopicDetail` the answer. A null item list writes nothing at all, not even the
        /// heading.
        /// </summary>
        private void AddToRichTextBoxManual(frmManualPaper.QuestionMaster _Q)
        {
            ListCollectionView Lvc = _Q.ListOfQuestion;
            if (Lvc != null)
            {
                Boolean IsQuestion = false;

                //Main Question and Total questions
                if (_Q.SubQuestionNo.Trim() != "")
                {
                    txtPaper.AppendText(" (", RichTextBox.SelectFont.EnglishFont, false, 0);
                    txtPaper.AppendText(_Q.SubQuestionNo, RichTextBox.SelectFont.EnglishFont, false, 0);
                    txtPaper.AppendText(") ", RichTextBox.SelectFont.EnglishFont, false, 0);
                    txtPaper.AppendText(_Q.QTypeName, ResourceEntity.CurrentLanguage, false, 0);
                    if (_Q.OptinalQs.ToInt() > 0)
                    {
                        txtPaper.AppendText(" ( ", RichTextBox.SelectFont.English, false, 0);
                        if (txtPaper.Text.Contains("Hindi Saral-1") || txtPaper.Text.Contains("Hindi Saral-2") || txtPaper.Text.Contains("Hindi Saral-3"))
                            txtPaper.AppendText("ikNhI  " + _Q.AttendQuestion.ToInt(), RichTextBox.SelectFont.HindiItalic, false, 0);
                        else if (ResourceEntity.CurrentLanguage == RichTextBox.SelectFont.Hindi)
                            txtPaper.AppendText("ki[EpN  " + _Q.AttendQuestion.ToInt(), RichTextBox.SelectFont.Hindi, false, 0);
                        else
                            txtPaper.AppendText("Any  " + _Q.AttendQuestion.ToInt(), RichTextBox.SelectFont.EnglishFont, false, 0);
                        txtPaper.AppendText(" )", RichTextBox.SelectFont.English, false, 0);
                    }
                    txtPaper.AppendText(" [", RichTextBox.SelectFont.EnglishFont, false, 0);
                    txtPaper.AppendText(_Q.TotalMarks.ToString(), ResourceEntity.CurrentLanguage, true, 20);
                    txtPaper.AppendText("]", RichTextBox.SelectFont.EnglishFont, false, 0);

                    IsQuestion = true;
                }
                else
                {
                   // Entries without a sub-question number repeat the main number inside braces,
                   // as "   {2.} TypeName ...", beneath the group heading written by
                   // `LoadDataFromSelected`.
                   txtPaper.AppendText("   {",ResourceEntity.CurrentLanguage, false, 0);
                    txtPaper.AppendText(_Q.MainQuestionNo+ ".",ResourceEntity.CurrentLanguage, false, 0);
                    txtPaper.AppendText("} ",ResourceEntity.CurrentLanguage, false, 0);
                    txtPaper.AppendText(_Q.QTypeName, ResourceEntity.CurrentLanguage, false, 0);
                    if (_Q.OptinalQs.ToInt() > 0)
                    {
                        txtPaper.AppendText(" ( ", RichTextBox.SelectFont.English, false, 0);
                        if (txtPaper.Text.Contains("Hindi Saral-1") || txtPaper.Text.Contains("Hindi Saral-2") || txtPaper.Text.Contains("Hindi Saral-3"))
                            txtPaper.AppendText("ikNhI  " + _Q.AttendQuestion.ToInt(), RichTextBox.SelectFont.HindiItalic, false, 0);
                        else if (ResourceEntity.CurrentLanguage == RichTextBox.SelectFont.Hindi)
                            txtPaper.AppendText("ki[EpN  " + _Q.AttendQuestion.ToInt(), RichTextBox.SelectFont.Hindi, false, 0);
                        else
                            txtPaper.AppendText("Any  " + _Q.AttendQuestion.ToInt(), RichTextBox.SelectFont.EnglishFont, false, 0);
                        txtPaper.AppendText(" )", RichTextBox.SelectFont.English, false, 0);
                    }
                    txtPaper.AppendText(" [",RichTextBox.SelectFont.EnglishFont, false, 0);
                    txtPaper.AppendText(_Q.TotalMarks.ToString(),ResourceEntity.CurrentLanguage, true, 20);
                    txtPaper.AppendText("]",RichTextBox.SelectFont.EnglishFont, false, 0);
                 
                }

                // Ends the heading line. Items are then numbered from 1 within this entry.
                txtPaper.AppendText(System.Environment.NewLine, RichTextBox.SelectFont.English, false, 0);
                int Counter = 1;
                // Every item is cast to `MyDataObject`, so any other item type in the list throws
                // here.
                foreach (MyDataObject w in Lvc)
                {
                    if (IsQuestion)
                    {
                        txtPaper.AppendText("        (", RichTextBox.SelectFont.EnglishFont, false, 0);
                        txtPaper.AppendText(Counter.ToString(), ResourceEntity.CurrentLanguage, false, 0);
                        txtPaper.AppendText(")", RichTextBox.SelectFont.EnglishFont, false, 0);
                        txtPaper.AppendText(" ", ResourceEntity.CurrentLanguage, false, 0);
                        txtPaper.AddText(SelfDataObject.GetFieldValue(w, "TopicName").ToString(), ResourceEntity.CurrentLanguage);
                        // The answer, taken from `TopicDetail`, is added only when the checkbox is
                        // ticked. The label's font follows the current language.
                        if (chkWithAnswer.IsChecked == true)
                        {
                            if (ResourceEntity.CurrentLanguage == RichTextBox.SelectFont.Hindi)
                            {
                                txtPaper.AppendText("jvib : ", RichTextBox.SelectFont.Hindi, false, 0);
                            }
                            else
                                txtPaper.AppendText("Answer : ", RichTextBox.SelectFont.EnglishFont, false, 0);
                            txtPaper.AddText(SelfDataObject.GetFieldValue(w, "TopicDetail").ToStringE(), ResourceEntity.CurrentLanguage);
                        }
                    }
                    else
                    {
                        txtPaper.AppendText("        (", RichTextBox.SelectFont.EnglishFont, false, 0);
                        txtPaper.AppendText(Counter.ToString(), ResourceEntity.CurrentLanguage, false, 0);
                        txtPaper.AppendText(")", RichTextBox.SelectFont.EnglishFont, false, 0);
                        txtPaper.AppendText(" ", ResourceEntity.CurrentLanguage, false, 0);
                        txtPaper.AddText(SelfDataObject.GetFieldValue(w, "TopicName").ToString(), ResourceEntity.CurrentLanguage);
                        if (chkWithAnswer.IsChecked == true)
                        {
                            if (ResourceEntity.CurrentLanguage == RichTextBox.SelectFont.Hindi)
                            {
                                txtPaper.AppendText("jvib : ", RichTextBox.SelectFont.Hindi, false, 0);
                            }
                            else
                                txtPaper.AppendText("Answer : ", RichTextBox.SelectFont.EnglishFont, false, 0);
                            txtPaper.AddText(SelfDataObject.GetFieldValue(w, "TopicDetail").ToStringE(), ResourceEntity.CurrentLanguage);
                        }
                    }
                    // No explicit new line is added between items on this path, so item separation
                    // depends on what `AddText` itself writes.
                    Counter++;
                }
            }
        }
        #endregion 
        #region FormControl


        private void TabSet()
        {
        }
        #endregion
    }
}
