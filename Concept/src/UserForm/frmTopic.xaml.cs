/*
 * Dialog content for adding or editing one topic in TopicMaster. The constructor reads TopicId
 * from the passed row into AddEdit and binds the row, or, for a new row, gives the passed text to
 * the name box as its fallback. The Loaded handler sets the title, hides both save buttons when
 * opening and hooks the buttons, which Close unhooks again. Save refuses an empty name, then
 * updates keyed on TopicId and either closes the dialog or clears the form for the next new topic.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using SL_EAL;

namespace Concept.UserForm
{
    public partial class frmTopic : TalmeRix.UserControl
    {
        DateTime CreatedTime = DateTime.Now;
        /// <summary>
        /// Fallback text for the name box; it stays empty when the passed text is only whitespace.
        /// </summary>
        string AddText = "";
        public frmTopic(object SelectedRow, TalmeRix.PageOn eState, string Text)
        {
            InitializeComponent();
            State = eState;

            if (Text.Trim() != "") AddText = Text;


            if (State != TalmeRix.PageOn.AddNewRow)
            {
                // TopicId is read with 0 as default, so a row without it leaves AddEdit at 0.
                AddEdit = int.Parse(SelfDataObject.GetFieldValue(SelectedRow, "TopicId", 0).ToString());
                DataContext = SelectedRow;
            }
            else
            {
                txtTopicName.FallbackValue = AddText;
            }

            Loaded += new RoutedEventHandler(frmTopic_Loaded);
        }

        void _DestroyEvents()
        {
            btnClose.Click -= new RoutedEventHandler(btnClose_Click);
            btnSave.Click -= new RoutedEventHandler(btnSave_Click);
            btnSaveClose.Click -= new RoutedEventHandler(btnSaveClose_Click);
            Loaded -= new RoutedEventHandler(frmTopic_Loaded);
        }

        void Close()
        {
            _DestroyEvents();
            eComman.ResetForm(true, this.LayoutRoot);
            LayoutRoot.Children.Clear();
        }

        void frmTopic_Loaded(object sender, RoutedEventArgs e)
        {
            if (State == TalmeRix.PageOn.Opening)
            {
                btnSave.Visibility = System.Windows.Visibility.Collapsed;
                btnSaveClose.Visibility = System.Windows.Visibility.Collapsed;
            }
            if (State == TalmeRix.PageOn.AddNewRow)
            {
                txtTopicName.FallbackValue = AddText; // fallbackvalue set text
            }
            Title = "Topic";

            btnSave.Click += new RoutedEventHandler(btnSave_Click);
            btnSaveClose.Click += new RoutedEventHandler(btnSaveClose_Click);
            btnClose.Click += new RoutedEventHandler(btnClose_Click);
        }

        void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Unlike save-and-close, closing reports DialogResult false.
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
            // An empty topic name stops the save with a message before anything is sent.
            if (SL_EAL.Extensions.ToStringE(txtTopicName.Text) == "")
            {
                MessageBox.Show("Please Write Topic Name");
                return;
            }


            List<EAL> List = new List<EAL>();

            if (CreatedTime == DateTime.MinValue) CreatedTime = DateTime.Now;
     
            // The value list is empty, so besides the TopicId condition the call gets only the
            // form itself and LayoutRoot.
            TalmeRix.Receiver.WorkCompleted WC = Code.AdoSave.Save(this, "TopicMaster", "TopicMaster", TalmeRix.QueryFormat.Update, new EAL("TopicId", AddEdit.ToString(), EntityDataType.NumberType), List, LayoutRoot);

            // After a successful plain save, AddEdit is zeroed and the form reset to AddNewRow so
            // the next save creates a new topic.
            if (!WC.HasError)
            {
                DataChanged = true;

                if (IsSaveAndClose)
                    DialogResult = true;
                else
                {
                    AddEdit = 0;
                    eComman.ResetForm(LayoutRoot);
                    State = TalmeRix.PageOn.AddNewRow;
                    txtTopicName.Focus();
                }
            }
        }

        /// <summary>
        /// Tab order runs topic name, video path, Save, Save and close, Close.
        /// </summary>
        void TabSet()
        {
            int I = 0;
            txtTopicName.TabIndex = I++;
            txtTopicVideoPath.TabIndex = I++;
            btnSave.TabIndex = I++;
            btnSaveClose.TabIndex = I++;
            btnClose.TabIndex = I++;
        }
    }
}
