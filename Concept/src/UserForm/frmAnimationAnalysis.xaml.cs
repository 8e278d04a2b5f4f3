/*
 * Prefills four linked selectors (standard, subject, chapter, question type) from a selected row,
 * or, when adding, sets all four to Gujarati if the app language is Gujarati. Once loaded, it sets
 * its title and attaches focus-loss handlers. Leaving the standard selector rebinds the subject
 * list, and leaving the subject selector rebinds the chapter and question-type lists. A mouse-down
 * on the header close button sets DialogResult to true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

using SL_EAL;
using TalmeRix;
using TalmeRix.Receiver;

namespace Concept.UserForm
{
    public partial class frmAnimationAnalysis : TalmeRix.UserControl
    {
        private string AddText = "";
        private int FirstUID = 0;
        private DateTime CreatedTime = DateTime.Now;

        DataObject ObjDBakcup;
        public frmAnimationAnalysis(object SelectedRow,PageOn eState,string Text)
        {
            InitializeComponent();

            this.State = eState;
            // Text.Trim() throws on null, so callers must pass a string; a blank or
            // whitespace-only value leaves AddText as the empty string.
            if (Text.Trim() != "")
                this.AddText = Text;

            if (this.State != PageOn.Add_Action)
            {                
                // For view or edit, the record key comes from the row's ResultId. Each selector's
                // value is read from the row column named by that selector's ColumnName, and
                // SelectedValue and StoreSelectedValue both get the same integer.
                this.AddEdit = SelectedRow.GetFieldValue("ResultId", "0").ToInt();
                this.DataContext = SelectedRow;
                autoStandard.autoC.SelectedValue = autoStandard.autoC.StoreSelectedValue = SelectedRow.GetFieldValue(autoStandard.ColumnName, "0").ToInt();
                autoSubject.autoC.SelectedValue = autoSubject.autoC.StoreSelectedValue = SelectedRow.GetFieldValue(autoSubject.ColumnName, "0").ToInt();
                autoChapter.autoC.SelectedValue = autoChapter.autoC.StoreSelectedValue = SelectedRow.GetFieldValue(autoChapter.ColumnName, "0").ToInt();
                autoQType.autoC.SelectedValue = autoQType.autoC.StoreSelectedValue = SelectedRow.GetFieldValue(autoQType.ColumnName, "0").ToInt();
            }
            else
            {
                if (ResourceEntity.LanguageName == "Gujarati")
                {
                    autoChapter.LanguageName = "Gujarati";
                    autoStandard.LanguageName = "Gujarati";
                    autoSubject.LanguageName = "Gujarati";
                    autoQType.LanguageName = "Gujarati";
                }
            }


            
            // Handlers on the child selectors are attached in Loaded rather than here, and
            // _DestroyEvents unhooks only Loaded itself.
            this.Loaded += new RoutedEventHandler(frmAnimationAnalysis_Loaded);
        }

        void _DestroyEvents()
        {
            this.Loaded -= new RoutedEventHandler(frmAnimationAnalysis_Loaded);
        }

        void Close()
        {
            _DestroyEvents();
            // LayoutRoot is reset through eComman before its children are removed, leaving the
            // control with an empty root.
            eComman.ResetForm(true, LayoutRoot);
            LayoutRoot.Children.Clear();
        }

        private void frmAnimationAnalysis_Loaded(object sender, RoutedEventArgs e)
        {
            this.Title = "Animation";
            this.ucClose.tbTitle.Text = this.Title;
            autoStandard.LostFocus += new RoutedEventHandler(autoStandard_LostFocus);
            autoSubject.LostFocus += new RoutedEventHandler(autoSubject_LostFocus);
            this.ucClose.btnClose.MouseLeftButtonDown += new MouseButtonEventHandler(btnClose_MouseLeftButtonDown);
        }

        void btnClose_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DialogResult = true;
        }

        void autoSubject_LostFocus(object sender, RoutedEventArgs e)
        {

            if (autoSubject.SelectedItem != null)
            {
                // The chosen subject's SubjectId filters both the chapter and question-type lists,
                // and its LanguageName is then copied to both; with no selection nothing is
                // rebound.
                int i = autoSubject.SelectedItem.GetFieldValue("SubjectId", "0").ToInt();
                autoChapter.ExtraId = i;
                autoChapter.BindAuto();
                autoQType.ExtraId = i;
                autoQType.BindAuto();

                string Language = autoSubject.SelectedItem.GetFieldValue("LanguageName", "").ToString();
                autoChapter.LanguageName = autoQType.LanguageName = Language;

            }
        }

        void autoStandard_LostFocus(object sender, RoutedEventArgs e)
        {
            if (autoStandard.SelectedItem != null)
            {
                // Leaving the standard selector narrows the subject list to that StandardId;
                // chapter and question type are refreshed only later, when the subject selector
                // loses focus.
                int i = autoStandard.SelectedItem.GetFieldValue("StandardId", "0").ToInt();
                autoSubject.ExtraId = i;
                autoSubject.BindAuto();
            }
        }
    }
}
