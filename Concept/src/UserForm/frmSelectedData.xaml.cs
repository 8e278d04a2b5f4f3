/*
 * A pop-up that lists questions chosen elsewhere in a simple two-column grid and hands them back.
 * The caller fills SelectedData before the control loads, because the grid takes its items only in
 * the Loaded handler. Save wraps that same list in a ListCollectionView, stores it in ReturnData
 * and reports a true result.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Resources;
using System.CodeDom.Compiler;                      //CompilerParameters
using Microsoft.CSharp;                             //CSharpCodeProvider
using System.Collections.Generic;
using MyControls;
using TalmeRix;
using TalmeRix.Receiver;
using SL_EAL;
using ComUtility;
using Concept.Code;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;


using System.Windows.Data;

namespace Concept.UserForm
{
    public partial class frmSelectedData : TalmeRix.UserControl
    {
        private DataObject ObjDBakcup;

        public string SelectedChapter = "0";
        public int TemplateId = 0;
        public ListCollectionView ReturnData = null;
       
        /// <summary>
        /// A list assigned after Loaded is not shown in the grid, though Save still wraps and
        /// returns it.
        /// </summary>
        public List<object> SelectedData = new List<object>();
        public frmSelectedData()
        {
            InitializeComponent();
            State = PageOn.PopUpScreen;
            Loaded += new RoutedEventHandler(frmSelectedData_Loaded);
        }

        #region Events
        void _DestroyEvents()
        {
            Loaded -= new RoutedEventHandler(frmSelectedData_Loaded);
        }
        void Close()
        {
            _DestroyEvents();
            eComman.ResetForm(true, LayoutRoot);
            LayoutRoot.Children.Clear();
        }
        void frmSelectedData_Loaded(object sender, RoutedEventArgs e)
        {
            Title = "Selected Questions";
            dgSelectedQs.SimpleGrid = true;
            // One-way string columns show each item's TopicName and TopicDetail, headed Question
            // and Answer, each 250 wide.
            dgSelectedQs.AddColumnsPara("TopicName", "Question", 250, EntityDataType.String, System.Windows.Data.BindingMode.OneWay, HorizontalAlignment.Left, false, ""
                     , false, 0, "English", true);
            dgSelectedQs.AddColumnsPara("TopicDetail", "Answer", 250, EntityDataType.String, System.Windows.Data.BindingMode.OneWay, HorizontalAlignment.Left, false, ""
                     , false, 0, "English", true);
            if (SelectedData != null)
            {
                dgSelectedQs.ItemsSource = SelectedData;
            }

            // The Save handler is attached on load, while _DestroyEvents removes only the Loaded
            // handler.
            btnSave.Click += new RoutedEventHandler(btnSave_Click);
        }

        void btnSave_Click(object sender, RoutedEventArgs e)
        {
            ReturnData =new ListCollectionView(SelectedData);
            DialogResult = true;
        }
       
       
        #endregion
    }
}
