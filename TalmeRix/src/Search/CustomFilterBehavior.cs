/*
 * Gives a RadGridView a search box: setting the attached TextBox property on a grid builds a
 * behavior that watches the box's text and filters the grid's ListCollectionView. Each text change
 * reapplies a predicate that keeps a row when any column's value contains the trimmed,
 * case-insensitive text. The behavior instance isn't stored anywhere; the TextChanged subscription
 * holds the reference to it. A lazily built CustomFilterDescriptor over the grid's columns is also
 * available.
 */
using Telerik.Windows.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using SL_EAL;
using System.Reflection;
using System.Collections;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.Localization;
using Telerik.Windows.Data;
using Telerik.Windows.Controls.FilterEditor;
namespace TalmeRix.Search
{
    public class CustomFilterBehavior : ViewModelBase
    {
        private CustomFilterDescriptor _customFilterDescriptor;
        public CustomFilterDescriptor CustomFilterDescriptor
        {
            get
            {
                // The first read creates the descriptor and registers it with the grid's
                // FilterDescriptors; later reads return that same instance, so it is added only
                // once.
                if (this._customFilterDescriptor == null)
                {
                    this._customFilterDescriptor = new CustomFilterDescriptor(gridView.Columns.OfType<Telerik.Windows.Controls.GridViewColumn>());
                    this.gridView.FilterDescriptors.Add(this._customFilterDescriptor);
                }
                return this._customFilterDescriptor;
            }
        }
        public static readonly DependencyProperty TextBoxProperty =
            DependencyProperty.RegisterAttached("TextBox", typeof(RadWatermarkTextBox), typeof(CustomFilterBehavior),
                new PropertyMetadata(OnTextBoxPropertyChanged));
        public static void SetTextBox(DependencyObject dependencyObject, RadWatermarkTextBox tb)
        {
            dependencyObject.SetValue(TextBoxProperty, tb);
        }
        public static RadWatermarkTextBox GetTextBox(DependencyObject dependencyObject)
        {
            return (RadWatermarkTextBox)dependencyObject.GetValue(TextBoxProperty);
        }
        /// <summary>
        /// Fires when the attached value changes; nothing is wired unless the target is a
        /// RadGridView and the new value is a RadWatermarkTextBox.
        /// </summary>
        public static void OnTextBoxPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            RadGridView gridView = dependencyObject as RadGridView;
            RadWatermarkTextBox tb = e.NewValue as RadWatermarkTextBox;
            if (gridView != null && tb != null)
            {
                var filterBehavior = new CustomFilterBehavior(gridView, tb);
            }
        }
        readonly RadGridView gridView = null;
        readonly RadWatermarkTextBox tb = null;
        List<string> Columns = new List<string>();
        Dictionary<string, string> ObjC = new Dictionary<string, string>();
        string SearchTag = "";
        public CustomFilterBehavior(RadGridView gridView, RadWatermarkTextBox tb)
        {
            this.gridView = gridView;
            this.tb = tb;
            this.tb.KeyDown += new KeyEventHandler(tb_KeyDown);
            this.tb.TextChanged -= FilterValue_TextChanged;
            this.tb.TextChanged += FilterValue_TextChanged;
        }
        void tb_KeyDown(object sender, KeyEventArgs e)
        {
        }
        /// <summary>
        /// Filter predicate, called once per item. Example: text " Ab " becomes "ab", and a column
        /// value "CAB" lowercases to "cab", which matches. Empty text matches any row with at least
        /// one non-null column value. A row whose column values are all null, or that has no match,
        /// returns false.
        /// </summary>
        private bool SearchThis(object obj)
        {
            SearchTag = this.tb.Text.Trim().ToLower();
            if (obj != null)
            {
                bool x = false;
                if (gridView != null)
                {
                    foreach (Telerik.Windows.Controls.GridViewColumn col in gridView.Columns)
                    {
                        // Columns without a UniqueName are skipped because it is the field name
                        // read from the row.
                        if (col.UniqueName != null)
                        {
                            if (obj.GetFieldValue(col.UniqueName) != null)
                            {
                                string Val = obj.GetFieldValue(col.UniqueName).ToString();
                                if (Val.ToLower().Contains(SearchTag)) return true;
                                else x = false;
                            }
                        }
                    }
                }
                return x;
            }
            else return false;
        }
        void FilterValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only a ListCollectionView source is filtered; any other source leaves the grid
            // unchanged.
            var collectionView = this.gridView.ItemsSource as ListCollectionView;
            if (collectionView == null)
                return;
            collectionView.Filter = null;
            Columns.Clear();
            // Collects the public property names of the first item only; an empty source leaves
            // Columns empty.
            foreach (object obj in this.gridView.ItemsSource as IEnumerable)
            {
                PropertyInfo[] FileInfo = obj.GetType().GetProperties();
                for (int i = 0; i < FileInfo.Length; i++)
                {
                    Columns.Add(FileInfo[i].Name.ToString());
                }
                break;
            }
            // Assigning the predicate makes the view apply it with the current text.
            collectionView.Filter = SearchThis;
            this.tb.Focus();
        }
    }
}
