/*
 * A Telerik report whose constructor registers six string parameters, adds the simple page header
 * and sets an A4 page. When Telerik asks for data, OnNeedDataSource decodes each parameter into
 * the list and query fields, may replace one SQL parameter with RefChanged, runs the query through
 * eBAL and binds the first row. It then works out the printable width and passes it to
 * Comman.SetHeaderValue, which fills the header added in the constructor. The parameter names and
 * the "pageHeader" item must therefore exist before any data is requested.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using Telerik.Reporting.Processing;
using SL_EAL;
using eDF_BAL;

namespace EpicReporter
{
    public class Report : Telerik.Reporting.Report
	{
        /// <summary>
        /// When set, its ColumnData replaces the value of the first SQL parameter whose name
        /// matches it or is "t_id".
        /// </summary>
        public EAL RefChanged { get; set; }
        #region Declaration

        public List<EAL> entReportHeaderPara = new List<EAL>();
        public List<EAL> entOPPara = new List<EAL>();
        public List<EAL> entSQLPara = new List<EAL>();
        public List<EAL> entExtra = new List<EAL>();
        public List<REAL> entColumnList = new List<REAL>();
        public string entDbQuery = "";
        public object FillSource = null;

        public object MyDataObject = null;
        public SetupEntity entSetup = null;
        /// <summary>
        /// Printable width in millimetres. Zero means it is computed from the paper width and side
        /// margins on the first data request.
        /// </summary>
        public float PageSize = 0f;

        #endregion Declaration

        public Report()
        {
            eDF_BAL.ErrorHandler.LogHandler.Write("start","int - h");
            AddDefaultPara();
            eDF_BAL.ErrorHandler.LogHandler.Write("paradded", "int - h");
            AddHeader();
            eDF_BAL.ErrorHandler.LogHandler.Write("headeradd", "int - h");
            Report.Style.Font.Size = new Unit(12);
            PageSettings.PaperKind = PaperKind.A4;
            // Every margin is 5mm, then the left one is widened to 25mm. On a 210mm-wide page this
            // leaves 210 - 25 - 5 = 180mm for PageSize.
            PageSettings.Margins = new MarginsU(new Unit(5, UnitType.Mm));
            PageSettings.Margins.Left = new Unit(25, UnitType.Mm);
            eDF_BAL.ErrorHandler.LogHandler.Write("being completed", "int - h");

        }

        protected override void OnNeedDataSource(object sender, EventArgs e)
        {
            eDF_BAL.ErrorHandler.LogHandler.Write("starting", "need - h");
            Telerik.Reporting.Processing.Report obj = ((Telerik.Reporting.Processing.Report)(sender));
            try
            {
                // Each parameter string is decoded into the type passed beside it. A parameter
                // with a null value makes ToString throw, which the catch below logs and rethrows.
                entSQLPara=eDF_BAL.Decrypting.DeserializeObject(entSQLPara.GetType(), obj.Parameters["SQLPara"].Value.ToString()) as List<EAL>;
                entReportHeaderPara = eDF_BAL.Decrypting.DeserializeObject(entSQLPara.GetType(), obj.Parameters["rptHeader"].Value.ToString()) as List<EAL>;

                entExtra = eDF_BAL.Decrypting.DeserializeObject(entSQLPara.GetType(), obj.Parameters["Extra"].Value.ToString()) as List<EAL>;
                entDbQuery = eDF_BAL.Decrypting.DeserializeObject(typeof(string), obj.Parameters["Query"].Value.ToString()) as string;
                entColumnList = eDF_BAL.Decrypting.DeserializeObject(entColumnList.GetType(), obj.Parameters["ColumnList"].Value.ToString()) as List<REAL>;
                entOPPara = eDF_BAL.Decrypting.DeserializeObject(entOPPara.GetType(), obj.Parameters["OP"].Value.ToString()) as List<EAL>;
                ExtraPara.FillValue(entExtra);

                if (RefChanged != null)
                {
                    for (int i = 0; i < entSQLPara.Count; i++)
                    {
                        // Names are compared trimmed and lower-cased. The break means only the
                        // first match in list order is changed, so a "t_id" entry placed earlier
                        // takes the value even when RefChanged names another column.
                        if (entSQLPara[i].ColumnName.ToLower().Trim() == RefChanged.ColumnName.ToLower().Trim() 
                            || entSQLPara[i].ColumnName.ToLower().Trim() == "t_id")
                        {
                            entSQLPara[i].ColumnData = RefChanged.ColumnData;
                            break;
                        }
                    }
                }

                #region Calling Database
                eBAL objeBAL = new eBAL();
                var Rs = objeBAL.ExcuteDataSet(entSQLPara, entDbQuery);
                FillSource = Rs;
            
                #endregion Calling Database
                #region Fill data into reports

                // Only the first row of the first table is bound. With no rows, DataSource, Vch_id
                // and entSetup keep whatever they held before.
                if (Rs.Tables[0].Rows.Count > 0)
                {
                    MyDataObject = Rs.Tables[0].Rows[0];
                    DataSource = MyDataObject;

                    try
                    {
                        ExtraPara.Vch_id = Convert.ToString(Rs.Tables[0].Rows[0]["Vch_id"]);
                    }
                    catch (Exception)
                    {
                        // A result without Vch_id is "no voucher", not the previous report's id.
                        ExtraPara.Vch_id = "0";
                    }
               
                    // Built from the voucher id just read, so it is "0" when the result has no
                    // Vch_id column.
                    entSetup = new SetupEntity(ExtraPara.CurrentBID, ExtraPara.Vch_id);
                }
                #endregion Fill data into reports


            }
            catch (Exception ex)
            {
                eDF_BAL.ErrorHandler.LogHandler.SaveLog("Report.cs-need Source", "Getting para and fill source", ex);
                throw ex;
            }
            // Runs only when the steps above succeed. The width is computed once and then kept for
            // later requests.
            if (PageSize == 0)
                PageSize = Comman.ToMm(PageSettings.PaperSize.Width) -Comman.ToMm(PageSettings.Margins.Left) - Comman.ToMm(PageSettings.Margins.Right);
            // The header is filled only after the data lists are decoded, because SetHeaderValue
            // reads the PrintHeader and header entries from them.
            Comman.SetHeaderValue(Items["pageHeader"] as PageHeaderSection, entOPPara, entReportHeaderPara, PageSize);
            
            base.OnNeedDataSource(sender, e);
        }
       
        public PointU GetLocation(double X, double Y)
        {
           return new PointU(new Unit(X, UnitType.Inch), new Unit(Y, UnitType.Inch));
        }
        public SizeU GetSize(double X, double Y)
        {
            return new SizeU(new Unit(X, UnitType.Inch), new Unit(Y, UnitType.Inch));
        }

        private void AddHeader()
        {
            try
            {
                Items.Add(Comman.AddSimpleHeader());
            }
            catch (Exception ex)
            {
                eDF_BAL.ErrorHandler.LogHandler.SaveLog("Report.cs-Add Header", "Add Header Dyanmic", ex);
                throw ex;
            }
        }
        /// <summary>
        /// These names are the keys OnNeedDataSource reads. Each starts with a null value.
        /// </summary>
        private void AddDefaultPara()
        {
            ReportParameters.Add(new ReportParameter("OP",Telerik.Reporting.ReportParameterType.String, null));
            ReportParameters.Add(new ReportParameter("rptHeader", Telerik.Reporting.ReportParameterType.String, null));
            ReportParameters.Add(new ReportParameter("SQLPara",Telerik.Reporting.ReportParameterType.String, null));
            ReportParameters.Add(new ReportParameter("Extra",Telerik.Reporting.ReportParameterType.String, null));
            ReportParameters.Add(new ReportParameter("Query", Telerik.Reporting.ReportParameterType.String, null));
            ReportParameters.Add(new ReportParameter("ColumnList", Telerik.Reporting.ReportParameterType.String, null));
        }


    }
}
