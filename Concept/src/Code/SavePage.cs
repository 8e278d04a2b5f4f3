/*
 * Collects values from form controls into a list of EAL column/value entries and sends them, with
 * a query, to a Service that runs an insert, update or delete. Save either takes a ready list, or
 * builds one from extra entries, a primary-key entity and the controls inside the given Grids.
 * ConvertGridToClass walks those controls recursively and turns each recognised one into an entry
 * through the matching SetControlValue overload. A control that fails its own validation stops the
 * walk with a message box and an exception, so nothing is sent. When the service completes, the
 * form may be reset and the Saved event reports the outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls;
using TalmeRix;
using TalmeRix.Receiver;
using CompletedHandler = TalmeRix.Receiver.CompletedHandler;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Concept.CustomControls;

using SL_EAL;



namespace Concept.Code
{
    /// <summary>
    /// Keeps no state besides the Saved subscribers, because each save creates its own Service and
    /// completion handler.
    /// </summary>
    public class SavePage
    {
        /// <summary>
        /// Raised from the service's Completed callback, not from Save itself, with a WorkCompleted
        /// holding HasError and Result; the sender is this SavePage.
        /// </summary>
        public event CompletedHandler Saved;
        /// <summary>
        /// Forwards to the Saved subscribers; with none attached the outcome is dropped.
        /// </summary>
        private void OnWorkEnd(object o, TalmeRix.Receiver.WorkCompleted e)
        {
            if (Saved != null)
                Saved(o, e);
        }

        /// <summary>
        /// Overload for a prebuilt list: with no window and no grids, no form reset can happen, and
        /// null entries in ObjE are passed on as given.
        /// </summary>
        public void Save(List<EAL> ObjE, string Query, QueryFormat QueryType)
        {
            // SetQuery adapts the query text to QueryType; the service call itself always uses the
            // fixed parameter-set format, so QueryType matters only here.
            Query = TalmeRix.Comman.SetQuery(Query, QueryType);
            this.SavePageDataWebService(null, "", Query, ObjE, null);
        }

        /// <summary>
        /// Builds the list in a fixed order: ObjEpara entries, then AddEditEntity marked as primary
        /// key, then the entries of each grid in Gd in turn. A validation failure inside
        /// ConvertGridToClass throws out of this method before any service call is made.
        /// </summary>
        public void Save(UIElement CurrentWindow, string CachedItem, string Query, QueryFormat QueryType, EAL AddEditEntity, List<EAL> ObjEpara, params System.Windows.Controls.Grid[] Gd)
        {
            Query = TalmeRix.Comman.SetQuery(Query, QueryType);
            // UnderSave is cleared both through SelfDataObject and through the cast. A null window
            // or one that is not an TalmeRix.UserControl makes this throw, and that is ignored
            // so the save still goes ahead.
            try
            {
                SL_EAL.SelfDataObject.SetFieldValue(CurrentWindow, "UnderSave", false);
                TalmeRix.UserControl Cw = (CurrentWindow as TalmeRix.UserControl);
                Cw.UnderSave = false;
            }
            catch
            {

            }
            List<EAL> lstE = new List<EAL>();
            if (ObjEpara != null)
                lstE.AddRange(ObjEpara);
            if (AddEditEntity != null)
            {
                // Sets IsPrimaryKey on the caller's own object before adding it.
                AddEditEntity.IsPrimaryKey = true;
                lstE.Add(AddEditEntity);
            }
            if (Gd != null)
            {
                foreach (Grid item in Gd)
                {
                    lstE.AddRange(ConvertGridToClass(item));
                }
            }
            // Remove returns true while it still finds a null, so the empty loop strips every null
            // entry, such as ones passed in ObjEpara.
            while (lstE.Remove(null)) { }
            SavePageDataWebService(CurrentWindow, CachedItem, Query, lstE, Gd);
        }

        /// <summary>
        /// The completion handler is registered before ExecuteNonQuery so the result is caught, and
        /// it captures the window casts and the grids to reset.
        /// </summary>
        private void SavePageDataWebService(UIElement CurrentWinow, string CachedItem, string Query, List<EAL> ObjE, params System.Windows.Controls.Grid[] ResetGridLayoutRoot)
        {
            // A window that is neither of these types, or is null, never causes a reset.
            TalmeRix.ChildWindow Cw = (CurrentWinow as TalmeRix.ChildWindow);
            TalmeRix.UserControl Uc = (CurrentWinow as TalmeRix.UserControl);
            TalmeRix.Receiver.Service LoadServiceSave = new Service();
            LoadServiceSave.Completed += new TalmeRix.Receiver.CompletedHandler(
                (sender, e) =>
                {
                    // Only a successful save whose window has ResetMe set clears the grids; after
                    // an error the entered values stay on screen.
                    if (e.HasError == false)
                    {
                        if (Cw != null)
                            if (Cw.ResetMe==true)
                                eComman.ResetForm(ResetGridLayoutRoot);
                        if (Uc != null)
                            if (Uc.ResetMe==true)
                                eComman.ResetForm(ResetGridLayoutRoot);
                    }
                    // A new WorkCompleted is built with only HasError and Result copied, and Saved
                    // fires whether the save succeeded or not.
                    TalmeRix.Receiver.WorkCompleted wcWorkCompleted = new TalmeRix.Receiver.WorkCompleted();
                    wcWorkCompleted.HasError = e.HasError;
                    wcWorkCompleted.Result = e.Result;
                    OnWorkEnd(this, wcWorkCompleted);
                });
            LoadServiceSave.ExecuteNonQuery(ObjE, Query, QueryFormat.InsertUpdateDeleteDynamic_Query_With_Para_Set);
        }


        /// <summary>
        /// Accepts a Grid or a StackPanel; anything else yields an empty list. Elements are matched
        /// by their exact runtime type name, so a subclass of a listed control, or any unlisted
        /// control, is skipped. Nested Grid and StackPanel children are walked recursively, so
        /// entries come out in visual-tree order.
        /// </summary>
        public List<EAL> ConvertGridToClass(object GdStObject)
        {
            List<EAL> ObjE = new List<EAL>();
            UIElementCollection UiC = null;
            Grid gd = GdStObject as Grid;
            if (gd != null)
                UiC = gd.Children;
            else
            {
                StackPanel gd1 = GdStObject as StackPanel;
                if (gd1 != null)
                    UiC = gd1.Children;
            }

            if (UiC != null)
            {
                foreach (UIElement element in UiC)
                {
                    // Validating controls show a message box and then throw an exception whose
                    // message is "##valid##" followed by the control's message; the throw ends the
                    // whole walk, outer recursive calls included.
                    switch (element.GetType().ToString())
                    {
                        case "TalmeRix.TComboBox":
                            TComboBox CBx1 = (element as TComboBox);
                            if (CBx1 != null)
                            {
                                if (CBx1.NotForSave == true)
                                {
                                    // A continue inside the switch moves on to the next element of
                                    // the foreach, so a NotForSave control adds nothing.
                                    continue;
                                }
                                else
                                {
                                    if (CBx1.IsValidateCheck() == false)
                                    {
                                        System.Windows.MessageBox.Show(CBx1.ValidationMessage, "Validation", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                        throw new Exception("##valid##" + CBx1.ValidationMessage.ToString());
                                    }
                                    else
                                    {
                                        EAL ISe = SetControlValue(CBx1);
                                        if (ISe != null)
                                            ObjE.Add(ISe);
                                    }
                                }
                            }
                            break;
                        // There is no NotForSave or validation check here; an entry is added only
                        // when both ColumnName and ColumnValue are set.
                        case "Concept.CustomControls.ImageUploader":
                            ImageUploader imgBx1 = (element as ImageUploader);
                            if (imgBx1 != null)
                            {
                                if (imgBx1.ColumnName != null && imgBx1.ColumnValue != null)
                                {
                                    ObjE.Add(new EAL(imgBx1.ColumnName.ToString(), imgBx1.ColumnValue.ToString()));
                                }
                            }
                            break;
                        case "Concept.autoTComboBox":
                            autoTComboBox autoBx1 = (element as autoTComboBox);
                            if (autoBx1 != null)
                            {
                                if (autoBx1.NotForSave == true)
                                {
                                    continue;
                                }
                                else
                                {
                                    // Validation and the saved value both come from the inner
                                    // autoC box, not from the wrapper.
                                    if (autoBx1.autoC.IsValidateCheck() == false)
                                    {
                                        System.Windows.MessageBox.Show(autoBx1.ValidateMessage, "Validation", MessageBoxButton.OK, MessageBoxImage.Asterisk);

                                        throw new Exception("##valid##" + autoBx1.autoC.ValidationMessage.ToString());
                                    }
                                    else
                                    {
                                        EAL Ie = SetControlValue(autoBx1.autoC);

                                        if (Ie != null)
                                            ObjE.Add(Ie);
                                    }
                                }
                            }
                            break;

                        case "TalmeRix.TextBox":
                            TalmeRix.TextBox TBox = (element as TalmeRix.TextBox);
                            if (TBox != null)
                            {
                                if (TBox.NotForSave == true)
                                {
                                    continue;
                                }
                                else
                                {
                                    if (TBox.IsValidate() == false)
                                    {
                                        System.Windows.MessageBox.Show(TBox.ValidateMessage.ToString(), "Validation", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                        throw new Exception("##valid##" + TBox.ValidateMessage.ToString());
                                    }
                                    else
                                    {
                                        // The TextBox, RichTextBox, DatePicker, CheckBox, ComboBox
                                        // and PasswordBox overloads never return null, so their
                                        // results are added without a check.
                                        ObjE.Add(this.SetControlValue(TBox));
                                    }
                                }
                            }
                            break;
                        case "TalmeRix.RichTextBox":
                            TalmeRix.RichTextBox RTBox = (element as TalmeRix.RichTextBox);
                            if (RTBox != null)
                            {
                                if (RTBox.NotForSave == true)
                                {
                                    continue;
                                }
                                else
                                {
                                    ObjE.Add(this.SetControlValue(RTBox));
                                }
                            }
                            break;
                        case "TalmeRix.DatePicker":
                            TalmeRix.DatePicker dtp1 = (element as TalmeRix.DatePicker);
                            if (dtp1 != null)
                            {
                                if (dtp1.NotForSave == true)
                                {
                                    continue;
                                }
                                else
                                {
                                    if (dtp1.IsValidate == true)
                                        ObjE.Add(this.SetControlValue(dtp1));
                                    else
                                    {
                                        System.Windows.MessageBox.Show(dtp1.ValidateMessage.ToString(), "Validation", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                        throw new Exception("##valid##" + dtp1.ValidateMessage.ToString());
                                    }
                                }
                            }
                            break;
                        case "TalmeRix.CheckBox":
                            TalmeRix.CheckBox Cb = (element as TalmeRix.CheckBox);
                            if (Cb != null)
                            {
                                if (Cb.NotForSave == true)
                                {
                                    continue;
                                }
                                else
                                {
                                    ObjE.Add(this.SetControlValue(Cb));
                                }
                            }
                            break;
                        case "TalmeRix.ComboBox":
                            TalmeRix.ComboBox Cob1 = (element as TalmeRix.ComboBox);
                            if (Cob1 != null)
                            {
                                if (Cob1.NotForSave == true)
                                {
                                    continue;
                                }
                                else
                                {
                                    if (Cob1.IsValidate == true)
                                        ObjE.Add(this.SetControlValue(Cob1));
                                    else
                                    {
                                        System.Windows.MessageBox.Show(Cob1.ValidateMessage.ToString());
                                        throw new Exception("##valid##" + Cob1.ValidateMessage.ToString());
                                    }
                                }
                            }
                            break;
                        // Added without a NotForSave check, even when ColumnName or ColumnValue is
                        // null.
                        case "TalmeRix.WebCapture":
                            WebCapture wb1 = (element as WebCapture);
                            if (wb1 != null)
                            {
                                ObjE.Add(new EAL(wb1.ColumnName, wb1.ColumnValue));
                            }
                            break;
                        // No NotForSave or validation check; an empty time picker gives null and
                        // is left out.
                        case "TalmeRix.TimePicker":
                            TalmeRix.TimePicker tb1 = (element as TalmeRix.TimePicker);
                            if (tb1 != null)
                            {
                                EAL Ie = SetControlValue(tb1);
                                if (Ie != null)
                                    ObjE.Add(Ie);
                            }
                            break;
                        case "System.Windows.Controls.PasswordBox":
                            System.Windows.Controls.PasswordBox PBx = (element as System.Windows.Controls.PasswordBox);
                            if (PBx != null)
                            {
                                // A box whose name contains "retype" in any letter case is left
                                // out, so only the other password box supplies the value.
                                if (PBx.Name.ToLower().Contains("retype") == true)
                                    continue;
                                ObjE.Add(this.SetControlValue(PBx));
                            }
                            break;
                        // Nested containers are flattened into the same list through recursion.
                        case "System.Windows.Controls.Grid":
                            System.Windows.Controls.Grid Gd = (element as System.Windows.Controls.Grid);
                            if (Gd != null)
                            {
                                ObjE.AddRange(this.ConvertGridToClass(Gd).ToList());
                            }
                            break;
                        case "System.Windows.Controls.StackPanel":
                            System.Windows.Controls.StackPanel StkPnl = (element as System.Windows.Controls.StackPanel);
                            if (StkPnl != null)
                            {
                                ObjE.AddRange(this.ConvertGridToClass(StkPnl).ToList());
                            }
                            break;
                    }
                }
            }
            return ObjE;
        }

        /// <summary>
        /// Formats the date and time as year-month-day hour:minute:second. If the text contains
        /// "0000", "1900" or "0001", each occurrence anywhere in it, not only in the year, becomes
        /// the current year; a value in year 1 formats as "0001-..." and ends up stamped with this
        /// year. With no value it returns null, which the caller drops.
        /// </summary>
        private EAL SetControlValue(TalmeRix.TimePicker pct)
        {
            if (pct.SelectedValue.HasValue)
            {
                EAL Ie = new EAL(pct.ColumnName.ToString(), pct.SelectedValue.Value.ToString("yyyy-MM-dd HH:mm:ss"));
                if (Ie.ColumnData.ToString().Contains("0000") == true || Ie.ColumnData.ToString().Contains("1900") == true || Ie.ColumnData.ToString().Contains("0001") == true)
                {
                    Ie.ColumnData = Ie.ColumnData.ToString().Replace("0000", DateTime.Now.Year.ToString()).Replace("1900", DateTime.Now.Year.ToString()).Replace("0001", DateTime.Now.Year.ToString());
                }
                return Ie;
            }
            return null;
        }

        private EAL SetControlValue(TalmeRix.TextBox tb)
        {
            // The entry carries the trimmed text plus the box's column type, unique-key flag and
            // conditions, and required flag.
            EAL Ie = new EAL(tb.ColumnName.ToString(), tb.Text.Trim(), tb.ColumnType, tb.IsUniqueKey, tb.UniqueKeyConditions, tb.IsRequriedField);
            // UniqKeyPara is attached only to unique-key boxes, and only when it has at least one
            // item.
            if (tb.IsUniqueKey == true)
            {
                if (tb.UniqKeyPara.Count > 0)
                    Ie.ExtraPara = tb.UniqKeyPara;
            }
            return Ie;
        }

        private EAL SetControlValue(TalmeRix.RichTextBox tb)
        {
            // Stored as a string column with the untrimmed text, never as a unique key.
            EAL Ie = new EAL(tb.ColumnName.ToString(), tb.Text, EntityDataType.ts_str, false, "", tb.IsRequriedField);
            return Ie;
        }

        /// <summary>
        /// Builds an integer entry named Id from the number, so 42 gives Id = "42".
        /// </summary>
        private EAL SetControlValue(int Id)
        {
            EAL Ie = new EAL("Id", Id.ToString(), EntityDataType.ts_int);
            return Ie;
        }

        private EAL SetControlValue(TalmeRix.CheckBox cb)
        {
            // IsChecked.Value throws InvalidOperationException when the box is in the null
            // (indeterminate) state; true or false is stored as "True" or "False".
            EAL Ie = new EAL(cb.ColumnName.ToString(), cb.IsChecked.Value.ToString(), EntityDataType.ts_bool);
            return Ie;
        }

        private EAL SetControlValue(System.Windows.Controls.PasswordBox Pass)
        {
            // The column name is the control name without its first three characters, so
            // "pwdPassword" gives "Password"; a name shorter than three characters makes Remove
            // throw.
            string ColumnName = Pass.Name.Remove(0, 3);
            string Value = Pass.Password;

            return new EAL(ColumnName, Value);
        }

        /// <summary>
        /// With no date, the null cast to List&lt;EAL&gt; selects the constructor taking a list, so
        /// the entry carries no value; otherwise only year-month-day is kept and the time is
        /// dropped.
        /// </summary>
        private EAL SetControlValue(TalmeRix.DatePicker dp)
        {
            EAL Ie = null;
            if (dp.SelectedDate.HasValue == false)
            {
                Ie = new EAL(dp.ColumnName, (List<EAL>)null, EntityDataType.ts_date);
            }
            else
                Ie = new EAL(dp.ColumnName, dp.SelectedDate.Value.ToString("yyyy-MM-dd"), EntityDataType.ts_date);
            return Ie;
        }

        /// <summary>
        /// With nothing selected the value stays "". A null ValueMemberPath uses
        /// SelectedItem.ToString(), and a non-blank path uses SelectedValue. A blank path reads the
        /// field named by ColumnName from a MyDataObject item, or for a Dictionary the value under
        /// the first key that Keys enumerates; any other item type stays "".
        /// </summary>
        private EAL SetControlValue(TalmeRix.ComboBox Cob)
        {
            string SelectedItemValue = "";
            if (Cob.SelectedItem != null)
            {
                if (Cob.ValueMemberPath == null)
                {
                    SelectedItemValue = Cob.SelectedItem.ToString();
                }
                else if (Cob.ValueMemberPath.Trim() != "")
                {
                    SelectedItemValue = Cob.SelectedValue.ToString();
                }
                else
                    if (Cob.SelectedItem is MyDataObject)
                    {
                        MyDataObject SelectedItemSelf = Cob.SelectedItem as MyDataObject;
                        if (SelectedItemSelf != null)
                        {
                            object valueSelItem = SelfDataObject.GetFieldValue(SelectedItemSelf, Cob.ColumnName);
                            if (valueSelItem != null)
                            {
                                SelectedItemValue = valueSelItem.ToString();
                            }
                        }
                    }
                    else if (Cob.SelectedItem is Dictionary<string, object>)
                    {
                        Dictionary<string, object> SelectedItemSelf = Cob.SelectedItem as Dictionary<string, object>;
                        if (SelectedItemSelf != null)
                        {
                            if (SelectedItemSelf.Count > 0)
                            {
                                List<string> keys = SelectedItemSelf.Keys.ToList<string>();
                                object valueSelItem = SelectedItemSelf[keys[0]];
                                if (valueSelItem != null)
                                {
                                    SelectedItemValue = valueSelItem.ToString();
                                }
                            }
                        }
                    }
            }
            EAL Ie = new EAL(Cob.ColumnName, SelectedItemValue, Cob.ColumnType);
            return Ie;
        }

        /// <summary>
        /// Column names containing "id" in any case, except the two listed, are forced to an
        /// integer: text that does not parse becomes "0", so "" gives "0" and "17" stays "17".
        /// Other columns read the field named by ColumnName, or by SelectedValueMemberPath when
        /// ColumnName is empty, from the selected item, and fall back to the box's text when that
        /// is blank. The entry is always string-typed.
        /// </summary>
        private EAL SetControlValue(TComboBox acb)
        {
            string SelectedItemValue = "";
            if (acb.SelectedValue != null)
                SelectedItemValue = acb.SelectedValue.ToString();

            if (acb.ColumnName.ToLower().Contains("id") == true && acb.ColumnName.In(new[] { "SmsProvider", "SmsSenderId" }) == false)
            {
                int x = 0;
                int.TryParse(SelectedItemValue, out x);
                SelectedItemValue = x.ToString();
            }
            else
            {
                string SelectedItemValueMemberPath = acb.ColumnName.ToStringE();
                if (SelectedItemValueMemberPath == "")
                    SelectedItemValueMemberPath = acb.SelectedValueMemberPath.ToStringE();
                if (SelectedItemValueMemberPath != "")
                    SelectedItemValue = SelfDataObject.GetFieldValue(acb.SelectedItem, SelectedItemValueMemberPath, "").ToString();
                if (SelectedItemValue.Trim() == "")
                    SelectedItemValue = acb.Text;
            }

            EAL Ie = new EAL(acb.ColumnName, SelectedItemValue, EntityDataType.ts_str);
            return Ie;
        }

    }
}
