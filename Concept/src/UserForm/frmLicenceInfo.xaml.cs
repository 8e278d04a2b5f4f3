/*
 * Shows the licence details of the current client in a dialog. On load it builds a key string from
 * client and system data, then looks up the school row and the subject list for the client's code.
 * Once the school row arrives, it looks up that school's dealer. Each lookup creates its own
 * TalmeRix.Receiver.Service, attaches a Completed handler and then runs a text query, so the
 * screen fields are filled inside those handlers. Unregister calls a stored procedure on the
 * online server, then resets the local client and shuts the application down on success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using TalmeRix;
using SL_EAL;
using System.Windows.Data;
using eProjectLib;
using System.Windows.Media.Animation;

namespace Concept.UserForm
{
    public partial class frmLicenceInfo : TalmeRix.UserControl
    {
        /// <summary>
        /// Text of the last school or dealer query. LoadLicenceData and LoadDealerInfo both
        /// overwrite it, while LoadSubjectGrid declares its own local Query that hides this field.
        /// </summary>
        string Query = "";
        List<EAL> ObjE = new List<EAL>();
        /// <summary>
        /// Licence client read on load. Its ClientCode filters the school and subject queries, and
        /// its LKey and Counter form part of the displayed key.
        /// </summary>
        public eProjectLib.LIC.Client CN = null;
        public frmLicenceInfo()
        {
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(frmLicenceInfo_Loaded);
        }

        private void frmLicenceInfo_Loaded(object sender, RoutedEventArgs e)
        {
            Title = "Licence Information";
            State = PageOn.BrowseState;
            CN = new eProjectLib.LIC.QNA().GetClient();
            // Asks the licence helper a second time only when the first call returned null.
            if (CN == null) CN = new eProjectLib.LIC.QNA().GetClient();
            // The displayed key joins three parts with colons: the licence key, the HDD value from
            // GetSystem and the client counter. For example, parts A, B and 3 give "A:B:3".
            txtKey.Text = CN.LKey + ":" + new eProjectLib.LIC.QNA().GetSystem().HDD + ":" + CN.Counter;
            // Each load fills its controls from its own Completed handler rather than from a
            // return value.
            LoadLicenceData();
            LoadSubjectGrid();
            btnCancel.Click += new RoutedEventHandler(BtnCancel_Click);
            btnUnregister.Click += new RoutedEventHandler(BtnUnregister_Click);
        }

        /// <summary>
        /// Lists the subject links stored for the client's code, with each row's subject and
        /// standard names joined in. The left outer joins keep a link row even when its subject or
        /// standard is missing, leaving those name columns null.
        /// </summary>
        private void LoadSubjectGrid()
        {
            try
            {
                // Single quotes in the client code are doubled so the value stays one SQL string
                // literal, e.g. A'B becomes A''B.
                string Query = "select StandardMaster.StandardName,SubjectMaster.SubjectName,RelSubjectMaster.* from RelSubjectMaster " +
                                " Left Outer Join SubjectMaster On SubjectMaster.SubjectId = RelSubjectMaster.SubjectId " +
                                " Left Outer Join StandardMaster On StandardMaster.StandardId = SubjectMaster.StandardId " +
                                " where RelSubjectMaster.SystemId='" + CN.ClientCode.ToStringE().Replace("'", "''") + "'";
                TalmeRix.Receiver.Service sr = new TalmeRix.Receiver.Service();
                sr.Completed += (ab, ee1) =>
                {
                    if (!ee1.HasError)
                    {
                        ListCollectionView LCV = ee1.Result as ListCollectionView;
                        // With no rows, the total and the grid keep whatever they showed before.
                        // With rows, the total is the row count, so 12 linked subjects show 12.
                        if (LCV.Count > 0)
                        {
                            txtTotalSubject.Text = LCV.Count.ToString();
                            dgGridSubject.ItemsSource = LCV;
                        }
                    }

                };
                sr.ExecuteDataSet(null, Query, TalmeRix.QueryFormat.QueryString);
            }
            catch(Exception e)
            {
                // Only failures thrown while building or sending the request land here. A result
                // carrying HasError is dropped by the handler above without any message. The
                // exception text is searched for "connect" to choose between a connection prompt
                // and a generic error.
                LogHandler.Write(e.Message);
                if(e.Message.ToString().Contains("connect"))
                    MessageBox.Show("Please Connect Internet !!");
                else
                    MessageBox.Show("Got Error");
                
            }
        }

        /// <summary>
        /// Fills the school fields for the client and chains to the dealer lookup. It runs only
        /// when ResourceEntity.CurrentClient is set, although the query itself filters on
        /// CN.ClientCode.
        /// </summary>
        private void LoadLicenceData()
        {
            if (eProjectLib.ResourceEntity.CurrentClient != null)
            {
                try
                {

                    int DealerId = 0;
                    TalmeRix.Receiver.Service sr = new TalmeRix.Receiver.Service();
                    Query = "select * from SchoolMaster where SystemId='" + CN.ClientCode.ToStringE().Replace("'", "''") + "'";

                    sr.Completed += (ab, ee) =>
                    {
                        if (!ee.HasError)
                        {
                            ListCollectionView lst = ee.Result as ListCollectionView;
                            if (lst.Count > 0)
                            {
                                // Fields are read from ResultFirstRow. Missing fields fall back to
                                // an empty string, so absent values show as blank text.
                                object lds = ee.ResultFirstRow;
                                tbClientId.Text = lds.GetFieldValue("SystemId", "").ToString();
                                tbSchoolName.Text = lds.GetFieldValue("SchoolName", "").ToString();
                                txtSchoolCity.Text = lds.GetFieldValue("City", "").ToString();
                                txtSchoolMobile.Text = lds.GetFieldValue("MobileNo", "").ToString();
                                txtRenewalDate.Text = Convert.ToDateTime(lds.GetFieldValue("ExpiryDate", "")).ToString("dd/MM/yyyy");

                                // A null expiry, or one whose text contains the default date
                                // 01/01/0001, hides both the renewal and subject-total panels. Any
                                // other expiry shows them.
                                if (lds.GetFieldValue("ExpiryDate") == null || lds.GetFieldValue("ExpiryDate", "").ToString().Contains("01/01/0001"))
                                {
                                    spRenewal.Visibility = Visibility.Collapsed;
                                    spTotalSub.Visibility = Visibility.Collapsed;
                                }
                                else
                                {
                                    spRenewal.Visibility = Visibility.Visible;
                                    spTotalSub.Visibility = Visibility.Visible;
                                }
                                // DealerId falls back to 0 when absent. The dealer query is
                                // started only from here, so it waits for the school row and does
                                // not run when the school query returns no rows or an error.
                                DealerId = lds.GetFieldValue("DealerId", 0).ToInt();
                                LoadDealerInfo(DealerId);
                                
                            }
                        }
                        else
                        {
                            LogHandler.Write(ee.ErrorMessage);
                            // Unlike the other loaders, a connection error reported in the result
                            // also sets DialogResult to true, the same value the Cancel button
                            // sets.
                            if (ee.ErrorMessage.ToString().Contains("connect"))
                            {
                                MessageBox.Show("Please Connect to the Internet !!");
                                this.DialogResult = true;
                            }
                            else
                                MessageBox.Show("Got Error");
                        }
                    };

                    sr.ExecuteDataSet(null, Query, TalmeRix.QueryFormat.QueryString);
                    
                }
                catch (Exception e)      
                {
                    LogHandler.Write(e.Message);
                    if (e.Message.ToString().Contains("connect"))
                        MessageBox.Show("Please Connect Internet !!");
                    else
                        MessageBox.Show("Got Error");
                }
            }
        }

        /// <summary>
        /// Fills the dealer name, email and mobile from the first DealerMaster row matching the id.
        /// The id is written inside quotes, so 5 is queried as DealerId='5'. An empty result or an
        /// error result leaves the dealer fields unchanged.
        /// </summary>
        private void LoadDealerInfo(int dealerId)
        {
            try
            {
                TalmeRix.Receiver.Service sr = new TalmeRix.Receiver.Service();
                Query = "select * from DealerMaster where DealerId='" + dealerId.ToStringE() + "'";

                sr.Completed += (ab, ee) =>
                {
                    if (!ee.HasError)
                    {
                        ListCollectionView lst = ee.Result as ListCollectionView;
                        if (lst.Count > 0)
                        {
                            object lds = ee.ResultFirstRow;
                            tbDealerName.Text = lds.GetFieldValue("DealerName","").ToString();
                            tbDealerEmail.Text = lds.GetFieldValue("EmailId","").ToString();
                            tbDealerMobile.Text = lds.GetFieldValue("MobileNo","").ToString();
                        }
                    }
                };

                sr.ExecuteDataSet(null, Query, TalmeRix.QueryFormat.QueryString);
            }
            catch (Exception e)
            {
                LogHandler.Write(e.Message);
                if (e.Message.ToString().Contains("connect"))
                    MessageBox.Show("Please Connect Internet !!");
                else
                    MessageBox.Show("Got Error");
            }
        }

        /// <summary>
        /// Asks for confirmation with No as the default. Only Yes runs the W_Unregister stored
        /// procedure, passing the current client's code as SystemId.
        /// </summary>
        private void BtnUnregister_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult m = Microsoft.Windows.Controls.MessageBox.Show("Are You Sure, You want to Unregister?", "Warning", MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No); ;

            if (m == MessageBoxResult.Yes)
            {
                // IsOnlineServer is switched on before the service is created. It is switched back
                // off first thing in the Completed handler, whether or not the call failed.
                TalmeRix.Receiver.Resource.IsOnlineServer = true;
                TalmeRix.Receiver.Service sr = new TalmeRix.Receiver.Service();
                string Query = "W_Unregister";
                List<EAL> eal = new List<EAL>();
                eal.Add(new EAL("SystemId", eProjectLib.ResourceEntity.CurrentClient.ClientCode));
                sr.Completed += (ab, ee) =>
                {
                    TalmeRix.Receiver.Resource.IsOnlineServer = false;
                    if (!ee.HasError)
                    {
                        // On success the local client data is reset and then the whole application
                        // shuts down.
                        new eProjectLib.LIC.QNA().ResetClient();
                        Application.Current.Shutdown();
                    }
                    else
                    {
                        MessageBox.Show("Error : " + ee.ErrorMessage.ToString());
                    }
                };
                sr.ExecuteDataSet(eal, Query, TalmeRix.QueryFormat.StoredProcedure);
            }          
        }
        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
    }
}
