/*
 * Edits one chapter record. The constructor takes the grid row, and unless the form is inserting,
 * loads that row into binding and preselects the standard and subject pickers. When inserting, the
 * passed text prefills the chapter name instead. On Loaded the form hides the save buttons in view
 * mode, sets the tab order and title, hands Save to the host window's SaveMe, and wires the button
 * and focus handlers. Leaving the standard picker rebinds the subject picker to that standard.
 * Save writes ChapterMaster keyed by AddEdit, then either closes with a true result or resets for
 * a new chapter.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TalmeRix;
using Concept.Code;
using TalmeRix.Receiver;
using SL_EAL;
using System.Collections.Generic;
namespace Concept.UserForm
{
    public partial class frmChapter : TalmeRix.UserControl
    {
        private DataObject ObjDBakcup;
        private string AddText = "";
        private int FirstUID = 0;
        private DateTime CreatedTime = DateTime.Now;

        /// <summary>
        /// Text is trimmed only to test for blankness, so a whitespace-only Text leaves AddText as
        /// "". Text must not be null because Trim is called on it.
        /// </summary>
        public frmChapter(object SelectedRow, PageOn eState, string Text)
        {
            InitializeComponent();
            State = eState;
            if (Text.Trim() != "")
                this.AddText = Text;

            if (State != PageOn.INSERTION)
            {
                // AddEdit becomes the ChapterId of the edited row and is later sent to Save as the
                // record key. The default 0 is converted with ToString and int.Parse, so a missing
                // column yields 0.
                AddEdit = int.Parse(SelfDataObject.GetFieldValue(SelectedRow, "ChapterId", 0).ToString());
                base.DataContext = SelectedRow;

                // The row's id goes into both SelectedValue and StoreSelectedValue. A missing
                // column falls back to "0", which ToInt turns into 0.
                autoStandard.autoC.SelectedValue = autoStandard.autoC.StoreSelectedValue = SL_EAL.Extensions.ToInt(SelfDataObject.GetFieldValue(SelectedRow, autoStandard.ColumnName, "0"));
                autoSubject.autoC.SelectedValue = autoSubject.autoC.StoreSelectedValue = SL_EAL.Extensions.ToInt(SelfDataObject.GetFieldValue(SelectedRow, autoSubject.ColumnName, "0"));
            }
            else
            {
                // The same fallback is set again in the Loaded handler, so it is in place after
                // the control is loaded.
                txtChapterName.FallbackValue = AddText;
            }
            this.Loaded += new RoutedEventHandler(frmChapter_Loaded);
        }

        /// <summary>
        /// These are the same handlers that frmChapter_Loaded attaches. Removing them through new
        /// delegates works because delegate equality compares the target and the method.
        /// </summary>
        void _DestroyEvents()
        {
            btnClose.Click -= new RoutedEventHandler(btnClose_Click);
            btnSave.Click -= new RoutedEventHandler(btnSave_Click);
            btnSaveClose.Click -= new RoutedEventHandler(btnSaveClose_Click);

            this.Loaded -= new RoutedEventHandler(frmChapter_Loaded);
        }

        /// <summary>
        /// Handlers are detached first, then the form is reset and its children are removed,
        /// leaving an empty layout.
        /// </summary>
        void Close()
        {
            _DestroyEvents();
            eComman.ResetForm(true, LayoutRoot);
            LayoutRoot.Children.Clear();
        }

        private void frmChapter_Loaded(object sender, RoutedEventArgs e)
        {
            // In VIEW state both save buttons are collapsed, so Close is the only action left.
            if (State == PageOn.VIEW)
            {
                btnSave.Visibility = System.Windows.Visibility.Collapsed;
                btnSaveClose.Visibility = System.Windows.Visibility.Collapsed;
            }
            if (State == PageOn.INSERTION)
            {
                txtChapterName.FallbackValue = AddText;
            }
            TabSet();
            base.Title = "Chapter";
            ((TalmeRix.Window)PlatForm).SaveMe = Save;

            // These subscriptions run on each Loaded event.
            btnClose.Click += new RoutedEventHandler(btnClose_Click);
            btnSave.Click += new RoutedEventHandler(btnSave_Click);
            btnSaveClose.Click += new RoutedEventHandler(btnSaveClose_Click);
            autoStandard.LostFocus += new RoutedEventHandler(autoStandard_LostFocus);
            autoSubject.LostFocus += new RoutedEventHandler(autoSubject_LostFocus);
        }

        private void autoSubject_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        private void autoStandard_LostFocus(object sender, RoutedEventArgs e)
        {
            // If nothing is picked, the subject list is left as it is. For example, StandardId 3
            // sets autoSubject.ExtraId to 3 and rebinds its items.
            if (autoStandard.SelectedItem != null)
            {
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

        /// <summary>
        /// The tab order runs standard 0, subject 1, name 2, code 3, Save 4, Save &amp; Close 5,
        /// Close 6.
        /// </summary>
        void TabSet()
        {
            int tab = 0;
            autoStandard.TabIndex = tab++;
            autoSubject.TabIndex = tab++;
            txtChapterName.TabIndex = tab++;
            txtChapterCode.TabIndex = tab++;
            btnSave.TabIndex = tab++;
            btnSaveClose.TabIndex = tab++;
            btnClose.TabIndex = tab++;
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
            // The uniqueness check excludes the current record, so editing chapter 12 does not
            // clash with its own code. With AddEdit 0 the filter becomes "ChapterId <> '0'".
            txtChapterCode.UniqueKeyConditions = "select ChapterCode from ChapterMaster where ChapterId <> '" + AddEdit.ToString() + "'";
            WorkCompleted result = AdoSave.Save(this, "ChapterMaster", "ChapterMaster", QueryFormat.AUTO, new EAL("ChapterId", AddEdit.ToString(), EntityDataType.INT), EALcol, LayoutRoot);
            // On error nothing changes here, so the user's entries stay on the form.
            if (!result.HasError)
            {
                this.DataChanged = true;
                if (IsSaveAndClose) { this.DialogResult = true; }
                else
                {
                    // Save-and-continue puts the form back into insertion with key 0, clears the
                    // layout, and returns focus to the chapter name.
                    AddEdit = 0;
                    eComman.ResetForm(LayoutRoot);
                    State = PageOn.INSERTION;
                    txtChapterName.Focus();
                }
            }
        }
    }
}
