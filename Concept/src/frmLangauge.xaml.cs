/*
 * Dialog that lets the user choose English or Gujarati, writes the choice to the SchoolSetup table
 * and to ResourceEntity.LanguageName, then closes. Loaded fills the combo box, preselects the
 * current language and wires up the buttons; Select is the only path that saves anything.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using TalmeRix;
using Microsoft.Windows.Controls;
using TalmeRix.Receiver;
using SL_EAL;

namespace Concept
{
    public partial class frmLangauge : TalmeRix.UserControl
    {
        public frmLangauge()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(frmLangauge_Loaded);
        }

        void frmLangauge_Loaded(object sender, RoutedEventArgs e)
        {
            ucClose.tbTitle.Text = "Select Language";
            List<string> listLan = new List<string>();
            listLan.Add("English");
            listLan.Add("Gujarati");

            cmbLan.ItemsSource = listLan;
            cmbLan.SelectedIndex = 0;

            // Runs after ItemsSource is set so that the stored language can be matched against the
            // two entries; reading LanguageName may store the "English" default.
            LoadData();
            btnCancel.Click+=new RoutedEventHandler(btnCancel_Click);
            btnSelect.Click+=new RoutedEventHandler(btnSelect_Click);
            ucClose.btnClose.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(btnClose_MouseLeftButtonDown);
        }

        /// <summary>
        /// Treats SchoolSetup as a settings table. If any row exists, the UPDATE has no WHERE
        /// clause and sets LanguageName on every row; otherwise it inserts one row containing only
        /// LanguageName.
        /// </summary>
        void btnSelect_Click(object sender, RoutedEventArgs e)
        {
            if (cmbLan.SelectedItem != null)
            {
                List<EAL> _eal = new List<EAL>();
                _eal.Add(new EAL("Name", cmbLan.SelectedItem.ToString()));
                ADO _ado = new ADO();

                WorkCompleted _work = _ado.ExecuteDataSet(_eal, "select top 1 * from SchoolSetup", QueryFormat.Query);
                if (_work.HasError == false && _work.ResultFirstRow != null)
                {
                    _ado.ExecuteNonQuery(_eal, "update SchoolSetup SET LanguageName = @Name ", QueryFormat.Query); 
                }
                else
                {
                    _ado.ExecuteNonQuery(_eal, "insert into SchoolSetup (LanguageName) values (@Name) ", QueryFormat.Query);
                }

                // Also updating the resource means later reads of LanguageName and CurrentLanguage
                // see the new choice without querying the table again.
                ResourceEntity.LanguageName = cmbLan.SelectedItem.ToString();
                DialogResult = true;
            }
            else
            {
                Microsoft.Windows.Controls.MessageBox.Show("Must Select Language First.","Warning",MessageBoxButton.OK,MessageBoxImage.Exclamation);
            }
        }

        void LoadData()
        {
            cmbLan.SelectedItem = ResourceEntity.LanguageName; 
        }

        /// <summary>
        /// Close and Cancel also set DialogResult to true, just as a save does, so the result alone
        /// does not show whether a language was chosen.
        /// </summary>
        void btnClose_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            DialogResult = true;
        }

        void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
