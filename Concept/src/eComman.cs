/*
 * Static helpers for data-entry forms. They check that a MyDataObject has values in given fields,
 * turn chosen fields into an EAL parameter list, and reset the controls inside one or more Grids.
 * A reset walks each panel's Children, recurses into nested Grids and StackPanels, and picks an
 * action from the child's exact runtime type name. In value mode, values are cleared and grids are
 * refilled with blank rows. With ClearBinding set, bindings are removed instead and values are
 * left alone, except that grids are emptied and disposed.
 */
namespace Concept
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using eProjectLib;
    using TalmeRix;
    using TalmeRix.Receiver;
    using SL_EAL;
    using Telerik.Windows.Controls;
    using System.Windows.Data;
    using Telerik.Windows.Controls.GridView;

    public static class eComman
    {
        public delegate void ReturnFunction(object Obj, object UserState);
        /// <summary>
        /// Returns false at the first named column whose value fails HasValue, and true otherwise.
        /// An empty ColumnNames list therefore gives true.
        /// </summary>
        public static bool CheckAllColumnHasValue(MyDataObject ObjD, params string[] ColumnNames)
        {
            bool returnValue = true;

            for (int i = 0; i < ColumnNames.Length; i++)
            {
                if (!SelfDataObject.GetFieldValue(ObjD, ColumnNames[i]).HasValue())
                    return false;
            }
            return returnValue;
        }

        public static List<EAL> ConvetDataObjectToEntity(MyDataObject Obj, params string[] ColumnNames)
        {
            List<EAL> LObj = new List<EAL>();
            // A null object or column list gives null, while an object with no filled fields gives
            // an empty list, so callers must handle both results.
            if (ColumnNames == null || Obj == null)
            {
                return null;
            }
            else
            {
                for (int i = 0; i < ColumnNames.Length; i++)
                {
                    string cnn = ColumnNames[i];
                    object ob = SelfDataObject.GetFieldValue(Obj, cnn);
                    // Only fields that have a value are added, and each is tagged as String
                    // whatever its real type. If field A is empty and field B holds "5", the list
                    // contains only B.
                    if (ob.HasValue())
                        LObj.Add(new EAL(cnn, ob, EntityDataType.String));
                }
            }
            return LObj;
        }
        /// <summary>
        /// Resets each Grid in turn. This overload lets the caller choose binding-removal mode; the
        /// overload below always uses value-clearing mode.
        /// </summary>
        public static void ResetForm(bool ClearBinding, params Grid[] Gd)
        {
            if (Gd != null)
            {
                for (int i = 0; i < Gd.Length; i++)
                    ResetChildObject(ClearBinding, Gd[i]);
            }
        }
        public static void ResetForm( params Grid[] Gd)
        {
            if (Gd != null)
            {
                for (int i = 0; i < Gd.Length; i++)
                    ResetChildObject(false, Gd[i]);
            }
        }
        /// <summary>
        /// Only a Grid or a StackPanel is accepted. Anything else leaves uiec null, and the method
        /// then does nothing.
        /// </summary>
        static void ResetChildObject(bool ClearBinding, object GdStObject)
        {
            UIElementCollection uiec = null;
            if (GdStObject is Grid)
                uiec  = (GdStObject as Grid).Children;
            else if (GdStObject is System.Windows.Controls.StackPanel)
                uiec = (GdStObject as System.Windows.Controls.StackPanel).Children;

            if (uiec != null)
            {
                for (int i = 0; i < uiec.Count; i++)
                {
                    object nObject = uiec[i];
                    // Matching uses the full type name, so a control derived from one of these
                    // types matches no case and is left alone.
                    switch (nObject.GetType().ToString())
                    {
                        case "TalmeRix.TextBox":
                            TalmeRix.TextBox tBox = nObject as

                                 TalmeRix.TextBox;
                            if (tBox != null)
                            {
                                // In binding mode, the binding on the main value property is
                                // cleared and continue moves on to the next child, which skips the
                                // value reset.
                                if (ClearBinding)
                                {
                                    BindingOperations.ClearBinding(tBox, System.Windows.Controls.TextBox.TextProperty);
                                    continue;
                                }
                                // A box flagged NotResetMe keeps its text. Any other box is
                                // cleared, and a box flagged FirstFoucsOnMe also takes focus.
                                if (tBox.NotResetMe)
                                    continue;
                                tBox.Text = "";
                                if (tBox.FirstFoucsOnMe)
                                    tBox.Focus();
                            }
                            break;
                        case "TalmeRix.DatePicker":
                            TalmeRix.DatePicker dt = nObject as

                                 TalmeRix.DatePicker;
                            if (dt != null)
                            {
                                if (ClearBinding)
                                {
                                    BindingOperations.ClearBinding(dt, System.Windows.Controls.DatePicker.SelectedDateProperty);
                                    continue;
                                }
                                // A date picker flagged FirstFoucsOnMe only receives focus and
                                // keeps its date, even when NoResetMe is false.
                                if (dt.FirstFoucsOnMe)
                                {
                                    dt.Focus();
                                    continue;
                                }
                                if (!dt.NoResetMe)
                                    dt.SelectedDate = null;
                            }
                            break;
                        case "TalmeRix.CheckBox":
                            TalmeRix.CheckBox chk = nObject as

                                 TalmeRix.CheckBox;
                            if (chk != null)
                            {
                                if (ClearBinding)
                                {
                                    BindingOperations.ClearBinding(chk, System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty);
                                    continue;
                                }
                                // In value mode, check boxes have no opt-out flag and are
                                // unchecked.
                                chk.IsChecked = false;
                            }
                            break;
                        case "TalmeRix.ComboBox":
                            TalmeRix.ComboBox nCombo = nObject as TalmeRix.ComboBox;
                            if (nCombo != null)
                            {
                                if (ClearBinding)
                                {
                                    BindingOperations.ClearBinding(nCombo, System.Windows.Controls.Primitives.Selector.SelectedItemProperty);
                                    BindingOperations.ClearBinding(nCombo, TalmeRix.ComboBox.SelectedValueProperty);
                                    continue;
                                }
                                // In value mode only SelectedItem is reset, while binding mode
                                // removes both the SelectedItem and SelectedValue bindings.
                                nCombo.SelectedItem = null;
                            }
                            break;
                        case "TalmeRix.DataGrid":
                            TalmeRix.DataGrid nDg = nObject as TalmeRix.DataGrid;
                            if (nDg != null)
                            {
                                if (ClearBinding)
                                {
                                    // Binding mode tears the grid down: it detaches the source,
                                    // removes the columns, clears every binding and disposes the
                                    // grid.
                                    nDg.ItemsSource = null;
                                    nDg.Columns.Clear();
                                    BindingOperations.ClearAllBindings(nDg);
                                    nDg.Dispose();
                                }
                                else
                                {
                                    // An existing ListCollectionView is reused. Any other source
                                    // is wrapped as an IList, so removals made through the view
                                    // change that list.
                                    ListCollectionView lCollection =

                                         nDg.ItemsSource as ListCollectionView;
                                    if (lCollection == null && nDg.ItemsSource != null)
                                        lCollection = new ListCollectionView(

                                                                              nDg.ItemsSource as System.Collections.IList);
                                    // This break leaves the switch, not the loop, so a grid
                                    // without a usable source is skipped and the next child is
                                    // processed.
                                    if (lCollection == null)
                                        break;
                                    // Items are removed from the end. When removal is blocked, a
                                    // pending edit or pending new item is cancelled and removal is
                                    // tried again; if neither applies, the loop stops and rows
                                    // remain.
                                    while (lCollection.Count != 0)
                                    {
                                        if (lCollection.CanRemove)
                                            lCollection.Remove(lCollection.GetItemAt(lCollection.Count - 1));
                                        else
                                        {
                                            if (lCollection.CanCancelEdit)
                                                lCollection.CancelEdit();
                                            else if (lCollection.IsAddingNew)
                                                lCollection.CancelNew();
                                            else
                                                break;
                                        }
                                    }
                                    // Refills the grid with committed blank rows: MinRows rows
                                    // when it has a value, otherwise 10, and fewer if the view
                                    // stops allowing AddNew.
                                    int MinimumRows = 10;
                                    if (nDg.MinRows.HasValue())
                                        MinimumRows = nDg.MinRows;
                                    for (int r = 0; r < MinimumRows && lCollection.CanAddNew; r++)
                                    {
                                        lCollection.AddNew();
                                        lCollection.CommitNew();
                                    }

                                    // The view is refreshed and set back as ItemsSource, and the
                                    // first row is selected.
                                    lCollection.Refresh();
                                    nDg.ItemsSource = lCollection;
                                    nDg.UpdateLayout();
                                    nDg.SelectedIndex = 0;
                                }                             
                            }
                            break;
                        case "TalmeRix.TDataGrid":
                            TalmeRix.TDataGrid nTdg = nObject as TalmeRix.TDataGrid;
                            if (nTdg != null)
                            {
                                if (ClearBinding)
                                {
                                    nTdg.ItemsSource = null;
                                    nTdg.Columns.Clear();
                                    BindingOperations.ClearAllBindings(nTdg);
                                    nTdg.Dispose();
                                }
                                else
                                {
                                    ListCollectionView lCollection =

                                         nTdg.ItemsSource as ListCollectionView;
                                    // The source is tried first as a List<object>, then as an
                                    // IList. Construction errors are swallowed, so a source that
                                    // fits neither leaves lCollection null and the grid is
                                    // skipped.
                                    if (lCollection == null && nTdg.ItemsSource != null)
                                    {
                                        try
                                        {
                                            lCollection = new ListCollectionView(

                                                                                  nTdg.ItemsSource as List<object>);
                                        }
                                        catch (Exception)
                                        {
 
                                        }

                                        if (lCollection == null)
                                        {
                                            try
                                            {
                                                lCollection = new ListCollectionView(

                                                         nTdg.ItemsSource as System.Collections.IList);
                                            }
                                            catch (Exception)
                                            {

                                            }
                                        }
                                    }

                                    if (lCollection == null)
                                        break;
                                    // Clears and refills the rows in the same way as the DataGrid
                                    // case above.
                                    while (lCollection.Count != 0)
                                    {
                                        if (lCollection.CanRemove)
                                            lCollection.Remove(lCollection.GetItemAt(lCollection.Count - 1));
                                        else
                                        {
                                            if (lCollection.CanCancelEdit)
                                                lCollection.CancelEdit();
                                            else if (lCollection.IsAddingNew)
                                                lCollection.CancelNew();
                                            else
                                                break;
                                        }
                                    }
                                    int MinimumRows = 10;
                                    if (nTdg.MinRows.HasValue())
                                        MinimumRows = nTdg.MinRows;
                                    for (int r = 0; r < MinimumRows && lCollection.CanAddNew; r++)
                                    {
                                        lCollection.AddNew();
                                        lCollection.CommitNew();
                                    }
                                    lCollection.Refresh();
                                    nTdg.ItemsSource = lCollection ;
                                    nTdg.UpdateLayout();
                                    nTdg.SelectedIndex = 0;
                                }
                            }
                            break;
                        case "System.Windows.Controls.PasswordBox":
                            System.Windows.Controls.PasswordBox psBox = nObject as

                                 System.Windows.Controls.PasswordBox;
                            if (psBox != null)
                            {
                                // Password boxes are cleared in both modes, because this case has
                                // no ClearBinding branch.
                                psBox.Password = "";
                            }
                            break;
                        case "System.Windows.Controls.Grid":
                            System.Windows.Controls.Grid nG = nObject as System.Windows.Controls.Grid;
                            if (nG != null)
                            {
                                // Nested panels are reset in the same mode, so controls inside
                                // nested Grids and StackPanels are covered too.
                                ResetChildObject(ClearBinding, nG);
                            }
                            break;
                        case "System.Windows.Controls.StackPanel":
                            System.Windows.Controls.StackPanel nSt = nObject as

                                 System.Windows.Controls.StackPanel;
                            if (nSt != null)
                            {
                                ResetChildObject(ClearBinding, nSt);
                            }
                            break;
                    }
                }
            }
        }
    }
}
