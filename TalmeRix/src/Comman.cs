using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace TalmeRix
{
    /// <summary>
    /// Helpers the controls and the data client share: the route prefix that tells eDF_BAL.eBAL
    /// how to run a query, number and key conversions, and settings kept in the application's
    /// resources.
    /// </summary>
    public static class Comman
    {
        /// <summary>
        /// The query with the five-letter route eBAL reads: "table" for a table name, "store" for a
        /// stored-procedure method of valdaZa, "query" for SQL text, "sqlsp" for a SQL Server
        /// procedure. A query with None is already routed and stays as it is.
        /// </summary>
        public static string SetQuery(string Query, QueryFormat Format)
        {
            switch (Format)
            {
                case QueryFormat.Table:
                    return "table" + Query;
                case QueryFormat.StoredProcudre:
                    return "store" + Query;
                case QueryFormat.SQL:
                    return "query" + Query;
                case QueryFormat.SQLSP:
                    return "sqlsp" + Query;
                default:
                    return Query;
            }
        }

        /// <summary>The format whose route a routed query starts with; None when it has none.</summary>
        public static QueryFormat GetQueryType(string Query)
        {
            string Route = Query == null || Query.Length < 5 ? "" : Query.Substring(0, 5).ToLower();
            foreach (QueryFormat Format in new[] { QueryFormat.Table, QueryFormat.StoredProcudre, QueryFormat.SQL, QueryFormat.SQLSP })
                if (SetQuery("", Format) == Route)
                    return Format;
            return QueryFormat.None;
        }

        public static float ToFloat(object Value)
        {
            return SL_EAL.Extensions.ToFloatE(Value);
        }

        public static IList<object> ConvertItemsSource(ListCollectionView View)
        {
            return View.Cast<object>().ToList();
        }

        /// <summary>The character a key types, for searching a list as the user types; "" for other keys.</summary>
        public static string KeyConvertToString(Key Key)
        {
            if (Key >= Key.A && Key <= Key.Z)
                return Key.ToString().ToLower();
            if (Key >= Key.D0 && Key <= Key.D9)
                return ((int)(Key - Key.D0)).ToString();
            if (Key >= Key.NumPad0 && Key <= Key.NumPad9)
                return ((int)(Key - Key.NumPad0)).ToString();
            if (Key == Key.Space)
                return " ";
            return "";
        }

        /// <summary>The background of an entry control that has the focus.</summary>
        public static Color BackGroundColor
        {
            get { return Colors.LightYellow; }
        }

        public static string CompanyCode
        {
            get { return Convert.ToString(Resource("CompanyCode")); }
        }

        /// <summary>The first day of the financial year (resource Fyrfrdt).</summary>
        public static DateTime DispalyStartDateForFyrmst
        {
            get { return Convert.ToDateTime(Resource("Fyrfrdt") ?? DateTime.MinValue); }
        }

        /// <summary>The last day of the financial year (resource Fyrtodt).</summary>
        public static DateTime DispalyEndDateForFyrmst
        {
            get { return Convert.ToDateTime(Resource("Fyrtodt") ?? DateTime.MaxValue); }
        }

        /// <summary>The user-defined formula setup (resource UFO).</summary>
        public static object UFOSetup
        {
            get { return Resource("UFO"); }
        }

        private static object Resource(string Key)
        {
            if (Application.Current == null || !Application.Current.Resources.Contains(Key))
                return null;
            return Application.Current.Resources[Key];
        }
    }
}
