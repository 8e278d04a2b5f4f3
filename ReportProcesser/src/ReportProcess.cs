/*
 * Builds a Telerik report from an XML definition stored under the application's Report folder and
 * fills it with query results and setup values. GenerateReport copies its argument lists into the
 * instance fields and deserializes the definition. It runs the main query, adds parameters and
 * loads expense rows, then walks text boxes, HTML text boxes, panels, picture boxes and tables,
 * swapping markers held in DocumentMapText for values and clearing each marker. Calculated text
 * boxes are resolved after the others so their formulas can read finished values. ProcessTable,
 * SetNewHeader and the picture helpers read fields that GenerateReport sets first, above all
 * entSetup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.Reporting;
using System.IO;
using SL_EAL;
using EpicReporter;
using System.Xml;
using TalmeRix.Receiver;
using System.Windows.Data;
using System.Globalization;
using TalmeRix;

namespace ReportProcesser
{
    /// <summary>
    /// Each GenerateReport call overwrites the instance fields. The table and shape handlers
    /// attached during a call read the section fields only when the report is processed, so a
    /// second call on the same instance before the first report renders changes what the first
    /// report's handlers see.
    /// </summary>
    public class ReportProcess
    {
        /// <summary>
        /// Main query text. Its first five characters are dropped before it is executed, and "same"
        /// tables in ProcessTable reuse the whole string as their own marker.
        /// </summary>
        public string _Query { get; set; }
       
        private float PageWidth = 0;

        /// <summary>
        /// Section references found in, or created for, the current report; the row-bound handler
        /// in GenerateReport sums their heights at render time.
        /// </summary>
        Telerik.Reporting.PageHeaderSection _PageHeader = null;
        Telerik.Reporting.ReportHeaderSection _ReportHeader = null;
        Telerik.Reporting.DetailSection _DetailSection = null;
        Telerik.Reporting.ReportFooterSection _ReportFooter = null;
        Telerik.Reporting.PageFooterSection _PageFooter = null;

        /// <summary>
        /// Parameter lists replaced wholesale on each GenerateReport call; ProcessTable reads
        /// _rptSqlQueryPara and can change its Extra entry in place.
        /// </summary>
        public List<EAL> _rptOperationPara = new List<EAL>();
        public List<EAL> _rptReportSetupPara = new List<EAL>();
        public List<EAL> _rptSqlQueryPara = new List<EAL>();
        public List<EAL> _rptExtraPara = new List<EAL>();
        public List<REAL> _rptColumnList = new List<REAL>();
        /// <summary>
        /// Built in GenerateReport from ExtraPara.CurrentBID and ExtraPara.Vch_id; its ReportSetup
        /// and VouSetup objects supply {r} and {v} marker values and header fields.
        /// </summary>
        public SetupEntity entSetup = null;
        /// <summary>
        /// Value written into text boxes marked "copy"; null when the overload without Changes is
        /// used, which leaves those boxes as designed.
        /// </summary>
        private EAL _ChangesEnt = null;

        /// <summary>
        /// Every row of the main result, refilled on each call; "alldata" sum markers total a
        /// column across these rows.
        /// </summary>
        List<Object> ObjAllData = new List<object>();
        ADO Ad = new ADO();

        #region Header Filter

        public void SetNewHeader()
        {
            if (entSetup.ReportSetup != null)
            {
                // CompanyName and Line1 to Line5 must exist in _rptReportSetupPara: a missing name
                // makes FirstOrDefault return null and the ColumnData access throws. ReportTitle,
                // Filter1 and Filter2 are written only when present. entSetup must already be set,
                // as GenerateReport does before calling this.
                SelfDataObject.SetFieldValue(entSetup.ReportSetup, "CompanyName", _rptReportSetupPara.Where(rpt => rpt.ColumnName == "CompanyName").FirstOrDefault().ColumnData );
                SelfDataObject.SetFieldValue(entSetup.ReportSetup, "Line1", _rptReportSetupPara.Where(rpt => rpt.ColumnName == "Line1").FirstOrDefault().ColumnData );
                SelfDataObject.SetFieldValue(entSetup.ReportSetup, "Line2", _rptReportSetupPara.Where(rpt => rpt.ColumnName == "Line2").FirstOrDefault().ColumnData );
                SelfDataObject.SetFieldValue(entSetup.ReportSetup, "Line3", _rptReportSetupPara.Where(rpt => rpt.ColumnName == "Line3").FirstOrDefault().ColumnData );
                SelfDataObject.SetFieldValue(entSetup.ReportSetup, "Line4", _rptReportSetupPara.Where(rpt => rpt.ColumnName == "Line4").FirstOrDefault().ColumnData );
                SelfDataObject.SetFieldValue(entSetup.ReportSetup, "Line5", _rptReportSetupPara.Where(rpt => rpt.ColumnName == "Line5").FirstOrDefault().ColumnData );
                if (_rptReportSetupPara.Where(rpt => rpt.ColumnName == "ReportTitle").FirstOrDefault() != null)
                    SelfDataObject.SetFieldValue(entSetup.ReportSetup, "ReportTitle", _rptReportSetupPara.Where(rpt => rpt.ColumnName == "ReportTitle").FirstOrDefault().ColumnData );

                if (_rptReportSetupPara.Where(rpt => rpt.ColumnName == "Filter1").FirstOrDefault() != null)
                    SelfDataObject.SetFieldValue(entSetup.ReportSetup, "Filter1", _rptReportSetupPara.Where(rpt => rpt.ColumnName == "Filter1").FirstOrDefault().ColumnData );

                if (_rptReportSetupPara.Where(rpt => rpt.ColumnName == "Filter2").FirstOrDefault() != null)
                    SelfDataObject.SetFieldValue(entSetup.ReportSetup, "Filter2", _rptReportSetupPara.Where(rpt => rpt.ColumnName == "Filter2").FirstOrDefault().ColumnData );
            }
        }

        #endregion
        
        #region Report Generation

        public Telerik.Reporting.Report GenerateReport(string FileName, string Query, List<EAL> rptOperationPara, List<EAL> rptReportSetupPara, List<EAL> rptSqlQueryPara, List<EAL> rptExtraPara, List<REAL> rptColumnList, EAL Changes)
        {
            Telerik.Reporting.Report _report = null;

            try
            {
                _rptColumnList = rptColumnList;
                _rptExtraPara = rptExtraPara;
                _rptOperationPara = rptOperationPara;
                _rptSqlQueryPara = rptSqlQueryPara;
                _rptReportSetupPara = rptReportSetupPara;
                _Query = Query;
                _ChangesEnt = Changes;

                Telerik.Reporting.Report report = null;

                System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();

                settings.IgnoreWhitespace = true;             
                
                // The definition path is BaseDirectory + "/Report/" + FileName; when the file is
                // absent the user sees a message box and the caller gets null instead of an
                // exception.
                if (!System.IO.File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Report/" + FileName))
                {
                    MessageBox.Show("Report File Not Found -- " + AppDomain.CurrentDomain.BaseDirectory + "/Report/" + FileName );
                    return null;
                }

                // IgnoreWhitespace keeps whitespace-only nodes in the definition out of the reader
                // before the Telerik serializer rebuilds the report object tree.
                using (System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(System.IO.File.OpenText(AppDomain.CurrentDomain.BaseDirectory + "/Report/" + FileName), settings))
                {
                    Telerik.Reporting.XmlSerialization.ReportXmlSerializer xmlSerializer = new Telerik.Reporting.XmlSerialization.ReportXmlSerializer();
                    report = (Telerik.Reporting.Report)xmlSerializer.Deserialize(xmlReader);
                }
                PageWidth = Comman.ToMm(report.Width);

                TalmeRix.Receiver.WorkCompleted WC = null;         
                
                // The first five characters of _Query are removed before execution, while the full
                // string, prefix included, is passed to GetQueryType to pick the query format.
                WC = Ad.ExecuteDataSet(rptSqlQueryPara, _Query.Remove(0, 5), TalmeRix.Comman.GetQueryType(_Query));

                // Operation and extra entries all become string report parameters, named by
                // ColumnName and defaulted to ColumnData.
                foreach (EAL ent in _rptOperationPara)
                {
                    report.ReportParameters.Add(ent.ColumnName, ReportParameterType.String, ent.ColumnData);
                }

                foreach (EAL ent in _rptExtraPara)
                {
                    report.ReportParameters.Add(ent.ColumnName, ReportParameterType.String, ent.ColumnData);               
                }

                // ExtraPara is filled from the extra list here because Vch_id, Fyrid and
                // CurrentBID are read from it in the steps below.
                ExtraPara.FillValue(rptExtraPara);

                try
                {
                    // If the result has no Vch_id, "0" (no voucher) is used, so a previous report's
                    // id does not carry over.
                    ExtraPara.Vch_id = SelfDataObject.GetFieldValue(WC.ResultFirstRow, "Vch_id", 0).ToString();
                }
                catch (Exception)
                {
                }

                // WC.Result is used as a ListCollectionView; each row is copied into ObjAllData
                // for the "alldata" sums.
                ObjAllData.Clear();
                foreach (Object obj in (WC.Result as ListCollectionView))
                {
                    ObjAllData.Add(obj);
                }                
                // entSetup has to exist before SetNewHeader and before the marker loop, which read
                // its ReportSetup and VouSetup.
                entSetup = new SetupEntity(ExtraPara.CurrentBID,ExtraPara.Vch_id);


                List<Object> ExpObject = new List<Object>();
                // Expense rows are loaded only for the listed Vch_id values; for any other id
                // ExpObject stays empty, so every {e:} marker is blanked by the RecNo check below.
                if (ExtraPara.Vch_id.In("9", "10", "11", "12", "13", "14", "15", "16", "31", "23", "25", "24"))
                {
                    string QryExp = "";

                    // A query is built when the id is 23, 24 or 25, or when the SQL parameters
                    // hold a "ref" entry, matched without regard to case.
                    if (ExtraPara.Vch_id.In("23", "25", "24") || rptSqlQueryPara.Where(ent => ent.ColumnName.ToLower() == "ref").Count() > 0)
                    {
                        int count2=rptSqlQueryPara.Where(ent => ent.ColumnName.ToLower() == "ref").Count() ;
                        // The Amount selected first is Amount multiplied by Eff_a_d cast to float.
                        // The table name is "T" + Fyrid + "EXP". The Ref value goes through
                        // NumericRef, so a text that is not a number throws here and the exception
                        // leaves GenerateReport.
                        if (count2 > 0)
                            QryExp = "select (Amount * CAST(Eff_a_d as float)) as Amount,* from T" + ExtraPara.Fyrid + "EXP where Vch_id=" + ExtraPara.Vch_id + " and Ref=" + NumericRef(rptSqlQueryPara.Where(ent => ent.ColumnName.ToLower() == "ref").FirstOrDefault().ColumnData);
                        else
                            QryExp = "select (Amount * CAST(Eff_a_d as float)) as Amount,* from T" + ExtraPara.Fyrid + "EXP where Vch_id=" + ExtraPara.Vch_id + " and Ref= 0 ";

                        string RefVchId = "0";

                        // For ids 23 and 25 the query built above is replaced: Ref comes from
                        // BillId in the first main row (0 when absent) and the plain select * has
                        // no Amount product. Id 24 does the same with TransBillId.
                        if (ExtraPara.Vch_id.In("23", "25"))
                        {
                            RefVchId = SelfDataObject.GetFieldValue(WC.ResultFirstRow, "BillId", 0).ToString();
                            QryExp = "select * from T" + ExtraPara.Fyrid + "EXP where Vch_id=" + ExtraPara.Vch_id  + " and Ref=" + RefVchId;
                        }
                        else if (ExtraPara.Vch_id == "24")
                        {
                            RefVchId = SelfDataObject.GetFieldValue(WC.ResultFirstRow, "TransBillId", 0).ToString();
                            QryExp = "select * from T" + ExtraPara.Fyrid + "EXP where Vch_id=" + ExtraPara.Vch_id  + " and Ref=" + RefVchId;
                        }

                        // The expense query runs with no parameter list, in Dictionary format.
                        var WCExp = Ad.ExecuteDataSet(null, QryExp, TalmeRix.QueryFormat.Dictionary);

                        ListCollectionView view = WCExp.Result as ListCollectionView;

                        if (view.Count > 0)
                        {
                            foreach (object obj in view)
                            {
                                // A row is kept when its Amount parses to a non-zero float, or
                                // every row is kept when ResourceEntity.ZeroAmtExp is true; a
                                // missing Amount reads as 0 and is dropped unless that flag is
                                // set.
                                if (float.Parse(SelfDataObject.GetFieldValue(obj, "Amount", 0).ToString()) != 0 || ResourceEntity.ZeroAmtExp)
                                {
                                    ExpObject.Add(obj);
                                }

                            }
                        } 
                    }
                }

                SetNewHeader();              

                List<Telerik.Reporting.TextBox> LstCaulTextBox = new List<Telerik.Reporting.TextBox>();

                // Find with true searches nested containers too, so text boxes inside panels and
                // tables are handled here as well.
                foreach (Telerik.Reporting.TextBox res in report.Items.Find(typeof(Telerik.Reporting.TextBox), true))
                {
                    try
                    {
                        // Calculate boxes are set aside and skip the marker clearing at the end of
                        // this loop, because the calculation pass below still reads their
                        // DocumentMapText for the {0:n} and {0:q} format choice.
                        if (res.Value.ToString().Contains("=Calculate"))
                        {
                            LstCaulTextBox.Add(res);
                            continue;
                        }
                        else
                        {
                            // "copy" is not part of the else-if chain, so after writing
                            // _ChangesEnt's value the box is still tested against "words" and the
                            // rest.
                            if (res.DocumentMapText.ToLower().Trim() == "copy" && _ChangesEnt != null)
                            {
                                res.Value = Convert.ToString(_ChangesEnt.ColumnData);
                            }

                            if (res.DocumentMapText.ToLower().Trim() == "words")
                            {
                                // The column name is the expression with "=" and "Fields."
                                // removed: "=Fields.NetAmount" gives "NetAmount". Its first-row
                                // value is converted to decimal, written in invariant culture and
                                // turned into words by changeToWords.
                                string str = res.Value.Replace("=", "").Replace("Fields.", "").Replace("fields.", "").Trim();
                                res.Value = TalmeRix.Reporter.Functions.changeToWords(Convert.ToDecimal(SelfDataObject.GetFieldValue(WC.ResultFirstRow, str, "0").ToString()).ToString(CultureInfo.InvariantCulture), true);
                            }
                            else if (res.DocumentMapText.ToLower().Trim() == "alldata")
                            {
                                if (res.Value.ToLower().Contains("sum"))
                                {
                                    // The strips turn "=Sum(Fields.Qty)" into "Sum(Qty)", then
                                    // "Qty)", then "Qty". The column is summed as float over
                                    // ObjAllData, and a Format containing "n2" writes the total
                                    // with two decimals, so 12.5 becomes "12.50".
                                    string ColumnName = res.Value.Replace("=", "").Replace("Fields.", "").Replace("fields.", "").Replace("sum(", "").Replace("Sum(", "").Replace("SUM(", "").Replace(")", "").Trim();
                                    if (res.Format.ToLower().Contains("n2"))
                                        res.Value = ObjAllData.Sum(w => float.Parse(SelfDataObject.GetFieldValue(w, ColumnName, "0").ToString())).ToString("#0.00");
                                    else
                                        res.Value = ObjAllData.Sum(w => float.Parse(SelfDataObject.GetFieldValue(w, ColumnName, "0").ToString())).ToString();
                                    // The value is now a literal total rather than an expression.
                                    res.DocumentMapText = "";
                                }                               
                            }
                            else if (res.DocumentMapText.ToLower().Trim() == "{0:n}")
                                res.Format = "{0:N" + ResourceEntity.DecimalPostion.ToString() + "}";
                            else if (res.DocumentMapText.ToLower().Trim() == "{0:q}")
                                res.Format = "{0:N" + ResourceEntity.UnitDecimalPostion.ToString() + "}";
                            else if (res.DocumentMapText.ToLower().Trim() == "{r}")
                                SetValueFromReportSetup(res);
                            else if (res.DocumentMapText == "spdate")
                            {
                                DateTime Dt = System.DateTime.Now;
                                string str = res.Value.Replace("=", "").Replace("Fields.", "").Replace("fields.", "").Trim();
                                DateTime.TryParse(SelfDataObject.GetFieldValue(WC.ResultFirstRow, str, "").ToString(), out Dt);

                                // Format names one digit of the date: day 27 gives d1 = 27 / 10 =
                                // 2 and d2 = 27 % 10 = 7, month 9 gives m1 0 and m2 9, and y1 to
                                // y4 take the first to fourth character of the year.
                                if (res.Format == "d1")
                                    res.Value = (Dt.Day / 10).ToString();
                                else if (res.Format == "d2")
                                    res.Value = (Dt.Day % 10).ToString();
                                else if (res.Format == "m1")
                                    res.Value = (Dt.Month / 10).ToString();
                                else if (res.Format == "m2")
                                    res.Value = (Dt.Month % 10).ToString();
                                else if (res.Format == "y1")
                                    res.Value = Dt.Year.ToString().Substring(0, 1);
                                else if (res.Format == "y2")
                                    res.Value = Dt.Year.ToString().Substring(1, 1);
                                else if (res.Format == "y3")
                                    res.Value = Dt.Year.ToString().Substring(2, 1);
                                else if (res.Format == "y4")
                                    res.Value = Dt.Year.ToString().Substring(3, 1);

                                // Format is cleared so the single digit string is shown as is, not
                                // put through the d1 to y4 marker text as a format.
                                res.Format = "";
                                res.DocumentMapText = "";
                            }
                            else if (res.DocumentMapText.ToLower().Trim() == "{v}")
                            {
                                string str = res.Value.Replace("=", "").Replace("Fields.", "").Replace("fields.", "").Trim();
                                res.Value = SelfDataObject.GetFieldValue(entSetup.VouSetup, str, "").ToString();
                            }
                            else if (res.DocumentMapText.ToLower().Trim().Contains("{e:") && ExpObject != null && res.DocumentMapText.Length > 5)
                            {
                                // Marker layout is "{e:" + column letter + one record digit, such
                                // as "{e:a0}" for the amount of the first expense row. Index 3 is
                                // the letter and index 4 the row, so rows 0 to 9 can be reached,
                                // and a non-digit there throws and is caught below.
                                int RecNo = Convert.ToInt32(res.DocumentMapText.ElementAt(4).ToString());
                                // A row number past the loaded expense rows empties the box and
                                // its format, so absent rows print nothing.
                                if (RecNo >= ExpObject.Count)
                                {
                                    res.Value = "";
                                    res.Format = "";
                                    res.DocumentMapText = "";
                                    continue;
                                }

                                string ColumnName = res.DocumentMapText.ElementAt(3).ToString();

                                // "a" writes Amount with two decimals and switches any existing
                                // format to the N format with DecimalPostion places.
                                if (ColumnName == "a")
                                {
                                    if (Convert.ToString(res.Format).Trim() != "")
                                    {
                                          res.Format = "{0:N" + ResourceEntity.DecimalPostion.ToString() + "}";
                                    }
                                    res.Value = SelfDataObject.GetFieldValue(ExpObject[RecNo], "Amount", "").ToDecimal().ToString("#0.00");
                                }
                                else if (ColumnName == "p")
                                {
                                    if (Convert.ToString(res.Format).Trim() != "")
                                    {
                                        res.Format = "{0:N" + ResourceEntity.DecimalPostion.ToString() + "}";
                                    }
                                    // "p" writes Rate followed by "%" only when the raw text
                                    // differs from "0", so a rate stored as "0.00" still prints
                                    // "0.00%". Any other letter writes Exp_Name.
                                    string PercentVal = SelfDataObject.GetFieldValue(ExpObject[RecNo], "Rate", "0").ToString();
                                    if (PercentVal != "0")
                                    res.Value = PercentVal + "%";
                                }
                                else
                                {
                                    res.Value = SelfDataObject.GetFieldValue(ExpObject[RecNo], "Exp_Name", "").ToString();
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        
                        
                    }
                    // DocumentMapText is Telerik's document map entry, so clearing it keeps marker
                    // strings out of the rendered report's map.
                    res.DocumentMapText = "";
                }

                // HTML text boxes only understand the {v} marker, read from entSetup.VouSetup.
                foreach (Telerik.Reporting.HtmlTextBox res in report.Items.Find(typeof(Telerik.Reporting.HtmlTextBox), true))
                {
                    if (res.DocumentMapText.ToLower().Trim() == "{v}")
                    {
                        string str = res.Value.Replace("=", "").Replace("Fields.", "").Replace("fields.", "").Trim();
                        res.Value = SelfDataObject.GetFieldValue(entSetup.VouSetup, str, "").ToString();
                    }

                    res.DocumentMapText = "";
                }

                _PageHeader = report.Items.FindItem(typeof(Telerik.Reporting.PageHeaderSection)) as Telerik.Reporting.PageHeaderSection;

                // When the definition has no page header, a new zero-height section is used so the
                // height sums in the table handler below add nothing for it and need no null
                // checks. The same holds for the other sections.
                if (_PageHeader == null)
                {
                    _PageHeader = new PageHeaderSection();
                    _PageHeader.Height = new Telerik.Reporting.Drawing.Unit(0);
                }

                _ReportHeader = report.Items.FindItem(typeof(Telerik.Reporting.ReportHeaderSection)) as Telerik.Reporting.ReportHeaderSection;


                if (_ReportHeader == null)
                {
                    _ReportHeader = new ReportHeaderSection();
                    _ReportHeader.Height = new Telerik.Reporting.Drawing.Unit(0);
                }

                _DetailSection = report.Items.FindItem(typeof(Telerik.Reporting.DetailSection)) as Telerik.Reporting.DetailSection;

                if (_DetailSection == null)
                {
                    _DetailSection = new DetailSection();
                }

                _ReportFooter = report.Items.FindItem(typeof(Telerik.Reporting.ReportFooterSection)) as Telerik.Reporting.ReportFooterSection;

                if (_ReportFooter == null)
                {
                    _ReportFooter = new ReportFooterSection();
                    _ReportFooter.Height = new Telerik.Reporting.Drawing.Unit(0);
                }

                _PageFooter = report.Items.FindItem(typeof(Telerik.Reporting.PageFooterSection)) as Telerik.Reporting.PageFooterSection;

                if (_PageFooter == null)
                {
                    _PageFooter = new PageFooterSection();
                    _PageFooter.Height = new Telerik.Reporting.Drawing.Unit(0);
                }

                var Landscape = report.PageSettings.Landscape;
                    
                foreach (Panel res in  _PageHeader.Items.Find(typeof(Panel), true))
                {
                    if (Convert.ToString(res.DocumentMapText).Trim().ToLower() == "default")
                    {   
                        // In landscape the paper's Height is its long edge, so the panel spans
                        // Height minus both side margins: 297 mm paper with 10 mm margins gives
                        // 277 mm.
                        if (report.PageSettings.Landscape)
                            res.Width = new Telerik.Reporting.Drawing.Unit(Comman.ToMm(report.PageSettings.PaperSize.Height) - Comman.ToMm(report.PageSettings.Margins.Left) - Comman.ToMm(report.PageSettings.Margins.Right), Telerik.Reporting.Drawing.UnitType.Mm);
                        
                        // LoadDefaultPageHeader receives the panel, the section and both parameter
                        // lists to build the standard header content.
                        Comman.LoadDefaultPageHeader(res, _PageHeader, _rptOperationPara, _rptReportSetupPara);
                    }

                    if (Convert.ToString(res.DocumentMapText).Trim().ToLower() == "defaultimg")
                    {   
                        if (report.PageSettings.Landscape)
                            res.Width = new Telerik.Reporting.Drawing.Unit(Comman.ToMm(report.PageSettings.PaperSize.Height) - Comman.ToMm(report.PageSettings.Margins.Left) - Comman.ToMm(report.PageSettings.Margins.Right), Telerik.Reporting.Drawing.UnitType.Mm);

                        Comman.LoadDefaultPageHeaderImg(res, _PageHeader, _rptOperationPara, _rptReportSetupPara);
                    }

                    res.DocumentMapText = "";
                }

                foreach (Panel res in  _PageFooter.Items.Find(typeof(Panel), true))
                {
                    if (Convert.ToString(res.DocumentMapText).Trim().ToLower() == "defaultft")
                    {
                        if (report.PageSettings.Landscape)
                            res.Width = new Telerik.Reporting.Drawing.Unit(Comman.ToMm(report.PageSettings.PaperSize.Height) - Comman.ToMm(report.PageSettings.Margins.Left) - Comman.ToMm(report.PageSettings.Margins.Right), Telerik.Reporting.Drawing.UnitType.Mm);

                        Comman.LoadDefaultPageFooter(res, _PageFooter, _rptOperationPara, _rptReportSetupPara);
                    }

                    res.DocumentMapText = "";
                }

                // Every picture box in the report is resolved from setup paths or from its marker.
                foreach (Telerik.Reporting.PictureBox res in report.Items.Find(typeof(Telerik.Reporting.PictureBox), true))
                {
                    SetValueOfPictureBox(res);
                }
                   
               bool Tableline=false;
                //TABLE FOOTER
                Telerik.Reporting.Table SubTab = new Telerik.Reporting.Table();
                // A report footer table marked "tableline" makes the row-bound handler stretch
                // that table and the footer to fill the space left on the page.
                SubTab = _ReportFooter.Items.FindItem(typeof(Telerik.Reporting.Table)) as Telerik.Reporting.Table;

                if (SubTab != null)
                {
                    if (Convert.ToString(SubTab.DocumentMapText).ToLower().Trim() == "tableline")
                    {
                        Tableline = true;
                        SubTab.DocumentMapText = "";
                    }
                }
                //TABLE FOOTER

                //Getting Main Source
                if (_DetailSection.DocumentMapText.ToString() == "alldata")
                {
                    report.DataSource = WC.Result;
                    _DetailSection.DocumentMapText = "";
                }
                else
                    report.DataSource = WC.ResultFirstRow;
                //Getting Main Source

                
               
                //CALCULATION--------------------------
                foreach (Telerik.Reporting.TextBox res in LstCaulTextBox)
                {
                    // The wrapper is stripped: "=Calculate([Fields.Qty]*[txtRate])" loses
                    // "=Calculate(" and then its last character, leaving "[Fields.Qty]*[txtRate]".
                    string Formula = res.Value;
                    Formula = Formula.Replace("=Calculate(", "").Trim();
                    Formula = Formula.Remove(Formula.Length - 1).Trim();
                    
                    while (Formula.Contains("["))
                    {
                        // Each pass takes the first bracketed name and replaces every occurrence
                        // of it, so the loop ends once no "[" remains.
                        string FindText = Formula.Substring(Formula.IndexOf("[") + 1, Formula.IndexOf("]") - Formula.IndexOf("[") - 1);
                        if (FindText.ToLower().Contains("fields."))
                        {
                            // "Fields.Qty" takes Qty from the first main row, so Qty 5 turns
                            // "[Fields.Qty]" into "5".
                            string ColName = FindText.Substring(FindText.IndexOf(".") + 1);
                            string vl = SelfDataObject.GetFieldValue(WC.ResultFirstRow, ColName, "").ToString();
                            Formula = Formula.Replace("[" + FindText + "]", vl);
                        }
                        else
                        {
                            string fName=FindText;
                            // A name such as "txtRate.Value" is cut to "txtRate" and looked up
                            // among all text boxes of the report.
                            if (FindText.Contains(".")) fName= FindText.Remove(FindText.IndexOf("."));
                           
                             List<ReportItemBase> lstReportTextBox= report.Items.Find(res.GetType(), true).ToList();
                            
                             ReportItemBase ReportTextBox=lstReportTextBox.Where(tb=>tb.Name==fName).FirstOrDefault();

                             if (ReportTextBox != null)
                             {
                                 // The named box's current Value is substituted, with "0" when it
                                 // is empty or no box has that name. Other Calculate boxes hold
                                 // their finished value only if they come earlier in
                                 // LstCaulTextBox.
                                 if ((ReportTextBox as Telerik.Reporting.TextBox).Value == "")
                                     Formula = Formula.Replace("[" + FindText + "]", "0");
                                 else
                                     Formula = Formula.Replace("[" + FindText + "]", (ReportTextBox as Telerik.Reporting.TextBox).Value);
                                
                             }
                             else
                             {
                                 Formula = Formula.Replace("[" + FindText + "]", "0");
                             }
                        }
                    }

                    decimal val = 0;
                    EvaluteFormula ObjCM = new EvaluteFormula();
                    // EvaluteFormula evaluates the substituted arithmetic text, and the result is
                    // converted with ToDecimal.
                    val = ObjCM.Eval(Formula).ToDecimal();
                    string myFormat = "";

                    if (res.DocumentMapText.ToLower().Trim() == "{0:n}")
                        myFormat = "{0:N" + ResourceEntity.DecimalPostion.ToString() + "}";
                    else if (res.DocumentMapText.ToLower().Trim() == "{0:q}")
                        myFormat = "{0:N" + ResourceEntity.UnitDecimalPostion.ToString() + "}";

                    // With a {0:n} or {0:q} marker and a non-empty Format the result is written
                    // with two decimals (12.5 becomes "12.50"); otherwise the full decimal text is
                    // written.
                    if (Convert.ToString(res.Format).Trim() != "" && ((res.DocumentMapText.ToLower().Trim()).In("{0:n}", "{0:q}"))) 
                        res.Value = val.ToString("#0.00");
                    else
                        res.Value = val.ToString();
                    
                    res.DocumentMapText = "";
                }
                //CALCULATION--------------------------

                int PageCount=1;

                // A detail table marked "dynamic" is removed and rebuilt from _rptColumnList at
                // the old table's location.
                Telerik.Reporting.Table DynamicTable = _DetailSection.Items.Find(typeof(Telerik.Reporting.Table), true).Where(sd=>sd.DocumentMapText == "dynamic").FirstOrDefault() as Telerik.Reporting.Table;

                if (DynamicTable != null)
                {
                    var Location=DynamicTable.Location;
                    _DetailSection.Items.Remove(DynamicTable);
                    
                    // Landscape width is paper height minus side margins; portrait keeps the
                    // designed table's width, converted to mm.
                    if (report.PageSettings.Landscape)
                        DynamicTable = EpicReporter.DynamicTable.GenerateTable(_rptColumnList, Comman.ToMm(report.PageSettings.PaperSize.Height) - Comman.ToMm(report.PageSettings.Margins.Left) - Comman.ToMm(report.PageSettings.Margins.Right));
                    else
                        DynamicTable = EpicReporter.DynamicTable.GenerateTable(_rptColumnList, Comman.ToMm(DynamicTable.Width));

                    DynamicTable.KeepTogether = false;
                    DynamicTable.DocumentMapText = "";
                    DynamicTable.Location = Location;
                    DynamicTable.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(11);
                    _DetailSection.Items.Add(DynamicTable);
                }

                foreach(Telerik.Reporting.Table ResTable in _DetailSection.Items.Find(typeof(Telerik.Reporting.Table), true))
                {
                    // Tables marked "default" are bound to the full result and left out of the
                    // filler handling.
                    if(Convert.ToString(ResTable.DocumentMapText).Trim()=="default")
                    {
                        ResTable.DataSource = WC.Result;
                        ResTable.DocumentMapText= "";
                        continue;
                    }

                    //Making Line After Sales Grid
                    if (Convert.ToString(ResTable.DocumentMapText).Length > 0)
                        continue;

                    // Only the first unmarked detail table receives this handler and the full
                    // result, then the loop stops. The handler sizes the space under the table's
                    // rows once Telerik has bound them.
                    ResTable.ItemDataBound += (aa, ee) => {
                        Telerik.Reporting.Processing.Table aaa = aa as Telerik.Reporting.Processing.Table;
                        // Table height is taken as the first body row's height times the processed
                        // row count, so rows are assumed to share one height.
                        float tbHeight = Comman.ToMm(ResTable.Body.Rows[0].Height) * aaa.Rows.Count;                      
                        float totPageHeaderFooter = Comman.ToMm(report.PageSettings.Margins.Top) + Comman.ToMm(_ReportHeader.Height) + Comman.ToMm(_PageHeader.Height) + Comman.ToMm(_PageFooter.Height) + Comman.ToMm(report.PageSettings.Margins.Bottom);
                        float FooterHeight = totPageHeaderFooter + tbHeight;
                        float PaperHeight = report.PageSettings.Landscape ? Comman.ToMm(report.PageSettings.PaperSize.Width) : Comman.ToMm(report.PageSettings.PaperSize.Height);
                        // Landscape uses PaperSize.Width as the page height. Trace: 297 mm paper,
                        // margins 10 + 10, report header 40, page header 20, page footer 10 gives
                        // 90 mm of fixed space; 20 rows of 6 mm add 120, leaving 87 mm.
                        float ShowHeight = PaperHeight - FooterHeight;

                        if (ShowHeight < 0)
                        {
                            // An overflow is recomputed for a following page without the report
                            // header and less two rows: with 40 rows ShowHeight is -33, then 297 -
                            // 70 - 33 - 12 = 182, so PageCount is 2. A still negative result sets
                            // PageCount to 3.
                            ShowHeight = PaperHeight - (totPageHeaderFooter - Comman.ToMm(_PageHeader.Height)) + ShowHeight - Comman.ToMm(ResTable.Body.Rows[0].Height) * 2;
                            PageCount = 2;
                            if (ShowHeight < 0)
                                PageCount = 3;
                        }
                        
                        if (Tableline)
                        {
                            // With "tableline" both the footer table's first row and the report
                            // footer take the remaining height, drawing the table down to the page
                            // end.
                            SubTab.Body.Rows[0].Height = _ReportFooter.Height = new Telerik.Reporting.Drawing.Unit(ShowHeight, Telerik.Reporting.Drawing.UnitType.Mm);
                        }
                        else
                        {
                            float Dtlsttotal = Comman.ToMm(_ReportHeader.Height) + Comman.ToMm(_ReportFooter.Height);
                            float totNonPageHeaderFooter = Comman.ToMm(report.PageSettings.Margins.Top) + Comman.ToMm(_PageHeader.Height) + Comman.ToMm(_PageFooter.Height) + Comman.ToMm(report.PageSettings.Margins.Bottom);
                            // Otherwise the detail section gets the page space of PageCount pages
                            // minus per-page margins and page header and footer and the report
                            // header and footer once: 297 - (50 + 70) = 177 mm for one page.
                            float NonShowHeight = (Comman.ToMm(report.PageSettings.PaperSize.Height) * PageCount) - ((totNonPageHeaderFooter * PageCount) + Dtlsttotal);

                            if (report.PageSettings.Landscape == true)
                            {
                                NonShowHeight = (Comman.ToMm(report.PageSettings.PaperSize.Width) * PageCount) - ((totNonPageHeaderFooter * PageCount) + Dtlsttotal);
                            }

                            foreach (Telerik.Reporting.Shape res in _DetailSection.Items.Find(typeof(Telerik.Reporting.Shape), true))
                            {
                                // The detail height is set 0.1 mm under that figure, and each
                                // shape in the detail section is stretched to it when bound.
                                _DetailSection.Height = new Telerik.Reporting.Drawing.Unit(NonShowHeight-0.1d, Telerik.Reporting.Drawing.UnitType.Mm);
                                res.ItemDataBound += (obb, eee) =>
                                {
                                    Telerik.Reporting.Processing.Shape bbb = obb as Telerik.Reporting.Processing.Shape;
                                    bbb.Height = _DetailSection.Height;
                                };
                            }
                        }
                    };
                    ResTable.DataSource = WC.Result;
                    break;
                }

                // Every table in the detail section and the report footer goes through
                // ProcessTable; tables whose markers were already cleared pass through unchanged.
                foreach (Telerik.Reporting.Table Res in _DetailSection.Items.Find(typeof(Telerik.Reporting.Table), true))
                {
                    ProcessTable(Res);
                }

                foreach (Telerik.Reporting.Table Res in _ReportFooter.Items.Find(typeof(Telerik.Reporting.Table), true))
                {
                    ProcessTable(Res);
                }

                _report = report;
            }
            catch (Exception e)
            {
                throw e;
            }

            return _report;
        }

        public void ProcessTable(Telerik.Reporting.Table ResTable)
        {
            // Parameters are copied so "trailbalance" and "same" overrides change only this
            // table's list. Each entry needs non-null ColumnData and ColumnName for the ToString
            // calls.
            List<EAL> _rptSqlQueryPara1 = new List<EAL>();

            foreach (EAL Ent in _rptSqlQueryPara)
            {                
                EAL NewEnt = new EAL();
                NewEnt.ColumnData = Ent.ColumnData.ToString();
                NewEnt.ColumnName = Ent.ColumnName.ToString();
                _rptSqlQueryPara1.Add(NewEnt);
            }

            bool SameColList = false;
            if (Convert.ToString(ResTable.DocumentMapText).Trim().Length > 5)
            {
                // The first five characters pick the mode, compared in lower case; the rest is the
                // query or the store options.
                if (Convert.ToString(ResTable.DocumentMapText).Trim().Remove(5).ToLower() == "query")
                {
                    string aqry = ResTable.DocumentMapText.Trim();
                    EAL Entx = _rptSqlQueryPara.Where(ab => ab.ColumnName == "Ref").FirstOrDefault();
                    if (Entx != null)
                        aqry = aqry.Replace("{ref}", NumericRef(Entx.ColumnData));
                    WorkCompleted WC1 = Ad.ExecuteDataSet(null, aqry.Remove(0, 5), TalmeRix.QueryFormat.Dictionary);
                    ResTable.DataSource = WC1.Result;                  
                    ResTable.DocumentMapText = "";
                    return;
                }


                if (Convert.ToString(ResTable.DocumentMapText).Trim().Remove(5).ToLower() == "store")
                {
                    EAL Entx = null;
                    EAL ExtraPara = null;
                    string Para1 = "";
                    // The length check above already holds, so Para1 is always the text after
                    // "store".
                    if (Convert.ToString(ResTable.DocumentMapText).Trim().Length > 5)
                        Para1 = Convert.ToString(ResTable.DocumentMapText).Trim().Substring(5);

                    if (Para1.ToLower() == "trailbalance")
                    {
                        SameColList = true;
                        // For "trailbalance" only the copied Type entry is set to "Db".
                        Entx = _rptSqlQueryPara1.Where(ab => ab.ColumnName == "Type").FirstOrDefault();
                        if (Entx != null)
                        {
                            Entx.ColumnData = "Db";
                        }
                    }

                    if (Para1.ToLower() == "printdata")
                    {
                        // "printdata" changes the Extra entry of the shared _rptSqlQueryPara
                        // itself, so later tables and calls see "Debit" too.
                        ExtraPara = _rptSqlQueryPara.Where(ab => ab.ColumnName == "Extra").FirstOrDefault();
                        if (ExtraPara != null)
                        {
                            ExtraPara.ColumnData = "Debit";
                        }
                    }

                    if (Para1.ToLower().Contains("same"))
                    {
                        // "same" makes the table run the main query, so its five-character prefix
                        // is removed below as for the main report.
                        ResTable.DocumentMapText = _Query;
                        Para1 = Para1.Replace("same", "");
                        SameColList = true;

                        List<string> lst = new List<string>();
                        // The options are "#"-separated name=value pairs:
                        // "storesame#Type=Cr#Level=2" leaves "#Type=Cr#Level=2", whose empty first
                        // piece has no "=" and is skipped, while Type and Level are set on the
                        // copy when they exist there.
                        lst = Para1.Split('#').ToArray().ToList();

                        if (lst.Count > 0)
                        {
                            foreach (string Pas in lst)
                            {
                                List<string> lstParaVelue = new List<string>();
                                lstParaVelue = Pas.Split('=').ToArray().ToList();

                                if (lstParaVelue.Count > 1)
                                {
                                    Entx = _rptSqlQueryPara1.Where(ab => ab.ColumnName == lstParaVelue[0]).FirstOrDefault();
                                    if (Entx != null)
                                        Entx.ColumnData = lstParaVelue[1].ToString();
                                }
                            }
                        }
                    }

                    // Entx holds only the last lookup, so the procedure runs only when that
                    // lookup, or the Extra entry, found a parameter; otherwise the table keeps its
                    // marker and gets no data.
                    if (ExtraPara != null || Entx != null)
                    {
                        string aqry = ResTable.DocumentMapText.Trim();
                        ResTable.DocumentMapText = "";
                        if (!SameColList)
                        {
                            // The marker minus five characters is the procedure name:
                            // "storeprintdata" runs "printdata" with the shared list, while
                            // "trailbalance" and "same" tables use the copy.
                            WorkCompleted WC1 = Ad.ExecuteDataSet(_rptSqlQueryPara, aqry.Remove(0, 5), TalmeRix.QueryFormat.SPCheck);
                            ResTable.DataSource = WC1.Result;
                        }
                        else
                        {
                            WorkCompleted WC1 = Ad.ExecuteDataSet(_rptSqlQueryPara1, aqry.Remove(0, 5), TalmeRix.QueryFormat.SPCheck);
                            ResTable.DataSource = WC1.Result;
                        }
                    }
                }
            }
        }

        private static string NumericRef(object value)
        {
            // The value is trimmed and parsed as a decimal in invariant culture, allowing
            // thousands separators, so " 1,234 " yields "1234". Text that is not a number throws
            // FormatException.
            return decimal.Parse(Convert.ToString(value).Trim(), NumberStyles.Number, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        public Telerik.Reporting.Report GenerateReport(string FileName, string Query, List<EAL> rptOperationPara, List<EAL> rptReportSetupPara, List<EAL> rptSqlQueryPara, List<EAL> rptExtraPara, List<REAL> rptColumnList)
        {
            // Passing null for Changes leaves text boxes marked "copy" unchanged.
            return GenerateReport(FileName, Query, rptOperationPara, rptReportSetupPara, rptSqlQueryPara, rptExtraPara, rptColumnList, null);
        }

        private void SetValueFromReportSetup(Telerik.Reporting.TextBox res)
        {
            // The expression minus "=" and "Fields." names a field of entSetup.ReportSetup; a
            // missing field gives an empty string.
            string str = res.Value.Replace("=", "").Replace("Fields.", "").Replace("fields.", "").Trim();
            res.Value = SelfDataObject.GetFieldValue(entSetup.ReportSetup, str, "").ToString();
        }

        private void SetValueFromReportSetup(Telerik.Reporting.PictureBox res)
        {
            string str = "";

            // Only ImagePath or SignPath is chosen, by a keyword found in the box's Value without
            // regard to case.
            if (Convert.ToString(res.Value).ToLower().Contains("imagepath"))
                str = SelfDataObject.GetFieldValue(entSetup.ReportSetup, "ImagePath", "").ToString();
            else if (Convert.ToString(res.Value).ToString().ToLower().Contains("signpath"))
                str = SelfDataObject.GetFieldValue(entSetup.ReportSetup, "SignPath", "").ToString();

            // The extension test is a substring match on .jpg, .png, .jpeg or .bmp; the path is
            // appended directly to BaseDirectory, and a missing file hides the box.
            if (str.Trim() != "" && (str.ToLower().Contains(".jpg") || str.ToLower().Contains(".png") || str.ToLower().Contains(".jpeg") || str.ToLower().Contains(".bmp")))
            {                
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + str))
                    res.Value = AppDomain.CurrentDomain.BaseDirectory + str;
                else
                {
                    res.Value = null; res.Visible = false;
                }

                res.Sizing = Telerik.Reporting.Drawing.ImageSizeMode.Stretch;
            }
            
            // Any marker still on the box hides it and drops its image, whatever path was set
            // above.
            if (Convert.ToString(res.DocumentMapText).Trim() != "")
            {
                res.Visible = false;
                res.Value = null;
            }
            res.DocumentMapText = "";
        }

        private void SetValueOfPictureBox(Telerik.Reporting.PictureBox res)
        {
            string str = "";

            // "{r}" is compared exactly. The keyword checks run in order and match substrings, so
            // a Value containing "footerpath" reaches the last branch through "footer".
            if (res.DocumentMapText == "{r}")
            {
                if (Convert.ToString(res.Value).ToLower().Contains("imagepath"))
                    str = SelfDataObject.GetFieldValue(entSetup.ReportSetup, "ImagePath", "").ToString();
                else if (Convert.ToString(res.Value).ToString().ToLower().Contains("signpath"))
                    str = SelfDataObject.GetFieldValue(entSetup.ReportSetup, "SignPath", "").ToString();
                else if (Convert.ToString(res.Value).ToString().ToLower().Contains("headerpath"))
                    str = SelfDataObject.GetFieldValue(entSetup.ReportSetup, "HeaderPath", "").ToString();
                else if (Convert.ToString(res.Value).ToString().ToLower().Contains("footer"))
                    str = SelfDataObject.GetFieldValue(entSetup.ReportSetup, "FooterPath", "").ToString();

                if (str.Trim() != "" && (str.ToLower().Contains(".jpg") || str.ToLower().Contains(".png") || str.ToLower().Contains(".jpeg") || str.ToLower().Contains(".bmp")))
                {
                    if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + str))
                        res.Value = AppDomain.CurrentDomain.BaseDirectory + str;
                    else
                    {
                        res.Value = null; res.Visible = false;
                    }

                    res.Sizing = Telerik.Reporting.Drawing.ImageSizeMode.Stretch;
                }

                //To be Hide as Header and Footer is not Exist
                if(str.Trim()=="")
                {
                    res.Visible = false;
                    res.Value = null;
                }
                // The marker is cleared so the block below does not treat "{r}" as a file path.
                res.DocumentMapText = "";
            }

            if (Convert.ToString(res.DocumentMapText).Trim() != "")
            {
                // Any other marker is taken as a file path relative to BaseDirectory and appended
                // to it directly; when the file is absent the box is hidden.
                str = Convert.ToString(res.DocumentMapText);

                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + str))
                    res.Value = AppDomain.CurrentDomain.BaseDirectory + str;
                else
                {
                    res.Value = null; res.Visible = false;
                }

                res.Sizing = Telerik.Reporting.Drawing.ImageSizeMode.Stretch;
                res.DocumentMapText = "";
            }            
        }
      

        #endregion

    }
}
