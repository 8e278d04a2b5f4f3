/*
 * An add/edit form for one assessment topic record, whose mode comes from the PageOn value passed
 * in. In modes other than AddWindow it takes TopicId from the selected row into AddEdit, binds the
 * row as DataContext and picks a font from the row's language. In AddWindow it pre-fills the topic
 * name fallback with the passed text. Loaded hides the save buttons in Display mode and wires the
 * three buttons. Save validates the name, writes the controls under LayoutRoot to
 * AssessmentMaster, then either closes with DialogResult true or resets for a new entry.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using TalmeRix;
using Telerik.Windows.Controls;
using Concept.Code;
using alleVel;
using SL_EAL;
using TalmeRix.Receiver;
namespace Concept.UserForm
{
    public partial class frmAssessment : TalmeRix.UserControl
    {
        /// <summary>
        /// Set at construction, so the MinValue check in Save does not replace it.
        /// </summary>
        DateTime CreatedTime = DateTime.Now;
        string AddText = "";
        public frmAssessment(object SelectedRow,PageOn eState, string Text)
        {
            InitializeComponent();
            State = eState;

            // Text is trimmed only for the emptiness test; a non-blank value is stored untrimmed.
            if (Text.Trim() != "") AddText = Text;
            // The Gujarati font can be applied here from ResourceEntity's language and again in
            // SetLanuage from the row's own language.
            if (ResourceEntity.LanguageName == "Gujarati")
            {
                (txtTopicName as System.Windows.Controls.TextBox).FontFamily = Resources["NKFonts"] as FontFamily;
            }
            if (State != PageOn.AddWindow)
            {
                // AddEdit holds the topic key that Save passes as TopicId; a plain save sets it
                // back to 0.
                AddEdit = int.Parse(SelfDataObject.GetFieldValue(SelectedRow, "TopicId", 0).ToString());
                this.DataContext = SelectedRow;

                string LanguageName = SelfDataObject.GetFieldValue(SelectedRow, "LanguageName", "").ToString();
                SetLanuage(LanguageName);
            }
            else
            {
                // The fallback text shows while the box has no bound value; Loaded sets it again
                // for AddWindow.
                txtTopicName.FallbackValue = AddText;
            }
            this.Loaded += new RoutedEventHandler(frmAssessment_Loaded);
        }

        void _DestroyEvents()
        {
            // Removing a fresh delegate works because delegates compare equal by target and
            // method.
            btnClose.Click -= new RoutedEventHandler(btnClose_Click);
            btnSave.Click -= new RoutedEventHandler(btnSave_Click);
            btnSaveClose.Click -= new RoutedEventHandler(btnSaveClose_Click);
            this.Loaded -= new RoutedEventHandler(frmAssessment_Loaded);
        }

        void Close()
        {
            // Handlers are detached before the layout is reset and emptied, so no click reaches a
            // cleared form.
            _DestroyEvents();
            eComman.ResetForm(true, new Grid[] { LayoutRoot });
            LayoutRoot.Children.Clear();
        }

        void frmAssessment_Loaded(object sender, RoutedEventArgs e)
        {
            // Display mode leaves only Close visible.
            if (State == PageOn.Display)
            {
                btnSave.Visibility = System.Windows.Visibility.Collapsed;
                btnSaveClose.Visibility = System.Windows.Visibility.Collapsed;
            }
              if (State == PageOn.AddWindow)
              {
                  txtTopicName.FallbackValue = AddText;
              }
            this.Title = "Assessment";
            // Clicks are wired on Loaded rather than in the constructor; _DestroyEvents removes
            // these same subscriptions.
            btnSave.Click += new RoutedEventHandler(btnSave_Click);
            btnSaveClose.Click += new RoutedEventHandler(btnSaveClose_Click);
            btnClose.Click += new RoutedEventHandler(btnClose_Click);

        }
        void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Returns false even after earlier plain saves; those are reported through
            // DataChanged.
            DialogResult = false;
            Close();
        }

        void btnSaveClose_Click(object sender, RoutedEventArgs e)
        {
            Save(true);
        }

        void btnSave_Click(object sender, RoutedEventArgs e)
        {
            Save(false);
        }
        void Save(bool IsSaveAndClose)
        {
            // An empty topic name stops the save with a message and leaves the form as it is.
            if (txtTopicName.Text.ToStringE() == "")
            {
                MessageBox.Show("Please Write Topic Name");
                return;
            }

            List<EAL> Fields = new List<EAL>();

            if (CreatedTime == DateTime.MinValue) CreatedTime = DateTime.Now;


            // Writes the LayoutRoot controls to AssessmentMaster keyed by TopicId = AddEdit, with
            // an empty extra Fields list.
            WorkCompleted objCompleted = AdoSave.Save(this, "AssessmentMaster", "AssessmentMaster", QueryFormat.Normal, new EAL("TopicId", AddEdit.ToString()), Fields, LayoutRoot);
            if (objCompleted.HasError == false)
            {
                // Set on every successful save so the caller can tell that data changed even if
                // the form is later closed with false.
                DataChanged = true;
                if (IsSaveAndClose == true) DialogResult = true;
                else
                {
                    // A plain save clears the key and the controls and switches to AddWindow, so
                    // the next save goes out with TopicId 0.
                    AddEdit = 0;
                    eComman.ResetForm(LayoutRoot);
                    State = TalmeRix.PageOn.AddWindow;
                    txtTopicName.Focus();
                }
            }


        }
      
        /// <summary>
        /// Gujarati selects NKFonts, Hindi or Sanskrit select NKFontsH, and any other language
        /// keeps the current font.
        /// </summary>
        void SetLanuage(string LanguageName)
        {

            if (LanguageName == "Gujarati") (txtTopicName as System.Windows.Controls.TextBox).FontFamily = Resources["NKFonts"] as FontFamily;
            else if (LanguageName.In("Hindi", "Sanskrit")) (txtTopicName as System.Windows.Controls.TextBox).FontFamily = Resources["NKFontsH"] as FontFamily;
        }
        /// <summary>
        /// Assigns tab order 0 to 4 in the order listed, from topic name to Close.
        /// </summary>
        void TabSet()
        {
            int TabIndex = 0;
            txtTopicName.TabIndex = TabIndex++;
            txtTopicVideoPath.TabIndex = TabIndex++;
            btnSave.TabIndex = TabIndex++;
            btnSaveClose.TabIndex = TabIndex++;
            btnClose.TabIndex = TabIndex++;


        }
    }
}
