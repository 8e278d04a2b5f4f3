/*
 * Extends the base auto-complete box with a capped, case-insensitive custom filter, a single-space
 * placeholder that lets an empty box list items, template buttons that raise one ButtonClick
 * event, and a two-way link between SelectedItem and a SelectedValue read from
 * SelectedValueMemberPath. The shared counter ties the filter to its resets: text changes,
 * ItemsSource changes and focus set it to zero, and each accepted item raises it until
 * MaxItemsInDropDown is reached. Selection changes also copy the value and display fields into the
 * current row of an enclosing RadGridView. An EAL parameter list and a Query string are kept for
 * callers, and the parameter list is set to null when the control unloads.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using TalmeRix;
using SL_EAL;
using Microsoft.VisualBasic;
using Telerik.Windows.Controls;

#endregion

namespace TalmeRix
{
    [TemplatePart(Name = "btnAdd", Type = typeof(System.Windows.Controls.Button))]
    [TemplatePart(Name = "btnEdit", Type = typeof(System.Windows.Controls.Button))]
    [TemplatePart(Name = "btnExtra", Type = typeof(System.Windows.Controls.Button))]
    [TemplatePart(Name = "btnRefresh", Type = typeof(System.Windows.Controls.Button))]
    [TemplatePart(Name = "ToggleButton", Type = typeof(ToggleButton))]
    public class AutoCompleteBox : System.Windows.Controls.AutoCompleteBox
    {
        /// <summary>
        /// Number of items the custom TextFilter has accepted in the current filter pass. Once it
        /// reaches MaxItemsInDropDown, every further item is rejected, so it must go back to zero
        /// before each new pass; TextChanged, ItemsSource changes and GotFocus do this.
        /// </summary>
        private int counter = 0;

        /// <summary>
        /// Read by the TextFilter on every call. Loaded switches it to StartsWith when
        /// Comman.CompanyCode is "011"; otherwise the value set by the owner is kept.
        /// </summary>
        public CustomFilterMode FilterOn = CustomFilterMode.Contains;

        private const string ElementToggleButton = "ToggleButton";
        /// <summary>
        /// Parameter list built by AddSpPara and read through GetEntity or GetEntityOfSpPara;
        /// Dispose sets it to null.
        /// </summary>
        private List<EAL> ObjE = new List<EAL>();

        /// <summary>
        /// Holds the item last taken from a selection change or found by the SelectedValue lookup.
        /// </summary>
        private object _Selection;
        private ToggleButton _ToggleButton;

        public event OnClick ButtonClick;

        /// <summary>
        /// Forwards to ButtonClick subscribers; with none attached the click goes nowhere.
        /// </summary>
        private void OnClickRelease(object o, OnClickArgs e)
        {
            if (ButtonClick != null) ButtonClick(o, e);
        }

        public RadProgressBar ProgressBarPointer { get; set; }
        public EntityDataType ColumnType { get; set; }
        public string StoreSelectedValueMemberPath { get; set; }

        public string ColumnName { get; set; }
        public int StoreSelectedValue { get; set; }

        public bool SelectLastItem { get; set; }

        public object SelectObject { get; set; }

        /// <summary>
        /// Hides the base DisplayMemberPath and stores into base ValueMemberPath instead, so
        /// setting DisplayMemberPath here picks the member whose text is matched and shown in the
        /// box. OnSelectionChanged also uses it as the display field name copied into the grid row.
        /// </summary>
        public new string DisplayMemberPath
        {
            get { return base.ValueMemberPath; }
            set { base.ValueMemberPath = value; }
        }

        /// <summary>
        /// When true, GotFocus leaves the drop-down closed. KeyUp resets it to false on the first
        /// key release, so it only affects focus before the user types.
        /// </summary>
        public bool IsDropDownClosedOnFirstFocus { get; set; }
        public bool OnEditableTemplate { get; set; }
        public bool UpdateAfterChildUpdate { get; set; }

        public bool IsRequired { get; set; }

        public bool IsValidate { get; set; }

        public bool NotResetMe { get; set; }

        public bool NotForSave { get; set; }

        public string ValidationMessage { get; set; }

        /// <summary>
        /// Fails only when IsRequired is set and Text is empty or whitespace; a box that is not
        /// required always passes.
        /// </summary>
        public bool IsValidateCheck()
        {
            if (IsRequired)
            {
                if (Text.Trim() == "")
                {
                    return false;
                }
            }
            return true;
        }

        public ChildWindow OwnerWindow { get; set; }

        public bool FirstFoucsOnMe { get; set; }

        public System.Windows.Controls.Button btnAdd { get; set; }

        public System.Windows.Controls.Button btnEdit { get; set; }

        public System.Windows.Controls.Button btnRefresh { get; set; }
        public System.Windows.Controls.Button btnExtra { get; set; }

        public AutoCompleteBox()
        {
            SelectLastItem = false;
            KeyUp += AutoCompleteBox_KeyUp;
            KeyDown += AutoCompleteBox_KeyDown;
            IsTextCompletionEnabled = true;
            // Falls back to an empty TextBox style when the application resources define no
            // DefaultTextBoxStyle.
            if (Application.Current.Resources.Contains("DefaultTextBoxStyle"))
                TextBoxStyle = Application.Current.Resources["DefaultTextBoxStyle"] as Style;
            else TextBoxStyle = new Style(typeof(System.Windows.Controls.TextBox));

            Unloaded += AutoCompleteBox_Unloaded;

            Loaded += AutoCompleteBox_Loaded;
            TextChanged += AutoCompleteBox_TextChanged;
            SelectionChanged += AutoCompleteBox_SelectionChanged;

            // With no prefix length and no delay, the base control repopulates on every text
            // change, including empty text, so the custom filter and its item cap decide what
            // appears.
            MinimumPrefixLength = 0;
            MinimumPopulateDelay = 0;
            IsTextCompletionEnabled = true;
            KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.Local);
        }


        /// <summary>
        /// Template parts are looked up each time the template is applied, and assigning the
        /// ToggleButton property moves the toggle handlers to the new part. If btnAdd is absent,
        /// the method returns before GotFocus and the button clicks are hooked, so such a template
        /// gets no select-all or auto-open on focus. When btnAdd exists, btnEdit, btnExtra and
        /// btnRefresh are wired without their own null checks and must also exist.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            btnAdd = (System.Windows.Controls.Button)GetTemplateChild("btnAdd");

            btnEdit = (System.Windows.Controls.Button)GetTemplateChild("btnEdit");
            btnExtra = (System.Windows.Controls.Button)GetTemplateChild("btnExtra");

            btnRefresh = (System.Windows.Controls.Button)GetTemplateChild("btnRefresh");

            ToggleButton = GetTemplateChild(ElementToggleButton) as ToggleButton;


            if (btnAdd == null) return;

            GotFocus += AutoCompleteBox_GotFocus;
            btnAdd.Click += btnAdd_Click;

            btnEdit.Click += btnEdit_Click;
            btnExtra.Click += btnExtra_Click;

            btnRefresh.Click += btnRefresh_Click;
        }

        /// <summary>
        /// Selects all text in the inner text box. It first takes the first child of the control's
        /// first visual child; when that is not a TextBox, it searches the descendants for one and
        /// focuses it.
        /// </summary>
        private void AutoCompleteBox_GotFocus(object sender, RoutedEventArgs e)
        {
            var aa = sender as AutoCompleteBox;
            var textBox = VisualTreeHelper.GetChild(VisualTreeHelper.GetChild(aa, 0), 0) as TextBox;
            if (textBox != null)
                textBox.SelectAll();
            else
            {
                var childTextBox = this.GetChildrenByType<System.Windows.Controls.TextBox>().FirstOrDefault();
                if (childTextBox != null)
                {
                    childTextBox.Focus();
                    childTextBox.SelectAll();
                }
            }

            // With no search text, a null or empty Text becomes a single space. The filter treats
            // a whitespace-only search as matching anything, so the drop-down can list items
            // before the user types.
            if (string.IsNullOrEmpty(SearchText))
            {
                if (Text.IsNull()) Text = " ";
                else if (Text.Length == 0)
                {
                    Text = " ";
                }
            }
            // The counter reset and the cap of 17 make the opened list show up to 17 items. The
            // list opens unless Comman.CompanyCode is "019" or IsDropDownClosedOnFirstFocus is
            // set.
            counter = 0;
            MaxItemsInDropDown = 17;
            if (Comman.CompanyCode != "019" && !IsDropDownClosedOnFirstFocus)
            {
                IsDropDownOpen = true;
            }
        }

        private void AutoCompleteBox_TextChanged(object sender, RoutedEventArgs e)
        {
            counter = 0;
        }

        /// <summary>
        /// Changing ItemsSource starts a new item set, so the counter is cleared before the base
        /// control refilters; otherwise acceptances counted for the old source would cut the new
        /// list short.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == ItemsSourceProperty) counter = 0;
            base.OnPropertyChanged(e);
        }

        /// <summary>
        /// Pressing Down on an empty box puts in the single-space placeholder and opens the
        /// drop-down, which then lists items up to the cap. Any key release clears
        /// IsDropDownClosedOnFirstFocus.
        /// </summary>
        private void AutoCompleteBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                if (Text.ToStringE() == "") Text = " ";
                IsDropDownOpen = true;
            }
            IsDropDownClosedOnFirstFocus = false;
        }

        /// <summary>
        /// Escape with no selected item and non-empty text clears the text and marks the key
        /// handled, unless OnEditableTemplate is set. The base handler still runs afterward in
        /// every case.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                if (!OnEditableTemplate)
                {
                    if (SelectedItem == null && Text != "")
                    {
                        Text = "";
                        e.Handled = true;
                    }
                }
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// A Text of exactly one space, the placeholder, is cleared so it does not stay in front of
        /// what the user types. The cap is also set back to 17 on each key press.
        /// </summary>
        private void AutoCompleteBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (Text == " ")
            {
                Text = "";
            }
            MaxItemsInDropDown = 17;
        }

        /// <summary>
        /// The custom TextFilter is installed only when the control loads, so the base filter mode
        /// applies until then. Both strings are compared upper-cased. Example with the cap at 17
        /// and FilterOn Contains: searching "ab" accepts "Cabin" and "ABC"; after 17 acceptances
        /// even a matching "Abbey" is rejected until the counter is reset.
        /// </summary>
        private void AutoCompleteBox_Loaded(object sender, RoutedEventArgs e)
        {
            if (Comman.CompanyCode == "011")
                FilterOn = CustomFilterMode.StartsWith;

            FilterMode = AutoCompleteFilterMode.Custom;
            {
                TextFilter = (search, value) =>
                 {
                     // A non-empty item text with real search text is matched by mode. A
                     // whitespace-only search, such as the placeholder, takes the else branch, and
                     // so does an empty item text; that branch accepts any item until the cap is
                     // hit.
                     if (value.Length > 0 && search.Trim().Length > 0)
                     {
                         if (FilterOn == CustomFilterMode.StartsWith)
                         {
                             if (counter < MaxItemsInDropDown && value.ToUpper().StartsWith(search.ToUpper()))
                             {
                                 counter++;
                                 return true;
                             }
                             else return false;
                         }
                         else
                         {
                             if (counter < MaxItemsInDropDown && (value.ToUpper().StartsWith(search.ToUpper()) || value.ToUpper().Contains(search.ToUpper())))
                             {
                                 counter++;
                                 return true;
                             }
                             else return false;
                         }
                     }
                     else
                     {
                         if (counter < MaxItemsInDropDown)
                         {
                             counter++;
                             return true;
                         }
                         else return false;
                     }
                 };
            }
        }

        /// <summary>
        /// Each template button raises ButtonClick with the control as sender and an OnClickArgs
        /// naming which button was pressed.
        /// </summary>
        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            var EventData = new OnClickArgs(OnClickArgs.ClickOn.Refresh);

            OnClickRelease(this, EventData);
        }

        private void btnExtra_Click(object sender, RoutedEventArgs e)
        {
            var EventData = new OnClickArgs(OnClickArgs.ClickOn.Extra);

            OnClickRelease(this, EventData);
        }

        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            var EventData = new OnClickArgs(OnClickArgs.ClickOn.Edit);

            OnClickRelease(this, EventData);
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            var EventData = new OnClickArgs(OnClickArgs.ClickOn.Add);

            OnClickRelease(this, EventData);
        }

        /// <summary>
        /// Its change callback copies each new value into Width; the property only relays.
        /// </summary>
        public static readonly DependencyProperty FastLoadingACBWidthProperty
            = DependencyProperty.Register("FastLoadingACBWidth", typeof(double),
                typeof(AutoCompleteBox), new PropertyMetadata(FastLoadingACBWidthChangedCallback));

        public double FastLoadingACBWidth
        {
            get { return (double)GetValue(FastLoadingACBWidthProperty); }
            set { SetValue(FastLoadingACBWidthProperty, value); }
        }


        /// <summary>
        /// Its change callback relays each new value to ItemsSource, and that in turn triggers the
        /// counter reset in OnPropertyChanged.
        /// </summary>
        public static readonly DependencyProperty FastLoadingACBItemsSourceProperty
            = DependencyProperty.Register("FastLoadingACBItemsSource", typeof(IEnumerable),
                typeof(AutoCompleteBox), new PropertyMetadata(FastLoadingACBItemsSourceChangedCallback));

        public IEnumerable FastLoadingACBItemsSource
        {
            get { return (IEnumerable)GetValue(FastLoadingACBItemsSourceProperty); }
            set { SetValue(FastLoadingACBItemsSourceProperty, value); }
        }


        /// <summary>
        /// Cap on items accepted by the TextFilter. It defaults to 10, but GotFocus and KeyDown set
        /// it to 17, so the default holds only until the first focus or key press.
        /// </summary>
        public static readonly DependencyProperty MaxItemsInDropDownProperty
            = DependencyProperty.Register("MaxItemsInDropDown", typeof(int),
                typeof(AutoCompleteBox), new PropertyMetadata(10, null));

        public int MaxItemsInDropDown
        {
            get { return (int)GetValue(MaxItemsInDropDownProperty); }
            set { SetValue(MaxItemsInDropDownProperty, value); }
        }

        private static void FastLoadingACBWidthChangedCallback(DependencyObject obj,
            DependencyPropertyChangedEventArgs e)
        {
            var thisControl = obj as AutoCompleteBox;
            if (thisControl != null)
                thisControl.Width = (double)e.NewValue;
        }

        private static void FastLoadingACBItemsSourceChangedCallback(DependencyObject obj,
            DependencyPropertyChangedEventArgs e)
        {
            var thisControl = obj as AutoCompleteBox;
            if (thisControl != null)
                thisControl.ItemsSource = (IEnumerable)e.NewValue;
        }

        /// <summary>
        /// Appends and never replaces: adding the same ParameterName twice keeps both entries, and
        /// ModiSpPara then changes only the first. The list is recreated here if Dispose has set it
        /// to null.
        /// </summary>
        public void AddSpPara(string ParameterName, object ParamneterValue)
        {
            if (ObjE == null) ObjE = new List<EAL>();

            ObjE.Add(new EAL(ParameterName, ParamneterValue));
        }


        public void AddSpPara(string ParameterName, object ParamneterValue, EntityDataType ParameterType)
        {
            if (ObjE == null) ObjE = new List<EAL>();
            ObjE.Add(new EAL(ParameterName, ParamneterValue, ParameterType));
        }

        /// <summary>
        /// Removes entries one at a time from the front until the list is empty; it does nothing
        /// once Dispose has set the list to null.
        /// </summary>
        public void RemoveAllSpPara()
        {
            if (ObjE != null)
                while (ObjE.Count > 0)
                {
                    ObjE.Remove(ObjE[0]);
                }
        }

        public string Query { get; private set; }

        /// <summary>
        /// Query holds whatever Comman.SetQuery builds from the text and format, and only another
        /// SetQuery call replaces it.
        /// </summary>
        public void SetQuery(string eQuery, QueryFormat QueryType)
        {
            Query = Comman.SetQuery(eQuery, QueryType);
        }


        /// <summary>
        /// Updates the first entry whose ColumnName equals the given name, then stops. No match, or
        /// a null list, leaves everything unchanged and adds nothing.
        /// </summary>
        public void ModiSpPara(string ColumnName, string ModifyColumnValue)
        {
            if (ObjE != null)
                for (int i = 0; i < ObjE.Count; i++)
                {
                    if (ObjE[i].ColumnName == ColumnName)
                    {
                        ObjE[i].ModifyColumnValue(ModifyColumnValue);

                        return;
                    }
                }
        }

        /// <summary>
        /// Returns the live list, so callers see later additions and can change it; it is null
        /// after Dispose.
        /// </summary>
        public List<EAL> GetEntity
        {
            get { return ObjE; }
        }

        /// <summary>
        /// Returns a new collection holding the same EAL objects in order, so changing an entry
        /// through it changes the stored one. An empty list and a null list both give null, not an
        /// empty collection.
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

        private void ToggleButton_MouseEnter(object sender, MouseEventArgs e)
        {
            VisualStateManager.GoToState(this, "ToggleButtonOver", true);
        }

        private void ToggleButton_MouseLeave(object sender, MouseEventArgs e)
        {
            VisualStateManager.GoToState(this, "ToggleButtonOut", true);
        }

        /// <summary>
        /// Uses the same placeholder step as GotFocus, then flips the drop-down, so opening from an
        /// empty box lists items up to the cap.
        /// </summary>
        private void ToggleButton_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(SearchText))
            {
                if (Text.IsNull()) Text = " ";
                else if (Text.Length == 0)
                {
                    Text = " ";
                }
            }
            IsDropDownOpen = !IsDropDownOpen;
        }

        /// <summary>
        /// The setter detaches the click and hover handlers from the previous part before attaching
        /// them to the new one. Reapplying the template therefore leaves no old part wired and does
        /// not attach the handlers twice.
        /// </summary>
        private ToggleButton ToggleButton
        {
            get { return _ToggleButton; }
            set
            {
                if (_ToggleButton != null)
                {
                    _ToggleButton.Click -= ToggleButton_Click;
                    _ToggleButton.MouseEnter -= ToggleButton_MouseEnter;
                    _ToggleButton.MouseLeave -= ToggleButton_MouseLeave;
                }

                _ToggleButton = value;

                if (_ToggleButton != null)
                {
                    _ToggleButton.Click += ToggleButton_Click;
                    _ToggleButton.MouseEnter += ToggleButton_MouseEnter;
                    _ToggleButton.MouseLeave += ToggleButton_MouseLeave;
                }
            }
        }

        /// <summary>
        /// Name of the field read from each item to produce SelectedValue; it is also the value
        /// field written into the grid row.
        /// </summary>
        public static DependencyProperty SelectedValueMemberPathProperty =
            DependencyProperty.Register("SelectedValueMemberPath", typeof(string), typeof(AutoCompleteBox), null);

        public string SelectedValueMemberPath
        {
            get { return (string)GetValue(SelectedValueMemberPathProperty); }
            set { SetValue(SelectedValueMemberPathProperty, value); }
        }

        /// <summary>
        /// Any change to SelectedValue, whether from a binding or from the SelectionChanged
        /// handler, runs SetSelectionFromValue to find and select the matching item.
        /// </summary>
        public static DependencyProperty SelectedValueProperty = DependencyProperty.Register("SelectedValue",
            typeof(object),
            typeof(AutoCompleteBox),
            new PropertyMetadata((o, e) => ((AutoCompleteBox)o).SetSelectionFromValue()));

        public object SelectedValue
        {
            get { return GetValue(SelectedValueProperty); }
            set { SetValue(SelectedValueProperty, value); }
        }

        /// <summary>
        /// Inside a RadGridView with a current row, the selected item's SelectedValueMemberPath and
        /// DisplayMemberPath fields are copied to the same fields on the row, with 0 and "" passed
        /// as defaults. Clearing the selection writes 0 and "" instead. This runs before the base
        /// raises SelectionChanged, so the row is updated before the handler below sets
        /// SelectedValue.
        /// </summary>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            var Top = this.FindParentOfType<RadGridView>();
            if (Top != null)
            {
                if (Top.SelectedItem != null && SelectedItem != null)
                {
                    Top.SelectedItem.SetFieldValue(SelectedValueMemberPath, SelectedItem.GetFieldValue(SelectedValueMemberPath, 0));
                    if (SelectedItem != null) Top.SelectedItem.SetFieldValue(DisplayMemberPath, SelectedItem.GetFieldValue(DisplayMemberPath, ""));
                }

                if (Top.SelectedItem != null && SelectedItem == null)
                {
                    Top.SelectedItem.SetFieldValue(SelectedValueMemberPath, 0);
                    Top.SelectedItem.SetFieldValue(DisplayMemberPath, "");
                }
            }
            base.OnSelectionChanged(e);
        }

        /// <summary>
        /// Keeps SelectedValue in step with the user's selection.
        /// </summary>
        private void AutoCompleteBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the first added item counts: its SelectedValueMemberPath field becomes
            // SelectedValue, or null when that path is empty. A change with no added item clears
            // both. Setting SelectedValue then triggers the lookup in SetSelectionFromValue.
            if (e.AddedItems.Count > 0)
            {
                _Selection = e.AddedItems[0];

                var value = GetMemberValue(_Selection);
                SelectedValue = value;
            }
            else
            {
                _Selection = null;
                SelectedValue = null;
            }
        }

        public bool ObjectExistOnText(string ColumnName)
        {
            if (ItemsSource != null)
            {
            }

            return false;
        }

        /// <summary>
        /// SelectedValue is turned into a string with -9999999 passed to ToStringE, and a result
        /// equal to that string ends the method without touching the selection. Otherwise each
        /// item's member value is compared as a string: SelectedValue 5 selects the item whose
        /// field reads "5", and no match sets SelectedItem to null. SingleOrDefault throws when two
        /// items give the same string.
        /// </summary>
        private void SetSelectionFromValue()
        {
            string value = SelectedValue.ToStringE((-9999999));

            if (value == "-9999999") return;

            var items = ConvertItemsSource();

            if (items != null && items.Count > 0 && value != null)
            {
                var item = items.Where(i => GetMemberValue(i).ToStringE() == value).SingleOrDefault();

                _Selection = item;
                SelectedItem = item;
            }
        }

        /// <summary>
        /// Copies ItemsSource into a new list on every call so LINQ can run over it; returns null
        /// when there is no ItemsSource.
        /// </summary>
        public IList<object> ConvertItemsSource()
        {
            if (ItemsSource != null)
            {
                List<object> items = new List<object>();
                foreach (object s in ItemsSource)
                {
                    items.Add(s);
                }
                return items;
            }

            return null;
        }

        /// <summary>
        /// Returns null when SelectedValueMemberPath is empty; otherwise reads that field with null
        /// passed as the default.
        /// </summary>
        private object GetMemberValue(object item)
        {
            if (!string.IsNullOrEmpty(SelectedValueMemberPath))
            {
                return item.GetFieldValue(SelectedValueMemberPath, null);
            }
            return null;
        }

        /// <summary>
        /// On focus the background comes from Comman.BackGroundColor and the text turns green.
        /// OnLostFocus restores a white background but leaves the foreground as it is.
        /// </summary>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            Background = new SolidColorBrush(Comman.BackGroundColor);
            Foreground = new SolidColorBrush(Colors.Green);
            base.OnGotFocus(e);
        }

        /// <summary>
        /// Closes the drop-down and fills in a default ValidationMessage when none is set. For a
        /// box that is not required, whitespace-only text such as the placeholder ends the method
        /// here. With IsValidate set and nothing selected, the text is cleared. Otherwise a
        /// selected item is kept in SelectObject. Both early returns skip base.OnLostFocus.
        /// </summary>
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            Background = new SolidColorBrush(Colors.White);
            IsDropDownOpen = false;
            if (!this.ValidationMessage.HasValue())
            {
                this.ValidationMessage = "Select An Item From the List";
            }
            if (IsRequired)
            {
            }
            else
            {
                if (Text.HasValue())
                {
                    if (Text.Trim() == "")
                    {
                        return;
                    }
                }
            }

            if (IsValidate)
            {
                if (SelectedItem == null)
                {
                    Text = "";
                    return;
                }
            }

            if (SelectedItem != null) SelectObject = SelectedItem;

            base.OnLostFocus(e);
        }

        /// <summary>
        /// Unloading sets the held references and the parameter list to null. AddSpPara rebuilds
        /// the list if the control is used again, while GetEntity stays null until then.
        /// </summary>
        private void AutoCompleteBox_Unloaded(object sender, RoutedEventArgs e)
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {

            ProgressBarPointer = null;
            SelectObject = null;
            ProgressBarPointer = null;

            ObjE = null;

            GC.SuppressFinalize(this);

            GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        ~AutoCompleteBox()
        {
            Dispose(false);
        }

        /// <summary>
        /// Values for FilterOn. Contains matches anywhere in the item text, StartsWith only at its
        /// beginning; both ignore case.
        /// </summary>
        public enum CustomFilterMode
        {
            Contains,
            StartsWith
        }
    }
}
