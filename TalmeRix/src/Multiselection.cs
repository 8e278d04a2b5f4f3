/*
 * Configures a Telerik auto-complete box for picking several items. Setting ColumnName makes one
 * property the search path, the display path and the text of the chip and drop-down templates. Tab
 * without modifiers can jump to a chosen element, and Enter is marked handled before the base
 * control sees it.
 */
using Telerik.Windows.Controls;
using System.Windows;
using Telerik.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Controls;
using Telerik.Windows.Controls.AutoCompleteBox;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Input;
using System.Xml;
using System.IO;
namespace TalmeRix
{
    public class Multiselection:RadAutoCompleteBox
    {
      
        private string _ColumnName;
        public string ColumnName
        {
            get { return _ColumnName; }
            set 
            { 
                _ColumnName = value;
                // ColumnName sets both search and display to one property, so items are found and
                // shown by the same field.
                base.TextSearchPath = _ColumnName;
                base.DisplayMemberPath = _ColumnName;
                base.BoxesItemTemplate=AddTemplate(ColumnName);
                base.DropDownItemTemplate = AddTemplate(ColumnName);
            }
        }

        /// <summary>
        /// The binding name is written straight into the XAML text, so it must be a valid binding
        /// path. MoreBindingNames is accepted but not read. A new template is parsed on each call.
        /// </summary>
        private DataTemplate AddTemplate(string bindingName, params string[] MoreBindingNames)
        {            
            string strXamlTemplate = "";

            strXamlTemplate = "<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'" +
                              ">" +
                              " <StackPanel Orientation=\"Horizontal\">";
            strXamlTemplate += "<TextBlock Margin=\"2\"  Foreground=\"Black\" TextWrapping=\"WrapWithOverflow\" Text=\"{Binding " + bindingName + "}\"  />";
            strXamlTemplate += "</StackPanel></DataTemplate>";
            StringReader stringReader = new StringReader(strXamlTemplate);
            XmlReader xmlReader = XmlReader.Create(stringReader);
            return XamlReader.Load(xmlReader) as DataTemplate;         
        }

        /// <summary>
        /// When this is null, Tab is left to the base control.
        /// </summary>
        public UIElement NextElement = null;

        public Multiselection()
            : base()
        {
            this.TextSearchMode = TextSearchMode.Contains;
            this.AutoCompleteMode = Telerik.Windows.Controls.Primitives.AutoCompleteMode.SuggestAppend;
            this.SelectionMode = Telerik.Windows.Controls.Primitives.AutoCompleteSelectionMode.Multiple;
            this.GotFocus += new RoutedEventHandler(Multiselection_GotFocus);
        }

        void Multiselection_GotFocus(object sender, RoutedEventArgs e)
        {
            object dd = (sender as RadAutoCompleteBox);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Tab && Keyboard.Modifiers == ModifierKeys.None)
            {
                if (NextElement != null)
                {
                    NextElement.Focus();
                    e.Handled = true;
                }
            }

            // Enter is marked handled but still passed to the base handler, which receives it with
            // Handled already true.
            if (e.Key == Key.Return)
                e.Handled = true;
            base.OnKeyDown(e);
        }   
     }
}
