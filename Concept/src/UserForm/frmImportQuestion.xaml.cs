/*
 * Form for an imported question list, holding four auto-complete selectors for standard, subject,
 * chapter and question type. For any state other than a new page, it reads the question id and
 * each selector's value from the passed row and uses that row as the data context. On load it sets
 * the title and wires lost-focus handlers that cascade filtering: a chosen standard rebinds
 * subjects, and a chosen subject rebinds chapters and question types. Close unhooks the Loaded
 * handler and empties the layout.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using SL_EAL;
using TalmeRix;
using System.Data.SQLite; 
using Telerik.Windows.Controls;

namespace Concept.UserForm
{
    public partial class frmImportQuestion : TalmeRix.UserControl
    {
        DataObject ObjDBakcup;
        String AddText = "";
        private int FirstUID = 0;
        private DateTime CreatedTime = DateTime.Now;
        public frmImportQuestion(object SelectedRow, PageOn eState, String Text)
        {
            InitializeComponent();
            this.State = eState;
            // Whitespace-only text is ignored, so AddText stays empty.
            if (Text.Trim() != "")
                AddText = Text;
            if (State != PageOn.NewPage)
            {
                // Any state other than NewPage is treated as editing; a missing QuestionId falls
                // back to "0", giving 0.
                AddEdit = SelfDataObject.GetFieldValue(SelectedRow, "QuestionId", "0").ToInt();
                this.DataContext = SelectedRow;
                // Each selector gets both SelectedValue and StoreSelectedValue from the row column
                // named by its ColumnName, defaulting to 0.
                autoStandard.autoC.SelectedValue = autoStandard.autoC.StoreSelectedValue =  SelfDataObject.GetFieldValue(SelectedRow, autoStandard.ColumnName, "0").ToInt();
                autoSubject.autoC.SelectedValue = autoSubject.autoC.StoreSelectedValue = SelfDataObject.GetFieldValue(SelectedRow, autoSubject.ColumnName, "0").ToInt();
                autoChapter.autoC.SelectedValue = autoChapter.autoC.StoreSelectedValue = SelfDataObject.GetFieldValue(SelectedRow, autoChapter.ColumnName, "0").ToInt();
                autoQType.autoC.SelectedValue = autoQType.autoC.StoreSelectedValue = SelfDataObject.GetFieldValue(SelectedRow, autoQType.ColumnName, "0").ToInt(); 
            }
            else {
                // New pages pass Gujarati to all four selectors only when the resource language is
                // Gujarati.
                if (ResourceEntity.LanguageName == "Gujarati")
                { autoChapter.LanguageName = "Gujarati"; autoStandard.LanguageName = "Gujarati"; autoSubject.LanguageName = "Gujarati"; autoQType.LanguageName = "Gujarati"; }
            }
            Loaded += new RoutedEventHandler(frmImportQuestion_Loaded);
        }
        private void _DestroyEvents(){
            // Removing a fresh delegate works because delegates compare equal by target and
            // method.
            Loaded -= new RoutedEventHandler(frmImportQuestion_Loaded);
        }
        private void Close()
        {
            _DestroyEvents();            
            // The reset runs before Children.Clear, while the controls are still in the grid.
            eComman.ResetForm(true, new Grid[] { LayoutRoot });
            LayoutRoot.Children.Clear();
        }
        private void frmImportQuestion_Loaded(object sender, RoutedEventArgs e)
        {
            Title = "Imported Question List";
            ucClose.tbTitle.Text = Title;
            autoStandard.LostFocus += new RoutedEventHandler(autoStandard_LostFocus);
            autoSubject.LostFocus += new RoutedEventHandler(autoSubject_LostFocus);           
            ucClose.btnClose.MouseLeftButtonDown += new MouseButtonEventHandler(btnClose_MouseLeftButtonDown);
        }

        private void btnClose_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            DialogResult = true;
        }
 
        void autoSubject_LostFocus(object sender, RoutedEventArgs e)
        {
            if (autoSubject.SelectedItem != null)
            {
                // Despite the variable name, this is the subject's SubjectId; it filters both the
                // chapter and question type lists through ExtraId.
                int eStandardId = SelfDataObject.GetFieldValue(autoSubject.SelectedItem, "SubjectId", "0").ToInt();
                autoChapter.ExtraId = eStandardId;
                autoChapter.BindAuto();
                autoQType.ExtraId = eStandardId;
                autoQType.BindAuto();
                // The subject's LanguageName, or an empty string if absent, is copied to the
                // chapter and question type selectors.
                string strLanguageName = SelfDataObject.GetFieldValue(autoSubject.SelectedItem, "LanguageName", "").ToString();
                autoChapter.LanguageName = autoQType.LanguageName= strLanguageName;
            }
        }

        void autoStandard_LostFocus(object sender, RoutedEventArgs e)
        {
            if (autoStandard.SelectedItem != null) {
                // The standard id filters only the subject list here.
                int eStandardId = SelfDataObject.GetFieldValue(autoStandard.SelectedItem, "StandardId", "0").ToInt();
                autoSubject.ExtraId = eStandardId;
                autoSubject.BindAuto();
            }
        }
    }
}
