/*
 * Lets the user pick filters and a saved format for one of six asset reports, chosen by the page
 * name passed to the constructor, then opens the report in a new window. The constructor collapses
 * every filter panel and then re-shows only those the page uses, so a panel's visibility depends
 * on that order. On load the title is set, and the formats saved for the page are fetched into the
 * format box with the default first and selected. The button and key handlers are attached at the
 * same point. OK gathers the dates and filter ids into a shared dictionary and hands it, with the
 * page name and selected format, to a ReportFrame shown in rptReportWindow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using TalmeRix;
using Window = System.Windows.Window;
using System.Windows.Data;
using System.Windows.Controls.Primitives;
using Microsoft;
using Microsoft.Windows.Controls;
using SL_EAL;
using Concept.Report;

namespace Concept.UserForm
{
    public partial class frmReportSelection : TalmeRix.UserControl
    {

        /// <summary>
        /// Report parameters keyed by name: StartDate, EndDate, AssetTypeId, LocationId,
        /// ConditionId, DepId and RoomNo. The same instance is refilled on every OK and passed to
        /// each ReportFrame.
        /// </summary>
        private Dictionary<string, object> ObjD = new Dictionary<string, object>();
        private int Vch_id = 0;
        /// <summary>
        /// Page name from the constructor. It drives panel visibility, the title, the FormatMaster
        /// filter and which report branch runs.
        /// </summary>
        private string _CurrentPage;

        public frmReportSelection(string CurrentPage)
        {
            // Any exception during setup is swallowed, leaving the form in whatever state it had
            // reached.
            try
            {
                InitializeComponent();
                _CurrentPage = CurrentPage;
                // Collapsing first lets SetViewOnPage only switch panels on. Reversing the two
                // calls would hide the panels it had just shown.
                InvisibleAll();
                LoadDefaultData();
                SetViewOnPage();
                this.State = PageOn.BrowseState;
                this.Loaded += new RoutedEventHandler(frmReportSelection_Loaded);
            }
            catch (Exception)
            {
            }
        }

        private void InvisibleAll()
        {
            spDate.Visibility = Visibility.Collapsed;
            FromTo.Visibility = Visibility.Collapsed;
            spCondition.Visibility = Visibility.Collapsed;
            spDepMethod.Visibility = Visibility.Collapsed;
            spLocation.Visibility = Visibility.Collapsed;
            spType.Visibility = Visibility.Collapsed;
            spRoomNo.Visibility = Visibility.Collapsed;
        }

        private void InitilizeControls()
        {

        }

        /// <summary>
        /// Every listed page shows the format box and the condition, depreciation method, location
        /// and type panels. AuditRegister adds the date panel and PhVeriRegister adds the room
        /// number panel. An unlisted page name changes nothing here, so all panels collapsed by
        /// InvisibleAll stay hidden.
        /// </summary>
        private void SetViewOnPage()
        {
            switch (_CurrentPage)
            {
                case "AssetRegister":
                    cmbReportFormate.Visibility = Visibility.Visible;
                    spCondition.Visibility = Visibility.Visible;
                    spDepMethod.Visibility = Visibility.Visible;
                    spLocation.Visibility = Visibility.Visible;
                    spType.Visibility = Visibility.Visible;
                    break;
                case "Barcode":
                    cmbReportFormate.Visibility = Visibility.Visible;
                    spCondition.Visibility = Visibility.Visible;
                    spDepMethod.Visibility = Visibility.Visible;
                    spLocation.Visibility = Visibility.Visible;
                    spType.Visibility = Visibility.Visible;
                    break;
                case "AuditRegister":
                    cmbReportFormate.Visibility = Visibility.Visible;
                    spDate.Visibility = Visibility.Visible;
                    spCondition.Visibility = Visibility.Visible;
                    spDepMethod.Visibility = Visibility.Visible;
                    spLocation.Visibility = Visibility.Visible;
                    spType.Visibility = Visibility.Visible;
                    break;
                case "AssetStocksheet":
                    cmbReportFormate.Visibility = Visibility.Visible;
                    spCondition.Visibility = Visibility.Visible;
                    spDepMethod.Visibility = Visibility.Visible;
                    spLocation.Visibility = Visibility.Visible;
                    spType.Visibility = Visibility.Visible;
                    break;
                case "PhVeriRegister":
                    cmbReportFormate.Visibility = Visibility.Visible;
                    spCondition.Visibility = Visibility.Visible;
                    spDepMethod.Visibility = Visibility.Visible;
                    spLocation.Visibility = Visibility.Visible;
                    spType.Visibility = Visibility.Visible;
                    spRoomNo.Visibility = Visibility.Visible;
                    break;
                case "PhLinkRegister":
                    cmbReportFormate.Visibility = Visibility.Visible;
                    spCondition.Visibility = Visibility.Visible;
                    spDepMethod.Visibility = Visibility.Visible;
                    spLocation.Visibility = Visibility.Visible;
                    spType.Visibility = Visibility.Visible;
                    break;
            }
            // The default range runs from one month back up to today. AddMonths(-1) keeps the day
            // number unless the earlier month is shorter, so starting on the 31st with a 30-day
            // previous month gives the 30th.
            if (spDate.Visibility == Visibility.Visible)
            {
                DateTime Cur_Date = DateTime.Now.Date;
                DateTime To_Date = Cur_Date;
                datFrom.SelectedDate = Cur_Date.AddMonths(-1);
                datTo.SelectedDate = To_Date;
            }
        }

        private void LoadDefaultData()
        {

        }

        private void frmReportSelection_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Every known page sets its title and requests its formats. An unknown page leaves
                // both untouched but still gets its handlers wired below.
                switch (_CurrentPage)
                {
                    case "AssetRegister":
                        this.Title = "Asset Register";
                        this.LoadReportFormate();
                        break;
                    case "Barcode":
                        this.Title = "Barcode";
                        this.LoadReportFormate();
                        break;
                    case "AuditRegister":
                        this.Title = "Audit Register";
                        this.LoadReportFormate();
                        break;
                    case "AssetStocksheet":
                        this.Title = "Asset Stock Sheet";
                        this.LoadReportFormate();
                        break;
                    case "PhVeriRegister":
                        this.Title = "Physical Verification Register";
                        this.LoadReportFormate();
                        break;
                    case "PhLinkRegister":
                        this.Title = "Asset Linked Register";
                        this.LoadReportFormate();
                        break;
                }
                DifineEvents();
                if (cmbReportFormate.Visibility == Visibility.Visible)
                    cmbReportFormate.Focus();
            }
            catch (Exception)
            {
            }
        }

        private void LoadReportFormate()
        {
            TalmeRix.Receiver.Service sr = new TalmeRix.Receiver.Service();
            sr.Completed += new TalmeRix.Receiver.CompletedHandler(Sr_Completed);
            // Formats are filtered by the exact page name and sorted with IsDefault descending, so
            // a row marked default comes first.
            sr.ExecuteDataSet(null, "select * from FormatMaster where PageName = '" + _CurrentPage + "' order by IsDefault Desc", TalmeRix.QueryFormat.QueryString);
        }

        void Sr_Completed(object o, TalmeRix.Receiver.WorkCompleted e)
        {
            if (!e.HasError)
            {
                this.cmbReportFormate.ItemsSource = e.Result as ListCollectionView;
                // Index 0 is selected only when a first row exists. This picks the default format
                // when one is marked and leaves the box unselected when the page has no formats.
                if (e.ResultFirstRow != null)
                    this.cmbReportFormate.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Removes the Loaded, OK and Print handlers. Close calls it before the form's controls are
        /// reset and removed.
        /// </summary>
        private void _DestroyEvents()
        {
            this.Loaded -= new RoutedEventHandler(frmReportSelection_Loaded);
            OKButton.Click -= new RoutedEventHandler(OKButton_Click);
            btnPrint.Click -= new RoutedEventHandler(btnPrint_Click);
        }

        private void DifineEvents()
        {
            OKButton.Click += new RoutedEventHandler(OKButton_Click);
            btnPrint.Click += new RoutedEventHandler(btnPrint_Click);
            KeyDown += new KeyEventHandler(frmReportSelection_KeyDown);
        }

        private void frmReportSelection_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+O runs the same path as the OK button. OKButton_Click reads neither its sender
            // nor its arguments, so passing nulls is fine.
            if (e.Key == Key.O && Keyboard.Modifiers == ModifierKeys.Control)
            {
                OKButton_Click(null, null);
            }
        }

        /// <summary>
        /// Unhooks handlers, resets the controls under LayoutRoot through eComman.ResetForm, then
        /// removes them all from LayoutRoot.
        /// </summary>
        private void Close()
        {
            this._DestroyEvents();
            eComman.ResetForm(true, this.LayoutRoot);
            this.LayoutRoot.Children.Clear();
        }

        private void cmbDelete_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // Dates are written only when both pickers have a value, formatted as yyyy-MM-dd.
            // Because ObjD persists, a later OK with a cleared date still passes the earlier
            // StartDate and EndDate.
            if (datFrom.SelectedDate.HasValue && datTo.SelectedDate.HasValue)
            {
                ObjD["StartDate"] = datFrom.SelectedDate.Value.ToString("yyyy-MM-dd");
                ObjD["EndDate"] = datTo.SelectedDate.Value.ToString("yyyy-MM-dd");
            }
            // Each filter falls back to the text "0" when nothing is selected or the field is
            // missing, so no chosen location gives LocationId "0".
            ObjD["AssetTypeId"] = SelfDataObject.GetFieldValue(autoType.SelectedItem, "AssetTypeId", "0").ToStringE();
            ObjD["LocationId"] = SelfDataObject.GetFieldValue(autoLocation.SelectedItem, "LocationId", "0").ToStringE();
            ObjD["ConditionId"] = SelfDataObject.GetFieldValue(autoCondition.SelectedItem, "ConditionId", "0").ToStringE();
            ObjD["DepId"] = SelfDataObject.GetFieldValue(autoDepMethod.SelectedItem, "DepId", "0").ToStringE();
            // The room number is always sent, trimmed, even when its panel is hidden. An empty box
            // gives an empty string.
            ObjD["RoomNo"] = txtRoomNo.Text.Trim();
            // All six branches do the same work with their own variables. Each builds a
            // ReportFrame from ObjD, the page name and the selected format row, then shows it in a
            // non-modal rptReportWindow owned by the PlatForm window. An unlisted page opens
            // nothing.
            switch (_CurrentPage)
            {
                case "AssetRegister":
                    ReportFrame ReportFrm = new ReportFrame(ObjD, _CurrentPage, cmbReportFormate.SelectedItem);
                    rptReportWindow wn = new rptReportWindow(ReportFrm);
                    wn.Owner = (Window)this.PlatForm;
                    wn.Show();
                    break;
                case "Barcode":
                    ReportFrame ReportFrm1 = new ReportFrame(ObjD, _CurrentPage, cmbReportFormate.SelectedItem);
                    rptReportWindow wn1 = new rptReportWindow(ReportFrm1);
                    wn1.Owner = (Window)this.PlatForm;
                    wn1.Show();
                    break;
                case "AuditRegister":
                    ReportFrame ReportFrm2 = new ReportFrame(ObjD, _CurrentPage, cmbReportFormate.SelectedItem);
                    rptReportWindow wn2 = new rptReportWindow(ReportFrm2);
                    wn2.Owner = (Window)this.PlatForm;
                    wn2.Show();
                    break;
                case "AssetStocksheet":
                    ReportFrame ReportFrm3 = new ReportFrame(ObjD, _CurrentPage, cmbReportFormate.SelectedItem);
                    rptReportWindow wn3 = new rptReportWindow(ReportFrm3);
                    wn3.Owner = (Window)this.PlatForm;
                    wn3.Show();
                    break;
                case "PhVeriRegister":
                    ReportFrame ReportFrm4 = new ReportFrame(ObjD, _CurrentPage, cmbReportFormate.SelectedItem);
                    rptReportWindow wn4 = new rptReportWindow(ReportFrm4);
                    wn4.Owner = (Window)this.PlatForm;
                    wn4.Show();
                    break;
                case "PhLinkRegister":
                    ReportFrame ReportFrm5 = new ReportFrame(ObjD, _CurrentPage, cmbReportFormate.SelectedItem);
                    rptReportWindow wn5 = new rptReportWindow(ReportFrm5);
                    wn5.Owner = (Window)this.PlatForm;
                    wn5.Show();
                    break;
            }
        }

        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {

            // Only the "combination" case is listed and its body is empty, so Print takes no
            // action for any page.
            switch (_CurrentPage)
            {
                case "combination":
                    break;
            }
        }

        /// <summary>
        /// Reports false as the dialog result, then tears down handlers and controls through Close.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }
    }
}
