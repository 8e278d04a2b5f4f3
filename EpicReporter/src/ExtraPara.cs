/*
 * Keeps shared report parameters in static properties, so every caller sees the last values set.
 * FillValue copies CompanyCode, Fyrid and CurrentBID from EAL column entries, matching names
 * ignoring case. A property whose column is absent keeps its earlier value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SL_EAL;

namespace EpicReporter
{
    public static class ExtraPara
    {
        /// <summary>
        /// When several entries share a column name, FirstOrDefault takes the first one in list
        /// order.
        /// </summary>
        public static void FillValue(List<EAL> ObjE)
        {
            EAL entObj = ObjE.Where(Obj => Obj.ColumnName.ToLower() == "companycode").FirstOrDefault();
            if (entObj != null)
                CompanyCode = Convert.ToString(entObj.ColumnData);

            entObj = ObjE.Where(Obj => Obj.ColumnName.ToLower() == "fyrid").FirstOrDefault();
            if (entObj != null)
                Fyrid = Convert.ToString(entObj.ColumnData);
            entObj = ObjE.Where(Obj => Obj.ColumnName.ToLower() == "currentbid").FirstOrDefault();
            if (entObj != null)
                CurrentBID = Convert.ToString(entObj.ColumnData);
        }

        public static string CompanyCode { get; set; }
        public static string Fyrid { get; set; }
        public static string CurrentBID { get; set; }
        private static string _Vch_id = "0";
        public static string Vch_id
        {
            get { return _Vch_id; }
            set
            {
                // Empty or whitespace-only input such as "  " is stored as "0", the same as the
                // default.
                if (value.Trim() == "")
                    _Vch_id = "0";
                else _Vch_id = value;
            }
        }
    }
}
