/*
 * Dialog that exports one standard's data into a new database file. On save it checks that a
 * standard is chosen and disables the form behind a loading indicator. A BackgroundWorker then
 * copies Data\Concept.db under the application base directory to a file named after the text box
 * or the standard, and runs "SaveStandardDB" through AdoSave.Save with that file name and the
 * standard ID. Results go back to the UI thread through the Dispatcher, which also re-enables the
 * form.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using TalmeRix;
using TalmeRix.Receiver;
using SL_EAL;
using System.ComponentModel;
using Concept.Code;
using System.IO;

namespace Concept.UserForm
{
    public partial class frmExportStandard : TalmeRix.UserControl
    {
        public frmExportStandard()
        {
            InitializeComponent();
            // Button handlers are wired in Loaded rather than in the constructor.
            this.Loaded += new RoutedEventHandler(frmExportStandard_Loaded);
        }

        private void frmExportStandard_Loaded(object sender, RoutedEventArgs e)
        {
            this.Title="Export StandardWise Data";
            ucClose.tbTitle.Text = this.Title;

            this.State = PageOn.Save;

            btnSave.Click += new RoutedEventHandler(btnSave_Click);
            btnCancel.Click += new RoutedEventHandler(btnCancel_Click);
            ucClose.btnClose.MouseLeftButtonDown += new MouseButtonEventHandler(btnClose_MouseLeftButtonDown);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel and the close button both set DialogResult to true, so the caller cannot tell
            // them apart by the result.
            this.DialogResult = true;
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // A selection that ToInt turns into 0 counts as none, and the export does not start.
            if (autoStandard.SelectedValue.ToInt() == 0)
            {
                MessageBox.Show("Select Standard");
            }
            else
            {
                #region Show Loading Icon
                // The form is disabled only when the indicator exists; both completion paths
                // re-enable it under the same check.
                if (LoadingIconEc != null)
                {
                    LoadingIconEc.IsActive = true;

                    LoadingIconEc.Visibility = Visibility.Visible;
                    LoadingIconEc.LoadMessage = "Exporting Data....";
                    this.IsEnabled = false;
                }

                #endregion

                int StandardId;
                string DBName;
                // Control values are read here on the UI thread and then captured by the worker
                // lambda.
                StandardId = autoStandard.SelectedValue.ToInt();
                DBName ="";

                // ".db" is always appended, so "Term1" becomes "Term1.db" and "Term1.db" becomes
                // "Term1.db.db"; empty text uses the selected item's StandardName field instead.
                if (txtDbName.Text.ToStringE() == "")
                    DBName = SelfDataObject.GetFieldValue(autoStandard.SelectedItem, "StandardName").ToStringE()+".db";
                else
                    DBName = txtDbName.Text.ToStringE()+".db";


                // Run the export in a background thread.
                BackgroundWorker bgWorker = new BackgroundWorker();
                bgWorker.DoWork += new DoWorkEventHandler(
                    (object abc, DoWorkEventArgs ee) =>
                    {

                        try
                        {
                            List<EAL> Lsteal = new List<EAL>();
                            Lsteal.Add(new EAL("DBName", DBName, EntityDataType.ts_str ));
                            Lsteal.Add(new EAL("StandardId", StandardId, EntityDataType.ts_int));

                            // File.Copy without overwrite throws when the target exists, so an
                            // existing file of that name is deleted first.
                            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "Data\\" + DBName) == true)
                                File.Delete(AppDomain.CurrentDomain.BaseDirectory + "Data\\" + DBName);


                            File.Copy(AppDomain.CurrentDomain.BaseDirectory + "Data\\Concept.db", AppDomain.CurrentDomain.BaseDirectory + "Data\\" + DBName);


                            // The call runs synchronously inside the worker and returns its
                            // WorkCompleted directly; AddEdit is passed as an int entry named
                            // QuestionId with its flag set to true.
                            TalmeRix.Receiver.WorkCompleted WC = Code.AdoSave.Save(this, "", "SaveStandardDB", QueryFormat.SP_Dynamic,
                                new EAL("QuestionId", this.AddEdit.ToStringE(), EntityDataType.ts_int, true),
                                                         Lsteal, null);
                            // A save that reports an error goes to the failure path below.
                            if (WC.HasError) throw new Exception(WC.ErrorMessage);

                            // The UI is touched only through BeginInvoke because DoWork runs off
                            // the UI thread; the success message appears only when the indicator
                            // exists.
                            this.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    if (LoadingIconEc != null)
                                    {
                                        LoadingIconEc.IsActive = false;
                                        LoadingIconEc.Visibility = Visibility.Collapsed;
                                        this.IsEnabled = true;
                                        MessageBox.Show("Data Saved Successfully.");
                                        txtDbName.Text = "";
                                    }
                                }));
                        }
                        catch (Exception err)
                        {
                            // A failed delete, copy or save all end here, and the exception's
                            // message is shown.
                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                if (LoadingIconEc != null)
                                {
                                    LoadingIconEc.IsActive = false;
                                    LoadingIconEc.Visibility = Visibility.Collapsed;
                                    this.IsEnabled = true;
                                    MessageBox.Show(err.Message);
                                }
                            }));
                        }
                    });
                bgWorker.RunWorkerAsync();
            }
        }

        private void btnClose_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DialogResult = true;
        }

        /// <summary>
        /// Removes the Loaded and Save-click handlers; each new delegate equals the one that was
        /// added, since it wraps the same method on the same instance. The Cancel and close
        /// handlers stay attached.
        /// </summary>
        private void _DestroyEvents()
        {
            this.Loaded -= new RoutedEventHandler(frmExportStandard_Loaded);
            this.btnSave.Click -= new RoutedEventHandler(btnSave_Click);
        }
    }
}
