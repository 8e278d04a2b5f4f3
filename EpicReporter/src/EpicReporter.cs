/*
 * Loads up to three settings rows when constructed: the report setup for a business ID, the first
 * active eSetup row, and the voucher setup unless the voucher ID is "0". Each query goes through
 * eBAL with one named parameter and keeps only the first returned row. Any exception is discarded,
 * so a failed or empty lookup just leaves that property null. Loading eSetup also writes static
 * ResourceEntity values, so constructing one changes shared state. The three getters read a column
 * and fall back to a default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using eDF_BAL;
using SL_EAL;

namespace EpicReporter
{
    public class SetupEntity
    {
        public DataRow ReportSetup { get; set; }
        public DataRow VouSetup { get; set; }
        public DataRow eSetup { get; set; }
        public SetupEntity(string CurrentBID, string VchId)
        {
            string sqlQry = "select * from ReportSetup where BID=@BID";
            DataSet ds = null;
            try
            {
                List<EAL> bidParams = new List<EAL>();
                bidParams.Add(new EAL("BID", CurrentBID, EntityDataType.varchar));
                ds = new eBAL().ExcuteDataSet(bidParams, "query" + sqlQry);
                if (ds != null)
                    if (ds.Tables[0].Rows.Count > 0)
                        ReportSetup = ds.Tables[0].Rows[0];
            }
            catch (Exception)
            {
            }
            sqlQry = "select * from eSetup where isActive = @T";
            try
            {
                List<EAL> eals = new List<EAL>();
                eals.Add(new EAL("T", true,EntityDataType.bit));
                ds = new eBAL().ExcuteDataSet(eals, "query" + sqlQry);
                if (ds != null)
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        eSetup = ds.Tables[0].Rows[0];
                        // These reads must follow the eSetup assignment, because FromeSetup reads
                        // that property. A blank column gives the default of 2 decimal positions.
                        ResourceEntity.DecimalPostion = FromeSetup("DecimalPostion", 2);
                        ResourceEntity.UnitDecimalPostion = FromeSetup("UnitDecimalPostion", 2);
                        // A stored label such as "Pcs" replaces QtyName. A blank value or "Qty."
                        // leaves whatever ResourceEntity already held.
                        if (FromeSetup("QtyName", "Qty.") != "" && FromeSetup("QtyName", "Qty.") != "Qty.")
                        ResourceEntity.QtyName = FromeSetup("QtyName", "Qty.");
                    }
            }
            catch (Exception)
            {
            }

            try
            {
                // With VchId "0" no query runs and VouSetup stays null, so FromVouSetup returns
                // every default.
                if (VchId != "0")
                {
                    sqlQry = "select * from VouSetup where Vch_id= @VchId";
                    List<EAL> vchParams = new List<EAL>();
                    vchParams.Add(new EAL("VchId", VchId, EntityDataType.varchar));
                    ds = new eBAL().ExcuteDataSet(vchParams, "query" + sqlQry);
                    if (ds != null)
                        if (ds.Tables[0].Rows.Count > 0)
                            VouSetup = ds.Tables[0].Rows[0];
                }
            }
            catch (Exception)
            {
            }
        }

        public T FromReportSetup<T>(string ColumnName, T defaultValue)
        {
            if (ReportSetup != null)
            {
                // A missing column makes the DataRow indexer throw. A database null comes back as
                // DBNull, which Convert.ToString turns into "", so it also yields the default. The
                // final cast unboxes, so T must match the column's stored type exactly: an int
                // column read with T of long throws.
                Object obj = ReportSetup[ColumnName];
                if (obj == null)
                    return defaultValue;
                else if (Convert.ToString(obj) == "")
                    return defaultValue;
                else
                    return (T)obj;
            }
            else return defaultValue;
        }
        public T FromVouSetup<T>(string ColumnName, T defaultValue)
        {
            if (VouSetup != null)
            {
                Object obj = VouSetup[ColumnName];
                if (obj == null)
                    return defaultValue;
                else if (Convert.ToString(obj) == "")
                    return defaultValue;
                else
                    return (T)obj;
            }
            else return defaultValue;
        }

        public T FromeSetup<T>(string ColumnName, T defaultValue)
        {
            if (eSetup != null)
            {
                Object obj = eSetup[ColumnName];
                if (obj == null)
                    return defaultValue;
                else if (Convert.ToString(obj) == "")
                    return defaultValue;
                else
                    return (T)obj;
            }
            else return defaultValue;
        }
    }
}
