/*
 * Edits a paper template, which is a header (template name, English name, standard, subject,
 * chosen chapters) plus a grid of question-type rows with counts and marks. The constructor builds
 * the grid columns. FillData then loads the TemplateMaster row for AddEdit asynchronously, fills
 * the header and the shared Chapters and ExtraId fields, and appends blank grid rows. The Loaded
 * handler wires the buttons and grid events; grid editing binds question-type lists filtered by
 * Chapters and ExtraId, recomputes row totals and counts the matching questions. Save flattens
 * every grid row into '#'-joined column strings and sends them with TemplateId to the
 * SavePaperTemplate stored procedure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Telerik;
using Telerik.Windows.Controls;
using SL_EAL;
using TalmeRix;
using System.Windows.Data;
using eProjectLib;
using Concept.Code;
using TalmeRix.Receiver;
using System.Data;
namespace Concept.UserForm
{
    public partial class frmPaperTemplate : TalmeRix.UserControl
    {
        #region Police
        #region --Object & Value--
        private System.Windows.DataObject ObjDBakcup;
        /// <summary>
        /// Text passed to the constructor, kept only when it is not blank; in add mode it becomes
        /// the template name fallback.
        /// </summary>
        private string AddText = "";
        private int FirstUID = 0;
        /// <summary>
        /// Set at construction; Save replaces it with the current time only if it equals
        /// DateTime.MinValue.
        /// </summary>
        private DateTime CreatedTime = DateTime.Now;
        /// <summary>
        /// Subject id, loaded from the template row or refreshed when the subject box loses focus;
        /// passed to the question-type editor as its filter.
        /// </summary>
        private int ExtraId = 0;
        /// <summary>
        /// Comma-separated chapter ids; empty or '0' means no chapter filter. Set from the loaded
        /// row or the chapter picker, it is used by the question-type editor and the count query,
        /// and is saved as ChapterId.
        /// </summary>
        private string Chapters = "0";
        /// <summary>
        /// Lets dgGrid_GotFocus open the first cell for editing only on the grid's first focus.
        /// </summary>
        private bool _IsFirstTime = true;
        #endregion
        #region --Constructor--
        /// <summary>
        /// State must be set before the AddEdit check and FillData, because FillData reads AddEdit
        /// to choose the row to load. In add mode SelectedRow is not read. In edit or view mode it
        /// must carry a numeric TemplateId field. Text must not be null, since it is trimmed.
        /// </summary>
        public frmPaperTemplate(Object SelectedRow, PageOn eState, string Text)
        {
            InitializeComponent();

            State = eState;

            if (Text.Trim() != "")
                AddText = Text;

            if (State != PageOn.AddNew)
            {
                // Edit or view: the id comes from the row's TemplateId field, default 0; int.Parse
                // throws if it is not a number.
                AddEdit = int.Parse(SelectedRow.GetFieldValue("TemplateId", 0).ToString());
            }
            else
                txtTemplateName.FallbackValue = AddText;

            // Only Gujarati switches the two header combos to that language; any other language
            // keeps their defaults.
            if (ResourceEntity.LanguageName == "Gujarati")
            {
                autoStandard.LanguageName = autoSubject.LanguageName = ResourceEntity.LanguageName;
            }

            // Columns are built before FillData sets ItemsSource, so the loaded rows bind to them.
            AddNewUIControl(ResourceEntity.LanguageName);

            FillData();

            this.Loaded += new RoutedEventHandler(frmPaperTemplate_Loaded);
        }

        #endregion
        #region --Method--
        /// <summary>
        /// Clears and rebuilds the grid columns. For Gujarati the first branch runs and the
        /// question-type column uses an AutoTComboBox editor; any other language uses AutoComboBox.
        /// The six numeric and mark columns that follow are the same for every language.
        /// </summary>
        private void AddNewUIControl(string LanguageName)
        {
            dgGrid.RemoveAllColumns();

            if ((LanguageName == "Gujarati"))
            {
                dgGrid.AddEditableColumn("QuestionNo", "QuestionNo", "Question No", 50, TDataGrid.EditableElement.ParaText, TDataGrid.LocalStaticResource.None, "");
                dgGrid.AddEditableColumn("SubQuestionNo", "SubQuestionNo", "Sub Que. No.", 50, TDataGrid.EditableElement.ParaText, TDataGrid.LocalStaticResource.None, "");
                dgGrid.AddEditableColumn("QTypeId", "QTypeName", "Ques. Type", 100, TDataGrid.EditableElement.AutoTComboBox, TDataGrid.LocalStaticResource.ExtraData, "QTypeMaster");
            }
            else if ((LanguageName == "Gujarati"))
            {
                dgGrid.AddEditableColumn("QuestionNo", "QuestionNo", "Question No", 50, TDataGrid.EditableElement.ParaText, TDataGrid.LocalStaticResource.None, "");
                dgGrid.AddEditableColumn("SubQuestionNo", "SubQuestionNo", "Sub Que. No.", 50, TDataGrid.EditableElement.ParaText, TDataGrid.LocalStaticResource.None, "");
                dgGrid.AddEditableColumn("QTypeId", "QTypeName", "Ques. Type", 100, TDataGrid.EditableElement.AutoTComboBox, TDataGrid.LocalStaticResource.ExtraData, "QTypeMaster");
            }
            else
            {
                dgGrid.AddEditableColumn("QuestionNo", "QuestionNo", "Question No", 50, TDataGrid.EditableElement.ParaText, TDataGrid.LocalStaticResource.None, "");
                dgGrid.AddEditableColumn("SubQuestionNo", "SubQuestionNo", "Sub Que. No.", 50, TDataGrid.EditableElement.ParaText, TDataGrid.LocalStaticResource.None, "");
                dgGrid.AddEditableColumn("QTypeId", "QTypeName", "Ques. Type", 100, TDataGrid.EditableElement.AutoComboBox, TDataGrid.LocalStaticResource.ExtraData, "QTypeMaster");
            }

            // Available Que has no editor; its value is written by the count query in
            // Adb_LostFocus.
            dgGrid.AddColumnsPara("AvailableQs", "Available Que", 50, EntityDataType.Int);
            // dgGrid_CellEditEnded matches the headers 'Net Que', 'Optional Que' and 'Individual
            // Mark' in lowercase, so renaming them changes which edits recompute totals.
            dgGrid.AddEditableColumn("NoOfQuestion", "NoOfQuestion", "Net Que", 50, EntityDataType.Int, TDataGrid.EditableElement.ParaText, TDataGrid.LocalStaticResource.None, "", true, 0);
            dgGrid.AddEditableColumn("OptinalQS", "OptinalQS", "Optional Que", 50, EntityDataType.Int, TDataGrid.EditableElement.ParaText, TDataGrid.LocalStaticResource.None, "", true, 0);
            dgGrid.AddEditableColumn("TotalQS", "TotalQS", "Total Que.", 50, EntityDataType.Int, TDataGrid.EditableElement.ParaText, TDataGrid.LocalStaticResource.None, "", true, 0);
            // Marks is a string column; it is parsed as a float when Total Marks is computed, so
            // fractional marks are allowed.
            dgGrid.AddEditableColumn("Marks", "Marks", "Individual Mark", 50, EntityDataType.String, TDataGrid.EditableElement.ParaText, TDataGrid.LocalStaticResource.None, "", true, 0);
            dgGrid.AddEditableColumn("ITMTotalMarks", "ITMTotalMarks", "Total Marks", 50, EntityDataType.Int, TDataGrid.EditableElement.ParaText, TDataGrid.LocalStaticResource.None, "", true, 0);
        }

        /// <summary>
        /// The Completed handler runs later. On a result it sets DataContext for the header
        /// bindings and gives both combos the selected and stored values of their ColumnName
        /// fields, defaulting to 0. On error nothing changes.
        /// </summary>
        private void FillData()
        {
            MyPage Page = new MyPage("TemplateMaster", PlatForm);
            Page.GetRow("0", AddEdit, MyPage.RowPointer.Current);
            Page.Completed += (sender, e) =>
                {
                    if (!e.HasError)
                    {
                        if (e.ResultFirstRow != null)
                        {
                            DataContext = e.ResultFirstRow as MyDataObject;

                            this.autoStandard.autoC.SelectedValue = this.autoStandard.autoC.StoreSelectedValue = e.ResultFirstRow.GetFieldValue(this.autoStandard.ColumnName, "0").ToInt();
                            this.autoSubject.autoC.SelectedValue = this.autoSubject.autoC.StoreSelectedValue = e.ResultFirstRow.GetFieldValue(this.autoSubject.ColumnName, "0").ToInt();

                            // ExtraId mirrors the loaded subject id, so a question-type editor
                            // opened before the subject box loses focus is still filtered.
                            ExtraId = e.ResultFirstRow.GetFieldValue(this.autoSubject.ColumnName, "0").ToInt();
                            // Falls back to '0' when the row has no ChapterId, which the count
                            // query treats as no chapter filter.
                            Chapters = e.ResultFirstRow.GetFieldValue("ChapterId", "0").ToStringE();

                        }

                        // The result is read as a ListCollectionView and five blank rows are
                        // appended even in edit mode. Example: a template with 3 saved rows shows
                        // 8.
                        var Lst = e.Result as System.Windows.Data.ListCollectionView;
                        for (int i = 0; i < 5; i++)
                            Lst.AddNew();

                        dgGrid.ItemsSource = Lst;
                    }
                };
        }

        #endregion
        #endregion

        #region --Close & OK Button--
        /// <summary>
        /// Detaches the close and save button handlers and Loaded, which frmPaperTemplate_Loaded
        /// attached; Close calls it before tearing down.
        /// </summary>
        private void _DestroyEvents()
        {
            btnClose.Click -= new RoutedEventHandler(btnClose_Click);
            btnSave.Click -= new RoutedEventHandler(btnSave_Click);
            btnSaveClose.Click -= new RoutedEventHandler(btnSaveClose_Click);
            this.Loaded -= new RoutedEventHandler(frmPaperTemplate_Loaded);
        }

        /// <summary>
        /// Order: handlers are removed, form controls are reset, then LayoutRoot's children are
        /// cleared, leaving the control empty.
        /// </summary>
        private void Close()
        {
            _DestroyEvents();
            eComman.ResetForm(true, LayoutRoot);
            LayoutRoot.Children.Clear();
        }
        #endregion

        #region --UserControl Loaded--
        /// <summary>
        /// View mode hides both save buttons. Add mode reapplies the name fallback. Save is
        /// registered as the host window's SaveMe callback, so PlatForm must be a TalmeRix.Window
        /// or the cast throws.
        /// </summary>
        void frmPaperTemplate_Loaded(object sender, RoutedEventArgs e)
        {
            if (State == PageOn.View)
            {
                btnSave.Visibility = Visibility.Collapsed;
                btnSaveClose.Visibility = Visibility.Collapsed;
            }

            if (State == PageOn.AddNew)
            {
                txtTemplateName.FallbackValue = AddText;
            }

            TabSet();
            Title = "Paper Style";

            ((TalmeRix.Window)PlatForm).SaveMe = new TalmeRix.Window.SaveFunction(Save);

            btnClose.Click += new RoutedEventHandler(btnClose_Click);
            btnSave.Click += new RoutedEventHandler(btnSave_Click);
            btnSaveClose.Click += new RoutedEventHandler(btnSaveClose_Click);
            btnSelect.Click += new RoutedEventHandler(btnSelect_Click);
            autoStandard.LostFocus += new RoutedEventHandler(autoStandard_LostFocus);
            autoSubject.LostFocus += new RoutedEventHandler(autoSubject_LostFocus);

            // PreparingCellForEdit configures the combo editor, CellEditEnded recomputes totals,
            // and GotFocus opens the first cell on first focus.
            dgGrid.PreparingCellForEdit += new EventHandler<Telerik.Windows.Controls.GridViewPreparingCellForEditEventArgs>(dgGrid_PreparingCellForEdit);
            dgGrid.CellEditEnded+=new EventHandler<Telerik.Windows.Controls.GridViewCellEditEndedEventArgs>(dgGrid_CellEditEnded);
            dgGrid.GotFocus+=new RoutedEventHandler(dgGrid_GotFocus);
        }

        /// <summary>
        /// Opens the chapter picker for the current standard and subject, pre-checked with
        /// Chapters. On close Chapters takes its return value, and the button reads 'Selected' if
        /// it is non-empty, otherwise 'Chapters'. Editors and count queries that run afterwards use
        /// the new value; existing row counts are not refreshed.
        /// </summary>
        private void btnSelect_Click(object sender, RoutedEventArgs e)
        {
            frmMultiSelection _eForm = new frmMultiSelection(frmMultiSelection.SelectionOf.ChapterByStdSub);
            _eForm.ExtraId = autoStandard.SelectedValue.ToInt();
            _eForm.ExtraId2 = autoSubject.SelectedValue.ToInt();
            _eForm.PrevSelected = Chapters;
            _eForm.Show();

            _eForm.Closed += new EventHandler((s1, e1) =>
                {
                    Chapters = _eForm.ReturnObject.ToStringE();

                    if (Chapters.ToStringE() != "")
                    { btnSelect.Content = "Selected"; }
                    else { btnSelect.Content = "Chapters"; }
                });
        }

        /// <summary>
        /// Acts only after edits to Net Que, Optional Que or Individual Mark, on the selected row.
        /// Total Que = Net + Optional and Total Marks = Net × mark, so optional questions add no
        /// marks. Missing values count as 0. Example: Net 5, Optional 2, mark 2 gives Total Que 7
        /// and Total Marks 10.
        /// </summary>
        void dgGrid_CellEditEnded(object sender, Telerik.Windows.Controls.GridViewCellEditEndedEventArgs e)
        {
            MyDataObject ObjDGrid = dgGrid.SelectedItem as MyDataObject;

            if (e.Cell.Column.Header.ToString().ToLower().In("net que", "optional que", "individual mark"))
            {
                int NetQ = ObjDGrid.GetFieldValue("NoOfQuestion", "0").ToInt();
                int Optional = ObjDGrid.GetFieldValue("OptinalQS", "0").ToInt();
                ObjDGrid.SetFieldValue("TotalQS", NetQ + Optional); //--Set Total Q

                float Marks = ObjDGrid.GetFieldValue("Marks", "0").ToFloat();
                ObjDGrid.SetFieldValue("ITMTotalMarks", NetQ.ToFloat() * Marks); //--Set Total Marks
            }
        }

        /// <summary>
        /// Keeps ExtraId in step with the chosen subject; with no selection it keeps its previous
        /// value.
        /// </summary>
        private void autoSubject_LostFocus(object sender, RoutedEventArgs e)
        {
            if (autoSubject.SelectedItem != null)
            {
                ExtraId = autoSubject.SelectedItem.GetFieldValue("SubjectId", "0").ToInt();
            }
        }

        /// <summary>
        /// Rebinds the subject list to the chosen standard; with no selection the subject list is
        /// left as it was.
        /// </summary>
        private void autoStandard_LostFocus(object sender, RoutedEventArgs e)
        {
            if (autoStandard.SelectedItem != null)
            {
                int StandardId = autoStandard.SelectedItem.GetFieldValue("StandardId", "0").ToInt();
                autoSubject.ExtraId = StandardId;
                autoSubject.BindAuto();
            }
        }

        /// <summary>
        /// Runs its body only on the first focus. If focus lands on the last row's first column it
        /// moves to row 0, then begins editing row 0's first column. A null CurrentColumn throws
        /// inside the try and is caught. _IsFirstTime is cleared after the first call whether or
        /// not editing started.
        /// </summary>
        void dgGrid_GotFocus(object sender, RoutedEventArgs e)
        {
            if (_IsFirstTime)
            {
                try
                {
                    if (dgGrid.SelectedIndex == dgGrid.Items.Count - 1 && dgGrid.CurrentColumn.DisplayIndex == 0)
                        dgGrid.SelectedIndex = 0;


                    if (dgGrid.Columns.Count > 0 && dgGrid.SelectedIndex == 0)
                    {
                        dgGrid.CurrentColumn = dgGrid.Columns[0];
                        if (dgGrid.CurrentColumn != null)
                        {
                            dgGrid.BeginEdit();
                            _IsFirstTime = false;
                        }
                    }
                }
                catch (Exception) { }
            }
            _IsFirstTime = false;
        }

        /// <summary>
        /// Finds the AutoComboBox editor and does nothing when there is none. Per column:
        /// StandardId and SubjectId hook selection copying, and SubjectId first filters by the
        /// row's StandardId. QTypeId filters by page name, Chapters, ExtraId and the subject's
        /// language. Every editor gets Adb_LostFocus, which refreshes the row's available-question
        /// count.
        /// </summary>
        private void dgGrid_PreparingCellForEdit(object sender, Telerik.Windows.Controls.GridViewPreparingCellForEditEventArgs e)
        {
            AutoComboBox Adb = (e.EditingElement as AutoComboBox);

            MyDataObject ObjDGrid = dgGrid.SelectedItem as MyDataObject;

            List<AutoComboBox> Temp = e.EditingElement.GetChildrenByType<AutoComboBox>();
            // A descendant AutoComboBox takes precedence over the editing element itself.
            if (Temp != null) { if (Temp.Count > 0) Adb = Temp[0]; }

            if (Adb != null) Adb.OwnerWindow = PlatForm;

            if (Adb != null)
            {
                switch (e.Column.UniqueName)
                {
                    case "StandardId":
                        Adb.LostFocus += new RoutedEventHandler(Adb_LostFocus);
                        Adb.SelectionChanged += new SelectionChangedEventHandler(Adb_SelectionChanged);
                        break;
                    case "SubjectId":
                        int StandardId = ObjDGrid.GetFieldValue("StandardId", "0").ToInt();
                        Adb.ExtraId = StandardId;
                        Adb.BindAuto();

                        Adb.LostFocus += new RoutedEventHandler(Adb_LostFocus);
                        Adb.SelectionChanged += new SelectionChangedEventHandler(AdbSubject_SelectionChanged);
                        break;
                    case "QTypeId":
                        Adb.PageNM = "ManualPaperGenrate";
                        Adb.Chapters = Chapters;
                        Adb.ExtraId = ExtraId;

                        // The chosen subject's LanguageName sets the question-type list language;
                        // it is English when no subject is picked or the field is missing.
                        if (autoSubject.SelectedItem != null)
                            Adb.LanguageName = autoSubject.SelectedItem.GetFieldValue("LanguageName", "English").ToString();
                        else
                            Adb.LanguageName = "English";

                        Adb.BindAuto();

                        Adb.LostFocus += new RoutedEventHandler(Adb_LostFocus);
                        Adb.SelectionChanged += new SelectionChangedEventHandler(AdbQType_SelectionChanged);
                        break;
                }

                #region Set selected Value in Auto DropDown ComboBox
                // After binding, the editor is linked to the grid and preselected with the row's
                // value for its SelectedValueMemberPath (0 when absent), so an existing row shows
                // its saved choice.
                Adb.ParentDataGrid = dgGrid;

                Adb.SelectedValue = Adb.StoreSelectedValue =
                    (dgGrid.SelectedItem).GetFieldValue(Adb.SelectedValueMemberPath, 0).ToInt();

                Adb.SelectedIndexOfParent = dgGrid.SelectedIndex;
                Adb.ParentDataGridCurrentColumn = dgGrid.CurrentColumn;
                // The combo's first grandchild is taken as its text box, and selecting all lets
                // typing replace the current text; if that child is not a TextBox, nothing is
                // selected.
                System.Windows.Controls.TextBox Tb = VisualTreeHelper.GetChild(VisualTreeHelper.GetChild(Adb, 0), 0) as System.Windows.Controls.TextBox;
                if (Tb != null) Tb.SelectAll();
                #endregion
            }
        }

        /// <summary>
        /// Copies the chosen standard's id and name into the selected grid row; does nothing if
        /// either the combo item or the grid row is null.
        /// </summary>
        void Adb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            AutoComboBox Adb = sender as AutoComboBox;
            MyDataObject ObjD = Adb.SelectedItem as MyDataObject;
            MyDataObject ObjDGrid = dgGrid.SelectedItem as MyDataObject;
            if (ObjD != null && ObjDGrid != null)
            {
                int StandardId = ObjD.GetFieldValue("StandardId", "0").ToInt();
                string StandardName = ObjD.GetFieldValue("StandardName", "").ToString();

                ObjDGrid.SetFieldValue("StandardId", StandardId);
                ObjDGrid.SetFieldValue("StandardName", StandardName);
            }
        }

        /// <summary>
        /// Copies the chosen subject's id and name into the selected grid row, with the same null
        /// guard.
        /// </summary>
        void AdbSubject_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            AutoComboBox Adb = sender as AutoComboBox;
            MyDataObject ObjD = Adb.SelectedItem as MyDataObject;
            MyDataObject ObjDGrid = dgGrid.SelectedItem as MyDataObject;
            if (ObjD != null && ObjDGrid != null)
            {
                int StandardId = ObjD.GetFieldValue("SubjectId", "0").ToInt();
                string StandardName = ObjD.GetFieldValue("SubjectName", "").ToString();

                ObjDGrid.SetFieldValue("SubjectId", StandardId);
                ObjDGrid.SetFieldValue("SubjectName", StandardName);
            }
        }

        /// <summary>
        /// Copies the chosen question type's id and name into the selected row; this QTypeId is
        /// what Save checks and sends.
        /// </summary>
        void AdbQType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            AutoComboBox Adb = sender as AutoComboBox;
            MyDataObject ObjD = Adb.SelectedItem as MyDataObject;
            MyDataObject ObjDGrid = dgGrid.SelectedItem as MyDataObject;
            if (ObjD != null && ObjDGrid != null)
            {
                int StandardId = ObjD.GetFieldValue("QTypeId", "0").ToInt();
                string StandardName = ObjD.GetFieldValue("QTypeName", "").ToString();

                ObjDGrid.SetFieldValue("QTypeId", StandardId);
                ObjDGrid.SetFieldValue("QTypeName", StandardName);
            }
        }

        /// <summary>
        /// With an item chosen and a row selected, counts the QuestionMaster rows for the item's
        /// QTypeId and the header standard and subject, limited to Chapters unless it is empty or
        /// '0'. Both header combos must have a selection, since their SelectedItem is read
        /// directly. The count is stored in AvailableQs as a string when the call completes.
        /// </summary>
        void Adb_LostFocus(object sender, RoutedEventArgs e)
        {
            AutoComboBox Adb = sender as AutoComboBox;
            MyDataObject ObjD = Adb.SelectedItem as MyDataObject;
            MyDataObject ObjDGrid = dgGrid.SelectedItem as MyDataObject;
            if (ObjD != null && ObjDGrid != null)
            {

                int QTypeId = ObjD.GetFieldValue("QTypeId", "0").ToInt();

                Service OB = new Service();
                string Sql = " ";

                if (Chapters.ToStringE() != "" && Chapters.ToStringE() != "0")
                {
                    // Each chapter entry is trimmed and parsed as an int, with non-numeric entries
                    // becoming 0, before forming the IN list. Example: '3, 7,x' becomes '3,7,0'.
                    string SafeChapters = string.Join(",", Chapters.Split(',').Select(c => { int n; int.TryParse(c.Trim(), out n); return n.ToString(); }));
                    Sql = "select COUNT(*) from QuestionMaster   Where QTypeId = " + QTypeId + "   " +
                                     "and StandardId =  " + this.autoStandard.SelectedItem.GetFieldValue("StandardId", 0).ToInt() + "  and  SubjectId = " +
                                     this.autoSubject.SelectedItem.GetFieldValue("SubjectId", 0).ToInt()
                                     + "  and ChapterId IN (" + SafeChapters + ") ";
                }
                else
                {
                    Sql = "select COUNT(*) from QuestionMaster   Where QTypeId = " + QTypeId + "   " +
                                     "and StandardId =  " + this.autoStandard.SelectedItem.GetFieldValue("StandardId", 0).ToInt() + "  and  SubjectId = " +
                                     this.autoSubject.SelectedItem.GetFieldValue("SubjectId", 0).ToInt() + " ";
                }

                // The Completed lambda captures ObjDGrid, so the count lands on the row that was
                // selected when focus left, even if the selection moves before the result arrives.
                OB.ExecuteScalar(new List<EAL>(), Sql, QueryFormat.Sql);
                OB.Completed += (s1, e1) =>
                    {
                        if (!e1.HasError)
                        {
                            if (e1.Result != null)
                            {
                                ObjDGrid.SetFieldValue("AvailableQs", e1.Result.ToString());
                            }
                        }
                    };
            }
        }

        /// <summary>
        /// Reports cancel to the caller through DialogResult false, then tears the form down.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            base.DialogResult = false;
            Close();
        }
        #endregion

        #region --UserControl below Two Button--
        #region --TabSet--
        /// <summary>
        /// Tab order numbers from 0: header fields top to bottom, then the grid, then save,
        /// save-and-close and close.
        /// </summary>
        private void TabSet()
        {
            int i = 0;
            txtTemplateName.TabIndex = i++;
            txtEnglishName.TabIndex = i++;
            autoStandard.TabIndex = i++;
            autoSubject.TabIndex = i++;
            btnSelect.TabIndex = i++;
            dgGrid.TabIndex = i++;
            btnSave.TabIndex = i++;
            btnSaveClose.TabIndex = i++;
            btnClose.TabIndex = i++;
        }
        #endregion

        /// <summary>
        /// Saves, then closes through DialogResult on success.
        /// </summary>
        private void btnSaveClose_Click(object sender, RoutedEventArgs e)
        {
            Save(true);
        }

        /// <summary>
        /// Saves and stays open, resetting the form for a new entry on success.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            Save(false);
        }

        /// <summary>
        /// In demo mode only standard 28 with subject 64 passes, and both header combos need a
        /// selection; any other pair shows a message and stops. Otherwise the grid is flattened and
        /// sent to SavePaperTemplate with TemplateId = AddEdit. On success DataChanged is raised,
        /// then the form either closes or resets to add mode.
        /// </summary>
        private void Save(bool IsSaveAndClose)
        {
            if (eProjectLib.ResourceEntity.IsDemo)
            {
                if (this.autoStandard.SelectedItem.GetFieldValue("StandardId", 0).ToInt() != 28 || !(this.autoSubject.SelectedItem.GetFieldValue("SubjectId", 0).ToInt() == 64))
                {
                    MessageBox.Show("Your Are Running Demo Verion This Standard not Avaliable in Demo mode");
                    return;
                }
            }

            List<EAL> _Lst1 = new List<EAL>();
            if (CreatedTime == DateTime.MinValue) CreatedTime = DateTime.Now;
            _Lst1.AddRange(CollactSaveData());

            // Blank rows keep QTypeId 0, so this requires at least one row with a chosen type;
            // blank rows are still included in the saved strings.
            if (_Lst1.Count == 0 || !(dgGrid.ItemsSource as System.Collections.IEnumerable).Cast<MyDataObject>().Any(o => o.GetFieldValue("QTypeId", "0").ToInt() != 0))
            {
                Microsoft.Windows.Controls.MessageBox.Show
                    ("Please Add At Least One Question Type.", "Warning"
                    , MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else
            {
                WorkCompleted WorkComplteEvent = Code.AdoSave.Save(this, "", "SavePaperTemplate", QueryFormat.SP, new EAL("TemplateId", AddEdit.ToString(), EntityDataType.String), _Lst1, LayoutRoot);
                if (!WorkComplteEvent.HasError)
                {
                    DataChanged = true;
                    if (IsSaveAndClose)
                        DialogResult = true;
                    else
                    {
                        // AddEdit 0 means the next save sends TemplateId 0, and State returns to
                        // AddNew for the cleared form.
                        AddEdit = 0;
                        eComman.ResetForm(LayoutRoot);
                        State = PageOn.AddNew;
                        txtTemplateName.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Flattens the grid column by column. Each field becomes one string of the rows' values
        /// joined by '#' in row order, so position n of every string belongs to row n. Missing
        /// values default to '' for the two number labels and to '0' otherwise. Example: a row (No
        /// 1, QType 4, Net 5) plus a blank row gives QuestionNo '1#', QTypeId '4#0' and
        /// NoOfQuestion '5#0'.
        /// </summary>
        private List<EAL> CollactSaveData()
        {
            List<EAL> _Lst = new List<EAL>();
            string QuestionNo = "", SubQuestionNo = "", QTypeId = "", NoOfQuestion = "", Marks = "", AvailableQs = "", OptinalQS = "", TotalQS = "", ITMTotalMarks = "";
            int i = 0;

            foreach (MyDataObject ObjDG in dgGrid.ItemsSource as System.Collections.IEnumerable)
            {
                // The separator goes before every row except the first, so n rows give n-1 '#' per
                // string, and an empty grid gives empty strings.
                if (i != 0)
                {
                    QuestionNo += "#";
                    QTypeId += "#";
                    NoOfQuestion += "#";
                    Marks += "#";
                    AvailableQs += "#";
                    OptinalQS += "#";
                    TotalQS += "#";
                    ITMTotalMarks += "#";
                    SubQuestionNo += "#";
                }

                QuestionNo += ObjDG.GetFieldValue("QuestionNo", "").ToString();
                SubQuestionNo += ObjDG.GetFieldValue("SubQuestionNo", "").ToString();
                QTypeId += ObjDG.GetFieldValue("QTypeId", "0").ToString();
                NoOfQuestion += ObjDG.GetFieldValue("NoOfQuestion", "0").ToString();
                Marks += ObjDG.GetFieldValue("Marks", "0").ToString();
                AvailableQs += ObjDG.GetFieldValue("AvailableQs", "0").ToString();
                OptinalQS += ObjDG.GetFieldValue("OptinalQS", "0").ToString();
                TotalQS += ObjDG.GetFieldValue("TotalQS", "0").ToString();
                ITMTotalMarks += ObjDG.GetFieldValue("ITMTotalMarks", "0").ToString();
                i++;
            }

            _Lst.Add(new EAL("QuestionNo", QuestionNo));
            _Lst.Add(new EAL("SubQuestionNo", SubQuestionNo));
            _Lst.Add(new EAL("QTypeId", QTypeId));
            _Lst.Add(new EAL("NoOfQuestion", NoOfQuestion));
            _Lst.Add(new EAL("Marks", Marks));
            _Lst.Add(new EAL("AvailableQs", AvailableQs));
            _Lst.Add(new EAL("OptinalQS", OptinalQS));
            _Lst.Add(new EAL("TotalQS", TotalQS));
            _Lst.Add(new EAL("ITMTotalMarks", ITMTotalMarks));
            // Chapters is sent as held, a comma list such as '3,7', or '0' or empty when no
            // chapters were chosen.
            _Lst.Add(new EAL("ChapterId", Chapters, default(EntityDataType)));
            return _Lst;
        }
        #endregion
    }
}
