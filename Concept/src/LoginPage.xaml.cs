/*
 * Checks a user name and password against LoginMaster in a modal dialog and shows or hides the
 * clear-data controls in the Home header. The button handlers are attached in Loaded, after
 * InitializeComponent has created the controls. Success, cancel and close all set DialogResult to
 * true, so the caller must read IsLogin to tell a real login from a dismissal. A failed attempt
 * leaves the dialog open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using TalmeRix.Receiver;
using SL_EAL;
using MyControls;
using Concept.Modal;
using Microsoft.Win32;
using System.Data.OleDb;
using System.Linq;
using TalmeRix;

namespace Concept
{
    public partial class LoginPage : TalmeRix.UserControl
    {
        /// <summary>
        /// This is only true after a matching active row is found. The caller reads it once the
        /// dialog closes.
        /// </summary>
        public bool IsLogin = false;
        public LoginPage()
        {
            this.InitializeComponent();
            this.Loaded += new RoutedEventHandler(LoginPage_Loaded);
        }

        void LoginPage_Loaded(object sender, RoutedEventArgs e)
        {
            ucClose.tbTitle.Text = "Admin Login";
            btnSignIn.Click += new RoutedEventHandler(btnSignIn_Click);
            btnCancel.Click += new RoutedEventHandler(btnCancel_Click);
            ucClose.btnClose.MouseLeftButtonDown += new MouseButtonEventHandler(btnClose_MouseLeftButtonDown);
        }

        void btnClose_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            (Application.Current.MainWindow as Home).ucHeader.btnClearData.Visibility = System.Windows.Visibility.Collapsed;
            (Application.Current.MainWindow as Home).ucHeader.txtClearData.Visibility = System.Windows.Visibility.Collapsed;
            // Closing counts as a dismissal: IsLogin keeps its last value and the clear-data
            // button is hidden.
            this.DialogResult = true;
        }

        void btnCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            (Application.Current.MainWindow as Home).ucHeader.btnClearData.Visibility = System.Windows.Visibility.Collapsed;
            (Application.Current.MainWindow as Home).ucHeader.txtClearData.Visibility = System.Windows.Visibility.Collapsed;
            this.DialogResult = true;
        }

        void btnSignIn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The warning appears only when both fields are empty. If the user fills in just one
            // of them, the query still runs and fails with the "Not Found" message.
            if (txtPassWord .Password == "" && txtUserName .Text == "")
            {
                Microsoft.Windows.Controls.MessageBox.Show("User Name and Password Must Required", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                IsLogin = false;
            }
            else
            {
                List<EAL> eals = new List<EAL>();
                eals.Add(new EAL("UserName", txtUserName .Text));
                eals.Add(new EAL("Password", txtPassWord.Password));
                // The @T parameter is bound to the boolean true, so only rows with IsActive set
                // can match.
                eals.Add(new EAL("T", true, EntityDataType.Boolean));
                ADO eDF = new ADO();
                // Each EAL name matches an @ placeholder in the SQL, so the values are passed as
                // parameters rather than written into the query text.
                WorkCompleted wc = eDF.ExecuteDataSet(eals, "select * from LoginMaster Where IsActive = @T and UserName = @UserName and Password = @Password", QueryFormat.SQL);
                // Success needs both no error and at least one returned row. A query error is
                // treated the same as a wrong password.
                if (!wc.HasError && wc.ResultFirstRow != null)
                {
                    IsLogin = true;
                    (Application.Current.MainWindow as Home).ucHeader.btnClearData.Visibility = System.Windows.Visibility.Visible;
                    (Application.Current.MainWindow as Home).ucHeader.txtClearData.Visibility = System.Windows.Visibility.Collapsed;
                    this.DialogResult = true;
                }
                else
                {
                    (Application.Current.MainWindow as Home).ucHeader.btnClearData.Visibility = System.Windows.Visibility.Collapsed;
                    (Application.Current.MainWindow as Home).ucHeader.txtClearData.Visibility = System.Windows.Visibility.Collapsed;
                    // The dialog stays open after this message so the user can correct the input
                    // and try again.
                    Microsoft.Windows.Controls.MessageBox.Show("May your UserName or Password is incorrect", "Not Found", MessageBoxButton.OK, MessageBoxImage.Warning);
                    IsLogin = false;
                }
            }
        }
    }
}
