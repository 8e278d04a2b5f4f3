/*
 * Prefills four linked selectors (standard, subject, chapter, question type) from a passed row
 * when not adding, or sets them to Gujarati on add when the app language is Gujarati. After
 * loading, it sets its title and attaches focus-loss handlers that cascade selections downward.
 * The standard filters the subjects, and the subject filters the chapters and question types and
 * passes on its language. A mouse-down on the header close button sets DialogResult to true.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

using SL_EAL;
using TalmeRix;
using TalmeRix.Receiver;

namespace Concept.UserForm
{
    public partial class frmResultList : TalmeRix.UserControl
    {
        
        private string AddText = "";
        private DateTime CreatedTime = DateTime.Now;

        public frmResultList(object SelectedRow, PageOn eState,string Text)
        {
            InitializeComponent();

            this.State = eState;
            // A null Text makes Trim throw; whitespace-only text keeps AddText empty.
            if (Text.Trim() != "")
                this.AddText = Text;

            if (this.State != PageOn.Add_Action)
            {                
                // Outside Add_Action, the row supplies the ResultId key and becomes the
                // DataContext. Each selector gets an integer read from its own ColumnName, written
                // to both SelectedValue and StoreSelectedValue.
                this.AddEdit = SelectedRow.GetFieldValue("ResultId", "0").ToInt();
                this.DataContext = SelectedRow;
                autoStandard.autoC.SelectedValue = autoStandard.autoC.StoreSelectedValue = SelectedRow.GetFieldValue(autoStandard.ColumnName, "0").ToInt();
                autoSubject.autoC.SelectedValue = autoSubject.autoC.StoreSelectedValue = SelectedRow.GetFieldValue(autoSubject.ColumnName, "0").ToInt();
                autoChapter.autoC.SelectedValue = autoChapter.autoC.StoreSelectedValue = SelectedRow.GetFieldValue(autoChapter.ColumnName, "0").ToInt();
                autoQType.autoC.SelectedValue = autoQType.autoC.StoreSelectedValue = SelectedRow.GetFieldValue(autoQType.ColumnName, "0").ToInt();                
            }
            else
            {
                // On add there is no row to read, so only the language is set, and only for
                // Gujarati.
                if (ResourceEntity.LanguageName == "Gujarati")
                {
                    autoChapter.LanguageName = "Gujarati";
                    autoStandard.LanguageName = "Gujarati";
                    autoSubject.LanguageName = "Gujarati";
                    autoQType.LanguageName = "Gujarati";
                }
            }
                        
            this.Loaded += new RoutedEventHandler(frmResultList_Loaded);

            
        }

        void _DestroyEvents()
        {
            this.Loaded -= new RoutedEventHandler(frmResultList_Loaded);
        }

        /// <summary>
        /// Only the Loaded subscription is removed here; handlers attached in Loaded stay in place
        /// while LayoutRoot is reset and emptied.
        /// </summary>
        void Close()
        {
            _DestroyEvents();            
            eComman.ResetForm(true, LayoutRoot);            
            LayoutRoot.Children.Clear();
        }

        private void frmResultList_Loaded(object sender, RoutedEventArgs e)
        {
            this.Title = "Result List";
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
                // The subject's SubjectId becomes ExtraId for chapter and question type before
                // each is rebound, and the subject's LanguageName is then copied to both.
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
                // Only the subject list is rebound here; chapters and question types follow when
                // the subject selector itself loses focus.
                int i = autoStandard.SelectedItem.GetFieldValue("StandardId", "0").ToInt();
                autoSubject.ExtraId = i;
                autoSubject.BindAuto();
            }
        }
    }
}
