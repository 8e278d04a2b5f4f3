/*
 * Loads the report, company and voucher setup rows for a branch and voucher type, and copies
 * formatting values from the active eSetup row into static settings on ResourceEntity. SetupEntity
 * runs three separate queries in its constructor. Each query has its own try block, so a failure
 * leaves only that property unset and the later queries still run. ExtraPara provides
 * GetFieldValue, which reads a column with a fallback, and holds static session values that
 * FillValue sets from a name/value list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using SL_EAL;
using TalmeRix;
using TalmeRix.Receiver;
using EpicReporter;

namespace ReportProcesser
{
    public class SetupEntity
    {
        public object ReportSetup { get; set; }
        public object VouSetup { get; set; }
        public object eSetup { get; set; }

        public SetupEntity(string CurrentBID,string VchId)
        {
            long BidNo;
            // Parsing the branch id keeps raw text out of the SQL. A non-numeric value becomes
            // BID=NULL, which matches no row. The query also adds blank ReportTitle, Filter1 and
            // Filter2 columns.
            string Query = "select *,'' as ReportTitle,'' as Filter1,'' as Filter2 from ReportSetup where BID=" + (long.TryParse(CurrentBID, out BidNo) ? BidNo.ToString() : "NULL");
            try
            {
                ADO Ador = new ADO();
                WorkCompleted wc = Ador.ExecuteDataSet(null, Query, QueryFormat.DataSet);
                this.ReportSetup = wc.ResultFirstRow;
            }
            catch (Exception) { }

            Query = "select * from eSetup where isActive = @T";
            try
            {
                ADO Ador = new ADO();
                List<EAL> QryParaList = new List<EAL>();
                QryParaList.Add(new EAL("T", true, EntityDataType.Bool));
                WorkCompleted wc = Ador.ExecuteDataSet(QryParaList, Query, QueryFormat.DataSet);
                this.eSetup = wc.ResultFirstRow;
                if (this.eSetup != null)
                {
                    // Both decimal settings fall back to 2 when the column is absent.
                    ResourceEntity.DecimalPostion = Convert.ToInt32(this.eSetup.GetFieldValue("DecimalPostion", 2));
                    ResourceEntity.UnitDecimalPostion = Convert.ToInt32(this.eSetup.GetFieldValue("UnitDecimalPostion", 2));
                    string s = this.eSetup.GetFieldValue("QtyName", "Qty.").ToString();
                    bool n = false;
                    try
                    {
                        // Converting the empty default throws, so a missing or unparseable flag
                        // leaves n false.
                        n = Convert.ToBoolean(this.eSetup.GetFieldValue("ZeroAmtExp", ""));
                    }
                    catch { }
                    ResourceEntity.ZeroAmtExp = n;

                    // A blank QtyName keeps the existing ResourceEntity.QtyName.
                    if (s.Trim() != "") ResourceEntity.QtyName = s;
                }
            }
            catch (Exception) { }

            try
            {
                // "0" means no voucher type. The Vch_id setter also turns blank input into "0".
                if (VchId != "0")
                {
                    long VchNo;
                    Query = "select * from VouSetup where Vch_id= " + (long.TryParse(VchId, out VchNo) ? VchNo.ToString() : "NULL");
                    // Voucher type 23 reads the setup row of type 13.
                    if (VchId == "23") Query = "Select * from VouSetup where Vch_id=13";
                    ADO Ador = new ADO();
                    WorkCompleted wc = Ador.ExecuteDataSet(null, Query, QueryFormat.DataSet);
                    this.VouSetup = wc.ResultFirstRow;
                }
            }
            catch (Exception) { }
        }
    }

    public static class ExtraPara
    {
        public static Object GetFieldValue(this System.Data.DataRow ObjD, String fieldname, Object DefaultValue)
        {
            Object retObj = null;
            try
            {
                retObj = ObjD[fieldname];
            }
            catch { }
            // A missing column throws inside the try and returns the default. DBNull is not null,
            // so it is returned as it is.
            if (retObj == null) return DefaultValue;
            else return retObj;
        }

        public static string CompanyCode { get; set; }
        public static string Fyrid { get; set; }
        public static string CurrentBID { get; set; }
        private static string _Vch_id = "0";
        public static string Vch_id { get { return _Vch_id; } set { if (value.Trim() == "") _Vch_id = "0"; else _Vch_id = value; } }

        /// <summary>
        /// Names match case-insensitively, and the first match wins. A name that is absent leaves
        /// its previous static value.
        /// </summary>
        public static void FillValue(List<EAL> ObjE)
        {
            EAL Obj = ObjE.Where(b => b.ColumnName.ToLower() == "companycode").FirstOrDefault();
            if (Obj != null) CompanyCode = Convert.ToString(Obj.ColumnData);

            Obj = ObjE.Where(b => b.ColumnName.ToLower() == "fyrid").FirstOrDefault();
            if (Obj != null) Fyrid = Convert.ToString(Obj.ColumnData);

            Obj = ObjE.Where(b => b.ColumnName.ToLower() == "currentbid").FirstOrDefault();
            if (Obj != null) CurrentBID = Convert.ToString(Obj.ColumnData);
        }
    }
}
