/*
 * A combo box that fills itself from a server stored-procedure call, picked by the AutoSetForBind
 * key, when it loads, on F5 or on ReBindAuto. Loaded wires the pieces in this order: a LostFocus
 * handler that turns typed text into a selection, an optional Gujarati style, a first BindAuto,
 * then the key handler. BindAuto resets the shared stored-procedure parameters and picks the
 * query, value member and display member for the key. It then picks an item template from
 * LanguageName and starts an asynchronous Service call. When that call completes, ItemsSource is
 * set and StoreSelectedValue is applied again.
 */
namespace Concept
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using Microsoft.Windows.Controls;
    using System;
    using System.Windows.Controls.Primitives;
    using System.Collections.Generic;
    using System.Collections;
    using System.Xml;
    using System.Windows.Input;
    using System.Reflection;
    using System.IO;
    using System.Windows.Markup;
    using System.Windows.Media;
    using TalmeRix.Receiver;
    using System.Linq;
    using System.Data;
    using SL_EAL;
    using Telerik.Windows.Controls.ComboBox;
    using TalmeRix;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Data;
    using System.Runtime.CompilerServices;

    public class AutoComboBox : TComboBox
    {
        public AutoComboBox()
        {
            IsRequired = false;
            IsValidate = false;
            // The work waits for Loaded rather than running here, so properties set in markup,
            // such as AutoSetForBind and LanguageName, are already assigned when BindAuto reads
            // them.
            this.Loaded += new RoutedEventHandler(AutoDataBox_Loaded);
        }

        void AutoDataBox_Loaded(object sender, RoutedEventArgs e)
        {

            // Only attaches the LostFocus handler; no matching happens at this point.
            RoleOperation();
            if (IsForGuj)
            {
                // Replaces the whole Style with the application resource "AutoFontGuj"; the "as"
                // cast yields null if that resource is not a Style.
                this.Style = Application.Current.Resources["AutoFontGuj"] as Style;
            }

            BindAuto();

            this.KeyDown += new KeyEventHandler(AutoDataBox_KeyDown);
            this.TabIndex = this.TabIndex;

        }

        /// <summary>
        /// Gets or sets the PageNM.
        /// </summary>
        /// <value>The PageNM value.</value>
        public string PageNM { get; set; }

        /// <summary>
        /// Gets or sets the Chapters.
        /// </summary>
        /// <value>The Chapters value.</value>
        public string Chapters { get; set; }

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

        private bool _IsForGuj = false;
        public bool IsForGuj
        {
            get { return _IsForGuj; }
            set { _IsForGuj = value; }
        }

        private string _LangName = "English";
        public string LanguageName
        { 
            get { return _LangName; } 
            set { _LangName = value; } 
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
        /// Write-only; stores the lower-cased, trimmed enum name in AutoSetForBind, so
        /// LocationMaster becomes "locationmaster".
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

        /// <summary>
        /// BindAuto reads AutoSetForBind, PageNM, Chapters, ExtraId and LanguageName on every call,
        /// so calling this after changing them reloads the items with the new settings.
        /// </summary>
        public void ReBindAuto()
        {
            BindAuto();
        }

        /// <summary>
        /// Used only by OpenParentDataGird to put a grid row and column back into edit mode.
        /// </summary>
        public TDataGrid ParentDataGrid;
        public Telerik.Windows.Controls.GridViewColumn ParentDataGridCurrentColumn;


        private object AutoObj = null;

        private void OpenForModify()
        {
        }

        /// <summary>
        /// Builds the template from XAML text and parses it with XamlReader. DisplayName is spliced
        /// into the Binding, so it must be a property path of the items. The font is declared as a
        /// resource inside the template itself, size 18.
        /// </summary>
        DataTemplate CellTemplateGuj(string DisplayName)
        {
            string str =
                         "<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' >" +
                         "  <DataTemplate.Resources> <FontFamily x:Key=\"NKFonts\">/Fonts/#NILKANTH</FontFamily> </DataTemplate.Resources> " +
                         " <TextBlock Height=\"20\" FontSize = \"18\" Text=\"{Binding " + DisplayName + ", Mode=TwoWay}\"   VerticalAlignment=\"Center\"   Margin=\"4\" FontFamily=\"{StaticResource NKFonts}\" />   " +
                         " </DataTemplate>";

            StringReader stringReader = new StringReader(str);
            XmlReader xmlReader = XmlReader.Create(stringReader);
            return (DataTemplate)XamlReader.Load(xmlReader);
        }

        /// <summary>
        /// Same shape as CellTemplateGuj; only the font family and the size of 15 differ.
        /// </summary>
        DataTemplate CellTemplateHindi(string DisplayName)
        {
            string str =
                         "<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' >" +
                         "  <DataTemplate.Resources> <FontFamily x:Key=\"NKFonts\">/Fonts/#Hindi Saral-1</FontFamily> </DataTemplate.Resources> " +
                         " <TextBlock Height=\"20\" FontSize = \"15\" Text=\"{Binding " + DisplayName + ", Mode=TwoWay}\"   VerticalAlignment=\"Center\"   Margin=\"4\" FontFamily=\"{StaticResource NKFonts}\" />   " +
                         " </DataTemplate>";

            StringReader stringReader = new StringReader(str);
            XmlReader xmlReader = XmlReader.Create(stringReader);
            return (DataTemplate)XamlReader.Load(xmlReader);
        }

        /// <summary>
        /// F5 reloads the items and F2 goes to the add path. F3 goes to edit when an item is
        /// selected and to modify otherwise. F3 and F4 are marked handled so the base control does
        /// not also act on them.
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
        /// Copies the non-generic ItemsSource into a List so LINQ can be run over it; returns null
        /// when there is no ItemsSource. The copy reflects the items at the moment of the call.
        /// </summary>
        private IList<object> ConvertItemsSource()
        {
            if (this.ItemsSource != null)
            {
                List<object> convertedList = new List<object>();
                foreach (var item in this.ItemsSource)
                {
                    convertedList.Add(item);
                }

                return convertedList;
            }
            return null;
        }

        /// <summary>
        /// Reads, by reflection, the public property named by ValueMemberPath on the item's runtime
        /// type; returns null when ValueMemberPath is empty.
        /// </summary>
        private object GetMemberItem(object item)
        {
            if (!string.IsNullOrEmpty(this.ValueMemberPath))
            {
                var p = item.GetType().GetProperty(this.ValueMemberPath);

                return p.GetValue(item, null);
            }
            return null;
        }

        /// <summary>
        /// The grid is focused, its row and column are set, and then BeginEdit runs. Focus then
        /// returns to this box, moves on to the next element, and the dropdown is opened.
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
            this.IsDropDownOpen = true;
        }



        private void RoleOperation()
        {
            this.LostFocus += (sender, e) =>
            {
                // With null Text the current selection is left as it is.
                if (this.Text == null)
                    return;
                if (Convert.ToString(this.Text).Trim() == "")
                {
                    // Blank or whitespace-only text clears the selection.
                    this.SelectedItem = null;
                }
                else
                {
                    // Typed text is looked up only when SelectedItem is not a MyDataObject, which
                    // includes when it is null.
                    var selItm = this.SelectedItem as SL_EAL.MyDataObject;
                    if (selItm == null)
                    {
                        if (this.ItemsSource != null)
                        {
                            // Case-insensitive match of the trimmed text against each item's value
                            // at ValueMemberPath, and the first match wins. For example, Text "
                            // Maths " matches a value "maths", but the item's value itself is not
                            // trimmed.
                            var searchItem = this.ConvertItemsSource().
                                Where(ab => SelfDataObject.GetFieldValue(ab,this.ValueMemberPath, "").ToString().ToLower() == this.Text.Trim().ToLower()).FirstOrDefault();
                            if (searchItem != null)
                                this.SelectedItem = searchItem;

                        }
                        // Runs whenever nothing is selected after the lookup, including when
                        // ItemsSource is null.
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
            UserForm.frmWindow SvWb = new UserForm.frmWindow();
        }

        /// <summary>
        /// Parameters are registered first, then the key sets the query parameters and member
        /// paths. The templates follow, and the asynchronous call comes last. Only the four listed
        /// keys lead to a server call.
        /// </summary>
        public void BindAuto()
        {
            List<EAL> LstEAL = new List<EAL>();

            // Clears parameters left from a previous call, so rebinding does not pile up
            // duplicates.
            RemoveAllSpPara();

            AddSpPara("T", true, EntityDataType.Boolean);
            AddSpPara("F", false, EntityDataType.Boolean);

            AddSpPara("ExtraId", ExtraId, EntityDataType.Int);

            // Taken from ResourceEntity.LanguageName, not from this control's LanguageName, which
            // chooses the templates below.
            AddSpPara("LanguageName", ResourceEntity.LanguageName);

            SetQuery("MyQuery", QueryFormat.NameOfQuery);

            bool isHaveOnServer = false;


            AutoObj = new AutoDataBoxDyna().SetupOf(AutoSetForBind);
            string DisplyMemberPath = "";

            // Both are cleared so that a rebind starts from neither; exactly one of them is set
            // again below.
            this.ItemTemplate = null;
            this.DisplayMemberPath = null;

            // Keys are compared case-sensitively. A key that matches no case leaves isHaveOnServer
            // false and the display path empty, so no query runs and the existing ItemsSource
            // stays.
            switch (AutoSetForBind)
            {
                case "StandardMaster":
                    AddSpPara("QueryName", "StandardMaster");
                    AddSpPara("BindName", "StandardMaster");
            

                    this.SelectedValueMemberPath = "StandardId";
                    isHaveOnServer = true;
                    DisplyMemberPath = "StandardName";
                    break;

                    case "SubjectMaster":
                    AddSpPara("QueryName", "SubjectMaster");
                    AddSpPara("BindName", "SubjectMaster");


                    this.SelectedValueMemberPath = "SubjectId";
                    isHaveOnServer = true;
                    DisplyMemberPath = "SubjectName";
                    break;

                    case "ChapterMaster":
                    AddSpPara("QueryName", "ChapterMaster");
                    AddSpPara("BindName", "ChapterMaster");


                    this.SelectedValueMemberPath = "ChapterId";
                    isHaveOnServer = true;
                    DisplyMemberPath = "ChapterName";
                    break;

                case "QTypeMaster":
                    AddSpPara("QueryName", "QTypeMaster");
                    AddSpPara("BindName", "QTypeMaster");

                    // The Chapters and PageName parameters are added only for the page named
                    // "ManualPaperGenrate".
                    if (SL_EAL.Extensions.ToStringE(this.PageNM) == "ManualPaperGenrate")
                    {
                        AddSpPara("Chapters", this.Chapters);
                        AddSpPara("PageName", SL_EAL.Extensions.ToStringE(this.PageNM));
                    }

                    this.SelectedValueMemberPath = "QTypeId";
                    isHaveOnServer = true;
                    DisplyMemberPath = "QTypeName";
                    break;

                    
            }


            // Gujarati, and then Hindi or Sanskrit, get a font template on both the dropdown items
            // and the selection box; any other language uses the plain DisplayMemberPath.
            if (this.LanguageName == "Gujarati")
            {
                this.ItemTemplate = this.CellTemplateGuj(DisplyMemberPath);

                this.SelectionBoxTemplate = this.CellTemplateGuj(DisplyMemberPath);
            }
            else  if (this.LanguageName.In(new [] { "Hindi", "Sanskrit" }))
            {
                this.ItemTemplate = this.CellTemplateHindi(DisplyMemberPath);
                this.SelectionBoxTemplate = this.CellTemplateHindi(DisplyMemberPath);
            }
            else
                this.DisplayMemberPath = DisplyMemberPath;




            if (isHaveOnServer)
            {
                var svc = new Service();

                
                // Attached before ExecuteDataSet starts the call. On error nothing changes, and a
                // result that is not a ListCollectionView sets ItemsSource to null.
                svc.Completed +=(sender, e)=>
                {
                    {
                        if (!e.HasError)
                        {
                            var data = (e.Result as ListCollectionView);
                            this.ItemsSource = data;

                            // Because the new ItemsSource replaces the items, a stored value is
                            // applied again once they are in place; 0 counts as no stored
                            // selection.
                            if (StoreSelectedValue.HasValue() && StoreSelectedValue != 0)
                            {
                                this.SelectedValue = this.StoreSelectedValue;
                            }
                        }
                    }

                    
                };
                // Null is passed when no parameter entity exists.
                if (this.GetEntityOfSpPara() != null)
                    svc.ExecuteDataSet(this.GetEntityOfSpPara().ToList(), this.Query, QueryFormat.Procedure);
                else
                    svc.ExecuteDataSet(null, this.Query, QueryFormat.Procedure);

            }
        }
    }
}
