/*
 * Lets the user pick or create a "family", stored as a School with its own SQLite database file.
 * The grid shows the list from Res.LoadList. A double-click tests the connection, publishes the
 * school in application resources and hides this control. The New button copies the template
 * database under a free file name, saves the entry if its connection works, and reloads the grid.
 */
namespace Concept
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Reflection;
    using System.Windows.Input;
    using Telerik.Windows.Controls;
    using System.Data.SQLite;
    using System.IO;
    using System.Globalization;
    using System.Windows.Threading;

    public partial class Welcome : UserControl
    {
        public Welcome()
        {
            this.InitializeComponent();
            this.DisplayVersion();
            this.Loaded += new RoutedEventHandler(Welcome_Loaded);
        }

        void Welcome_Loaded(object sender, RoutedEventArgs e)
        {
             dgFamily.ItemsSource = Res.LoadList();
            this.NewButton.Click += new RoutedEventHandler(NewButton_Click);
            dgFamily.MouseDoubleClick += new MouseButtonEventHandler(dgFamily_MouseDoubleClick);
        }

        /// <summary>
        /// A selected item that is not a School is ignored silently; the message appears only when
        /// nothing is selected.
        /// </summary>
        void dgFamily_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (dgFamily.SelectedItem != null)
            {
                var sel = dgFamily.SelectedItem as School;
                if (sel != null)
                {
                    if (Res.TestAndIntConnection(sel))
                    {
                        // ResourceDictionary.Add throws on an existing key, so both keys are
                        // removed first; without this, a second open in the same run would fail.
                        if (Application.Current.Resources.Contains("CompanyName"))
                            Application.Current.Resources.Remove("CompanyName");
                        if (Application.Current.Resources.Contains("CurrentCompany"))
                            Application.Current.Resources.Remove("CurrentCompany");

                        Application.Current.Resources.Add("CompanyName", sel.SchoolName);
                        Application.Current.Resources.Add("CurrentCompany", sel);

                        // "GUIDCMP" is set through the indexer, so a second open in the same run
                        // replaces the earlier value.
                        Application.Current.Resources["GUIDCMP"] = Guid.NewGuid().ToString();


                        // Hidden only after a successful connection test; on failure the list
                        // stays visible.
                        this.Visibility = Visibility.Hidden;

                    }
                }
            }
            else
                MessageBox.Show("Select Family From the List", "Select Family", MessageBoxButton.OK);
        }

        private void NewButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.txtFamilyName.Text != "")
            {
                School newSchool = new School();
                newSchool.CreationDate = DateTime.Now;
                newSchool.SchoolName = this.txtFamilyName.Text;
                newSchool.SchoolNo = "1";
                newSchool.Index = 0;
                newSchool.IsLoginReq = false;

                // File name is "E0" + SchoolNo + name without spaces and characters not allowed in
                // file names + ".db"; for "Green Valley" this is "E01GreenValley.db".
                string safeName = string.Concat(newSchool.SchoolName.Replace(" ", "").Trim().Split(System.IO.Path.GetInvalidFileNameChars()));
                var connName = "E0" + newSchool.SchoolNo + safeName + ".db";

                // The suffix search goes like this: if "E01GreenValley.db" exists, it tries
                // "E011GreenValley.db", then "E021GreenValley.db", and so on.
                int i = 1;

                while (System.IO.File.Exists(AppDomain.CurrentDomain.BaseDirectory + "Data/" + connName))
                {
                    connName = "E0" + i.ToString() + newSchool.SchoolNo + safeName + ".db";
                    i++;
                }

                // Copies the template Concept.db without overwrite; the loop above makes sure the
                // target name is free.
                System.IO.File.Copy(AppDomain.CurrentDomain.BaseDirectory + "Data/Concept.db", AppDomain.CurrentDomain.BaseDirectory + "Data/" + connName, false);

                var list = Res.LoadList();

                newSchool.DataBaseName = connName;             
                newSchool.DataBasePath = "Data/" + connName;

                // The entry is added to the stored list only when the new database connects.
                var b = Res.TestAndIntConnection(newSchool);

                if (b)
                {
                    list.Add(newSchool);

                    b = Res.Store<List<School>>(Res.FileName, list);
                }

                dgFamily.ItemsSource = Res.LoadList();
            }
            else
                MessageBox.Show("Please Enter Family Name", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        private void DisplayVersion()
        {
            System.Version version = Assembly.GetExecutingAssembly().GetName().Version;
            this.VersionLabel.Content += String.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}.{1}.{2}", version.Major, version.Minor, version.Build);
        }
    }
}
