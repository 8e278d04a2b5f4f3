/*
 * Backs up or restores the company's database file by copying it between the application folder
 * and a user-chosen path, with one form serving both modes. The constructor records the mode, and
 * the Loaded handler then sets the title, a default path and the buttons for that mode. The save
 * handler reads the same mode flag to pick the copy direction. It finds the database location on
 * the first School entry whose SchoolName equals the CompanyName application resource.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TalmeRix;


namespace Concept.UserForm
{
    public partial class frmBackUp : TalmeRix.UserControl
    {
        /// <summary>
        /// Set once by the constructor; it chooses both the Loaded setup and the copy direction in
        /// btnSave_Click.
        /// </summary>
        bool ForRestore = false;
        string BackUpPath = "";
        string DbName = "";
        public frmBackUp(bool Restore)
        {
            InitializeComponent();
            ForRestore = Restore;

            State = TalmeRix.PageOn.GridIndex0;
            this.Loaded += new RoutedEventHandler(frmBackUp_Loaded);
        }
        void _DestroyEvents()
        {
            this.Loaded -= new RoutedEventHandler(frmBackUp_Loaded);
            btnSave.Click -= new RoutedEventHandler(btnSave_Click);
            btnBrowse.Click -= new RoutedEventHandler(btnBrowse_Click);
        }
        /// <summary>
        /// Only exactly Ctrl+B runs the save; the equality test on Modifiers means Ctrl+Shift+B
        /// does not. The handler is called with null arguments, which it never reads.
        /// </summary>
        void frmBackUp_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.B && System.Windows.Input.Keyboard.Modifiers == ModifierKeys.Control)
            {
                btnSave_Click(null, null);
            }
        }
        /// <summary>
        /// Tab order follows the visual sequence, numbered 0 to 3, and focus starts on the save
        /// button.
        /// </summary>
        void TabSet()
        {
            int Eq = 0;
            txtBackUp.TabIndex = Eq++;
            btnBrowse.TabIndex = Eq++;
            btnSave.TabIndex = Eq++;
            CancelButton.TabIndex = Eq++;
            btnSave.Focus();
        }
        void frmBackUp_Loaded(object sender, RoutedEventArgs e)
        {
            DateTime dt = DateTime.Now;
            State = TalmeRix.PageOn.GridIndex0;
            this.KeyDown +=new KeyEventHandler(frmBackUp_KeyDown);

            TabSet();

            string BackUpFolder = "D:\\Concept BackUp";
            if (!ForRestore)
            {
                Title = "Back Up Of " + System.Windows.Application.Current.Resources["CompanyName"].ToString();              
                // The default backup name is the trimmed company name with punctuation stripped,
                // "+" spelled as "plus" and dots removed before ".db" is appended; for example
                // "A+B Co." becomes "D:\Concept BackUp\AplusB Co.db".
                txtBackUp.Text = (BackUpFolder) + "\\" + System.Windows.Application.Current.Resources["CompanyName"].ToString().Trim().Replace(",", "")
                    .Replace("@", "").Replace("'", "").Replace("#", "").Replace("$", "").Replace("!", "").Replace("&", "").Replace("=", "")
                    .Replace("^", "").Replace("`", "").Replace("*", "").Replace("(", "").Replace(")", "").Replace("[", "").Replace("]", "")
                    .Replace("{", "").Replace("}", "").Replace("\\", "").Replace("/", "").Replace("|", "").Replace(":", "").Replace(";", "")
                    .Replace("'", "").Replace(";", "").Replace("\"","").Replace("+","plus").Replace(".","") + ".db";
            }
            else
            {
                Title = "Resore Data Of " + System.Windows.Application.Current.Resources["CompanyName"].ToString();           
                BackUpFolder = (BackUpFolder) + "\\";
                // The restore path gets a 14-digit yyyyMMddHHmmss stamp from dt and, unlike the
                // backup name, keeps the company name unsanitized.
                BackUpPath = BackUpFolder + "Re" + System.Windows.Application.Current.Resources["CompanyName"].ToString().Trim() + dt.ToString("yyyyMMddHHmmss") + ".Bak";
                btnBrowse.Visibility = Visibility.Visible;
                // Browse gets its Click handler only in restore mode.
                btnBrowse.Click += new RoutedEventHandler(btnBrowse_Click);
                // The same btnSave_Click handles both modes, so only the label changes here.
                btnSave.Content = "Restore";
            }
            btnSave.Click += new RoutedEventHandler(btnSave_Click);
        }
        void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog _Open = new System.Windows.Forms.OpenFileDialog();
            // The "*.db*" pattern also lists files whose extension merely starts with .db; the
            // text box changes only when the dialog returns OK.
            _Open.Filter = "Data Sources (*.db)|*.db*";
            if (_Open.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                txtBackUp.Text = _Open.FileName.ToString();
        }
        void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (ForRestore)
            {
                
                // An empty path ends the restore with no message.
                if (string.IsNullOrEmpty(txtBackUp.Text))
                    return;
                School _SchoolDetail = Res.LoadList().Where(w => w.SchoolName == System.Windows.Application.Current.Resources["CompanyName"].ToString()).FirstOrDefault();
                // The chosen file overwrites the live database at the application base directory
                // plus DataBasePath; the third argument allows replacing an existing file.
                System.IO.File.Copy(txtBackUp.Text, System.AppDomain.CurrentDomain.BaseDirectory + _SchoolDetail.DataBasePath, true);
                MessageBox.Show("Restore Successfully");
            }
            else
            {
                School _SchoolDetail = Res.LoadList().Where(w => w.SchoolName == System.Windows.Application.Current.Resources["CompanyName"].ToString()).FirstOrDefault();
                string BackUpDir = System.IO.Path.GetDirectoryName(txtBackUp.Text);
                // CreateDirectory makes any missing folders in the chain, so a fresh "D:\Concept
                // BackUp" works; a bare file name has no directory part and skips this.
                if (!string.IsNullOrEmpty(BackUpDir))
                    System.IO.Directory.CreateDirectory(BackUpDir);
                System.IO.File.Copy(System.AppDomain.CurrentDomain.BaseDirectory + _SchoolDetail.DataBasePath, txtBackUp.Text, true);

                MessageBox.Show("Back Up Saved Successfully");
                // Only a backup sets DialogResult; the restore branch leaves it untouched.
                this.DialogResult = true;
            }
        }
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
