/*
 * Shows one paper's text in a rich text box for viewing, editing or printing, and saves its
 * metadata through the SavePaperMaster procedure. Unless the screen opens in add mode, the
 * constructor copies PaperId, subject, standard and chapter from the selected row. The Loaded
 * handler then hides saving in view mode, sets the tab order, hands Save to the hosting window as
 * SaveMe and wires the buttons. Printing writes the box's content to a Word file in the
 * application folder and opens it with the shell. Saving either ends with a true result or resets
 * the form for a new entry.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Resources;
using System.IO;
using System.Windows.Documents;
using System.CodeDom.Compiler;                      //CompilerParameters
using Microsoft.CSharp;                             //CSharpCodeProvider
using System.Collections.Generic;
using MyControls;
using TalmeRix;
using TalmeRix.Receiver;
using SL_EAL;
using ComUtility;
using Concept.Code;
using eProjectLib;


using System.Diagnostics;
using Microsoft.Office.Interop.Word;

namespace Concept.UserForm
{
    public partial class frmPaperView : TalmeRix.UserControl
    {
        private DataObject ObjDBakcup;
        /// <summary>
        /// Holds the constructor's Text argument only when it is not blank; otherwise it stays
        /// empty.
        /// </summary>
        string AddText = "";
        int FirstUID = 0;
        DateTime CreatedTime = DateTime.Now;
         
        /// <summary>
        /// Chapter, standard and subject of an existing paper, copied from the selected row; they
        /// keep their empty or zero defaults in add mode and are sent unchanged with every save,
        /// including saves made after the form resets.
        /// </summary>
        string ChapterId = "";
        int StandardId = 0;
        int SubjectId = 0;
        public frmPaperView(object SelectedRow, PageOn eState, string Text)
        {
            InitializeComponent();           
            State = eState;
            if (Text.Trim() != "") AddText = Text;
            LoadDefaultData();
            // For Gujarati the text box switches to the NKFonts font from the resources; other
            // languages keep the default font.
            if (ResourceEntity.LanguageName =="Gujarati")
            {
                txtPaper.FontFamily = Resources["NKFonts"] as FontFamily;
            }
            // In edit or view mode the row's PaperId becomes AddEdit, the key Save sends, and a
            // non-zero AddEdit also keeps Save from sending a new PaperDate.
            if (State != PageOn.AddScreen)
            {
                AddEdit = int.Parse(SelfDataObject.GetFieldValue(SelectedRow, "PaperId",0).ToString());
                DataContext = SelectedRow;
                // The text field is looked up through the box's own ColumnName, so the value read
                // matches the column the control is set up for.
                txtPaper.Text = SelfDataObject.GetFieldValue(SelectedRow, txtPaper.ColumnName, "").ToString();
                SubjectId = SelfDataObject.GetFieldValue(SelectedRow, "SubjectId", 0).ToInt();
                StandardId = SelfDataObject.GetFieldValue(SelectedRow, "StandardId", 0).ToInt();
                ChapterId = SelfDataObject.GetFieldValue(SelectedRow, "ChapterId", "").ToStringE();
            }
            // Button handlers are attached in Loaded rather than here, and _DestroyEvents detaches
            // them again when the form closes.
            Loaded += new RoutedEventHandler(frmPaperView_Loaded);
        }

        private void LoadDefaultData()
        {
        }

        #region Events
        /// <summary>
        /// Detaches the handlers attached in Loaded; removing a handler that was never attached has
        /// no effect on a standard event.
        /// </summary>
        void _DestroyEvents()
        {            
            btnClose.Click -= new RoutedEventHandler(btnClose_Click);
            btnSave.Click -= new RoutedEventHandler(btnSave_Click);
            btnSaveClose.Click -= new RoutedEventHandler(btnSaveClose_Click);
            btnPrint.Click -= new RoutedEventHandler(btnPrint_Click);
            Loaded -= new RoutedEventHandler(frmPaperView_Loaded);
        }
        /// <summary>
        /// Handlers are removed before the layout is reset and emptied.
        /// </summary>
        void Close()
        {
            _DestroyEvents();
            eComman.ResetForm(true, LayoutRoot);
            LayoutRoot.Children.Clear();
        }
        void frmPaperView_Loaded(object sender, RoutedEventArgs e)
        {
            // In view mode both save buttons are hidden, leaving only print and close.
            if (State == PageOn.ViewScreen)
            {
                btnSave.Visibility = Visibility.Collapsed;
                btnSaveClose.Visibility = Visibility.Collapsed;
            }
           TabSet();
            Title = "Paper";
            ((TalmeRix.Window)PlatForm).SaveMe = Save;
            btnClose.Click += new RoutedEventHandler(btnClose_Click);
            btnSave.Click += new RoutedEventHandler(btnSave_Click);
            btnSaveClose.Click += new RoutedEventHandler(btnSaveClose_Click);
            btnPrint.Click += new RoutedEventHandler(btnPrint_Click);
        }

        void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The name is the first five characters of a new GUID, uppercased, with a .doc
                // extension; the leading slash joins it to the base directory path.
                String PaperName = "/" + Guid.NewGuid().ToString().Substring(0, 5).ToUpper() + ".doc";
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + PaperName))
                {
                    File.Delete(AppDomain.CurrentDomain.BaseDirectory + PaperName);
                }
                // The rich text box's whole document, from start to end, is written as RTF, even
                // though the file is named .doc.
                TextRange range1 = new TextRange(txtPaper.Document.ContentStart, txtPaper.Document.ContentEnd);
                using (FileStream _Fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + PaperName, FileMode.Create))
                {
                    range1.Save(_Fs, DataFormats.Rtf);
                    _Fs.Close();
                    _Fs.Dispose();
                }

                // Word opens the RTF file and saves it over itself in Word's own .doc format, then
                // quits; after that the shell opens the file with its associated program.
                Microsoft.Office.Interop.Word.Application _WordApp = new Microsoft.Office.Interop.Word.Application();    //new application

                Microsoft.Office.Interop.Word.Document _WordDoc = _WordApp.Documents.Open(AppDomain.CurrentDomain.BaseDirectory + PaperName);    //active word document

                Microsoft.Office.Interop.Word.Range _WordRange = _WordDoc.Range(_WordDoc.Content.Start, _WordDoc.Content.End);    //range all the document
                
                try
                {
                    _WordDoc.SaveAs(AppDomain.CurrentDomain.BaseDirectory + PaperName, WdSaveFormat.wdFormatDocument);
                }
                catch (Exception)
                {
                    _WordApp.Quit();
                }
                _WordApp.Quit();
                Process.Start(new ProcessStartInfo(AppDomain.CurrentDomain.BaseDirectory + PaperName) { UseShellExecute = true });
            }
            catch (Exception Ex)
            {
                // Any failure while writing, converting or opening the file is shown to the user
                // and logged instead of being thrown further.
                System.Windows.MessageBox.Show(Ex.Message);
                LogHandler.Write(Ex.Message);
            }
        }

        void btnClose_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        /// <summary>
        /// Tab order runs text box, Save, Save and Close, then Close; Print gets no index here.
        /// </summary>
        void TabSet()
        {
            int i = 0;
           txtPaper.TabIndex = i++;
            btnSave.TabIndex = i++;
            btnSaveClose.TabIndex = i++;
            btnClose.TabIndex = i++;
        }

        void btnSaveClose_Click(object sender, RoutedEventArgs e)
        {
            Save(true);
        }

        void btnSave_Click(object sender, RoutedEventArgs e)
        {
            Save(false);
        }

        /// <summary>
        /// Builds the field list for SavePaperMaster keyed on PaperId = AddEdit. PaperDate, today
        /// in yyyy-MM-dd form, is sent only for a new paper, where AddEdit is 0.
        /// </summary>
        private void Save(bool IsSaveAndClose)
        {
            List<EAL> inputList = new List<EAL>();
            if (AddEdit == 0)
            {
                inputList.Add(new EAL("PaperDate", DateTime.Now.ToString("yyyy-MM-dd"), EntityDataType.DateTime));
            }
            inputList.Add(new EAL("LanguageName", ResourceEntity.LanguageName, EntityDataType.String));
            inputList.Add(new EAL("StandardId", StandardId, EntityDataType.Int));
            inputList.Add(new EAL("SubjectId", SubjectId, EntityDataType.Int));
            inputList.Add(new EAL("ChapterId", ChapterId, EntityDataType.String));
            TalmeRix.Receiver.WorkCompleted response = AdoSave.Save(this, "", "SavePaperMaster", QueryFormat.system,
                new EAL("PaperId", AddEdit.ToString(), EntityDataType.Int), inputList, LayoutRoot);
            // On success DataChanged is set. Save and Close ends with a true result, while plain
            // Save clears the form and returns it to add mode, so the next save goes out with
            // PaperId 0 and a PaperDate.
            if (!response.HasError)
            {
                DataChanged = true;
                if (IsSaveAndClose) DialogResult = true;
                else
                {
                    AddEdit = 0;
                    eComman.ResetForm(LayoutRoot);
                    State = PageOn.AddScreen;
                    txtPaper.Focus();
                }
            }
        }
        #endregion
    }
}
