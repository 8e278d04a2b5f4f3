/*
 * Runs the login window. On load it shows the client's LKey, fills in any user name and password
 * cached in the local Concept.db database, and then attaches the button and key handlers. A login
 * first tries an online check through the W_Login stored procedure; on success it rewrites the
 * local cache tables and opens the home window. When only the intranet test passes, it checks the
 * cached credentials instead, counts each such login in ResourceMst.Timing, and refuses once that
 * count passes 50. The static ResourceEntity values set here carry server, user and school data to
 * the windows opened next.
 */
using System.Linq;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using eProjectLib;
using eProjectLib.LIC;

namespace Concept
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using TalmeRix.Receiver;
    using SL_EAL;
    using System;
    using System.Collections.Generic;
    using ComUtility;
    using QueryFormat = TalmeRix.QueryFormat;

    public partial class ProductLic : Window
    {
        /// <summary>
        /// Holds the SQL text or procedure name for the current call. Every query step overwrites
        /// it, so its value only matters right before each execute.
        /// </summary>
        string Query = "";
        #region CONSTRUCTOR

        public ProductLic()
        {
            InitializeComponent();
            eProjectLib.ResourceEntity.IsOnlineServer = true;
            // Builds the online service address from the "site" entry in the application
            // configuration and stores it in the shared ResourceEntity state.
            eProjectLib.ResourceEntity.FullDataCenter = "http://" + System.Configuration.ConfigurationManager.AppSettings["site"].ToString() + "/eService.svc";
            eProjectLib.ResourceEntity.ServerPassword = "";

            #region INITIALIZE
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            WindowState = WindowState.Normal;
            ResizeMode = ResizeMode.NoResize;
            WindowStyle = WindowStyle.ToolWindow;
            this.HorizontalContentAlignment = HorizontalAlignment.Center;
            this.VerticalContentAlignment = VerticalAlignment.Center;
            // The remaining setup waits for the Loaded event, which fills the form and attaches
            // the input handlers.
            this.Loaded += ProductLic_Loaded;
            #endregion
        }

        #endregion
        #region PRODUCTLIC_LOADED

        void ProductLic_Loaded(object sender, RoutedEventArgs e)
        {
            ucLoading.LoadHeader = "Loading";
            ucLoading.LoadHeader = "Please wait..";
            // Fills the form from the local cache before the login handlers are attached.
            LoadClientDetails();
            btnLogin.Click += new RoutedEventHandler(BtnLogin_Click);
            txtPassword.KeyDown += new KeyEventHandler(TxtPassword_KeyDown);
            btnSignUp.Click += BtnSignUp_Click;
            this.KeyDown += ProductLic_KeyDown;

        }

        void BtnSignUp_Click(object sender, RoutedEventArgs e)
        {
            // Opens the sign-up window and closes this one.
            new valdaZa.SignUp().Show();
            this.Close();
        }

        void ProductLic_KeyDown(object sender, KeyEventArgs e)
        {
            // F5 resets the password of the local Concept.db database.
            if (e.Key == Key.F5)
                ComUtility.Utility.ResetPassword("Concept.db");
                
        }
#endregion
        #region LOAD CLIENT DETAILS
          void DemoLogin()
        {
        }
        private void LoadClientDetails()
        {
            // GetClient is tried a second time if the first call returns null. The client's LKey
            // is shown as the system id and is later sent as SystemId on login.
            var nClient = new QNA().GetClient();
            if (nClient == null)
                nClient = new QNA().GetClient();

                var Lic = nClient.LKey;
                tbSystemId.Text = Lic.ToStringE();

            // The offline string is loaded into ResourceEntity first; the local queries below then
            // run through an ADO created with "OfflineString".
            ResourceEntity.OfflineString = ComUtility.Utility.GetOfflineString("Concept.db");

            ADO dri = new ADO("OfflineString");

            Query = "select * from AppTeacherMaster";
            var wc = dri.ExecuteDataSet(null, Query, TalmeRix.QueryFormat.SqlText);

            if (!wc.HasError)
            {
                // Only a first row with a TeacherId above 0 counts as a cached login. A missing
                // field defaults to 0, so an empty table leaves both boxes blank.
                if (SelfDataObject.GetFieldValue(wc.ResultFirstRow, "TeacherId", 0).ToInt() > 0)
                {
                    txtUserName.Text = SelfDataObject.GetFieldValue(wc.ResultFirstRow, "UserName", "").ToStringE();
                    txtPassword.Password = SelfDataObject.GetFieldValue(wc.ResultFirstRow, "Password", "").ToStringE();
                }
            }
        }
        #endregion
        #region INPUT EVENT
        private void TxtPassword_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Pressing Enter in the password box runs the same login as the button. The
                // handler never reads its arguments, so nulls are passed.
                BtnLogin_Click(null, null);
            }
        }

        private void BtnLogin_Click(object sender, RoutedEventArgs e)
        {
            #region LOGIN
            // The loading overlay stays visible for the whole attempt. Each exit path hides it,
            // either just before returning or at the end of the method.
            ucLoading.Visibility = Visibility.Visible;

            var nClient = new QNA().GetClient();
            if (nClient == null)
                nClient = new QNA().GetClient();

            // Lic is sent as SystemId on both the online and the offline path, so a cached row
            // matches only this client key.
            var Lic = nClient.LKey;

            if (txtUserName.Text == "xxx")
            {
                Utility.ResetPassword("Concept.db");
                MessageBox.Show("xxx");
                ucLoading.Visibility = Visibility.Hidden;                
            }
            else
            {
                # region Internet or Intranet Login

                // The Internet test comes first; the intranet branch runs only when it fails.
                if (Utility.TestAndIntConnection(ComUtility.Company.CompanyMode.Internet))
                {
    
                    # region Internet Login

                    Query = "W_Login";
                    List<EAL> l = new List<EAL>();
                    l.Add(new EAL("UserName", txtUserName.Text));
                    l.Add(new EAL("Password", txtPassword.Password));
                    l.Add(new EAL("SystemId", Lic));
                    
                    ADO dril = new ADO();
                    // W_Login receives the user name and password exactly as typed, while the
                    // offline check below trims them first.
                    var Wc = dril.ExecuteDataSet(l, Query, QueryFormat.StoreProcedure);

                    if (!Wc.HasError)
                    {
                        #region CHECK USER


                        // A UID above 0 means the server accepted the user. The UID and school
                        // fields are then copied into ResourceEntity for later windows.
                        if (SelfDataObject.GetFieldValue(Wc.ResultFirstRow, "UID", 0).ToInt() > 0)
                        {
                            ResourceEntity.UID = SelfDataObject.GetFieldValue(Wc.ResultFirstRow, "UID").ToStringE();
                            ResourceEntity.SchoolId = SelfDataObject.GetFieldValue(Wc.ResultFirstRow, "SchoolId").ToStringE();
                            ResourceEntity.SchoolCode = SelfDataObject.GetFieldValue(Wc.ResultFirstRow, "SchoolCode").ToStringE();
                            ResourceEntity.SchoolName = SelfDataObject.GetFieldValue(Wc.ResultFirstRow, "SchoolName").ToStringE();

                            ResourceEntity.UserName = txtUserName.Text;
                            ResourceEntity.OfflineString = ComUtility.Utility.GetOfflineString("Concept.db");
                            ADO dr = new ADO("OfflineString");

                            // Both cache tables are emptied, so each holds only the latest
                            // successful online login.
                            dr.ExecuteNonQuery(null, "delete from AppTeacherMaster", QueryFormat.SqlText);
                            dr.ExecuteNonQuery(null, "delete from ResourceMst", QueryFormat.SqlText);
                            dr.ExecuteNonQuery(null, "update ResourceMst set Timing = 0", QueryFormat.SqlText);

                            // Stores the credentials and client key so the intranet branch can
                            // verify them later.
                            Query = "insert into AppTeacherMaster(Username,Password,MacAddress) values (@UserName,@Password,@SystemId) ";
                            dr.ExecuteNonQuery(l, Query, QueryFormat.SqlText);

                            Query = "insert into ResourceMst(CompanyName,Website) values (@CompanyName,@Website)";
                            // The parameter list from the login call is reused, so this insert
                            // gets the two school entries plus the three login entries. The school
                            // name goes into CompanyName and the school code into Website, and the
                            // offline branch reads them back from those columns.
                            l.Add(new EAL("CompanyName", ResourceEntity.SchoolName));
                            l.Add(new EAL("Website", ResourceEntity.SchoolCode));
                            dr.ExecuteNonQuery(l, Query, QueryFormat.SqlText);

                            // After Close, execution still continues to the end of the method,
                            // where the overlay is hidden.
                            new Concept.Modal.Home(false).Show();
                            this.Close();
                        }
                        else
                        {
                            MessageBox.Show("Username or Password or System Invalid");
                            ucLoading.Visibility = Visibility.Hidden;
                            return;
                        }
                        #endregion
                    }
                    #endregion
                }
                else if (Utility.TestAndIntConnection(ComUtility.Company.CompanyMode.Intranet))
                {
                    #region CHECK IF RECORD EXIST IN LOCAL SERVER
                    ResourceEntity.OfflineString = ComUtility.Utility.GetOfflineString("Concept.db");

                    ADO dr = new ADO();
                    // Each offline login adds 1 to Timing before the check. With Timing at 50, it
                    // becomes 51 and the login is refused. A successful online login deletes the
                    // ResourceMst row and writes a fresh one.
                    Query = "update ResourceMst set Timing = Cast(Timing as int) + 1";
                    dr.ExecuteNonQuery(null, Query, QueryFormat.SqlText);

                    Query = "select Timing from ResourceMst";
                    int Days = dr.ExecuteScalar(null, Query, QueryFormat.SqlText).Result.ToInt();
                    if (Days > 50)
                    {
                        MessageBox.Show("Please Connect to the Internet !!");
                        ucLoading.Visibility = Visibility.Hidden;
                        return;
                    }

                    // Counts cached rows that match the trimmed user name, password and client
                    // key.
                    Query = "select COUNT(*) from AppTeacherMaster where UserName = @UserName and Password = @Password and MACAddress = @SystemId";
                    List<EAL> L = new List<EAL>();
                    L.Add(new EAL("UserName", txtUserName.Text.Trim()));
                    L.Add(new EAL("Password", txtPassword.Password.Trim()));
                    L.Add(new EAL("SystemId", Lic.Trim()));
                    #region USER EXIST IN LOCAL SERVER
                    // Days is reused here to hold the match count; any count above 0 allows the
                    // offline login.
                    Days = dr.ExecuteScalar(L, Query, QueryFormat.SqlText).Result.ToInt();
                    if (Days > 0 )
                    {
                        Query = "select * from ResourceMst";
                        var wc = dr.ExecuteDataSet(null, Query, QueryFormat.SqlText);
                        if (!wc.HasError)
                        {                           
                            // The school code and name are read back from the Website and
                            // CompanyName columns written at the last online login.
                            ResourceEntity.SchoolCode = SelfDataObject.GetFieldValue(wc.ResultFirstRow, "Website").ToStringE();
                            ResourceEntity.SchoolName = SelfDataObject.GetFieldValue(wc.ResultFirstRow, "CompanyName").ToStringE();
                            ResourceEntity.UserName = txtUserName.Text;
                        }
                        new Concept.Modal.Home(false).Show();
                        this.Close();
                    }
                    else
                    {
                        MessageBox.Show("Username or Password or System Invalid");
                        ucLoading.Visibility = Visibility.Hidden;
                        return;
                    }
                    #endregion
                    #endregion
                }
                else
                {
                    // Shown when neither connection test passes; the overlay is hidden at the end
                    // of the method.
                    MessageBox.Show("Lic Expired or Internet Connection not Found !!");                
                }

                # endregion
            }
            // Also reached when the online call reports an error, which leaves the window open
            // with no message.
            ucLoading.Visibility = Visibility.Hidden;
            #endregion
        }
        private void btnRgister_Click(object sender, RoutedEventArgs e)
        {
        }
        private void PART_CloseButton_Click(object sender, RoutedEventArgs e)
        {
            // Both the close button and Exit shut down the whole application, not just this
            // window.
            Application.Current.Shutdown();
        }
        private void btnExit_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }
        #endregion
    }
}
