/*
 * A Telerik RadComboBox subclass that opens its drop-down on focus and on most keys, and
 * autocompletes typed text against the starts of items. When it sits inside a RadGridView, each
 * selection change copies the chosen item's value field and display field into the grid's selected
 * row. It also keeps a list of named parameter entries (EAL) that callers build with AddSpPara,
 * change with ModiSpPara, empty with RemoveAllSpPara and read through GetEntity or
 * GetEntityOfSpPara, next to a Query string set through Comman.SetQuery.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Controls;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;
using System.Xml.Linq;
using Telerik.Windows;
using Telerik.Windows.Controls.GridView;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;


using SL_EAL;

using System.Windows.Threading;


namespace TalmeRix
{
    public class TComboBox : RadComboBox
    {
        /// <summary>
        /// Parameter list shared by every SpPara method and both getters; Dispose sets it to null,
        /// and the Add methods recreate it so adding still works afterwards.
        /// </summary>
        List<EAL> ObjE = new List<EAL>();
        public string ColumnName { get; set; }
        public bool IsRequired { get; set; }
        public bool IsValidate { get; set; }
        public bool NotForSave { get; set; }
        /// <summary>
        /// Returns false only when IsRequired is set and SelectedValue is null or blank after Trim;
        /// e.g. a SelectedValue of " " trims to "" and fails, while a box that is not required
        /// always passes.
        /// </summary>
        public bool IsValidateCheck()
        {
            if (IsRequired)
            {
                if (this.SelectedValue == null)
                {
                    return false;
                }
                if (this.SelectedValue.ToString().Trim() == "")
                {
                    return false;
                }
            }
            return true;
        }

        public bool NotResetMe { get; set; }
        public ChildWindow OwnerWindow { get; set; }
        public string DisplyColumnName { get; set; }
        /// <summary>
        /// Alias over DisplayMemberPath, not SelectedValuePath, so setting it changes which member
        /// is shown in the list.
        /// </summary>
        public string ValueMemberPath
        {
            get { return this.DisplayMemberPath; }
            set { this.DisplayMemberPath = value; }
        }
        /// <summary>
        /// Alias over SelectedValuePath; OnSelectionChanged uses this same name both to read the
        /// selected item and to write the grid row.
        /// </summary>
        public string SelectedValueMemberPath
        {
            get { return this.SelectedValuePath; }

            set
            {
                this.SelectedValuePath = value;
            }
        }
        public bool SelectLastItem { get; set; }
        public int StoreSelectedValue { get; set; }
        public string ValidateMessage { get; set; }
        public string ValidationMessage { get; set; }

        /// <summary>
        /// Copies ItemsSource into a new list by enumeration; returns null when no source is set
        /// and an empty list when the source has no items.
        /// </summary>
        public IList<object> ConvertItemsSource()
        {
            if (this.ItemsSource != null)
            {
                
                IList<object> myList = new List<object>();
                foreach (object item in this.ItemsSource )
                {
	                myList.Add(item );   
                }
                return myList;
            }
            else
                return null;
        }
        public TComboBox ()
        {
            this.OpenDropDownOnFocus = true;
            this.StaysOpenOnEdit = true;
            this.CanAutocompleteSelectItems = true;
            this.CanKeyboardNavigationSelectItems = true;
            this.IsTextSearchEnabled = true;
            this.TextSearchMode = Telerik.Windows.Controls.TextSearchMode.StartsWith ;
            
            
           
            this.KeyDown += new KeyEventHandler(TComboBox_KeyDown);

        }

        /// <summary>
        /// Any key other than Tab, Enter, either Shift, Escape or F4 opens the drop-down; Handled
        /// is left false so the key still reaches the base control's own handling.
        /// </summary>
        void TComboBox_KeyDown(object sender, KeyEventArgs e)
        {
           if( !e.Key.In (Key.Tab,Key.Enter,Key.LeftShift,Key.RightShift,Key.Escape,Key.F4))
            this.IsDropDownOpen = true;
            e.Handled = false;
        }
        
        /// <summary>
        /// Write-back runs only when a parent RadGridView has a selected row and both
        /// DisplayMemberPath and SelectedValuePath are set; base handling follows in every case,
        /// including when there is no grid.
        /// </summary>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            RadGridView ParentGrid = this.FindParentOfType<RadGridView>();
            if (ParentGrid != null)
            {
                if (((DataControl)ParentGrid).SelectedItem != null)
                {
                    if (this.DisplayMemberPath.ToStringE() != "" && this.SelectedValueMemberPath.ToStringE() != "")
                    {
                        if (((DataControl)ParentGrid).SelectedItem != null && this.SelectedItem != null)
                        {
                            // E.g. with SelectedValuePath "ItemId" and a chosen item whose ItemId
                            // is 7, the row's ItemId becomes 7; the DisplyColumnName field is then
                            // copied the same way, with "" as its default.
                            SelfDataObject.SetFieldValue(((DataControl)ParentGrid).SelectedItem, SelectedValueMemberPath, SelfDataObject.GetFieldValue(this.SelectedItem, SelectedValueMemberPath, 0));
                            if (this.SelectedItem != null)
                                SelfDataObject.SetFieldValue(((DataControl)ParentGrid).SelectedItem, DisplyColumnName , SelfDataObject.GetFieldValue(this.SelectedItem, DisplyColumnName , ""));
                               
                        }
                        // A cleared selection resets the row's value field to 0 and its display
                        // field to "".
                        if (((DataControl)ParentGrid).SelectedItem != null && this.SelectedItem == null)
                        {
                            SelfDataObject.SetFieldValue(((DataControl)ParentGrid).SelectedItem, SelectedValueMemberPath, 0);
                            SelfDataObject.SetFieldValue(((DataControl)ParentGrid).SelectedItem, DisplyColumnName , "");
                               
                        }
                    }
                }

            }
            base.OnSelectionChanged(e);
        }

        #region SP Para.
        /// <summary>
        /// Add Column Name with Value
        /// </summary>
        /// <param name="ParameterName">Column Name</param>
        /// <param name="ParamneterValue">Column Value</param>
        public void AddSpPara(string ParameterName, Object ParamneterValue)
        {
            // Duplicate names are not checked, so adding the same name twice gives two entries,
            // and ModiSpPara then changes only the first of them.
            if (ObjE == null)
                ObjE = new List<EAL>();
            ObjE.Add(new EAL(ParameterName, ParamneterValue));
        }
        /// <summary>
        ///  Add Column Name with Value and DataType
        /// </summary>
        /// <param name="ParameterName">Column Name</param>
        /// <param name="ParamneterValue">Column Value</param>
        /// <param name="ParameterType">DataType</param>
        public void AddSpPara(string ParameterName, Object ParamneterValue, EntityDataType ParameterType)
        {
            if (ObjE == null)
                ObjE = new List<EAL>();
            ObjE.Add(new EAL(ParameterName, ParamneterValue, ParameterType));
        }
        /// <summary>
        /// Remove All Parameter
        /// </summary>
        public void RemoveAllSpPara()
        {
            // Empties the existing list object rather than replacing it, so a list obtained
            // earlier through GetEntity is emptied as well; a null list is left as it is.
            if (ObjE != null)
                while (ObjE.Count > 0)
                {
                    ObjE.Remove(ObjE[0]);
                }
        }
        #endregion
        /// <summary>
        /// Can only be set through SetQuery, which stores whatever Comman.SetQuery returns for the
        /// text and format.
        /// </summary>
        public string Query { get; private set; }
        public void SetQuery(string eQuery, QueryFormat QueryType)
        {
            Query = Comman.SetQuery(eQuery, QueryType);
        }
        #region

        /// <summary>
        /// Matches ColumnName exactly and case-sensitively, changes only the first match, and does
        /// nothing when there is no match or the list is null.
        /// </summary>
        public void ModiSpPara(string ColumnName, string ModifyColumnValue)
        {
            if (ObjE != null)
            {
                for (int i = 0; i < ObjE.Count; i++)
                {
                    if (ObjE[i].ColumnName == ColumnName)
                    {
                        ObjE[i].ModifyColumnValue(ModifyColumnValue);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Returns the live list, not a copy, so changes made through it alter this combo's
        /// parameters; it is null after Dispose.
        /// </summary>
        public List<EAL> GetEntity
        {
            get
            {
                return ObjE ;
            }
        }
        /// <summary>
        /// Builds a new ObservableCollection holding the same entries in the same order; it returns
        /// null for an empty list as well as a null one, never an empty collection.
        /// </summary>
        public ObservableCollection<EAL> GetEntityOfSpPara()
        {
            if (ObjE == null)
                return null;

            else if (ObjE.Count > 0)
            {
                ObservableCollection<EAL> EntityCollection = new ObservableCollection<EAL>();
                for (int i = 0; i < ObjE.Count; i++)
                {
                    EntityCollection.Add(ObjE[i]);
                }
                return EntityCollection ;
            }
            else
                return null;

        }
        /// <summary>
        /// Drops the parameter list whatever the flag says and suppresses finalization.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            ObjE = null;
            GC.SuppressFinalize(this);


        }
        /// <summary>
        /// Dispose All Entity
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

        }
        ~TComboBox ()
        {
            Dispose(false);
        }
        #endregion

    }

}
