/*
 * Dialog content that adds or edits one named entry in the OnelineMaster table, where the page
 * string passed in picks the label, title, type value and cache name. The constructor stores the
 * page, row and state and then runs SetAction, which through SetFormValue binds the selected row
 * and reads its key into AddEdit before the duplicate-name query is built from it. The Loaded
 * handler hooks the buttons and points the host window's save function at Save, and Close unhooks
 * them again. Save sends the type value and creation time with an update keyed on the id column,
 * and on success either closes the dialog or clears the form for a new entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SL_EAL;
using TalmeRix.Receiver;
using Concept.Code;
using System.Windows.Documents;
using System.IO.IsolatedStorage;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using System.Windows.Data;
using System.IO.Ports;
using Telerik.Windows.Controls.GridView;
using eProjectLib;

namespace Concept.UserForm
{
    public partial class frmAction : TalmeRix.UserControl
    {
        #region Variable
        /// <summary>
        /// Name passed to AdoSave.Save as its cache name; SetAction sets it to the page name, and
        /// it stays empty when the page matches no case.
        /// </summary>
        string CachedItem = "";    // cachedquery save krenge
        public ListCollectionView FilterData = null;
        /// <summary>
        /// Key column read from the row in SetFormValue and used for the update condition in Save;
        /// SetAction passes "Id" for every page.
        /// </summary>
        string ColumnId = "Id";           //ColumnId Name
        /// <summary>
        /// Fixed column values sent with every save, filled once by SetAction with a single Type
        /// entry such as Type = location; Save copies this list rather than adding to it.
        /// </summary>
        List<EAL> ObjE = new List<EAL>(); // Query Paramenter
        /// <summary>
        /// The row being edited, or null when the passed object is not a MyDataObject; SetFormValue
        /// and the AssetType load step read fields from it.
        /// </summary>
        MyDataObject _SelectedRow = null;
        string _CurrentPage
        {
            get;
            set;
        }
        public object SelectedData
        {
            get;
            set;
        }
        /// <summary>
        /// Text given to the name box as its fallback when a new row is added.
        /// </summary>
        string AddText = "";
        int FirstUID = 0;
        DateTime CreatedTime = DateTime.Now; // date

        #endregion

        #region Constructor
        /// <summary>
        /// Order matters here: page, row and State must be stored before SetAction, because
        /// SetAction switches on the page and SetFormValue checks State and reads the row.
        /// </summary>
        public frmAction(string CurrentPage, object SelectedRow, TalmeRix.PageOn eState, string Text)
        {
            InitializeComponent();
            Loaded += new RoutedEventHandler(frmAction_Loaded);

            this._CurrentPage = CurrentPage;
            this._SelectedRow = SelectedRow as MyDataObject;
            this.State = eState;
            SetAction(); // set the table and column name

            AddText = Text;

            // In the Opening state the save-and-close button is hidden here, and the Loaded
            // handler hides the plain save button in every state, so an opened row shows no save
            // button at all.
            if (State == TalmeRix.PageOn.Opening) 
                btnSaveClose.Visibility = System.Windows.Visibility.Collapsed; // save close visiblity hide 
        }

        /// <summary>
        /// Unhooks the same handlers frmAction_Loaded attaches, so a closed form keeps no button or
        /// Loaded subscriptions.
        /// </summary>
        void _DestroyEvents()
        {
            btnSave.Click -= new RoutedEventHandler(btnSave_Click);
            btnSaveClose.Click -= new RoutedEventHandler(btnSaveClose_Click); // save close evemt destroy
            btnClose.Click -= new RoutedEventHandler(btnClose_Click);
            this.Loaded -= new RoutedEventHandler(frmAction_Loaded);
        }

        void Close()
        {
            _DestroyEvents();
            eComman.ResetForm(true, this.LayoutRoot);
            LayoutRoot.Children.Clear();
        }

        /// <summary>
        /// Numbers the tab stops in screen order, name box 0, Save 1, Save and close 2, Close 3,
        /// then puts focus on the name box.
        /// </summary>
        void TabSet()
        {
            int I = 0;
            txtAction.TabIndex = I++;
            btnSave.TabIndex = I++;
            btnSaveClose.TabIndex = I++;
            btnClose.TabIndex = I++;

            txtAction.Focus(); // curson
        }
        #endregion

        #region All Events
        void frmAction_Loaded(object sender, RoutedEventArgs e)  // when form load
        {
            if (State == TalmeRix.PageOn.AddNewRow) // new row: set fallback text
            {
                txtAction.FallbackValue =  AddText;
            }

            TabSet();
            SetHeader(); 

            // Only the asset type page shows the opening value, read from the row's Value field
            // with "0" as default.
            if (_CurrentPage == "AssetType")
                txtOpening.Text = _SelectedRow.GetFieldValue("Value", "0").ToString();
 
            btnSave.Click += new RoutedEventHandler(btnSave_Click);
            btnSaveClose.Click += new RoutedEventHandler(btnSaveClose_Click);
            btnClose.Click += new RoutedEventHandler(btnClose_Click);
            ((TalmeRix.Window)PlatForm).SaveMe = new TalmeRix.Window.SaveFunction(Save);
            // The separate save button is always hidden and the save-and-close button relabelled,
            // leaving one visible Save that ends the dialog on success.
            btnSave.Visibility = System.Windows.Visibility.Collapsed;
            ((Button)(btnSaveClose)).Content = "Save";
            txtAction.FirstFoucsOnMe = true;

        }
        #endregion

        #region Functions

        // Set Form Data, Label Content LableName, Column Name Db ColumnName, Table Name Db Table
        void SetFormValue(string LabelContent, string ColumnName, string eColumnId, string TableName)
        {
            lblAction.Text = LabelContent;
            txtAction.ColumnName = ColumnName;
            txtAction.TableName = TableName;
            ColumnId = eColumnId;

            // Except when adding, the key field is parsed as an int into AddEdit and the row is
            // bound, so a row whose Id is 12 gives AddEdit 12; int.Parse throws if the key text is
            // not a number.
            if (State != TalmeRix.PageOn.AddNewRow)
            {
                AddEdit = int.Parse(_SelectedRow.GetFieldValue(ColumnId).ToString());
                DataContext = _SelectedRow;
            }
        }

        // set header and table and column name

        void SetHeader()
        {
            // Sets the title per page and shows the opening label and box only for AssetType; a
            // page matching no case leaves title and visibility unchanged.
            switch (_CurrentPage)
            {
                case "AssetType":
                    Title = "Asset Type";
                    lblOpening.Visibility = System.Windows.Visibility.Visible;
                    txtOpening.Visibility = System.Windows.Visibility.Visible;
                 
                    break;
                case "DepreciationMethod":
                    Title = "Depreciation Method";
                    lblOpening.Visibility = System.Windows.Visibility.Collapsed;
                    txtOpening.Visibility = System.Windows.Visibility.Collapsed;
                    break;
                case "LocationMaster":
                    Title = "Location";
                    lblOpening.Visibility = System.Windows.Visibility.Collapsed;
                    txtOpening.Visibility = System.Windows.Visibility.Collapsed;
                    break;
                case "ConditionMaster":
                    Title = "Condition";
                    lblOpening.Visibility = System.Windows.Visibility.Collapsed;
                    txtOpening.Visibility = System.Windows.Visibility.Collapsed;
                    break;
                case "StatusMaster":
                    Title = "Status";
                    lblOpening.Visibility = System.Windows.Visibility.Collapsed;
                    txtOpening.Visibility = System.Windows.Visibility.Collapsed;
                    break;
               
            }
        }

        void SetAction()
        {
            // Each case runs SetFormValue first so AddEdit already holds the edited row's key when
            // the duplicate query is built; editing location 7 gives "select ItemName from
            // OnelineMaster where Id <> '7' and Type = 'location'", which leaves the row itself
            // out of the name check.
            switch (_CurrentPage)
            {
                case "AssetType":
                    SetFormValue("Asset Type", "ItemName", "Id", "OnelineMaster");
                    txtAction.UniqueKeyConditions = "select ItemName from OnelineMaster where Id <> '" + AddEdit + "' and Type = 'assettype'";
                    ObjE.Add(new EAL("Type", "assettype"));
                    CachedItem = "AssetType"; // name cache
                    break;
                case "DepreciationMethod":
                    SetFormValue("Depreciation Method", "ItemName", "Id", "OnelineMaster");
                    txtAction.UniqueKeyConditions = "select ItemName from OnelineMaster where Id <> '" + AddEdit + "' and Type = 'depmethod'";
                    ObjE.Add(new EAL("Type", "depmethod"));
                    CachedItem = "DepreciationMethod"; // name cache
                    break;
                case "LocationMaster":
                    SetFormValue("Location", "ItemName", "Id", "OnelineMaster");
                    txtAction.UniqueKeyConditions = "select ItemName from OnelineMaster where Id <> '" + AddEdit + "' and Type = 'location'";
                    ObjE.Add(new EAL("Type", "location"));
                    CachedItem = "LocationMaster"; // name cache
                    break;
                case "ConditionMaster":
                    SetFormValue("Condition", "ItemName", "Id", "OnelineMaster");
                    txtAction.UniqueKeyConditions = "select ItemName from OnelineMaster where Id <> '" + AddEdit + "' and Type = 'condition'";
                    ObjE.Add(new EAL("Type", "condition"));
                    CachedItem = "ConditionMaster"; // name cache
                    break;
                case "StatusMaster":
                    SetFormValue("Status", "ItemName", "Id", "OnelineMaster");
                    txtAction.UniqueKeyConditions = "select ItemName from OnelineMaster where Id <> '" + AddEdit + "' and Type = 'status'";
                    ObjE.Add(new EAL("Type", "status"));
                    CachedItem = "StatusMaster"; // name cache
                    break;
            }
        }



        // close buttom click
        void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Close reports DialogResult true before tearing the form down.
            DialogResult = true;
            Close();
        }

        // save and close click
        void btnSaveClose_Click(object sender, RoutedEventArgs e)
        {
            Save(true);
        }

        // save click 
        void btnSave_Click(object sender, RoutedEventArgs e)
        {
            Save(false);
        }

        void Save(bool IsForSaveAndClose)
        {
            SavePage SP = new SavePage();
            List<EAL> List = new List<EAL>();
            List.Clear();
            // Works on a copy of ObjE so the CreatedTime entry added below does not pile up in
            // ObjE across repeated saves.
            List.AddRange(ObjE);

            // An existing row keeps its stored CreatedTime, falling back to now when the field
            // gives no value; a new row (AddEdit 0) is stamped with now.
            if (AddEdit != 0)
            {
                CreatedTime = DateTime.Parse(_SelectedRow.GetFieldValue("CreatedTime", DateTime.Now).ToString());
            }
            else
                CreatedTime = DateTime.Now;

            // A parsed DateTime.MinValue is replaced with the current time.
            if (CreatedTime == DateTime.MinValue) CreatedTime = DateTime.Now;

            // Written in 24-hour form, so half past two in the afternoon becomes 14:30:00.
            List.Add(new EAL("CreatedTime", CreatedTime.ToString("yyyy-MM-dd HH:mm:ss")));

            EAL Conditin = null;
            // The update is keyed on the id column being equal to AddEdit, sent as a number.
            Conditin = new EAL(ColumnId, AddEdit.ToString(), EntityDataType.NumberType, true);

            // Saves through AdoSave with the cache name, the table taken from the name box and the
            // extra values, passing LayoutRoot along with the form.
            WorkCompleted WC = AdoSave.Save(this, CachedItem, txtAction.TableName, TalmeRix.QueryFormat.Update, Conditin, List, LayoutRoot);

            // On success DataChanged is set; save-and-close ends the dialog, while a plain save
            // zeroes AddEdit, clears the fields and switches to AddNewRow so the next save is
            // treated as a new row.
            if (!WC.HasError) // if save successful
            {
                DataChanged = true;

                if (IsForSaveAndClose)
                    DialogResult = true;
                else
                {
                    AddEdit = 0;
                    eComman.ResetForm(LayoutRoot);
                    State = TalmeRix.PageOn.AddNewRow;
                    txtAction.Focus();
                }
            }
        }


        #endregion
    }
}
