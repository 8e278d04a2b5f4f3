/*
 * Readies this installation either by registering it with a remote service or by starting it as a
 * demo. The constructor points ResourceEntity at the service address built from the 'site' app
 * setting, runs the QNA licence steps and loads CN. When CN already carries a positive ClientCode,
 * it refreshes licence state with LicSubject and opens Home. Registering sends the form and
 * machine details to W_SaveSchool, stores the returned code on CN, then runs LicSubject and opens
 * Home. LicSubject asks W_LicCheck for the subject and dates, and it falls back to demo
 * (ProductCode "0") when the reply or the date checks fail.
 */
using Application = System.Windows.Application;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using SL_EAL;
using TalmeRix;
using TalmeRix.Receiver;
using eProjectLib.LIC;
using eProjectLib;
using Window = System.Windows.Window;

namespace valdaZa
{
    public partial class SignUp : Window
    {
        private string SystemId = "";
        private string Query = "";
        /// <summary>
        /// Parameter list reused by every registration attempt; it is cleared before each fill.
        /// </summary>
        List<EAL> ObjE = new List<EAL>();
        /// <summary>
        /// Assigned in the constructor; the Demo, Register and Enter-key handlers are only attached
        /// after it is confirmed non-null.
        /// </summary>
        public Client CN = null;
        public SignUp()
        {
            InitializeComponent();

            ResourceEntity.IsOnlineServer = true;
            // The 'site' key must be present, because a missing key makes ToString throw inside
            // the constructor.
            ResourceEntity.FullDataCenter = "http://" + ConfigurationManager.AppSettings["site"].ToString () + "/eService.svc";
            ResourceEntity.ServerPassword = "";
            this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            this.WindowState = System.Windows.WindowState.Normal;
            this.ResizeMode = System.Windows.ResizeMode.NoResize;
            this.WindowStyle = System.Windows.WindowStyle.ToolWindow;
            this.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
            this.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;

            // When this file is present, the client is reset, the file is deleted and shutdown of
            // the application is requested.
            if (System.IO.File.Exists(System.Environment.CurrentDirectory + "/UncwinLic.dll"))
            {
                new QNA().ResetClient ();
                System.IO.File.Delete(System.Environment.CurrentDirectory + "/UncwinLic.dll");
                System.Windows.Application.Current.Shutdown();
            }
            // When this step fails, the constructor returns early, so none of the buttons below
            // get handlers.
            if (!new QNA().RegisterOCX())
            {
                MessageBox.Show("Failed to Load Licence-Restart Software");
                System.Windows.Application.Current.Shutdown();
                return;
            }
            LogHandler.Write("PO: 101");
            // GetClient is tried a second time before giving up, and a null result stops setup
            // with the buttons unwired.
            CN = new QNA().GetClient();
            if (CN == null)
                 CN = new QNA().GetClient();
            if (CN == null)
            {
                MessageBox.Show("System Not Found !!");
                return;
            }
                SystemId = CN.LKey;
            
            Concept.ResourceEntity.OfflineString = ComUtility.Utility.GetOfflineString("Concept.db");
            this.btnDemo.Click += new System.Windows.RoutedEventHandler(btnDemo_Click);
            this.btnRgister.Click += new System.Windows.RoutedEventHandler(btnRgister_Click);
             LogHandler.Write("ProLIc Int Completed");

             txtEBoard.KeyDown +=new System.Windows.Input.KeyEventHandler(TxtEBoard_KeyDown);
             // A positive ClientCode is what a successful registration stores, so licence state is
             // refreshed and Home opens at once. Home gets false here, where the registration path
             // passes true.
             if (CN.ClientCode.ToInt() > 0)
             {
                 eProjectLib.ResourceEntity.CurrentClient = CN;
                 LicSubject();
                 new Concept.Modal.Home(false).Show();
                         this.Close();
             }
            this.Loaded += new System.Windows.RoutedEventHandler(SignUp_Loaded);
        }

        private void LicSubject()
        {
            try
            {
                var _q = "W_LicCheck";

                TalmeRix.Receiver.Resource.IsOnlineServer = true;
                TalmeRix.Receiver.Service _obj = new TalmeRix.Receiver.Service();
                // The handler adjusts CN from the reply, then stores it in ResourceEntity and
                // saves it through ModifyClient.
                _obj.Completed += (a, e) =>
                {
                    if (!e.HasError)
                    {
                        // A successful call with no row switches to ProductCode "0" but leaves
                        // Counter untouched.
                        if (e.ResultFirstRow == null)
                        {
                            LogHandler.Write("null");
                            CN.ProductCode = "0";
                        }
                        else
                        {
                          // Only a returned row resets Counter, so Counter counts consecutive
                          // checks that brought no row, failed calls included.
                          CN.Counter=0;
                            // Subject "0" marks demo, and any other subject is copied along with
                            // the server and expiry dates.
                            if (SelfDataObject.GetFieldValue(e.ResultFirstRow, "Subject").ToString() == "0")
                            {
                                LogHandler.Write("subject=0");
                                CN.ProductCode = "0";
                                CN.IsDemo = true;

                            }
                            else
                            {
                                CN.ProductCode = SelfDataObject.GetFieldValue(e.ResultFirstRow, "Subject").ToStringE();
                                CN.LastServerDate = SelfDataObject.GetFieldValue(e.ResultFirstRow, "ServerDate").ToDateTime();
                                CN.ExpiryDate = SelfDataObject.GetFieldValue(e.ResultFirstRow, "ExpiryDate").ToDateTime();
                                LogHandler.Write(CN.ProductCode + ":" + CN.ExpiryDate + ":" + CN.LastServerDate);
                            }
                        }
                       
                    }
                    CN.Counter = CN.Counter + 1;
                    // Example: with Counter at 100, one more check without a row raises it to 101
                    // and forces demo. A check that returns a row leaves it at 1.
                    if (CN.Counter > 100)
                    {
                        LogHandler.Write("counter=0");
                        CN.ProductCode = "0";
                        CN.IsDemo = true;
                        MessageBox.Show("Please Connect with Internet Once to Start Software For New Updates !");
                    }
                    // These dates come from the latest row; when this call returned none, the
                    // values already on CN are checked.
                    if (CN.LastServerDate > CN.ExpiryDate)
                    {
                        LogHandler.Write("lic.exipry:"+CN.LastServerDate + ":Ex:" + CN.ExpiryDate);
                        CN.ProductCode = "0";
                        CN.IsDemo = true;
                       
                    }
                    // A server date more than a day ahead of the local clock, for example two days
                    // ahead, also forces demo.
                    if (CN.LastServerDate > DateTime.Now.AddDays(1))
                    {
                        LogHandler.Write("last serverdate 0: " + CN.LastServerDate + "::" +DateTime.Now.AddDays(1));
                        CN.ProductCode = "0";
                        CN.IsDemo = true;
                    }
                    ResourceEntity.CurrentClient = CN;
                    new QNA().ModifyClient(CN);
                };
                List<EAL> _parameters = new List<EAL>();
                // SystemId is sent from CN.ClientCode, not from the SystemId field.
                _parameters.Add(new EAL("SystemId", CN.ClientCode));
                _parameters.Add(new EAL("SiteKey", CN.LKey));
                _parameters.Add(new EAL("HDD", new QNA().GetSystem().HDD));
                _parameters.Add(new EAL("IntDate", CN.IntDate));
                _parameters.Add(new EAL("ClientDate", DateTime.Now ));
                _obj.ExecuteDataSet(_parameters, _q, TalmeRix.QueryFormat.StoredProcudre);
            }
            catch (Exception _ex)
            {
                // Exceptions thrown in this try are only logged, and CN keeps its earlier state.
                LogHandler.Write(_ex.Message );
                return;
            }
        }

        private void TxtEBoard_KeyDown(object sender, System.Windows.Input.KeyEventArgs  e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                // Enter in the board box submits the form; the handler never reads sender or e, so
                // nulls are passed.
                btnRgister_Click(null, null);
            }
        }
      
        void SignUp_Loaded(object sender, RoutedEventArgs e)
        {
          
        }
        private void btnRgister_Click(object sender, RoutedEventArgs e)
        { 
                // Name, person and mobile must contain non-space text, while email, board and city
                // only need to be non-empty.
                if (txtInstitueName.Text.Trim() == "" || txtPerson.Text.Trim() == "" || txtMobile.Text.Trim() == "" || txtEmailId.Text == "" || txtEBoard.Text=="" || txtCity.Text =="")
                {
                    MessageBox.Show("All Fields are Required !!");
                    return;
                }
                try
                {
                    TalmeRix.Receiver.Resource.IsOnlineServer = true;
                   TalmeRix.Receiver.Service _obj1 = new TalmeRix.Receiver.Service();
                    
                    var o = CN.LKey;
                    // OS version and user name are URL-escaped before being sent.
                    string osv =System.Uri.EscapeDataString (Environment.OSVersion.VersionString );
                    string oou =System.Uri.EscapeDataString (System.Environment.UserName);
                    var hdd = new QNA().GetSystem().HDD;


                    var sysid = CN.ClientCode.ToInt();
                    Query = "W_SaveSchool";
                    ObjE.Clear ();
                    ObjE.Add(new EAL("SystemId", sysid, EntityDataType.Numeric, true));
                    ObjE.Add(new EAL("SchoolName", txtInstitueName.Text.Trim(), EntityDataType.String));
                    ObjE.Add(new EAL("ContactPerson", txtPerson.Text.Trim(), EntityDataType.String));
                    ObjE.Add(new EAL("City", txtCity.Text, EntityDataType.String));
                    ObjE.Add(new EAL("MobileNo", txtMobile.Text.Trim(), EntityDataType.String));
                    ObjE.Add(new EAL("EmailId", txtEmailId.Text, EntityDataType.String));
                    ObjE.Add(new EAL("EducationBoard", txtEBoard.Text .ToStringE (), EntityDataType.String));
                    ObjE.Add(new EAL("Sitekey", o.Trim().ToStringE(), EntityDataType.String));
                    ObjE.Add(new EAL("SystemOS", osv, EntityDataType.String));
                    ObjE.Add(new EAL("SystemUser", oou, EntityDataType.String));
                    ObjE.Add(new EAL("Secondarykey", hdd, EntityDataType.String));
                    ObjE.Add(new EAL("PostDate",DateTime.Now, EntityDataType.DateTime));
                    // Reference code and old client id are not validated and are sent as typed.
                    ObjE.Add(new EAL("RefernceCode",txtRefernceCode .Text ));
                    ObjE.Add(new EAL("OldClientId",txtClientId.Text  ));
                    _obj1.Completed += (sender1, e1) =>
                    {
                        if (!e1.HasError)
                        {
                            // A result of "-1" leaves CN unchanged and the form open.
                            if (e1.Result.ToStringE() == "-1")
                            {
                                MessageBox.Show("Got Error: -1");
                            }
                            else
                            {
                                // Any other result marks CN validated and demo, with the local
                                // time as server date. ClientCode is replaced only by a positive
                                // result, so "57" becomes the code while "0" keeps the old one.
                                CN.IsValidate = true;
                                CN.LastServerDate = DateTime.Now;
                                CN.IsDemo = true;
                                if (e1.Result.ToInt() > 0)
                                    CN.ClientCode = e1.Result.ToStringE();

                                 
                                ResourceEntity.CurrentClient = CN;
                                // This check comes after CurrentClient is set but before CN is
                                // saved, so a "$$$" code is not written by ModifyClient here.
                                if (ResourceEntity.CurrentClient.ClientCode == "$$$")
                                {
                                    MessageBox.Show("Client Id Not Found");
                                    return;
                                }
                               
                              // LicSubject also saves CN from its own reply handler, and CN is
                              // saved again here before Home opens.
                              LicSubject();
                            new QNA().ModifyClient(CN);
                           
                            new Concept.Modal.Home(true).Show();
                            this.Close();
                        }
                    }
                    else
                    {
                        // Service errors show the message returned by the call and keep the form
                        // open.
                        MessageBox.Show(e1.ErrorMessage);
                    }
                    };
                    _obj1.ExecuteScalar(ObjE,Query, TalmeRix.QueryFormat.StoredProcudre);
                }
                catch (Exception _ex)
                {
                    // Exceptions while building or sending are logged and shown only as a generic
                    // error.
                    LogHandler.Write(_ex.Message);
                    MessageBox.Show("Got Error");
                }

        }
        private void btnDemo_Click(object sender, RoutedEventArgs e)
        {
            // Demo skips registration and the licence check and opens FamilyList instead of Home.
            ResourceEntity.IsDemo = true;
            // The shells read the client's subjects; a demo client has none ("0").
            CN.ProductCode = "0";
            ResourceEntity.CurrentClient = CN;
            LogHandler.Write("PO: 120");
            // ModifyClient reports whether CN was saved; on failure the form stays open with an
            // administrator hint.
            if (new QNA().ModifyClient(CN))
            {
                new Concept.Modal.FamilyList().Show();
                this.Close();
            }
            else
            {
                Microsoft.Windows.Controls.MessageBox.Show("Run As Administrator"); 
            }
        }

        private void PART_CloseButton_Click(object sender, RoutedEventArgs e)
        {
            // Both exit buttons end the whole application, not just this window.
            Application.Current.Shutdown();
        }

        private void btnExit_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }
    }
}
