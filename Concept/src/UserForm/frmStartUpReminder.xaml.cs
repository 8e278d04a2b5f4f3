/*
 * Shows a birthday reminder dialog whose grid gets seven fixed, one-way bound columns when the
 * control loads; the Close button ends it with DialogResult true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using TalmeRix;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using SL_EAL;

namespace Concept.UserForm
{
    public partial class frmStartUpReminder : TalmeRix.UserControl
    {

        /// <summary>
        /// Second name for IsForDuePayment; reading or writing either one gives the same value.
        /// </summary>
        public bool _IsForDuepayMennt
        {
            get { return IsForDuePayment; }
            set { IsForDuePayment = value; }
        }

        public bool IsForDuePayment = false;

        public frmStartUpReminder()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(frmStartUpReminder_Loaded);
        }

        void frmStartUpReminder_Loaded(object sender, RoutedEventArgs e)
        {
            this.State = TalmeRix.PageOn.BrowseState;
            LoadDataGrid();
            btnClose.Click += new RoutedEventHandler(btnClose_Click);
        }
        void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }


        public void LoadDataGrid()
        {
            // Sets the browse state and title again, so a caller that invokes this public method
            // directly also gets them.
            base.State = TalmeRix.PageOn.BrowseState;
            this.Title = "BirthDay Reminder";

            // Automatic columns are turned off so the grid shows only the columns added below.
            // Each is bound one-way to the named field under its header text. Apart from the
            // field, the header, the number and the data type, the arguments are identical across
            // all seven.
            this.dgGrid.AutoGenerateColumns = false;
            dgGrid.AddColumnsPara("BirthDay", "Birth Date", 30, SL_EAL.EntityDataType.DateTime, System.Windows.Data.BindingMode.OneWay, System.Windows.HorizontalAlignment.Left, false, "", false, 0, "English", false);
            dgGrid.AddColumnsPara("LastName", "Last Name", 30, SL_EAL.EntityDataType.Text, BindingMode.OneWay, System.Windows.HorizontalAlignment.Left, false, "", false, 0, "English", false);
            dgGrid.AddColumnsPara("FullName", "Full Name", 80, SL_EAL.EntityDataType.Text, BindingMode.OneWay, System.Windows.HorizontalAlignment.Left, false, "", false, 0, "English", false);
            dgGrid.AddColumnsPara("Gender", "Gender Name", 30, SL_EAL.EntityDataType.Text, BindingMode.OneWay, System.Windows.HorizontalAlignment.Left, false, "", false, 0, "English", false);
            dgGrid.AddColumnsPara("MaritalStatus", "Marial Status", 30, SL_EAL.EntityDataType.Text, BindingMode.OneWay, System.Windows.HorizontalAlignment.Left, false, "", false, 0, "English", false);
            dgGrid.AddColumnsPara("city", "City", 50, SL_EAL.EntityDataType.Text, BindingMode.OneWay, System.Windows.HorizontalAlignment.Left, false, "", false, 0, "English", false);
            dgGrid.AddColumnsPara("MobilePhone", "Mobile", 30, SL_EAL.EntityDataType.Text, BindingMode.OneWay, System.Windows.HorizontalAlignment.Left, false, "", false, 0, "English", false);
        }
    }
}
