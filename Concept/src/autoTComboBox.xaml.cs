/*
 * Wraps an inner TComboBox named autoC and fills it with one master list from a stored procedure.
 * On Loaded, a LostFocus handler is attached that matches typed text to an item, BindAuto starts
 * the data load, and a KeyDown handler is attached. BindAuto writes parameters and the query onto
 * autoC. The service's Completed handler then sets autoC.ItemsSource and reapplies
 * autoC.StoreSelectedValue. The wrapper's selection, validation and column properties read and
 * write autoC directly. The filter properties are kept on the wrapper and read only when BindAuto
 * builds its parameters.
 */
namespace Concept
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Markup;
    using TalmeRix.Receiver;
    using System.Data;
    using Telerik.Windows.Controls;
    using System.Collections.Generic;
    using SL_EAL;
    using TalmeRix;
    using System.Collections;


    public partial class autoTComboBox : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Wraps one TComboBox (autoC) and passes selection, validation and column settings through
        /// to it.
        /// </summary>
        public autoTComboBox()
        {
            InitializeComponent();

            // Properties set in markup are applied before Loaded, so BindAuto sees the chosen
            // AutoSetForBind, PageNM and filter flags only because it waits for this event.
            this.Loaded += new RoutedEventHandler(AutoDataBox_Loaded);
        }

        void AutoDataBox_Loaded(object sender, RoutedEventArgs e)
        {

            // The LostFocus handler is attached before BindAuto runs, so it is already in place
            // when the asynchronous load finishes.
            RoleOperation();

            BindAuto();

            this.KeyDown += new KeyEventHandler(AutoDataBox_KeyDown);
            // Copies the wrapper's TabIndex to the inner box so tab order follows the value set on
            // this control.
            autoC.TabIndex = this.TabIndex;

        }

        /// <summary>
        /// OpenParentDataGird uses these two fields with SelectedIndexOfParent to put the host grid
        /// back into edit mode on the right row and column.
        /// </summary>
        public TDataGrid ParentDataGrid;
        public Telerik.Windows.Controls.GridViewColumn ParentDataGridCurrentColumn;

        /// <summary>
        /// Gets or sets the NotForSave.
        /// </summary>
        /// <value>The NotForSave value.</value>
        public bool NotForSave { get; set; }

        /// <summary>
        /// Gets or sets the Storage.
        /// </summary>
        /// <value>The Storage value.</value>        
        public ListCollectionView Storage { get; set; }

        /// <summary>
        /// Hides the base member and works on autoC.
        /// </summary>
        public new object SelectedItem
        {
            get
            {
                return autoC.SelectedItem;
            }
            set
            {
                autoC.SelectedItem = value;
                // If the object is not in the items, its value field is read instead; a non-zero
                // int is selected by value and saved so it can be applied again after a reload.
                if (autoC.SelectedItem == null && !string.IsNullOrEmpty(autoC.SelectedValuePath) && value != null)
                {
                    // For a value whose SelectedValuePath field is 7, vlue becomes 7, which is
                    // both selected and stored. If the field text is not an int, or is 0, TryParse
                    // leaves vlue at 0 and the object itself is given as the selected value.
                    int vlue =0 ;
                    int.TryParse(SelfDataObject.GetFieldValue(value, autoC.SelectedValuePath, 0).ToString(), out vlue);
                    if (vlue != 0)
                    {
                        autoC.SelectedValue = vlue;
                        autoC.StoreSelectedValue = vlue;
                    }
                    else
                        autoC.SelectedValue = value;
                }
               
            }
        }

        /// <summary>
        /// Unlike SelectedItem, this setter passes the value straight to autoC; it has no fallback
        /// and does not change StoreSelectedValue.
        /// </summary>
        public new object SelectedValue
        {
            get
            {
                return autoC.SelectedValue;
            }
            set
            {
                autoC.SelectedValue = value;
            }
        }

        /// <summary>
        /// The stored value lives on autoC, and BindAuto's Completed handler reapplies it after
        /// every reload. Zero counts as nothing stored.
        /// </summary>
        public int StoreSelectedValue
        {
            get
            {
                return autoC.StoreSelectedValue;
            }
            set
            {
                autoC.StoreSelectedValue = value;
            }
        }

        public bool IsRequired
        {
            get
            {
                return autoC.IsRequired;
            }
            set
            {
                autoC.IsRequired = value;
            }
        }

        /// <summary>
        /// BindAuto sends ResourceEntity.LanguageName to the server, not this property.
        /// </summary>
        private string _LangName = "English";
        public string LanguageName
        { 
            get { return _LangName; } 
            set { _LangName = value; } 
        }

        public string ColumnName
        {
            get
            {
                return autoC.ColumnName;
            }
            set
            {
                autoC.ColumnName = value;
            }
        }

        /// <summary>
        /// BindAuto reads PageNM, and only the value "ManualPaperGenrate" makes it send Chapters
        /// and PageName.
        /// </summary>
        public string PageNM
        {
            get;
            set;
        }

        public string Chapters
        {
            get;
            set;
        }
        
        public bool IsValidate
        {
            get { return autoC.IsValidate; }
            set
            {
                autoC.IsValidate = value;

            }
        }

        public string ValidateMessage
        {
            get { return autoC.ValidateMessage; }
            set
            {
                autoC.ValidateMessage = value;

            }
        }

        public string ParentId = "0";

        public string WhereCnd
        {
            get;
            set;
        }

        public string AutoSetForBind
        {
            get;
            set;
        }

        /// <summary>
        /// IsAnimation, IsAssessment, IsExam and IsPaperGeneration are sent as IsInAnimation,
        /// IsInAssessment, IsInExam and IsInPaperGeneration, and only when the login is not an
        /// admin.
        /// </summary>
        public bool IsAnimation
        {
            get;
            set;
        }

        public bool IsAssessment
        {
            get;
            set;
        }

        public bool IsExam
        {
            get;
            set;
        }

        public bool IsPaperGeneration
        {
            get;
            set;
        }

        /// <summary>
        /// Always sent as an Int parameter named ExtraId on each load.
        /// </summary>
        public int ExtraId
        {
            get;
            set;
        }


        public enum AutoDataFor
        {
            AssetType,
            DepreciationMethod,
            LocationMaster,
            ConditionMaster,
            StatusMaster
        }

        /// <summary>
        /// The lower-cased enum name, for example "assettype", matches no case in BindAuto's
        /// switch. isHaveOnServer then stays false and no service call is made.
        /// </summary>
        public AutoDataFor AutoSetForBindSelection
        {
            set
            {
                AutoSetForBind = value.ToString().ToLower().Trim();
            }
        }

        public string Alias
        {
            get;
            set;
        }

        public int SelectedIndexOfParent
        {
            get;
            set;
        }

        private string DisplyColumn { get; set; }

        private string FilterValue { get; set; }

        private string FilterColumn { get; set; }

        public void ReBindAuto()
        {
            BindAuto();
        }

      

        private object AutoObj = null;

        private void OpenForModify()
        {
        }

        /// <summary>
        /// F5 reloads through BindAuto and F2 goes to CallOnAdd. F4 and F3 are marked handled so
        /// autoC does not act on them. F3 goes to CallOnEdit when an item is selected, else to
        /// OpenForModify.
        /// </summary>
        private void AutoDataBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F5)
            {
                BindAuto();
            }
            else if (e.Key == Key.F2)
            {
                CallOnAdd();
            }
            else if (e.Key == Key.F4)
            {
                e.Handled = true;
            }
            else if (e.Key == Key.F3)
            {
                e.Handled = true;
                if (this.SelectedItem != null)
                    CallOnEdit();
                else
                    OpenForModify();
            }
        }


        /// <summary>
        /// Copies autoC's non-generic ItemsSource into a List so LINQ can search it. Returns null
        /// when there are no items.
        /// </summary>
        private IList<object> ConvertItemsSource()
        {
            if (autoC.ItemsSource != null)
            {
                List<object> convertedList = new List<object>();
                foreach (var item in autoC.ItemsSource)
                {
                    convertedList.Add(item);
                }

                return convertedList;
            }
            return null;
        }

        /// <summary>
        /// Reads the ValueMemberPath property by reflection and returns null when no path is set.
        /// </summary>
        private object GetMemberItem(object item)
        {
            if (!string.IsNullOrEmpty(autoC.ValueMemberPath))
            {
                var p = item.GetType().GetProperty(autoC.ValueMemberPath);

                return p.GetValue(item, null);
            }
            return null;
        }

        /// <summary>
        /// Focuses the grid, selects row SelectedIndexOfParent, sets the stored column and begins
        /// edit. It then focuses this control, moves focus to the next element and opens autoC's
        /// drop-down.
        /// </summary>
        private void OpenParentDataGird()
        {
            if (ParentDataGrid != null)
            {
                ParentDataGrid.Focus();
                ParentDataGrid.SelectedIndex = SelectedIndexOfParent;
                ParentDataGrid.CurrentColumn = ParentDataGridCurrentColumn;
                ParentDataGrid.BeginEdit();
            }
            var re = this.Focus();
            this.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            autoC.IsDropDownOpen = true;
        }



        private void RoleOperation()
        {
            // Reads autoC's text on LostFocus; the search uses ValueMemberPath, not the display
            // field.
            this.LostFocus += (sender, e) =>
            {
                // A null text leaves the selection untouched, while blank or all-space text clears
                // it.
                if (autoC.Text == null)
                    return;
                if (Convert.ToString(autoC.Text).Trim() == "")
                {
                    // Passes through the wrapper's setter, and because the value is null the
                    // value-field fallback there does not run.
                    this.SelectedItem = null;
                }
                else
                {
                    // A selected item that is not a MyDataObject counts as no selection, so the
                    // text search runs again.
                    var selItm = this.SelectedItem as SL_EAL.MyDataObject;
                    if (selItm == null)
                    {
                        if (autoC.ItemsSource != null)
                        {
                            // Text " Essay " matches an item whose ValueMemberPath field is
                            // "essay", since both sides are lower-cased and the text is trimmed.
                            // The first match wins.
                            var searchItem = this.ConvertItemsSource().
                                Where(ab => SelfDataObject.GetFieldValue(ab, autoC.ValueMemberPath, "").ToString().ToLower() == autoC.Text.Trim().ToLower()).FirstOrDefault();
                            // Sets autoC directly, which skips the value fallback in the wrapper's
                            // SelectedItem setter.
                            if (searchItem != null)
                                autoC.SelectedItem = searchItem;

                        }
                        // Text that matched no item leads to CallOnAdd.
                        if (this.SelectedItem == null)
                            CallOnAdd();
                    }
                }

            };
        }

        private void CallOnEdit()
        {

        }

        private void CallOnAdd()
        {
            Concept.UserForm.frmWindow SvWb = new UserForm.frmWindow();
        }

        /// <summary>
        /// Same flow as AutoComboBox.BindAuto, plus login, product, demo and usage filters; the
        /// display is always DisplayMemberPath with no language font.
        /// </summary>
        public void BindAuto()
        {
            List<EAL> LstEAL = new List<EAL>();

            // Parameters are cleared first, so a reload with F5 or ReBindAuto does not stack
            // duplicates on autoC.
            autoC.RemoveAllSpPara();

            autoC.AddSpPara("T", true, EntityDataType.Boolean);
            autoC.AddSpPara("F", false, EntityDataType.Boolean);

            autoC.AddSpPara("ExtraId", ExtraId, EntityDataType.Int);

            autoC.AddSpPara("LanguageName", ResourceEntity.LanguageName);
            autoC.AddSpPara("IsAdminLogin", ResourceEntity.IsAdminLogin);
            // Throws if CurrentClient is null, because ProductCode is read before ToStringE.
            autoC.AddSpPara("SubjectCode", eProjectLib.ResourceEntity.CurrentClient.ProductCode.ToStringE());
            autoC.AddSpPara("IsDemo", eProjectLib.ResourceEntity.IsDemo);


            // Unlike AutoComboBox, the manual-paper filters go with every list type.
            if (SL_EAL.Extensions.ToStringE(this.PageNM) == "ManualPaperGenrate")
            {
                autoC.AddSpPara("Chapters", this.Chapters);
                autoC.AddSpPara("PageName", SL_EAL.Extensions.ToStringE(this.PageNM));
            }

            // The usage filters are sent only when not an admin, so admins get unfiltered lists.
            if (!ResourceEntity.IsAdminLogin)
            {
                autoC.AddSpPara("IsInAnimation", this.IsAnimation);
                autoC.AddSpPara("IsInAssessment", this.IsAssessment);
                autoC.AddSpPara("IsInExam", this.IsExam);
                autoC.AddSpPara("IsInPaperGeneration", this.IsPaperGeneration);
            }

            autoC.SetQuery("MyQuery", QueryFormat.NameOfQuery);

            bool isHaveOnServer = false;


            AutoObj = new AutoDataBoxDyna().SetupOf(AutoSetForBind);
            string DisplyMemberPath = "";

            // The template is cleared so that autoC shows items through DisplayMemberPath alone.
            autoC.ItemTemplate = null;

            // Names match by exact case. Any other value leaves DisplyMemberPath empty and
            // isHaveOnServer false, so no query runs.
            switch (AutoSetForBind)
            {
                case "StandardMaster":
                    autoC.AddSpPara("QueryName", "StandardMaster");
                    autoC.AddSpPara("BindName", "StandardMaster");
            

                    autoC.SelectedValueMemberPath = "StandardId";
                    isHaveOnServer = true;
                    DisplyMemberPath = "StandardName";
                    break;

                    case "SubjectMaster":
                    autoC.AddSpPara("QueryName", "SubjectMaster");
                    autoC.AddSpPara("BindName", "SubjectMaster");


                    autoC.SelectedValueMemberPath = "SubjectId";
                    isHaveOnServer = true;
                    DisplyMemberPath = "SubjectName";
                    break;

                    case "ChapterMaster":
                    autoC.AddSpPara("QueryName", "ChapterMaster");
                    autoC.AddSpPara("BindName", "ChapterMaster");


                    autoC.SelectedValueMemberPath = "ChapterId";
                    isHaveOnServer = true;
                    DisplyMemberPath = "ChapterName";
                    break;

                case "QTypeMaster":
                    autoC.AddSpPara("QueryName", "QTypeMaster");
                    autoC.AddSpPara("BindName", "QTypeMaster");

                    autoC.SelectedValueMemberPath = "QTypeId";
                    isHaveOnServer = true;
                    DisplyMemberPath = "QTypeName";
                    break;

                // QTypeMasterManual exists only in this wrapper and uses the same id and name
                // fields as QTypeMaster.
                case "QTypeMasterManual":
                    autoC.AddSpPara("QueryName", "QTypeMasterManual");
                    autoC.AddSpPara("BindName", "QTypeMasterManual");

                    autoC.SelectedValueMemberPath = "QTypeId";
                    isHaveOnServer = true;
                    DisplyMemberPath = "QTypeName";
                    break;


                    
            }

            // Set whether or not a case matched, so an unknown name leaves DisplayMemberPath
            // empty.
            autoC.DisplayMemberPath = DisplyMemberPath;
            

            if (isHaveOnServer)
            {
                // Sets a shared static flag that affects every Service call, not just this one.
                TalmeRix.Receiver.Resource.IsOnlineServer = false;

                TalmeRix.Receiver.Service svc = new Service();


                // On error the old ItemsSource stays and nothing is reported. A result that is not
                // a ListCollectionView sets ItemsSource to null.
                svc.Completed += (sender, e) =>
                {
                    {
                        if (!e.HasError)
                        {
                            var data = (e.Result as ListCollectionView);
                            autoC.ItemsSource = data;

                            // Saved value is applied after the items load so the match can
                            // succeed.
                            if (autoC.StoreSelectedValue.HasValue() && autoC.StoreSelectedValue != 0)
                            {
                                // Goes through the wrapper's SelectedValue, which passes the
                                // stored id to autoC once the items exist to match it.
                                this.SelectedValue = autoC.StoreSelectedValue;
                            }
                        }
                        
                    }
                };
                
                // The parameter list built above is sent with the query set on autoC, and null is
                // passed when autoC has no parameter entity.
                if (autoC.GetEntityOfSpPara() != null)
                    svc.ExecuteDataSet(autoC.GetEntityOfSpPara().ToList(), autoC.Query, TalmeRix.QueryFormat.Procedure);
                else
                    svc.ExecuteDataSet(null, autoC.Query, TalmeRix.QueryFormat.Procedure);
                
            }
        }
    }
}
