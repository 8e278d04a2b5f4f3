/*
 * Shows a Telerik report in a child window and can print it, save it to a file or email it. The
 * constructor keeps the caller's parameter lists and adds title, filter and CurrentBID entries to
 * them. AddReport builds the report into the shared viewer in one of two ways. Names containing
 * ".trdx" go through ReportProcess.GenerateReport. Other names create the compiled report class
 * named by _FullReportName and fill its six encrypted parameters. When Ref holds references, the
 * "Ref" entry of rptSqlQueryPara is rewritten before each build, by SetFirstNext for paging or by
 * PrintAll for batch printing. Export uses the same lists and the "Copies" text to print one to
 * four copies, render to a file, or hand encrypted parameters to a background email send.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;
using Telerik.Reporting;
using System.Windows.Resources;
using System.IO;
using SL_EAL;
using MyReport;
using Telerik.ReportViewer.Wpf;
using eProjectLib;
using MyControls.Email;


namespace MyControls.TelReport
{
    public partial class tReport : TalmeRix.ChildWindow
    {
        /// <summary>
        /// Either a .trdx report name, used as given, or the class name of a compiled report in the
        /// MyReport namespace. Every build and export checks for ".trdx" case-insensitively to
        /// choose between the two.
        /// </summary>
        public string ReportName { get; set; }
        /// <summary>
        /// Assembly-qualified type name that Type.GetType resolves. For ReportName "Sales" it
        /// yields "MyReport.Sales, MyReport, ...", which names the MyReport assembly. It is also
        /// what the email service receives when ReportName has no ".trdx".
        /// </summary>
        string _FullReportName
        {
            get
            {
                return "MyReport." + ReportName + ", MyReport, Version=0.4.0.0, Culture=neutral" + @",PublickeyToken=null";
            }
        }
        /// <summary>
        /// Copy plan for printing .trdx reports. 1 to 4 print that many copies, starting with the
        /// first. -2 and -3 print just the second or just the third copy. The value is recomputed
        /// on every read, so each check in Export and PrintAll searches the list again.
        /// </summary>
        private int NumberOfCopy
        {
            get
            {
                // Takes the "Copies" entry from the operation parameters. If there is no such
                // entry, the text is empty.
                string cp = rptOperationPara.Where(ab => ab.ColumnName == "Copies").FirstOrDefault()?.ColumnData.ToStringE() ?? "";
                // Matching ignores case and outer spaces, so " Two Copy " gives 2.
                switch (cp.ToLower().Trim())
                {
                    case "one copy": return 1;
                    case "two copy": return 2;
                    case "three copy": return 3;
                    case "four copy": return 4;
                    case "second copy (only)": return -2;
                    case "third copy (only)": return -3;
                    // Any other text, including "five copy", falls back to a single copy here,
                    // though AddReport's preview counts five.
                    default:
                        return 1;
                }
            }
        }

        /// <summary>
        /// Query text after TalmeRix.Comman.SetQuery has applied the format. It goes to the report
        /// generator and the email form, and, encrypted, into each report's "Query" parameter.
        /// </summary>
        public string _Query { get; set; }
        public PageName _CurrentPage { get; set; }
        /// <summary>
        /// Prefills the To box of the email dialog. It is read each time Export opens that dialog.
        /// </summary>
        public string ToEmail { get; set; }
        public TalmeRix.QueryFormat Format { get; set; }
        /// <summary>
        /// Export stores its option here. The email Closing and completion handlers read this
        /// field, not Export's parameter, when they run.
        /// </summary>
        public ExportOption _ExportTo { get; set; }

        /// <summary>
        /// The lists are the caller's own objects, not copies. The constructor adds entries to
        /// ReportSetup and possibly to ExtraPara, and SetFirstNext and PrintAll overwrite the "Ref"
        /// value inside SqlQueryPara, so the caller sees all of these changes.
        /// </summary>
        public List<EAL> rptOperationPara = new List<EAL>();
        public List<EAL> rptReportSetupPara = new List<EAL>();
        public List<EAL> rptSqlQueryPara = new List<EAL>();
        public List<EAL> rptExtraPara = new List<EAL>();
        public List<REAL> rptColumnList = new List<REAL>();
        int CurrentCopy = 0;
        public enum ExportOption
        {
            PDF, JPG, RTF, PRINT, EXCEL, EMAIL, DirectEMAIL
        }
        /// <summary>
        /// References to page through, in order. CurrentRef is a 1-based position in this list, so
        /// the shown reference is Ref[CurrentRef - 1], and the starting value 1 points at the first
        /// entry.
        /// </summary>
        public List<string> Ref = new List<string>();
        int CurrentRef = 1;
        /// <summary>
        /// One viewer instance serves every build. AddReport takes it out of rptGrid and adds it
        /// back each time.
        /// </summary>
        Telerik.ReportViewer.Wpf.ReportViewer rptViewer = new Telerik.ReportViewer.Wpf.ReportViewer();
        public tReport(PageName CurrentPage, string Title, string Filter1, string Filter2, string eReportName, List<EAL> ReportSetup, List<EAL> OperationPara, List<EAL> SqlQueryPara, string Query, TalmeRix.QueryFormat format, List<EAL> ExtraPara, List<REAL> _ColumnList)
        {
            InitializeComponent();
            ReportName = eReportName;
            rptOperationPara = OperationPara;
            rptColumnList = _ColumnList;
            _CurrentPage = CurrentPage;
            rptReportSetupPara = ReportSetup;
            // These three entries are appended on every construction, so passing the same
            // ReportSetup list to a second window leaves two ReportTitle entries in it.
            rptReportSetupPara.Add(new EAL("ReportTitle", Title));
            rptReportSetupPara.Add(new EAL("Filter1", Filter1));
            rptReportSetupPara.Add(new EAL("Filter2", Filter2));
            rptSqlQueryPara = SqlQueryPara;
            rptExtraPara = ExtraPara;
            // CurrentBID is added only when the caller supplied none, so a caller's value takes
            // precedence over ResourceEntity.CurrentBID.
            if (rptExtraPara.Where(ab => ab.ColumnName == "CurrentBID").FirstOrDefault() == null)
                rptExtraPara.Add(new EAL("CurrentBID", ResourceEntity.CurrentBID));
            _Query = TalmeRix.Comman.SetQuery(Query, format);
            Format = format;

            SetCustomTitle(Title, TalmeRix.ChildWindow.ChildWindowIcon.View);
            // A null title leaves the window's existing Title unchanged, although SetCustomTitle
            // above still receives it.
            if (Title != null) this.Title = Title;
            this.KeyDown += new KeyEventHandler(tReport_KeyDown);
            btnPrint.Click += new RoutedEventHandler(btnPrint_Click);
            btnNext.Click += new RoutedEventHandler(btnNext_Click);
            btnPrev.Click += new RoutedEventHandler(btnPrev_Click);
            btnAll.Click += new RoutedEventHandler(btnAll_Click);
            // The constructor builds no report; tReport_Loaded does the first build. Callers can
            // therefore set Ref and ToEmail after construction, as long as they do so before the
            // window loads.
            this.Loaded += new RoutedEventHandler(tReport_Loaded);

            btnEmail.Click += new RoutedEventHandler(btnEmail_Click);
            rptViewer.SetValue(StyleManager.ThemeProperty, new Windows8Theme()); 


        }

        /// <summary>
        /// The Email button uses the EMAIL flow, in which the dialog stays open during the send.
        /// DirectEMAIL is reached only through a direct call to Export.
        /// </summary>
        void btnEmail_Click(object sender, RoutedEventArgs e)
        {
            Export(ExportOption.EMAIL);
        }

        void btnAll_Click(object sender, RoutedEventArgs e)
        {
            PrintAll();
        }

        /// <summary>
        /// Moves one reference back. SetFirstNext then updates which arrows show and rebuilds the
        /// viewer for the new position.
        /// </summary>
        void btnPrev_Click(object sender, RoutedEventArgs e)
        {
            CurrentRef--;
            SetFirstNext();
        }

        /// <summary>
        /// Moves one reference forward. The Next arrow is only shown while CurrentRef is below
        /// Ref.Count, which keeps the position inside the list.
        /// </summary>
        void btnNext_Click(object sender, RoutedEventArgs e)
        {
            CurrentRef++;
            SetFirstNext();
        }


        /// <summary>
        /// Hides both arrows, then shows only the ones that lead to an existing reference. With
        /// three references, position 1 shows Next only, position 2 shows both, and position 3
        /// shows Prev only. A position below 1 returns with both arrows hidden and no rebuild.
        /// </summary>
        private void SetFirstNext()
        {
            btnNext.Visibility = System.Windows.Visibility.Collapsed;
            btnPrev.Visibility = System.Windows.Visibility.Collapsed;
            if (CurrentRef < 1)
                return;
            if (CurrentRef == 1)
            {
                // With a single reference, no arrow is shown.
                if (Ref.Count > 1)
                {
                    btnNext.Visibility = System.Windows.Visibility.Visible;
                }
            }
            else
            {
                if (CurrentRef > 1 && Ref.Count > 1)
                    btnPrev.Visibility = System.Windows.Visibility.Visible;
                if (CurrentRef < Ref.Count)
                    btnNext.Visibility = System.Windows.Visibility.Visible;
            }
            // The reference is written into the "Ref" SQL parameter before AddReport because
            // AddReport builds from rptSqlQueryPara. Without a "Ref" entry, the report is rebuilt
            // with unchanged parameters.
            EAL value = rptSqlQueryPara.Where(tt => tt.ColumnName == "Ref").FirstOrDefault();
            if (value != null)
                value.ColumnData = Ref[CurrentRef - 1].ToString();
            AddReport();
        }

        void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            Export(ExportOption.PRINT);
            // Only for ResourceEntity.CompanyCode "025" is DialogResult set after printing. For
            // any other code the window's result is left untouched.
            if (ResourceEntity.CompanyCode == "025")
                this.DialogResult = true;
        }

        void tReport_KeyDown(object sender, KeyEventArgs e)
        {
            // Modifiers is compared for equality, so only Ctrl+P by itself prints; Ctrl+Shift+P
            // does not. The same company-code rule as the Print button follows.
            if (e.Key == Key.P && Keyboard.Modifiers == ModifierKeys.Control)
            {
                Export(ExportOption.PRINT);
                if (ResourceEntity.CompanyCode == "025")
                {
                    this.DialogResult = true;
                }
            }

        }
        /// <summary>
        /// EMAIL and DirectEMAIL go through the send-email dialog and a background send. Every
        /// other option builds the report and then either prints it or renders it to a file the
        /// user picks.
        /// </summary>
        public void Export(ExportOption ExportTo)
        {
            _ExportTo = ExportTo;
            // type is the Telerik rendering format name later passed to RenderReport, with PDF as
            // the fallback. JPG sets no filter, so its save dialog lists no file types.
            string type = "PDF";
            System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
            switch (ExportTo)
            {
                case ExportOption.PRINT:
                    type = "PRINT";
                    break;
                case ExportOption.EXCEL:
                    type = "XLS";
                    sfd.Filter = "XLS files|*.xls|All files|*.*";
                    break;
                case ExportOption.JPG:
                    type = "JPG";
                    break;
                case ExportOption.PDF:
                    sfd.Filter = "PDF files|*.PDF|All files|*.*";
                    type = "PDF";
                    break;
                case ExportOption.RTF:
                    sfd.Filter = "RTF files|*.RTF|All files|*.*";
                    type = "RTF";
                    break;
            }

            Telerik.Reporting.ReportBook textReport = new Telerik.Reporting.ReportBook();
            Telerik.Reporting.Processing.ReportProcessor reportProcessor = new Telerik.Reporting.Processing.ReportProcessor();
            // StandardPrintController prints without the status dialog that the default print
            // controller shows. These print and render objects are shared by every path in the
            // else branch below.
            System.Drawing.Printing.PrintController controller = new System.Drawing.Printing.StandardPrintController();
            reportProcessor.PrintController = controller;
            Telerik.Reporting.InstanceReportSource irs = new Telerik.Reporting.InstanceReportSource();
            System.Drawing.Printing.PrinterSettings pr = new System.Drawing.Printing.PrinterSettings();
            if (_ExportTo == ExportOption.EMAIL || _ExportTo == ExportOption.DirectEMAIL)
            {
                // ss tells frmSendEmail that this is a direct send.
                bool ss = false;
                if (_ExportTo == ExportOption.DirectEMAIL)
                    ss = true;
                
                frmSendEmail fse = new frmSendEmail(_CurrentPage, rptSqlQueryPara, _Query, ss);


                (fse.txtTo as System.Windows.Controls.TextBox).Text = ToEmail;
                
                // The send starts from the dialog's Closing event and only when its DialogResult
                // is true. For EMAIL, the close is cancelled so the dialog stays open with its
                // loading icon while sending.
                fse.Closing += (s, ee) =>
                {
                    if (fse.DialogResult == true)
                    {
                        if (_ExportTo != ExportOption.DirectEMAIL)
                        {
                            fse.LoadingIcon.IsActive = true;                            
                            ee.Cancel = true; 
                        }
                        // These six encrypted values carry the same names and data that compiled
                        // reports receive in the non-.trdx paths of Export and AddReport.
                        List<EAL> Para = new List<EAL>();                        
                        Para.Add(new EAL("OP", Encrypting.EncryptObject(rptOperationPara.ToList<EAL>())));
                        Para.Add(new EAL("rptHeader", Encrypting.EncryptObject(rptReportSetupPara.ToList<EAL>())));
                        Para.Add(new EAL("ColumnList", Encrypting.EncryptObject(rptColumnList)));
                        Para.Add(new EAL("SQLPara", Encrypting.EncryptObject(rptSqlQueryPara)));
                        Para.Add(new EAL("Extra", Encrypting.EncryptObject(rptExtraPara)));
                        Para.Add(new EAL("Query", Encrypting.EncryptObject(_Query)));

                        


                        // Every field is read here on the UI thread because DoWork runs on a
                        // thread-pool thread, where WPF controls may not be touched.
                        string To = (fse.txtTo as System.Windows.Controls.TextBox).Text;
                        string CC = (fse.txtCC as System.Windows.Controls.TextBox).Text;
                        string BCC = (fse.txtBCC as System.Windows.Controls.TextBox).Text;
                        string Subject = (fse.txtSubject as System.Windows.Controls.TextBox).Text;
                        string Message = (fse.txtMessage as System.Windows.Controls.TextBox).Text;
                        string stTitle = this.Title;
                        bool Flag = false;
                        System.ComponentModel.BackgroundWorker bws = new System.ComponentModel.BackgroundWorker();
                        if (fse.LoadingIcon != null)
                            fse.LoadingIcon.IsActive = true;

                        // Address boxes are split on commas as typed. Two addresses separated by
                        // ", " give the second one with a leading space, and an empty CC box gives
                        // a list holding one empty string. IsSSL comes from the email setup, with
                        // "false" as the default.
                        bws.DoWork += (ab, ese) =>
                        {
                            ReportProcesser.SaveReport sr = new ReportProcesser.SaveReport();
                            Flag = sr.EmailReport(To.Split(',').ToList(), CC.Split(',').ToList(), BCC.Split(',').ToList(), Subject,Message,ReportName.ToLower().Contains(".trdx") ? ReportName : _FullReportName,stTitle,(bool)(SelfDataObject.GetFieldValue(ResourceEntity.EmailSetup, "IsSSL", "false")).ToBool(), Para);
                        };
                        // RunWorkerCompleted runs back on the UI thread after DoWork has returned,
                        // so Flag already holds the send result here.
                        bws.RunWorkerCompleted += (sender0, ee0) =>
                        {
                            // DirectEMAIL's dialog has already closed, so it gets no icon reset
                            // and no message.
                            if (_ExportTo != ExportOption.DirectEMAIL)
                                if (fse.LoadingIcon != null)
                                    fse.LoadingIcon.IsActive = false;
                            if (_ExportTo != ExportOption.DirectEMAIL)
                            {
                                if (Flag == true)
                                {
                                    MessageBox.Show("Send Email Successfully");
                                    // With DialogResult false, a later Closing fails the handler's
                                    // true check, so no second send starts. On failure
                                    // DialogResult stays true and the dialog, whose close was
                                    // cancelled, remains open.
                                    fse.DialogResult = false;
                                }
                                else
                                    MessageBox.Show("Email Send Failed !!");
                            }
                        };
                        bws.RunWorkerAsync();
                    }
                };
                // DirectEMAIL shows the dialog too: it confirms itself as soon as its query
                // returns, and the Closing handler above then sends the email.
                fse.ShowDialog();
            }
            else
            {
                // r stays null only when no report was produced, and that case ends in the "Report
                // Not Found" message below.
                IReportDocument r = null;
                if (ReportName.ToLower().Contains(".trdx"))
                {
                    ReportProcesser.ReportProcess rp = new ReportProcesser.ReportProcess();
                    // The "FirstCopy" entry, or null when there is none, is passed to
                    // GenerateReport for the first copy. Later copies pass their own entries.
                    EAL FirstCopy = rptOperationPara.Where(rp1 => rp1.ColumnName == "FirstCopy").FirstOrDefault();
                    r = rp.GenerateReport(ReportName, _Query, rptOperationPara, rptReportSetupPara, rptSqlQueryPara, rptExtraPara, rptColumnList, FirstCopy);                    
                    textReport.Reports.Add(r as Report);
                    if (ExportTo == ExportOption.PRINT)
                    {
                        CurrentCopy = 1;
                        // Worked cases: "three copy" (3) prints the first, second and third
                        // copies. "second copy (only)" (-2) skips this block and prints only the
                        // second. Copy one is printed only for values 1 to 4.
                        if (NumberOfCopy <= 4 && NumberOfCopy > 0)
                        {
                            System.Drawing.Printing.PrinterSettings pr1 = new System.Drawing.Printing.PrinterSettings();
                            irs.ReportDocument = (IReportDocument)textReport;
                            // A5 reports get A5 paper on the first copy only. PaperKind 11 is A5,
                            // and 583 by 827 hundredths of an inch is 148 by 210 mm. Orientation
                            // is taken from the report, while the later copies print with the
                            // default settings in pr.
                            if (r.PageSettings.PaperKind == System.Drawing.Printing.PaperKind.A5)
                            {
                                System.Drawing.Printing.PaperSize pS = new System.Drawing.Printing.PaperSize() { RawKind = 11, Height = 827, Width = 583 };
                                pr1.DefaultPageSettings.PaperSize = pS;
                                pr1.DefaultPageSettings.Landscape = r.PageSettings.Landscape;
                            }
                            reportProcessor.PrintReport(irs, pr1);
                        }
                        // Each later copy is generated fresh with its own copy entry and printed
                        // as a separate job.
                        if ((NumberOfCopy >= 2 && NumberOfCopy <= 4) || NumberOfCopy == -2)
                        {
                            EAL SecondCopy = rptOperationPara.Where(rp1 => rp1.ColumnName == "SecondCopy").FirstOrDefault();
                            Telerik.Reporting.ReportBook textReport2 = new Telerik.Reporting.ReportBook();
                            textReport2.Reports.Add(rp.GenerateReport(ReportName, _Query, rptOperationPara, rptReportSetupPara, rptSqlQueryPara, rptExtraPara, rptColumnList, SecondCopy));
                            Telerik.Reporting.InstanceReportSource irs2 = new Telerik.Reporting.InstanceReportSource();
                            irs2.ReportDocument = (IReportDocument)textReport2;
                            reportProcessor.PrintReport(irs2, pr);
                        }
                        if ((NumberOfCopy >= 3 && NumberOfCopy <= 4) || NumberOfCopy == -3)
                        {
                            Telerik.Reporting.ReportBook textReport2 = new Telerik.Reporting.ReportBook();
                            EAL ThirdCopy = rptOperationPara.Where(rp1 => rp1.ColumnName == "ThirdCopy").FirstOrDefault();
                            textReport2.Reports.Add(rp.GenerateReport(ReportName, _Query, rptOperationPara, rptReportSetupPara, rptSqlQueryPara, rptExtraPara, rptColumnList, ThirdCopy));
                            Telerik.Reporting.InstanceReportSource irs2 = new Telerik.Reporting.InstanceReportSource();
                            irs2.ReportDocument = (IReportDocument)textReport2;
                            reportProcessor.PrintReport(irs2, pr);
                        }
                        if(NumberOfCopy == 4)
                        {
                            Telerik.Reporting.ReportBook textReport2 = new Telerik.Reporting.ReportBook();
                            EAL FourthCopy = rptOperationPara.Where(rp1 => rp1.ColumnName == "FourthCopy").FirstOrDefault();
                            textReport2.Reports.Add(rp.GenerateReport(ReportName, _Query, rptOperationPara, rptReportSetupPara, rptSqlQueryPara, rptExtraPara, rptColumnList, FourthCopy));
                            Telerik.Reporting.InstanceReportSource irs2 = new Telerik.Reporting.InstanceReportSource();
                            irs2.ReportDocument = (IReportDocument)textReport2;
                            reportProcessor.PrintReport(irs2, pr);

                        }
                        // Printing returns here, so the shared print step below serves only
                        // compiled reports. A .trdx export to a file continues on to the render
                        // step.
                        return;
                    }
                }
                else
                {
                    Type _rptCode = new rptLoader().GetType();
                    // _rptCode is not used, and creating rptLoader loads nothing: Type.GetType
                    // loads the MyReport assembly the name points to, when it is beside the program.
                    Type oType = Type.GetType(_FullReportName);
                    // Activator.CreateInstance needs a public parameterless constructor on the
                    // report class. When Type.GetType finds no type it returns null, and
                    // CreateInstance then throws out of Export.
                    r = (IReportDocument)Activator.CreateInstance(oType);
                    if (r != null)
                    {
                        // Only the first report in the created document receives the six encrypted
                        // parameters.
                        r.Reports.ToList()[0].ReportParameters["OP"].Value = Encrypting.EncryptObject(rptOperationPara.ToList<EAL>());
                        r.Reports.ToList()[0].ReportParameters["rptHeader"].Value = Encrypting.EncryptObject(rptReportSetupPara);
                        r.Reports.ToList()[0].ReportParameters["ColumnList"].Value = Encrypting.EncryptObject(rptColumnList);
                        r.Reports.ToList()[0].ReportParameters["SQLPara"].Value = Encrypting.EncryptObject(rptSqlQueryPara);
                        r.Reports.ToList()[0].ReportParameters["Extra"].Value = Encrypting.EncryptObject(rptExtraPara);
                        r.Reports.ToList()[0].ReportParameters["Query"].Value = Encrypting.EncryptObject(_Query);
                    }
                        textReport.Reports.Add(r as Report);
                }
                if (r == null)
                {
                    MessageBox.Show("Report Not Found");
                }
                else if (ExportTo == ExportOption.PRINT)
                {
                    // Compiled reports print a single job with default printer settings, whatever
                    // "Copies" says.
                    irs.ReportDocument = textReport;
                    reportProcessor.PrintReport(irs, pr);
                }
                else
                {
                    irs.ReportDocument = textReport;

                    // Cancelling the save dialog writes nothing. FileMode.Create replaces any
                    // existing file with the same name.
                    if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // RenderReport renders the book in the format named by type, such as "XLS"
                        // for EXCEL; null passes no device info.
                        Telerik.Reporting.Processing.RenderingResult result = reportProcessor.RenderReport(type, irs, null);
                        using (FileStream fs = new FileStream(sfd.FileName, FileMode.Create))
                        {
                            fs.Write(result.DocumentBytes, 0, result.DocumentBytes.Length);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Prints every reference in Ref in order. For each one it rewrites the "Ref" SQL parameter
        /// and prints the .trdx copies the copy plan asks for. Compiled reports print nothing here,
        /// and an empty Ref prints nothing.
        /// </summary>
        public void PrintAll()
        {
            int ics = 1;
            // After the loop, the "Ref" entry keeps the last reference while CurrentRef is
            // unchanged, so a later Export builds with that last reference.
            while (ics <= Ref.Count)
            {
                EAL value = rptSqlQueryPara.Where(tt => tt.ColumnName == "Ref").FirstOrDefault();
                if (value != null)
                    value.ColumnData = Ref[ics - 1].ToString();
                // Moving the counter on here has no effect on this pass, because rptSqlQueryPara
                // already holds this reference.
                ics++;
                Telerik.Reporting.ReportBook textReport = new Telerik.Reporting.ReportBook();
                Telerik.Reporting.Processing.ReportProcessor reportProcessor = new Telerik.Reporting.Processing.ReportProcessor();
                System.Drawing.Printing.PrintController controller = new System.Drawing.Printing.StandardPrintController();
                reportProcessor.PrintController = controller;
                Telerik.Reporting.InstanceReportSource irs = new Telerik.Reporting.InstanceReportSource();
                System.Drawing.Printing.PrinterSettings pr = new System.Drawing.Printing.PrinterSettings();
                IReportDocument r = null;
                if (ReportName.ToLower().Contains(".trdx"))
                {
                    ReportProcesser.ReportProcess rp = new ReportProcesser.ReportProcess();
                    EAL FirstCopy = rptOperationPara.Where(rp1 => rp1.ColumnName == "FirstCopy").FirstOrDefault();
                    r = rp.GenerateReport(ReportName, _Query, rptOperationPara, rptReportSetupPara, rptSqlQueryPara, rptExtraPara, rptColumnList, FirstCopy);
                    textReport.Reports.Add(r as Report);
    
                    CurrentCopy = 1;
                    // Unlike Export, the first copy here always uses default printer settings,
                    // with no switch to A5 paper.
                    if (NumberOfCopy <= 4 && NumberOfCopy > 0)
                    {
                        irs.ReportDocument = textReport;
                        reportProcessor.PrintReport(irs, pr);
                    }
                    if ((NumberOfCopy >= 2 && NumberOfCopy <= 4) || NumberOfCopy == -2)
                    {
                        EAL SecondCopy = rptOperationPara.Where(rp1 => rp1.ColumnName == "SecondCopy").FirstOrDefault();
                        Telerik.Reporting.ReportBook textReport2 = new Telerik.Reporting.ReportBook();
                        textReport2.Reports.Add(rp.GenerateReport(ReportName, _Query, rptOperationPara, rptReportSetupPara, rptSqlQueryPara, rptExtraPara, rptColumnList, SecondCopy));
                        Telerik.Reporting.InstanceReportSource irs2 = new Telerik.Reporting.InstanceReportSource();
                        irs2.ReportDocument = (IReportDocument)textReport2;
                        reportProcessor.PrintReport(irs2, pr);
                    }
                    if ((NumberOfCopy >= 3 && NumberOfCopy <= 4) || NumberOfCopy == -3)
                    {
                        Telerik.Reporting.ReportBook textReport2 = new Telerik.Reporting.ReportBook();
                        EAL ThirdCopy = rptOperationPara.Where(rp1 => rp1.ColumnName == "ThirdCopy").FirstOrDefault();
                        textReport2.Reports.Add(rp.GenerateReport(ReportName, _Query, rptOperationPara, rptReportSetupPara, rptSqlQueryPara, rptExtraPara, rptColumnList, ThirdCopy));
                        Telerik.Reporting.InstanceReportSource irs2 = new Telerik.Reporting.InstanceReportSource();
                        irs2.ReportDocument = (IReportDocument)textReport2;
                        reportProcessor.PrintReport(irs2, pr);
                    }
                    if (NumberOfCopy == 4)
                    {
                        Telerik.Reporting.ReportBook textReport2 = new Telerik.Reporting.ReportBook();
                        // This looks up "FourthCopy", as Export does, and passes the entry it
                        // finds, or null, to GenerateReport.
                        EAL FourthCopy = rptOperationPara.Where(rp1 => rp1.ColumnName == "FourthCopy").FirstOrDefault();
                        textReport2.Reports.Add(rp.GenerateReport(ReportName, _Query, rptOperationPara, rptReportSetupPara, rptSqlQueryPara, rptExtraPara, rptColumnList, FourthCopy));
                        Telerik.Reporting.InstanceReportSource irs2 = new Telerik.Reporting.InstanceReportSource();
                        irs2.ReportDocument = (IReportDocument)textReport2;
                        reportProcessor.PrintReport(irs2, pr);

                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the preview from the current parameter lists and puts the viewer back into
        /// rptGrid. Any exception is shown in a message box, and the grid then stays empty because
        /// it was cleared first.
        /// </summary>
        private void AddReport()
        {
            // Clearing first detaches the shared viewer, so adding the same element again at the
            // end does not fail because it already has a parent.
            rptGrid.Children.Clear();
            try
            {
                Telerik.Reporting.ReportBook textReport = new Telerik.Reporting.ReportBook();
                if (ReportName.ToLower().Contains(".trdx"))
                {

                    ReportProcesser.ReportProcess rp = new ReportProcesser.ReportProcess();
                    EAL FirstCopy = rptOperationPara.Where(rp1 => rp1.ColumnName == "FirstCopy").FirstOrDefault();
                    System.Drawing.Printing.PrintController controller = new System.Drawing.Printing.StandardPrintController();
                    // The .trdx preview shows the first copy only, whatever "Copies" says.
                    Report r = rp.GenerateReport(ReportName, _Query, rptOperationPara, rptReportSetupPara, rptSqlQueryPara, rptExtraPara, rptColumnList, FirstCopy);
                    textReport.Reports.Add(r as Report);
                    Telerik.Reporting.InstanceReportSource url = new Telerik.Reporting.InstanceReportSource();
                    url.ReportDocument = textReport;
                    rptViewer.ReportSource = url;
                }
                else
                {
                    Type _rptCode = new rptLoader().GetType();
                    Type oType = Type.GetType(_FullReportName);
                    IReportDocument r = (IReportDocument)Activator.CreateInstance(oType);
                    Telerik.Reporting.InstanceReportSource url = new Telerik.Reporting.InstanceReportSource();
                    if (r != null)
                    {
                        r.Reports.ToList()[0].ReportParameters["OP"].Value = Encrypting.EncryptObject(rptOperationPara.ToList<EAL>());
                        r.Reports.ToList()[0].ReportParameters["rptHeader"].Value = Encrypting.EncryptObject(rptReportSetupPara);
                        r.Reports.ToList()[0].ReportParameters["ColumnList"].Value = Encrypting.EncryptObject(rptColumnList);
                        r.Reports.ToList()[0].ReportParameters["SQLPara"].Value = Encrypting.EncryptObject(rptSqlQueryPara);
                        r.Reports.ToList()[0].ReportParameters["Extra"].Value = Encrypting.EncryptObject(rptExtraPara);
                        r.Reports.ToList()[0].ReportParameters["Query"].Value = Encrypting.EncryptObject(_Query);
                        // The preview count comes from substring matches, not from the exact texts
                        // NumberOfCopy uses. "Three Copy" contains "three" and gives 3, "Five
                        // Copy" gives 5, and "second copy (only)" matches none and gives 1.
                        EAL Copies = rptOperationPara.Where(rp1 => rp1.ColumnName == "Copies").FirstOrDefault();
                        int CopyNo = 1;
                        if (Copies != null)
                        {
                            if (Copies.ColumnData.ToString().ToLower().Contains("two"))
                                CopyNo = 2;
                            else if (Copies.ColumnData.ToString().ToLower().Contains("three"))
                                CopyNo = 3;
                            else if (Copies.ColumnData.ToString().ToLower().Contains("four"))
                                CopyNo = 4;
                            else if (Copies.ColumnData.ToString().ToLower().Contains("five"))
                                CopyNo = 5;
                        }
                        // The same report object is added CopyNo times, so the book shows
                        // identical copies one after another.
                        for (int i = 0; i < CopyNo; i++)
                            textReport.Reports.Add(r as Report);
                        
                        url.ReportDocument = textReport;
                        rptViewer.ReportSource = url;
                        // The handler is attached to the first report after the viewer already has
                        // its source. When that report asks for data, one RefreshReport is queued
                        // on the dispatcher, and that call queues a second one that runs only
                        // after the first has finished.
                        r.Reports.ToList()[0].NeedDataSource += (ab, ee) =>
                        {
                            this.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                rptViewer.RefreshReport();
                                this.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    rptViewer.RefreshReport();
                                }));
                            }));
                        };                        
                    }
                }
                // Both branches end in print-preview mode.
                rptViewer.ViewMode = ViewMode.PrintPreview;
                rptGrid.Children.Add(rptViewer);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message + "-111-");
            }
        }

        /// <summary>
        /// Ref is public and may have been replaced by null, which skips paging. With references
        /// present, SetFirstNext sets the "Ref" parameter and builds the report, and AddReport
        /// below then builds it once more. Without references, only the build below runs.
        /// </summary>
        void tReport_Loaded(object sender, RoutedEventArgs e)
        {
            if (Ref != null)
            {
                if (Ref.Count > 0)
                {
                    SetFirstNext();
                    spNext.Visibility = System.Windows.Visibility.Visible;
                }
            }
            AddReport();
        }

        /// <summary>
        /// Sets DialogResult to true, the same result the Print button sets for company code "025".
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
    }
}
