/*
 * A WPF dialog that edits the report setup record held in eProjectLib.ResourceEntity.ReportSetup,
 * binding its fields through DataContext. On load it reads the image path and ReportId from that
 * object, sets the tab order and only then wires the button handlers. Save uploads the three image
 * controls through the receiver service, then writes the LayoutRoot fields to the ReportSetup
 * table keyed on ReportId. Close and the Close button set DialogResult and tear down handlers and
 * children.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using eProjectLib;
using TalmeRix;
using SL_EAL;
using alleVel;

namespace Concept.UserForm
{
    /// <summary>
    /// Interaction logic for frmReportSetup.xaml
    /// </summary>
    public partial class frmReportSetup : TalmeRix.UserControl
    {
        public frmReportSetup()
        {
            InitializeComponent();
            this.State = PageOn.AddState;
            this.Loaded += new RoutedEventHandler(frmReportSetup_Loaded);
        }

        /// <summary>
        /// Removes the same handlers Loaded adds, so a later Loaded cannot stack duplicate Click
        /// handlers.
        /// </summary>
        private void _DestroyEvents()
        {
            btnClose.Click -= new RoutedEventHandler(btnClose_Click);
            btnSave.Click -= new RoutedEventHandler(btnSave_Click);
            this.Loaded -= new RoutedEventHandler(frmReportSetup_Loaded);
        }

        void Close()
        {
            _DestroyEvents();
            // Resets the bound controls before the children are removed, while they are still
            // reachable through LayoutRoot.
            eComman.ResetForm(true, LayoutRoot);
            LayoutRoot.Children.Clear();
        }

        void frmReportSetup_Loaded(object sender, RoutedEventArgs e)
        {
            this.Title = "Company Info";
            ucWebCaputre.ColumnName = "ImagePath";

            // The record may be absent; then AddEdit and the image value are left as they were.
            MyDataObject s = eProjectLib.ResourceEntity.ReportSetup as MyDataObject;
            if (s != null)
            {
                ucWebCaputre.ColumnValue = SelfDataObject.GetFieldValue(s, ucWebCaputre.ColumnName, "").ToString();
                // int.Parse throws if ReportId is missing or not an integer.
                this.AddEdit = int.Parse(SelfDataObject.GetFieldValue(s, "ReportId").ToString());
            }
            TabSet();
            this.DataContext = eProjectLib.ResourceEntity.ReportSetup;
            btnClose.Click += new RoutedEventHandler(btnClose_Click);
            btnSave.Click += new RoutedEventHandler(btnSave_Click);
            txtCompanyName.Focus();
        }

        void TabSet()
        {
            // Numbers the fourteen controls 0 to 13 in screen order, from the logo capture through
            // the Close button.
            int TabIndexCounter = 0;

            ucWebCaputre.TabIndex = TabIndexCounter++;
            txtCompanyName.TabIndex = TabIndexCounter++;
            txtLine1.TabIndex = TabIndexCounter++;
            txtLine2.TabIndex = TabIndexCounter++;
            txtCity.TabIndex = TabIndexCounter++;
            txtZipCode.TabIndex = TabIndexCounter++;
            txtPhone.TabIndex = TabIndexCounter++;
            txtContcact2.TabIndex = TabIndexCounter++;
            txtEmail.TabIndex = TabIndexCounter++;
            txtWebsite.TabIndex = TabIndexCounter++;
            ucWebHeader.TabIndex = TabIndexCounter++;
            ucWebFooter.TabIndex = TabIndexCounter++;
            btnSave.TabIndex = TabIndexCounter++;
            btnClose.TabIndex = TabIndexCounter++;
        }

        void btnSave_Click(object sender, RoutedEventArgs e)
        {
            List<EAL> lstEALCol = new List<EAL>();
            TalmeRix.Receiver.Service svc = new TalmeRix.Receiver.Service();
            // Each image control is replaced by the one SaveImage returns, before AdoSave reads
            // LayoutRoot.
            ucWebHeader = svc.SaveImage(ucWebHeader);
            ucWebFooter = svc.SaveImage(ucWebFooter);
            ucWebCaputre = svc.SaveImage(ucWebCaputre);

            eDAL objeDAL = new eDAL();
            int nCompId = 0;
            nCompId = objeDAL.ExecuteScalarWithSql("Select top 1 ReportId From ReportSetup Order By ReportId desc", new List<EAL>()).ToInt();

            // AddEdit is passed as a string key, so the row is matched on the ReportId read at
            // load.
            TalmeRix.Receiver.WorkCompleted complete = Concept.Code.AdoSave.Save(this, "", "ReportSetup", QueryFormat.Normal, new EAL("ReportId", AddEdit.ToStringE(), EntityDataType.String), lstEALCol, LayoutRoot);
            // The dialog stays open when the save reports an error.
            if (!complete.HasError)
            {
                this.DataChanged = true;
                new eResourceEntity(true);
                this.DialogResult = true;
            }
        }

        void CallBackFromSave(object ob)
        {
            new eResourceEntity().LoadReportSetup();
            this.DialogResult = true;
        }

        /// <summary>
        /// DialogResult is set before Close unhooks events and clears the layout.
        /// </summary>
        void btnClose_Click(object sender, RoutedEventArgs e)
        {
           this.DialogResult = true;
            Close();
        }

    }
}
