/*
 * Lists paper templates fetched from a service and opens a paper-generation window for the one the
 * user picks. On load it sets the New/Edit/Delete visibility from CurrentSelectionOf and the OK
 * caption from IsManualGenerate. It then calls LoadData, which builds the service parameters, sets
 * the list's item template and fills the list asynchronously when the service completes. New, Edit
 * and Delete act on templates and then reload the list. Double-click, Enter and the OK button all
 * go through OkButton, which opens the automatic or the manual generation form and closes this
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml;
using SL_EAL;
using System.IO.IsolatedStorage;
using TalmeRix.Receiver;
using TalmeRix;
using MyControls;
using Microsoft.Windows.Controls;
using Concept.Code;

namespace Concept
{
    public partial class frmSelection : TalmeRix.ChildWindow
    {
        bool Hide = false;
        public int Vch_id = 0;
        /// <summary>
        /// Incremented at the start of each LoadData call, so it counts the initial load plus every
        /// reload.
        /// </summary>
        int Count = 0;
        /// <summary>
        /// Set only by the three-argument constructor; it stays null otherwise.
        /// </summary>
        Dictionary<string ,object> GetReportPara = null;
        /// <summary>
        /// Set by the two- and three-argument constructors; the one-argument constructor leaves it
        /// null.
        /// </summary>
        private string PageName { get; set; }

        #region Enum Class
        public enum SelectionOf
        {
            TemplateMaster,
        }
        #endregion

        #region Public Propert Class

        /// <summary>
        /// Chooses both the button visibility in the Loaded handler and the query branch in
        /// LoadData.
        /// </summary>
        public SelectionOf CurrentSelectionOf { get; set; }
        public object ReturnSelectedObject { get; set; }
        public object ReturnSelectedObject2 { get; set; }
        /// <summary>
        /// LoadData sets this to "TemplateId" for the TemplateMaster case.
        /// </summary>
        public string ReturnColumn { get; set; }
        public string ReturnColumn2 { get; set; }
        public object ReturnMyDataObject { get; set; }
        /// <summary>
        /// Read in the Loaded handler and in OkButton, so set it before the window loads. False
        /// gives the "Auto Generate" caption and frmPaperGenrate; true gives "Manual Generate" and
        /// frmManualPaper.
        /// </summary>
        public bool IsManualGenerate { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Each constructor calls InitializeComponent first so the controls exist. Each then sets a
        /// 550 by 500 size and defers data loading to Loaded.
        /// </summary>
        public frmSelection(SelectionOf eCurrentSelection)
        {
            this.InitializeComponent();
            CurrentSelectionOf = eCurrentSelection;
            this.SetSize(550, 500);
            Loaded += new RoutedEventHandler(frmSelection_Loaded);
        }
        public frmSelection(SelectionOf eCurrentSelection, String _Para)
        {
            this.InitializeComponent();
            PageName = _Para;
            CurrentSelectionOf = eCurrentSelection;
            this.SetSize(550, 500);
            Loaded += new RoutedEventHandler(frmSelection_Loaded);
        }
        public frmSelection(SelectionOf eCurrentSelection, String _Para, Dictionary<string, object> Para)
        {
            this.InitializeComponent();
            PageName = _Para;
            this.GetReportPara = Para;
            CurrentSelectionOf = eCurrentSelection;
            this.SetSize(550, 500);
            Loaded += new RoutedEventHandler(frmSelection_Loaded);
        }
        #endregion

        #region Form Load Events
        void frmSelection_Loaded(object sender, RoutedEventArgs e)
        {
            if (CurrentSelectionOf == SelectionOf.TemplateMaster)
            {
                btnNew.Visibility = btnEdit.Visibility = btnDelete.Visibility = Visibility.Visible;
            }
            else
            {
                btnNew.Visibility = btnEdit.Visibility = btnDelete.Visibility = Visibility.Collapsed;
            }
            // The caption here must match the branch that OkButton later takes on the same flag.
            if( !IsManualGenerate)
                OKButton.Content="Auto Generate";
            else
                OKButton.Content = "Manual Generate";

            LoadData();
            // Double-click, and the Enter key wired in DefineEvents, both lead to OkButton.
            dlistSearch.DoubleClick += new EventHandler<DataEventArgs>(dlistSearch_DoubleClick);
            DefineEvents();
        }

        void dlistSearch_DoubleClick(object sender, DataEventArgs e)
        {
            OkButton();
        }

        private void DefineEvents()
        {
            this.KeyDown += new System.Windows.Input.KeyEventHandler(frmSelection_KeyDown);
            dlistSearch.EnterKeyFun = new TalmeRix.ListBox.EnterKeyCall(OkButton);
            btnNew.Click += new RoutedEventHandler(btnNew_Click);
            btnEdit.Click += new RoutedEventHandler(btnEdit_Click);
            btnDelete.Click += new RoutedEventHandler(btnDelete_Click);
        }

        void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            // The dialog defaults to No, so a stray Enter does not delete.
            MessageBoxResult result = Microsoft.Windows.Controls.MessageBox.Show("Want To Delete This Item,Once it Deleted it can't retrive back", "Warning", MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No);
            if (result == MessageBoxResult.Yes)
            {
                // Deletion needs both a Yes answer and a selected row. The list below is reloaded
                // whatever the answer.
                if (dlistSearch.SelectedItem != null)
                {
                    MyPage Pg1 = new MyPage("TemplateMaster");
                    Pg1.Delete(dlistSearch.SelectedItem);
                }
            }
            LoadData();
        }

        void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            // Opens the template form in alter mode on the current row. Closing that window
            // reloads the list so any edits show up.
            UserForm.frmPaperTemplate frmPp = new UserForm.frmPaperTemplate(dlistSearch.SelectedItem, PageOn.AlterForm, "");
            UserForm.frmWindow win = new UserForm.frmWindow(frmPp);
            win.Closed += delegate
            {
                LoadData();
            };
                
            win.Show();
        }

        void btnNew_Click(object sender, RoutedEventArgs e)
        {
            // Passing null with AddNew opens an empty template form. The list reloads when that
            // window closes, so the new template appears.
            UserForm.frmPaperTemplate frmPp = new UserForm.frmPaperTemplate(null, PageOn.AddNew, "");
            UserForm.frmWindow win = new UserForm.frmWindow(frmPp);
            win.Closed += delegate
            {
                LoadData();
            };            
            win.Show();
        }

        #endregion

        #region Defination Zone
        void frmSelection_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {

        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel sets DialogResult to true, the same value OkButton sets on success.
            this.DialogResult = true;
        }
        #endregion

        #region Load Data
        private void LoadData()
        {
             Count++;
            List<EAL> _param = new List<EAL>();
            QueryFormat qry = QueryFormat.SelectCase;
            string SPName = "";
            string CountSPName = "";
            switch (CurrentSelectionOf)
            {
                case SelectionOf.TemplateMaster:
                    {
                        // A close button and the "Select Paper Style" title are set on every
                        // reload, not just the first.
                        this.HasCloseButton = true;
                        SetCustomTitle("Select Paper Style", ChildWindowIcon.Gear);
                        _param.Clear();
                        // The list is cleared first so a reload sends only this one parameter to
                        // the "ExecuteData" call below.
                        _param.Add(new EAL("PageName", "SelectTemplateMaster"));
                        SPName = "ExecuteData";
                        // Each row shows its TemplateName field through the large-font template
                        // built by CellTemplateGuj.
                        dlistSearch.ItemTemplate = CellTemplateGuj("TemplateName");                        
                        ReturnColumn = "TemplateId";
                    }
                    break;
                default:
                    break;
            }
            Service Svc = new Service();
            // The handler is attached before ExecuteDataSet starts the request, so completion
            // cannot be missed.
            Svc.Completed += delegate(object sender, WorkCompleted e)
            {
                // Rows are only assigned when there is no error and at least a first row.
                // Otherwise the list keeps whatever it showed before.
                if (!e.HasError && e.ResultFirstRow != null)
                {
                    ListCollectionView Pcv = e.Result as ListCollectionView;
                    this.Activate();
                    // BeginInvoke queues the update on the UI dispatcher. Selecting index 0 lets
                    // Enter or OK act at once on the first template.
                    this.Dispatcher.BeginInvoke(new Action(delegate
                    {

                        dlistSearch.ItemsSource = Pcv;
                        dlistSearch.Focus();
                        dlistSearch.SelectedIndex = 0;
                    }));
                   
                }
            };
            Svc.ExecuteDataSet(_param, SPName, qry);

        }

        /// <summary>
        /// Builds a one-TextBlock template from a XAML string. Bind1 is spliced in verbatim, so
        /// "TemplateName" yields {Binding TemplateName}, and the name must be a valid property
        /// path.
        /// </summary>
        private DataTemplate GetDataTemplate(String Bind1)
        {
            string Str = "<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'>" +
             @"<StackPanel><TextBlock Text=""{Binding " + Bind1 + @"}""/></StackPanel></DataTemplate>";
            StringReader stringReader = new StringReader(Str);
            XmlReader xmlReader = XmlReader.Create(stringReader);
            return (DataTemplate)System.Windows.Markup.XamlReader.Load(xmlReader);
        }

        /// <summary>
        /// Works the same way as GetDataTemplate, but renders 18-point text, 20 high, with a 4-unit
        /// margin and a TwoWay binding on DisplayName.
        /// </summary>
        private DataTemplate CellTemplateGuj(string DisplayName)
        {
            var _Template = "<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' > " +
                          " <DataTemplate.Resources> " +
                          " </DataTemplate.Resources> " +
                          " <TextBlock Height=\"20\" FontSize = \"18\" Text=\"{Binding " + DisplayName + @", Mode=TwoWay}"" "+
                          "  VerticalAlignment=\"Center\" "+
                          "  Margin=\"4\" />    </DataTemplate>";

            StringReader stringReader = new StringReader(_Template);
            XmlReader xmlReader = XmlReader.Create(stringReader);
            return (DataTemplate)System.Windows.Markup.XamlReader.Load(xmlReader);
        }
        #endregion

        #region Ok Button Click Method
        private void OkButton()
        {
            {
                // Only MyDataObject rows proceed; a missing selection or any other item type falls
                // to the message below.
                MyDataObject Svl = dlistSearch.SelectedItem as MyDataObject;
                if (Svl != null)
                {
                    if (!IsManualGenerate)
                    {
                        UserForm.frmPaperGenrate frm = new UserForm.frmPaperGenrate();
                        // ChapterId is passed as text while TemplateId goes through ToInt. Both
                        // fields must exist on the row returned by the template query.
                        frm.SelectedChapter = SelfDataObject.GetFieldValue(Svl, "ChapterId").ToString();
                        frm.TemplateId = SelfDataObject.GetFieldValue(Svl, "TemplateId").ToInt();
                        UserForm.frmWindow win = new UserForm.frmWindow(frm);
                        win.Show();
                        win.Closed += delegate(object s1, EventArgs e1) { };
                    } else
                    {
                        UserForm.frmManualPaper frm = new UserForm.frmManualPaper();
                        frm.SelectedChapter = SelfDataObject.GetFieldValue(Svl, "ChapterId").ToString();
                        frm.SelectedTemplateId = SelfDataObject.GetFieldValue(Svl, "TemplateId").ToInt();
                        // The manual form uses the two-argument frmWindow constructor with true,
                        // unlike the automatic branch.
                        UserForm.frmWindow win = new UserForm.frmWindow(frm, true);
                        win.Show();
                        win.Closed += delegate(object s1, EventArgs e1) { };
                    }
                    // The selection dialog closes right after the generation window is shown.
                    DialogResult = true;
                }
                else
                {
                    System.Windows.MessageBox.Show("Select an Item From the List");
                }
            }
    }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            OkButton();
        }
    #endregion
        private void Print(ListCollectionView Pcv)
        {
            // Creates a footer and attaches LayoutRoot to it as its DataGrid.
            eFooter footer = new eFooter();
            footer.DataGrid = LayoutRoot;
        }
    }
}
