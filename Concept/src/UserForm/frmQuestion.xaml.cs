/*
 * Edits one question and its answer, held as rich text. In edit states the constructor keys the
 * form by the row's TopicId, preselects the standard, subject, chapter and question-type pickers,
 * and copies the stored question and answer text. Pickers cascade on lost focus: standard filters
 * subject, and subject filters both chapter and question type. Content is composed in
 * txtContentArea. The question and answer buttons save the current selection as RTF into txtQues
 * or txtAns and blank it out of the area. The edit buttons move those blocks back into the area,
 * and the cancel buttons empty the boxes. Save writes QuestionMaster keyed by TopicId and then
 * clears both boxes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.IO;
using TalmeRix;
using Concept.Code;

using TalmeRix.Receiver;
using SL_EAL;
using System.Collections.Generic;
using System.Linq;
namespace Concept.UserForm
{
    public partial class frmQuestion : TalmeRix.UserControl
    {
        private DataObject ObjDBakcup;
        private string AddText = "";
        private int FirstUID = 0;
        private DateTime CreatedTime = DateTime.Now;

        public frmQuestion(object SelectedRow, PageOn eState, string Text)
        {
            InitializeComponent();
            State = eState;
            if (Text.Trim() != "")
                this.AddText = Text;

            if (State != PageOn.INSERTION)
            {
                // The key column here is TopicId. A missing value falls back to "0" and becomes 0.
                AddEdit = SL_EAL.Extensions.ToInt(SelfDataObject.GetFieldValue(SelectedRow, "TopicId", "0"));
                base.DataContext = SelectedRow;
                // For a non-admin login in an edit state, the standard picker is switched to
                // IsPaperGeneration before its value is set.
                if (!ResourceEntity.IsAdminLogin)
                { autoStandard.IsPaperGeneration = true; }
                autoStandard.autoC.SelectedValue = autoStandard.autoC.StoreSelectedValue = SL_EAL.Extensions.ToInt(SelfDataObject.GetFieldValue(SelectedRow, autoStandard.ColumnName, "0"));
                autoSubject.autoC.SelectedValue = autoSubject.autoC.StoreSelectedValue = SL_EAL.Extensions.ToInt(SelfDataObject.GetFieldValue(SelectedRow, autoSubject.ColumnName, "0"));
                autoChapter.autoC.SelectedValue = autoChapter.autoC.StoreSelectedValue = SL_EAL.Extensions.ToInt(SelfDataObject.GetFieldValue(SelectedRow, autoChapter.ColumnName, "0"));
                autoQType.autoC.SelectedValue = autoQType.autoC.StoreSelectedValue = SL_EAL.Extensions.ToInt(SelfDataObject.GetFieldValue(SelectedRow, autoQType.ColumnName, "0"));

                // Unlike the picker reads, no default is passed here, and ToString is called
                // directly on the returned value.
                txtAns.Text = SelfDataObject.GetFieldValue(SelectedRow, txtAns.ColumnName).ToString();
                txtQues.Text = SelfDataObject.GetFieldValue(SelectedRow, txtQues.ColumnName).ToString();
            }
            else
            {
                if (ResourceEntity.LanguageName == "Gujarati")
                {

                }
            }

            this.Loaded += new RoutedEventHandler(frmQuestion_Loaded);
        }

        /// <summary>
        /// Only the Loaded subscription is detached here.
        /// </summary>
        void _DestroyEvents()
        {
            this.Loaded -= new RoutedEventHandler(frmQuestion_Loaded);
        }

        void Close()
        {
            _DestroyEvents();
            eComman.ResetForm(true, LayoutRoot);
            LayoutRoot.Children.Clear();
        }

        private void frmQuestion_Loaded(object sender, RoutedEventArgs e)
        {
            TabSet();
            base.Title = "Question";
            // The title is also copied into the ucClose header text.
            this.ucClose.tbTitle.Text = base.Title;
            ((TalmeRix.Window)PlatForm).SaveMe = Save;

            autoStandard.LostFocus += new RoutedEventHandler(autoStandard_LostFocus);
            autoSubject.LostFocus += new RoutedEventHandler(autoSubject_LostFocus);

            btnQes.Click += new RoutedEventHandler(btnQes_Click);
            btnAns.Click += new RoutedEventHandler(btnAns_Click);
            btnSave.Click += new RoutedEventHandler(btnSave_Click);
            btnClose.Click += new RoutedEventHandler(btnClose_Click);
            btnEditQes.Click += new RoutedEventHandler(btnEditQes_Click);
            btnCancelQes.Click += new RoutedEventHandler(btnCancelQes_Click);
            btnEditAns.Click += new RoutedEventHandler(btnEditAns_Click);
            btnCancelAns.Click += new RoutedEventHandler(btnCancelAns_Click);

            // Pressing the header close sets DialogResult to true without calling Close, whereas
            // btnClose_Click sets false and does call Close.
            ucClose.btnClose.MouseLeftButtonDown += new MouseButtonEventHandler(btnClose_MouseLeftButtonDown);
        }

        private void btnClose_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DialogResult = true;
        }

        /// <summary>
        /// Clearing the answer box removes every block of its document.
        /// </summary>
        private void btnCancelAns_Click(object sender, RoutedEventArgs e)
        {
            txtAns.Document.Blocks.Clear();
        }

        private void btnEditAns_Click(object sender, RoutedEventArgs e)
        {
            // The loop runs over a ToList copy, so removing blocks does not disturb enumeration.
            // Each block is removed before it is added, because a Block can belong to only one
            // collection at a time. Blocks are appended to the content area in their original
            // order.
            foreach (Block paragraph in txtAns.Document.Blocks.ToList())
            {
                txtAns.Document.Blocks.Remove(paragraph);
                txtContentArea.Document.Blocks.Add(paragraph);
            }
        }

        private void btnCancelQes_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the question box removes every block of its document.
            txtQues.Document.Blocks.Clear();
        }

        private void btnEditQes_Click(object sender, RoutedEventArgs e)
        {
            // The question blocks are moved into the content area the same way as the answer
            // blocks, in order, over a copied list.
            foreach (Block paragraph in txtQues.Document.Blocks.ToList())
            {
                txtQues.Document.Blocks.Remove(paragraph);
                txtContentArea.Document.Blocks.Add(paragraph);
            }
        }

        private void btnAns_Click(object sender, RoutedEventArgs e)
        {
            string RtfText = "";
            // The current selection of the content area is the part taken as the answer.
            TextRange range = txtContentArea.Selection;
            using (MemoryStream stream = new MemoryStream())
            {
                // The range is written as RTF into memory and decoded as ASCII into a string.
                // Setting the selection text to "" afterwards removes the moved content from the
                // area.
                range.Save(stream, DataFormats.Rtf);
                RtfText = System.Text.Encoding.ASCII.GetString(stream.ToArray());
            }
            txtAns.Text = RtfText;
            txtContentArea.Selection.Text = "";
        }

        private void btnQes_Click(object sender, RoutedEventArgs e)
        {
            string RtfText = "";
            // The current selection of the content area is the part taken as the question.
            TextRange range = txtContentArea.Selection;
            using (MemoryStream stream = new MemoryStream())
            {
                // The selection is written as RTF and decoded as ASCII, the same as for the
                // answer.
                range.Save(stream, DataFormats.Rtf);
                RtfText = System.Text.Encoding.ASCII.GetString(stream.ToArray());
            }
            txtQues.Text = RtfText;
            txtContentArea.Selection.Text = "";
        }

        private void autoSubject_LostFocus(object sender, RoutedEventArgs e)
        {
            if (autoSubject.SelectedItem != null)
            {
                // A single subject id drives two pickers. For example, SubjectId 5 sets ExtraId 5
                // on both autoChapter and autoQType, and each is rebound.
                int val = SelfDataObject.GetFieldValue(autoSubject.SelectedItem, "SubjectId", "0").ToInt();
                autoChapter.ExtraId = val;
                autoChapter.BindAuto();

                autoQType.ExtraId = val;
                autoQType.BindAuto();
            }
        }

        private void autoStandard_LostFocus(object sender, RoutedEventArgs e)
        {
            if (autoStandard.SelectedItem != null)
            {
                // The chosen StandardId becomes the subject picker's ExtraId before the subject
                // items are rebound.
                int val = SelfDataObject.GetFieldValue(autoStandard.SelectedItem, "StandardId", "0").ToInt();
                autoSubject.ExtraId = val;
                autoSubject.BindAuto();
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            Close();
        }

        void TabSet()
        {
            int tab = 0;
        }

        private void btnSaveClose_Click(object sender, RoutedEventArgs e)
        {
            Save(true);
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            Save(false);
        }

        private void Save(bool IsSaveAndClose)
        {
            List<EAL> EALcol = new List<EAL>();
            if (CreatedTime == DateTime.MinValue) CreatedTime = DateTime.Now;
            // The first table argument is an empty string and the second is QuestionMaster. The
            // key is TopicId with AddEdit as its INT value, and the extra field list is empty.
            WorkCompleted result = AdoSave.Save(this, "", "QuestionMaster", QueryFormat.AUTO, new EAL("TopicId", AddEdit.ToString(), EntityDataType.INT), EALcol, LayoutRoot);
            if (!result.HasError)
            {
                this.DataChanged = true;
                // Both rich-text boxes are cleared after any successful save, whether or not the
                // form closes.
                txtQues.Document.Blocks.Clear();
                txtAns.Document.Blocks.Clear();
                // Save-and-continue only sets AddEdit to 0 and the state to INSERTION. ResetForm
                // is not called, so the pickers keep their selections for the next question.
                if (IsSaveAndClose) { this.DialogResult = true; }
                else { AddEdit = 0; State = PageOn.INSERTION; }
            }
        }
    }
}
