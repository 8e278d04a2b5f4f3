/*
 * Edits one question type, following the chapter form's pattern. In edit states the constructor
 * keys the form by QTypeId and preselects the standard and subject pickers. When inserting, the
 * passed text prefills the type name instead. On Loaded the form hides the save buttons in view
 * mode, sets the tab order and title, gives Save to the host window's SaveMe, and wires the
 * handlers. Leaving the standard picker rebinds the subject list. Save writes QuestionTypeMst,
 * then closes or resets for another entry.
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
    public partial class frmQuestionType : TalmeRix.UserControl
    {
        private DataObject ObjDBakcup;
        private string AddText = "";
        private int FirstUID = 0;
        private DateTime CreatedTime = DateTime.Now;

        public frmQuestionType(object SelectedRow, PageOn eState, string Text)
        {
            InitializeComponent();
            State = eState;
            if (Text.Trim() != "")
                this.AddText = Text;

            if (State != PageOn.INSERTION)
            {
                // AddEdit takes the row's QTypeId. The default 0 is converted with ToString and
                // int.Parse, so a missing value yields 0.
                AddEdit = int.Parse(SelfDataObject.GetFieldValue(SelectedRow, "QTypeId", 0).ToString());
                base.DataContext = SelectedRow;

                // The row's id is written to both SelectedValue and StoreSelectedValue. A missing
                // column gives 0.
                autoStandard.autoC.SelectedValue = autoStandard.autoC.StoreSelectedValue = SL_EAL.Extensions.ToInt(SelfDataObject.GetFieldValue(SelectedRow, autoStandard.ColumnName, "0"));
                autoSubject.autoC.SelectedValue = autoSubject.autoC.StoreSelectedValue = SL_EAL.Extensions.ToInt(SelfDataObject.GetFieldValue(SelectedRow, autoSubject.ColumnName, "0"));
            }
            else
            {
                // The type name gets the caller's text as its fallback. The Loaded handler sets it
                // again.
                txtQType.FallbackValue = AddText;
            }
            // The Loaded handler keeps its name frmSubject_Loaded, and _DestroyEvents removes it
            // under that name.
            this.Loaded += new RoutedEventHandler(frmSubject_Loaded);
        }

        void _DestroyEvents()
        {
            btnClose.Click -= new RoutedEventHandler(btnClose_Click);
            btnSave.Click -= new RoutedEventHandler(btnSave_Click);
            btnSaveClose.Click -= new RoutedEventHandler(btnSaveClose_Click);

            this.Loaded -= new RoutedEventHandler(frmSubject_Loaded);
        }

        void Close()
        {
            _DestroyEvents();
            eComman.ResetForm(true, LayoutRoot);
            LayoutRoot.Children.Clear();
        }

        private void frmSubject_Loaded(object sender, RoutedEventArgs e)
        {
            // In VIEW state both save buttons are collapsed, so Close is the only action left.
            if (State == PageOn.VIEW)
            {
                btnSave.Visibility = System.Windows.Visibility.Collapsed;
                btnSaveClose.Visibility = System.Windows.Visibility.Collapsed;
            }
            if (State == PageOn.INSERTION)
            {
                txtQType.FallbackValue = AddText;
            }
            TabSet();
            base.Title = "Question Type";
            ((TalmeRix.Window)PlatForm).SaveMe = Save;

            btnClose.Click += new RoutedEventHandler(btnClose_Click);
            btnSave.Click += new RoutedEventHandler(btnSave_Click);
            btnSaveClose.Click += new RoutedEventHandler(btnSaveClose_Click);
            // Only the standard picker gets a focus handler here, since the subject picker has no
            // dependent picker on this form.
            autoStandard.LostFocus += new RoutedEventHandler(autoStandard_LostFocus);
        }
        
        private void autoStandard_LostFocus(object sender, RoutedEventArgs e)
        {
            if (autoStandard.SelectedItem != null)
            {
                // For example, StandardId 2 sets the subject picker's ExtraId to 2, and its items
                // are rebound.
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
            // The tab order starts with the text fields: type 0, English name 1, standard 2,
            // subject 3, then Save 4, Save & Close 5, Close 6.
            txtQType.TabIndex = tab++;
            txtEnglishName.TabIndex = tab++;
            autoStandard.TabIndex = tab++;
            autoSubject.TabIndex = tab++;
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
            // The same table name is passed for both arguments, with QTypeId keyed by AddEdit and
            // an empty extra field list. No uniqueness condition is set before this call.
            WorkCompleted result = AdoSave.Save(this, "QuestionTypeMst", "QuestionTypeMst", QueryFormat.AUTO, new EAL("QTypeId", AddEdit.ToString(), EntityDataType.INT), EALcol, LayoutRoot);
            if (!result.HasError)
            {
                this.DataChanged = true;
                if (IsSaveAndClose) { this.DialogResult = true; }
                else
                {
                    // Save-and-continue returns the form to insertion with key 0, resets the
                    // layout, and focuses the type name for the next entry.
                    AddEdit = 0;
                    eComman.ResetForm(LayoutRoot);
                    State = PageOn.INSERTION;
                    txtQType.Focus();
                }
            }
        }
    }
}
