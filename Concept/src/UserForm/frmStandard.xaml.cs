/*
 * Drives an add, edit or view form for one standard record. The constructor records the page
 * state, fills the language list and, outside ADD, copies the key, name and language from the
 * selected row. The Loaded handler sets the buttons, tab order and title, registers Save with the
 * host window and attaches the button clicks, which Close later detaches. Save sends the form to
 * StandardMaster keyed by AddEdit. On success it either closes with a true dialog result or clears
 * the form for another record.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Windows;

namespace Concept.UserForm {
    
    
    /// <summary>
    /// frmStandard
    /// </summary>
    public partial class frmStandard : TalmeRix.UserControl, System.Windows.Markup.IComponentConnector {
        
        private System.Windows.DataObject ObjDBakcup;
        private string AddText = "";
        private int FirstUID = 0; 
        private System.DateTime CreatedTime = DateTime.Now;
          #region "Init"

        /// <summary>
        /// Text must not be null because Trim is called on it; whitespace-only text leaves AddText
        /// empty.
        /// </summary>
        public frmStandard(object SelectedRow, TalmeRix.PageOn eState, string Text) {
            this.InitializeComponent();            
            this.State = eState;
            if (Text.Trim() != "")
                AddText = Text;
            // The language list is filled before the row is read, so the combo already has its
            // four items when a row's LanguageName is selected.
            LoadDefaultData();
            if (this.State != TalmeRix.PageOn.ADD) {
                // AddEdit holds the record key later passed to Save; int.Parse throws unless the
                // field's text is an integer.
                this.AddEdit = int.Parse(SL_EAL.SelfDataObject.GetFieldValue(SelectedRow, "StandardId", 0 ).ToString());
                this.DataContext = SelectedRow;
                this.txtStandard.Text = SL_EAL.SelfDataObject.GetFieldValue(SelectedRow, "StandardName", "").ToString();
                this.cmbLan.SelectedItem = SL_EAL.SelfDataObject.GetFieldValue(SelectedRow, "LanguageName", "").ToString();

            }
            else
            {
                // In ADD the passed text becomes the fallback, and the combo moves from English to
                // ResourceEntity.LanguageName.
                this.txtStandard.FallbackValue = AddText;
                this.cmbLan.SelectedItem = ResourceEntity.LanguageName;
            }
            // Button clicks are attached in the Loaded handler, not here, and _DestroyEvents
            // removes both.
            this.Loaded += new RoutedEventHandler(frmStandard_Loaded);
        }

        private void LoadDefaultData() {
            List<string> Lan = new List<string>();
            Lan.Add("English");
            Lan.Add("Gujarati");
            Lan.Add("Hindi");
            Lan.Add("Sanskrit");
            this.cmbLan.ItemsSource = Lan;
            this.cmbLan.SelectedIndex = 0;
        }
        #endregion
        #region "Common"
        /// <summary>
        /// Removes every handler attached by the constructor and the Loaded handler, so a closed
        /// form keeps no subscriptions.
        /// </summary>
        private void _DestroyEvents() {
            this.btnClose.Click -= btnClose_Click;
            this.btnSave.Click -= btnSave_Click;
            this.btnSaveClose.Click -= btnSaveClose_Click;
            this.Loaded -= frmStandard_Loaded;
        }
        /// <summary>
        /// Handlers are detached before the layout is reset and emptied.
        /// </summary>
        private void Close() {
            this._DestroyEvents();
            eComman.ResetForm(true, this.LayoutRoot);
            this.LayoutRoot.Children.Clear();
        }
        #endregion
        #region "Events"
        private void frmStandard_Loaded(object sender, RoutedEventArgs e) {
            if (this.State == TalmeRix.PageOn.VIEW) {
                // VIEW hides both save buttons but leaves Close visible.
                this.btnSave.Visibility = this.btnSaveClose.Visibility = Visibility.Collapsed;
            }
            if (this.State == TalmeRix.PageOn.ADD) {
                this.txtStandard.FallbackValue = AddText;
            }
            this.TabSet();
            this.Title = "Standard";

            ((TalmeRix.Window) this.PlatForm).SaveMe = new TalmeRix.Window.SaveFunction(this.Save);
            this.btnClose.Click += btnClose_Click;
            this.btnSave.Click += btnSave_Click;
            this.btnSaveClose.Click += btnSaveClose_Click;
        }
        #endregion

        #region "Local Events"
        private void btnClose_Click(object sender, RoutedEventArgs e) {
            this.DialogResult = false;
            Close();
        }
        private void TabSet() {
            // Indexes run from 0 upward in visual order: txtStandard gets 0 and btnClose gets 9.
            Int32 TabIndex = 0;
            this.txtStandard.TabIndex = TabIndex++;
            this.txtStandardCode.TabIndex = TabIndex++;
            this.cmbLan.TabIndex = TabIndex++;
            this.cmbAnimation.TabIndex = TabIndex++;
            this.cmbAssessment.TabIndex = TabIndex++;
            this.cmbExam.TabIndex = TabIndex++;
            this.cmbPaperGeneration.TabIndex = TabIndex++;
            this.btnSave.TabIndex = TabIndex++;
            this.btnSaveClose.TabIndex = TabIndex++;
            this.btnClose.TabIndex = TabIndex++;
        }                    
        #endregion

        #region Save
        void btnSaveClose_Click(object sender, RoutedEventArgs e) {
            this.Save(true);
        }

        void btnSave_Click(object sender, RoutedEventArgs e) {
            this.Save(false);
        }
        private void Save(bool IsSaveAndClose) {
            List<SL_EAL.EAL> eParameters = new List<SL_EAL.EAL>();
            if (CreatedTime == DateTime.MinValue)
                CreatedTime = DateTime.Now;           
            // The key is sent as an Int built from AddEdit; only a result without HasError changes
            // the form's state.
            TalmeRix.Receiver.WorkCompleted eWork = Concept.Code.AdoSave.Save(this, "StandardMaster", "StandardMaster", TalmeRix.QueryFormat.Custom, new SL_EAL.EAL("StandardId", this.AddEdit.ToString(), SL_EAL.EntityDataType.Int), eParameters, this.LayoutRoot);
            if (!eWork.HasError) {
                this.DataChanged = true;
                // Save and Close ends the dialog; plain Save resets AddEdit to 0 and returns the
                // form to ADD, so the next save is keyed 0.
                if (IsSaveAndClose)
                    this.DialogResult = true;
                else {
                    this.AddEdit = 0;
                    eComman.ResetForm(this.LayoutRoot);
                    this.State = TalmeRix.PageOn.ADD;
                    this.txtStandard.Focus();
                    
                }                
            }
        }
        #endregion

    }
}

#pragma warning restore 1591
