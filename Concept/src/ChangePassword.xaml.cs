/*
 * Lets a user replace a password stored in LoginMaster. Save first checks that all three boxes are
 * filled and that the new password matches its retype. It then counts LoginMaster rows whose
 * Password equals the old one and, if any exist, writes the new password to the row found by UID.
 * Event handlers are attached in Loaded, and Close and Cancel both end the dialog with
 * DialogResult true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using SL_EAL;
using TalmeRix;
using TalmeRix.Receiver;

namespace Concept
{
    public partial class ChangePassword : TalmeRix.UserControl 
    { 
        public ChangePassword()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(ChangePassword_Loaded);
        }

        void ChangePassword_Loaded(object sender, RoutedEventArgs e)
        {
            // ucClose holds the title text and the close button, so both are set up through its
            // members.
            ucClose.tbTitle.Text = "Change Password";
            btnSave.Click += new RoutedEventHandler(btnSave_Click);
            btnCancel.Click += new RoutedEventHandler(btnCancel_Click);
            ucClose.btnClose.MouseLeftButtonDown += new MouseButtonEventHandler(btnClose_MouseLeftButtonDown);
        }

        void btnClose_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Closing reports true just as Cancel does, and Save never sets DialogResult, so a
            // successful change leaves the dialog open.
            this.DialogResult = true;
        }

        void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
        void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // The empty checks run before the match check, so the mismatch warning only appears
            // when every box has text.
            if (txtOldPassword.Password.ToStringE() == "" || txtNewPassword.Password.ToStringE() == "" || txtReNewPassword.Password.ToStringE() == "")
            {
                Microsoft.Windows.Controls.MessageBox.Show("All Field Must Required", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            if (txtNewPassword.Password != txtReNewPassword.Password)
            {
                Microsoft.Windows.Controls.MessageBox.Show("Retype Password Is Not Matching", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            ADO objADO = new ADO();
            List<EAL> ObjE = new List<EAL>();
            ObjE.Clear();
            ObjE.Add(new EAL("OldPassword", txtOldPassword.Password.ToStringE (), EntityDataType.String));
            // An aggregate without GROUP BY returns one row even when nothing matches. If two
            // accounts share the old password, for example with UIDs 3 and 7, Cnt is 2 and the
            // update targets UID 7.
            WorkCompleted e1 = objADO.ExecuteDataSet(ObjE, "select Count(*) as Cnt, Max(UID) as UID from LoginMaster Where Password = @OldPassword", QueryFormat.SQL);
            if (e1.ResultFirstRow != null)
            {
                int cnt = SelfDataObject.GetFieldValue(e1.ResultFirstRow, "Cnt", 0).ToInt();
                int UId = SelfDataObject.GetFieldValue(e1.ResultFirstRow, "UID", 0).ToInt();
                if (cnt == 0)
                {
                    Microsoft.Windows.Controls.MessageBox.Show("Wrong Old Password.", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                // ObjE is reused, so it is cleared to drop the OldPassword parameter before the
                // update's UID and Password are added.
                ObjE.Clear();
                ObjE.Add(new EAL("UID", UId));
                ObjE.Add(new EAL("Password", txtNewPassword.Password));
                WorkCompleted ex = objADO.ExecuteNonQuery(ObjE, "Update LoginMaster set  Password = @Password  Where UID = @UID ", QueryFormat.SQL);
                // Any update error is shown as a no-user warning, and the boxes keep their text.
                if (!ex.HasError)
                {
                    MessageBox.Show("Password Changed Successfully.");
                    // The boxes are emptied after success because the dialog stays open.
                    txtNewPassword.Password = "";
                    txtOldPassword.Password = "";
                    txtReNewPassword.Password = "";
                    return;
                }
                else
                {
                    Microsoft.Windows.Controls.MessageBox.Show("No User Found", "Not Found", MessageBoxButton.OK, MessageBoxImage.Warning);

                }
            }
        }
    }
}
