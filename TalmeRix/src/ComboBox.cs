/*
 * Editable combo box that opens on focus, fills its own SelectedValue from the property named by
 * ValueMemberPath, and writes the selection into the current row of an enclosing RadGridView.
 * Required-field checking goes through IsValidate, and a parameter list and Query string are kept
 * for callers, as in the auto-complete box.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using SL_EAL;
using Telerik.Windows.Controls;

namespace TalmeRix
{
    public class ComboBox : System.Windows.Controls.ComboBox
    {
        public EntityDataType ColumnType { get; set; }

        public bool FirstFoucsOnMe { get; set; }

        private object _Selection;

        public string ColumnName { get; set; }

        public bool IsRequired { get; set; }
        private string _ValidateMessage = "Field Required";

        public string ValidateMessage
        {
            get { return _ValidateMessage; }
            set { _ValidateMessage = value; }
        }

        public bool NotForSave { get; set; }

        /// <summary>
        /// The getter fails only when IsRequired is set and nothing is selected. The setter stores
        /// no result; it sets IsRequired instead, so assigning IsValidate = true makes the box
        /// required.
        /// </summary>
        public bool IsValidate
        {
            get
            {
                if (IsRequired)
                {
                    if (SelectedItem == null) return false;
                }
                return true;
            }
            set
            {
                IsRequired = value;
            }
        }

        private List<EAL> ObjE = new List<EAL>();

        /// <summary>
        /// StaysOpenOnEdit keeps the list open while text is typed, and focusing the box opens it.
        /// </summary>
        public ComboBox()
        {
            Loaded += ComboBox_Loaded;
            IsEditable = true;

            StaysOpenOnEdit = true;
            GotFocus += (sender, e) =>
            {
                IsDropDownOpen = true;
            };
            SelectionChanged += ComboBox_SelectionChanged;
        }

        private void ComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            SetSelectionFromValue();
        }

        public string StoreSelectedValueMemberPath { get; set; }
        public int StoreSelectedValue { get; set; }

        public bool UpdateAfterChildUpdate { get; set; }

        public object SelectObject { get; set; }

        /// <summary>
        /// Appends an entry; names are not checked for duplicates.
        /// </summary>
        public void AddSpPara(string ParameterName, string ParamneterValue)
        {
            ObjE.Add(new EAL(ParameterName, ParamneterValue));
        }

        public void AddSpPara(string ParameterName, string ParamneterValue, EntityDataType ParameterType)
        {
            ObjE.Add(new EAL(ParameterName, ParamneterValue, ParameterType));
        }

        public void RemoveAllSpPara()
        {
            if (ObjE != null)
                while (ObjE.Count > 0)
                {
                    ObjE.Remove(ObjE[0]);
                }
        }

        public string Query { get; private set; }

        public void SetQuery(string eQuery, QueryFormat QueryType)
        {
            Query = Comman.SetQuery(eQuery, QueryType);
        }

        /// <summary>
        /// Returns a new collection of the same entries, or null when the list is empty or null.
        /// </summary>
        public ObservableCollection<EAL> GetEntityOfSpPara()
        {
            if (ObjE == null) return null;
            else if (ObjE.Count > 0)
            {
                var ObjEntity = new ObservableCollection<EAL>();
                for (int i = 0; i < ObjE.Count; i++)
                {
                    ObjEntity.Add(ObjE[i]);
                }
                return ObjEntity;
            }
            else return null;
        }

        /// <summary>
        /// Does the same grid write-back as the auto-complete box, keyed by ValueMemberPath. The
        /// selected item's value and display fields, with 0 and "" as defaults, are copied to the
        /// current RadGridView row, and a cleared selection writes 0 and "". This runs before the
        /// base raises SelectionChanged.
        /// </summary>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            var Top = this.FindParentOfType<RadGridView>();
            if (Top != null)
            {
                if (Top.SelectedItem != null && SelectedItem != null)
                {
                    Top.SelectedItem.SetFieldValue(ValueMemberPath, SelectedItem.GetFieldValue(ValueMemberPath, 0));
                    if (SelectedItem != null) Top.SelectedItem.SetFieldValue(DisplayMemberPath, SelectedItem.GetFieldValue(DisplayMemberPath, ""));
                }

                if (Top.SelectedItem != null && SelectedItem == null)
                {
                    Top.SelectedItem.SetFieldValue(ValueMemberPath, 0);
                    Top.SelectedItem.SetFieldValue(DisplayMemberPath, "");
                }
            }
            base.OnSelectionChanged(e);
        }

        /// <summary>
        /// Sets SelectedValue from the first added item. A change that only removes items leaves
        /// SelectedValue as it was.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                _Selection = e.AddedItems[0];

                SelectedValue = GetMemberValue(_Selection);
            }
        }

        /// <summary>
        /// Reads the public property named by ValueMemberPath through reflection on the item's
        /// runtime type, so that name must exist as a property on every item; fields are not found.
        /// An empty path gives null.
        /// </summary>
        private object GetMemberValue(object item)
        {
            if (!string.IsNullOrEmpty(ValueMemberPath))
            {
                return item.GetType().GetProperty(ValueMemberPath).GetValue(item, null);
            }
            return null;
        }

        /// <summary>
        /// Item property name used both for SelectedValue and for the value field written into the
        /// grid row.
        /// </summary>
        public static readonly DependencyProperty ValueMemberPathProperty =
            DependencyProperty.Register("ValueMemberPath", typeof(string), typeof(ComboBox), null);

        public string ValueMemberPath
        {
            get { return (string)GetValue(ValueMemberPathProperty); }
            set { SetValue(ValueMemberPathProperty, value); }
        }

        public static readonly DependencyProperty SelectedValueProperty =
            DependencyProperty.Register("SelectedValue", typeof(object), typeof(ComboBox),
            new PropertyMetadata((o, e) => ((ComboBox)o).SetSelectionFromValue()));

        public object SelectedValue
        {
            get { return GetValue(SelectedValueProperty); }
            set { SetValue(SelectedValueProperty, value); }
        }

        private void SetSelectionFromValue()
        {
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            SetSelectionFromValue();
        }
    }
}
