/*
 * Builds a Telerik ReportBook with one report per reference string, shows it in a viewer inside
 * this child window, and can print or export the same set of reports. The constructor stores the
 * caller's report name, query and parameter lists, adds a ReportTitle entry to the setup list, and
 * hooks the print button and the Loaded event. For names containing ".trdx",
 * ReportProcesser.ReportProcess builds each report after the SQL parameter named "Ref" is set to
 * the current reference. Any other name is resolved as a type in the MyReport assembly, created,
 * and given its parameters as encrypted objects. Export builds a new book rather than reusing the
 * one on screen, and on the .trdx path it adds extra copies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using TalmeRix;
using Telerik.ReportViewer.Wpf;
using SL_EAL;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using eProjectLib;

namespace MyControls.TelReport
{
    public partial class tReportBook : TalmeRix.ChildWindow
    {
        public string ReportName { get; set; }
        private string _FullReportName { get { return "MyReport." + ReportName + ", MyReport, Version=0.4.0.0, Culture=neutral,PublickeyToken=null"; } }
        public string _Query { get; set; }
        public ExportOption _ExportTo { get; set; }
        public enum ExportOption
        {
            PDF,
            JPG,
            RTF,
            PRINT,
            EXCEL,
            EMAIL,
            DirectEMAIL
        }

        public List<EAL> rptOperationPara = new List<EAL>();
        public List<EAL> rptReportSetupPara = new List<EAL>();
        public List<EAL> rptSqlQueryPara = new List<EAL>();
        public List<EAL> rptExtraPara = new List<EAL>();
        public List<REAL> rptColumnList = new List<REAL>();
        string _Vch_id = "0";
        /// <summary>
        /// GenerateReport and Export each add one report per entry, so this list must be set before
        /// the window loads.
        /// </summary>
        List<string> _Ref = null;

        private Telerik.ReportViewer.Wpf.ReportViewer rptViewer = new Telerik.ReportViewer.Wpf.ReportViewer();

        public tReportBook(string Vch_id, List<string> Ref, string Title, string eReportName, List<EAL> ReportSetup, List<EAL> OperationPara, string Query, List<EAL> rptSqlPara, List<EAL> ExtraPara,List<REAL> _ColumnList)
        {
            InitializeComponent();

            Telerik.Windows.Controls.StyleManager.SetTheme(rptViewer, new Telerik.Windows.Controls.Windows8Theme());

            ReportName = eReportName;
            _Vch_id = Vch_id;
            _Query = Query;
            // The lists are kept by reference, not copied, so changes made here reach the caller's
            // lists and the reverse.
            rptSqlQueryPara = rptSqlPara;
            rptOperationPara = OperationPara;
            rptColumnList = _ColumnList;
            _Ref = Ref;
            rptReportSetupPara = ReportSetup;
            // Because the caller's setup list is kept, the title entry is added to it as well, and
            // each window built on that same list adds one more ReportTitle.
            rptReportSetupPara.Add(new SL_EAL.EAL("ReportTitle", Title));

            rptExtraPara = ExtraPara;

            this.Title = Title;

            btnPrint.Click += new RoutedEventHandler(btnPrint_Click);
            // The book is built only when the window loads, so the constructor does no report
            // work.
            this.Loaded += new RoutedEventHandler(tReportBook_Loaded);
        }

        void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            Export(ExportOption.PRINT);
        }

        void GenerateReport()
        {
            // Clearing first keeps a single viewer in the grid if the report is generated again.
            rptGrid.Children.Clear();

            ReportBook reportBook = new ReportBook();
            Type rl = (new MyReport.rptLoader ()).GetType();      

            for (int i = 0; i < _Ref.Count; i++)
            {
                string Ref = _Ref[i];
                // This is null when the type cannot be found; the non-.trdx branch then adds
                // nothing for this reference.
                Type objReport = System.Type.GetType(_FullReportName);

                if (ReportName.ToString().Contains(".trdx"))
                {
                    ReportProcesser.ReportProcess eProcess = new ReportProcesser.ReportProcess();
                    // This is null when no "FirstCopy" entry exists, and it is passed on as is.
                    EAL CyCopy = rptOperationPara.Where(rp => rp.ColumnName == "FirstCopy").FirstOrDefault();
                    System.Drawing.Printing.PrintController printController = new System.Drawing.Printing.StandardPrintController();
                    
                    // The shared SQL list is changed in place, so after the loop its "Ref" entry
                    // holds the last reference, also for the caller.
                    if (rptSqlQueryPara.Count > 0)
                    {
                        foreach (EAL p in rptSqlQueryPara)
                        {
                            if (p.ColumnName.ToString() == "Ref")
                                p.ColumnData = Ref;
                        }
                    }
                    // Every report is built from the same lists, so only the "Ref" value differs
                    // between the reports in the book.
                    Report retRepx = eProcess.GenerateReport(ReportName, _Query, rptOperationPara, rptReportSetupPara, rptSqlQueryPara, rptExtraPara, rptColumnList, CyCopy);
                    reportBook.Reports.Add(retRepx);
                }
                else
                {
                    // A type that does not implement IReportDocument makes this cast throw.
                    IReportDocument reportObj = objReport == null ? null : (IReportDocument)Activator.CreateInstance(objReport);
                    if (reportObj != null)
                    {
                        // set the report parameters
                        reportObj.Reports.ToList()[0].ReportParameters["OP"].Value = Encrypting.EncryptObject(rptOperationPara.ToList());
                        reportObj.Reports.ToList()[0].ReportParameters["rptHeader"].Value = Encrypting.EncryptObject(rptReportSetupPara);
                        reportObj.Reports.ToList()[0].ReportParameters["ColumnList"].Value = Encrypting.EncryptObject(rptColumnList);
                        reportObj.Reports.ToList()[0].ReportParameters["SQLPara"].Value = Encrypting.EncryptObject(rptSqlQueryPara);
                        reportObj.Reports.ToList()[0].ReportParameters["Extra"].Value = Encrypting.EncryptObject(rptExtraPara);
                        reportObj.Reports.ToList()[0].ReportParameters["Query"].Value = Encrypting.EncryptObject(_Query);

                        // RefChanged is set through EpicReporter.Report, so the created report
                        // class is expected to derive from it; it carries the reference for this
                        // report.
                        EpicReporter.Report nR = reportObj as EpicReporter.Report;
                        nR.RefChanged = new EAL("Ref", Ref);
                        
                        reportBook.Reports.Add(nR);
                    }
                }
               
            }
          
                // The book is assigned even when no report was added, for example when _Ref is
                // empty or the type was not found.
                rptViewer.Report = reportBook;

            rptGrid.Children.Add(rptViewer);
        }

        void tReportBook_Loaded(object sender, RoutedEventArgs e)
        {
            GenerateReport();
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        /// <summary>
        /// Builds the reports again, then either prints them straight away or renders them in the
        /// chosen format to a file picked in a save dialog.
        /// </summary>
        public void Export(ExportOption ExportTo)
        {
            _ExportTo = ExportTo;

            // EMAIL and DirectEMAIL match no case, so they keep "PDF" and a dialog with no filter;
            // JPG also gets no filter.
            string ersType = "PDF";
            System.Windows.Forms.SaveFileDialog dlg4 = new System.Windows.Forms.SaveFileDialog();
            switch ((ExportOption)_ExportTo)
            {
                case ExportOption.PRINT:
                    ersType = "PRINT";
                    break;
                case ExportOption.EXCEL:
                    ersType = "XLS";
                    dlg4.Filter = "XLS files|*.xls|All files|*.*";
                    break;
                case ExportOption.JPG:
                    ersType = "JPG";
                    break;
                case ExportOption.PDF:
                    dlg4.Filter = "PDF files|*.PDF|All files|*.*";
                    ersType = "PDF";
                    break;
                case ExportOption.RTF:
                    dlg4.Filter = "RTF files|*.RTF|All files|*.*";
                    ersType = "RTF";
                    break;
            }

            ReportBook rBook = new ReportBook();
            Telerik.Reporting.Processing.ReportProcessor reportProcessor = new Telerik.Reporting.Processing.ReportProcessor();
            // StandardPrintController prints without the progress dialog that the default
            // controller shows.
            System.Drawing.Printing.PrintController printController = new System.Drawing.Printing.StandardPrintController();
            reportProcessor.PrintController = printController;

            InstanceReportSource irs = new InstanceReportSource();
            // New PrinterSettings target the system's default printer.
            System.Drawing.Printing.PrinterSettings Psettings = new System.Drawing.Printing.PrinterSettings();

            Telerik.Reporting.IReportDocument reportObj=null;

            if (ReportName.ToLower().Contains(".trdx"))
            {
                ReportProcesser.ReportProcess eProcess = new ReportProcesser.ReportProcess();
                // This entry is the first copy of each reference; SecondCopy and ThreeCopy below
                // are looked up the same way and may also be null.
                EAL CyCopy = rptOperationPara.Where(rp => rp.ColumnName == "FirstCopy").FirstOrDefault();
                foreach (string Ref in _Ref)
                {
                    if (ReportName.ToString().Contains(".trdx"))
                    {
                        if (rptSqlQueryPara.Count > 0)
                        {
                            foreach (EAL p in rptSqlQueryPara)
                            {
                                if (p.ColumnName.ToString() == "Ref")
                                    p.ColumnData = Ref;
                            }
                        }
                        reportObj = eProcess.GenerateReport(ReportName, _Query, rptOperationPara, rptReportSetupPara, rptSqlQueryPara, rptExtraPara, rptColumnList, CyCopy);
                        rBook.Reports.Add(reportObj as  Report);

                        // The text of the "Copies" entry decides how many copies are added for
                        // each reference. "Two" adds a second copy, and "Three" adds both a second
                        // and a third. For example, with two references and "Three copies", the
                        // book holds six reports in the order ref1×3, then ref2×3.
                        EAL CoCopies = rptOperationPara.Where(rp => rp.ColumnName == "Copies").FirstOrDefault();
                        if (CoCopies != null)
                        {
                            if (CoCopies.ColumnData.ToString().ToLower().Contains("two") || CoCopies.ColumnData.ToString().ToLower().Contains("three"))
                            {
                                EAL SecondCopy = rptOperationPara.Where(rp => rp.ColumnName == "SecondCopy").FirstOrDefault();
                                rBook.Reports.Add(eProcess.GenerateReport(ReportName, _Query, rptOperationPara, rptReportSetupPara, rptSqlQueryPara, rptExtraPara, rptColumnList, SecondCopy));
                            }

                            if (CoCopies.ColumnData.ToString().ToLower().Contains("three"))
                            {
                                EAL ThreeCopy = rptOperationPara.Where(rp => rp.ColumnName == "ThreeCopy").FirstOrDefault();
                                rBook.Reports.Add(eProcess.GenerateReport(ReportName,_Query, rptOperationPara, rptReportSetupPara, rptSqlQueryPara, rptExtraPara, rptColumnList, ThreeCopy));
                            }
                        }
                    }
                }
            }
            else
            {
                // The throwaway rptLoader loads nothing: Type.GetType loads the MyReport assembly
                // the name points to, when it is beside the program.
                Type rl = (new MyReport.rptLoader()).GetType();
                Type objReport = System.Type.GetType(_FullReportName);
                foreach (string Ref in _Ref)
                {
                    // A new instance is made for each reference, so each one keeps its own
                    // RefChanged value.
                    reportObj = objReport == null ? null : (Telerik.Reporting.IReportDocument)Activator.CreateInstance(objReport);
                    if (reportObj != null)
                    {
                        // set the report parameters
                        reportObj.Reports.ToList()[0].ReportParameters["OP"].Value = Encrypting.EncryptObject(rptOperationPara.ToList());
                        reportObj.Reports.ToList()[0].ReportParameters["rptHeader"].Value = Encrypting.EncryptObject(rptReportSetupPara);
                        reportObj.Reports.ToList()[0].ReportParameters["ColumnList"].Value = Encrypting.EncryptObject(rptColumnList);
                        reportObj.Reports.ToList()[0].ReportParameters["SQLPara"].Value = Encrypting.EncryptObject(rptSqlQueryPara);
                        reportObj.Reports.ToList()[0].ReportParameters["Extra"].Value = Encrypting.EncryptObject(rptExtraPara);
                        reportObj.Reports.ToList()[0].ReportParameters["Query"].Value = Encrypting.EncryptObject(_Query);

                        EpicReporter.Report nR = reportObj as EpicReporter.Report;
                        nR.RefChanged = new EAL("Ref", Ref);
                    }

                    rBook.Reports.Add(reportObj as Telerik.Reporting.Report);
                }
            }

            // On both paths reportObj holds the result for the last reference, so it is null when
            // _Ref is empty; on the .trdx path also when that last call returned null, on the
            // other when the type could not be created.
            if (reportObj == null)
            {
                MessageBox.Show("Report Not Found");
                return;
            }

            // The whole book is the source, so printing or exporting covers every reference and
            // every copy in one job or one file.
            irs.ReportDocument = rBook;

            if (ExportTo == ExportOption.PRINT)
            {
                // Printing skips the save dialog and returns once the processor has sent the book
                // to the printer.
                reportProcessor.PrintReport(irs, Psettings);
                return;
            }

            // If the dialog is cancelled, nothing is rendered or written.
            if (dlg4.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // ersType names the rendering format, and no device info is passed, so the
                // renderer's defaults apply.
                Telerik.Reporting.Processing.RenderingResult result = reportProcessor.RenderReport(ersType, irs, null);
                // FileMode.Create replaces an existing file with the same name.
                using (System.IO.FileStream stream = new System.IO.FileStream(dlg4.FileName, System.IO.FileMode.Create))
                {
                    stream.Write(result.DocumentBytes, 0, result.DocumentBytes.Length);
                }
            }

        }
    }
}
