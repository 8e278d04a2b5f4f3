/*
 * Builds an A4 Telerik table report whose columns, SQL query, query parameters and header values
 * arrive as serialized string report parameters. The constructor registers those parameters and
 * adds a page header and an empty detail section. When the engine asks for data, OnNeedDataSource
 * deserializes each parameter into the public fields. DesignTable then builds the table from the
 * column list, runs the query and places the table in the detail section. Last, the header is
 * filled from the OP and header lists, and PageSize is shared by the table and header builders.
 */
using System;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using System.Collections.Generic;
using SL_EAL;
using eDF_BAL;
using eDF_BAL.ErrorHandler;
using System.Data;
namespace EpicReporter
{
    /// <summary>
    /// Summary description for TableReport.
    /// </summary>
    public class TableReport : Telerik.Reporting.Report
    {
        public List<EAL> entReportHeaderPara = new List<EAL>();//ReportHeader
        public List<EAL> entOPPara = new List<EAL>();//OP
        public List<EAL> entSQLPara = new List<EAL>();//For Database
        public List<EAL> entExtra = new List<EAL>();//Extra

        public List<REAL> entColumnList = new List<REAL>();//columnList For Decide a List
        public string entDbQuery = "";//For Query

        /// <summary>
        /// Set once in the constructor and passed to both DynamicTable.GenerateTable and
        /// Comman.SetHeaderValue, so table and header are laid out with the same value.
        /// </summary>
        private int PageSize;
        public object MyDataObject { get; set; }
        public object FillDataSource { get; set; }
        public TableReport()
        {
            // Exceptions here are logged and not rethrown, so the report object is still created,
            // possibly without its sections or parameters.
            try
            {
                LogHandler.Write("tableReport", "4");
                AddDefaultPara();
                PageHeaderSection rr = Comman.AddHeaderWithFilter();
                Items.Add(rr);
                Items.Add(new DetailSection() { Name = "detail" });
                Report.Style.Font.Size = new Unit(12);
    
                this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
                PageSettings.PaperSize = new SizeU(new Unit(210, UnitType.Mm), new Unit(297, UnitType.Mm));
                LogHandler.Write("tableReport", "6");
                PageSize = 197;

                PageSettings.Margins = new MarginsU(new Unit(5, UnitType.Mm));
            }
            catch (Exception ex)
            {
                eDF_BAL.ErrorHandler.LogHandler.SaveLog("tableReort", "int", ex);
            }
        }

        protected override void OnNeedDataSource(object sender, EventArgs e)
        {
            LogHandler.Write("tableReport", "7");
            Telerik.Reporting.Processing.Report pr = (Telerik.Reporting.Processing.Report)sender;// set source
            try
            {
                LogHandler.Write("tableReport", "8");

                // Names read here must match those registered in AddDefaultPara; a null parameter
                // value makes ToString throw, and that is logged and rethrown below.
                entSQLPara = Decrypting.DeserializeObject(entSQLPara.GetType(), pr.Parameters["SQLPara"].Value.ToString()) as List<EAL>;
                entReportHeaderPara = Decrypting.DeserializeObject(entSQLPara.GetType(), pr.Parameters["rptHeader"].Value.ToString()) as List<EAL>;
                entExtra = Decrypting.DeserializeObject(entSQLPara.GetType(), pr.Parameters["Extra"].Value.ToString()) as List<EAL>;
                entDbQuery = Decrypting.DeserializeObject(typeof(string), pr.Parameters["Query"].Value.ToString()) as string;
                entColumnList = Decrypting.DeserializeObject(entColumnList.GetType(), pr.Parameters["ColumnList"].Value.ToString()) as List<REAL>;
                entOPPara = Decrypting.DeserializeObject(entOPPara.GetType(), pr.Parameters["OP"].Value.ToString()) as List<EAL>;

                // Must run after the deserialization above, because DesignTable reads
                // entColumnList, entSQLPara and entDbQuery.
                DesignTable();
                LogHandler.Write("tableReport", "9");
                Comman.SetHeaderValue(Items["pageHeader"] as PageHeaderSection, entOPPara, entReportHeaderPara, PageSize);
                LogHandler.Write("tableReport", "10");
                base.OnNeedDataSource(sender, e);
            }
            catch (Exception ex)
            {
                eDF_BAL.ErrorHandler.LogHandler.SaveLog("Table Report", "On Need Source", ex);
                throw ex;
            }
        }


        private void DesignTable()
        {
            try
            {
                LogHandler.Write("tableReport", "13");
                Table ComTab = DynamicTable.GenerateTable(entColumnList, PageSize);
                ComTab.Style.Font.Size = new Unit(0.11, UnitType.Cm);

                DataSet ds = new eBAL().ExcuteDataSet(entSQLPara, entDbQuery);
                // The table binds to the whole DataSet, while the report-level data source below
                // gets only the first row.
                ComTab.DataSource = FillDataSource = ds;
                // With no rows in the first table, Dr is null, so DataSource and MyDataObject
                // become null while the table still receives the empty DataSet.
                DataRow Dr = ds.Tables[0].Rows.Count > 0 ? ds.Tables[0].Rows[0] : null;
                MyDataObject = DataSource = Dr;
                DetailSection det = Items["detail"] as DetailSection;
                det.Items.Add(ComTab);
              
            }
            catch (Exception ex)
            {
                eDF_BAL.ErrorHandler.LogHandler.SaveLog("TableReport.Design Table", "Design Table", ex);
                throw ex;
            }
        }

        /// <summary>
        /// Registers string parameters with null defaults; OnNeedDataSource reads Query as a
        /// string, ColumnList as a REAL list and the others as EAL lists.
        /// </summary>
        private void AddDefaultPara()
        {
            ReportParameters.Add(new ReportParameter("OP", ReportParameterType.String, null));
            ReportParameters.Add(new ReportParameter("rptHeader", ReportParameterType.String, null));
            ReportParameters.Add(new ReportParameter("SQLPara", ReportParameterType.String, null));
            ReportParameters.Add(new ReportParameter("Extra", ReportParameterType.String, null));
            ReportParameters.Add(new ReportParameter("Query", ReportParameterType.String, null));
            ReportParameters.Add(new ReportParameter("ColumnList", ReportParameterType.String, null));
        }
    }
}
