/*
 * Registers three SQLite scalar functions that SQL run through System.Data.SQLite can call by
 * name. DatePart takes one part of a date, DATEDIFF returns a whole-number gap between two dates,
 * and GetAmount sums purchase amounts by running its own query through ADO. Each class overrides
 * Invoke, which receives the SQL arguments in order and returns the value placed in the result.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Concept
{
    using System;
    using System.Collections.Generic;
    using System.Data.SQLite;
    using SL_EAL;
    using TalmeRix.Receiver;

    [SQLiteFunction(Name = "DatePart", Arguments = 2, FuncType = FunctionType.Scalar)]
    public class DatePart : SQLiteFunction
    {
        /// <summary>
        /// The interval is lower-cased first, so "MM" and "mm" both mean month. A null or DBNull
        /// date stays at DateTime.MinValue, so month, day and year all come out as 1. An
        /// unrecognised interval returns the whole DateTime rather than a part.
        /// </summary>
        public override object Invoke(object[] args)
        {
            string Interval = args[0].ToStringE().ToLower();
            DateTime Date = DateTime.MinValue;
            if (args[1] != null && args[1] != DBNull.Value)
                Date = Convert.ToDateTime(args[1]);
            switch (Interval)
            {
                case ("m"):
                case ("mm"):
                case ("month"):
                    return Date.Month;
                case ("dd"):
                case ("d"):
                case ("day"):
                    return Date.Day;
                case ("y"):
                case ("yy"):
                case ("yyyy"):
                    return Date.Year;
                default:
                    return Date;
            }
        }
    }
    
    [SQLiteFunction(Name = "DATEDIFF", Arguments = 3, FuncType = FunctionType.Scalar)]
    public class DATEDIFF : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            string Inter = "";
            DateTime StartDate = DateTime.MinValue;
            DateTime EndDate = DateTime.MinValue;
            int Diff = 0;
            // Arguments that are null or DBNull keep their defaults: an empty interval, which
            // falls to the default branch and returns 0, and DateTime.MinValue for either date.
            // Any conversion error is swallowed, and the function also returns 0.
            try
            {
                if (args.GetValue(0) != null && (args.GetValue(0) != DBNull.Value))
                    Inter = args.GetValue(0).ToStringE().ToLower();
                if (args.GetValue(1) != null && (args.GetValue(1) != DBNull.Value))
                    StartDate = Convert.ToDateTime(args.GetValue(1));
                if (args.GetValue(2) != null && (args.GetValue(2) != DBNull.Value))
                    EndDate = Convert.ToDateTime(args.GetValue(2));
                switch (Inter)
                {
                    case ("d"):
                    case ("dd"):
                    case ("day"):
                        Diff = (EndDate - StartDate).Days;
                        break;
                    case ("m"):
                    case ("mm"):
                    case ("month"):
                        Diff = (EndDate - StartDate).Days;
                        break;
                    // Years come from integer division of the day count, so 729 days gives 1 and
                    // -400 days truncates toward zero to give -1.
                    case ("yyyy"):
                        Diff = (EndDate - StartDate).Days;
                        Diff = Diff / 365;
                        break;
                    default:
                        break;
                }
            }
            catch
            {
            }
            return Diff;
        }
    }

    [SQLiteFunction(Name = "GetAmount", Arguments = 1, FuncType = FunctionType.Scalar)]
    public class GetAmount : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            string Query = "";
            float Amount = 0F;
            string WhereClause = "";
            // An asset type of 0 leaves the WHERE clause off, so the sum covers every asset; 5
            // gives " Where AssetTypeId = 5".
            int AssetTypeId = args[0].ToInt();
            if (AssetTypeId != 0)
                WhereClause = " Where AssetTypeId = " + AssetTypeId;
            Query = " Select (SUM(AssetMaster.PurchaseAmt) + OneLineMaster.Value) as Amt From AssetMaster LEFT OUTER JOIN OneLineMaster ON  AssetMaster.AssetTypeId = OneLineMaster.Id" + WhereClause;
            ADO d = new ADO();
            WorkCompleted w= d.ExecuteScalar(new List<EAL>(), Query, TalmeRix.QueryFormat.Raw);
            // If the scalar result does not parse as a float, TryParse sets Amount to 0, and that
            // is returned.
            float.TryParse(w.Result.ToStringE(), out Amount);
            return Amount;
        }
    }
}
