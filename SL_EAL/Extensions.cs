using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SL_EAL
{
    /// <summary>
    /// Null-safe conversions of loosely typed values (database cells, resources, control text)
    /// and look-ups in entity lists. A value that can't be converted gives the type's empty value.
    /// </summary>
    public static class Extensions
    {
        public static string ToStringE(this object Value)
        {
            if (Value == null || Value == DBNull.Value)
                return "";
            return Value.ToString();
        }

        /// <summary>The text of the value, or DefaultValue's when it has none.</summary>
        public static string ToStringE(this object Value, object DefaultValue)
        {
            string Text = Value.ToStringE();
            return Text == "" ? DefaultValue.ToStringE() : Text;
        }

        public static bool HasValue(this object Value)
        {
            return Value.ToStringE() != "";
        }

        public static bool IsNull(this object Value)
        {
            return !Value.HasValue();
        }

        /// <summary>The text of a value as numbers are parsed: with a '.' decimal point.</summary>
        private static string NumberText(object Value)
        {
            if (Value == null || Value == DBNull.Value)
                return "";
            return Convert.ToString(Value, CultureInfo.InvariantCulture).Trim();
        }

        public static int ToInt(this object Value)
        {
            if (Value is bool)
                return (bool)Value ? 1 : 0;
            string Text = NumberText(Value);
            int Result;
            if (int.TryParse(Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out Result))
                return Result;
            decimal Number;
            if (decimal.TryParse(Text, NumberStyles.Number, CultureInfo.InvariantCulture, out Number))
                return (int)Number;
            return 0;
        }

        public static bool ToBool(this object Value)
        {
            if (Value is bool)
                return (bool)Value;
            string Text = Value.ToStringE().Trim();
            bool Result;
            if (bool.TryParse(Text, out Result))
                return Result;
            return Text.ToInt() != 0;
        }

        public static DateTime ToDateTime(this object Value)
        {
            if (Value is DateTime)
                return (DateTime)Value;
            DateTime Result;
            if (DateTime.TryParse(Value.ToStringE(), out Result))
                return Result;
            return DateTime.MinValue;
        }

        public static float ToFloatE(this object Value)
        {
            float Result;
            if (float.TryParse(NumberText(Value), NumberStyles.Float, CultureInfo.InvariantCulture, out Result))
                return Result;
            return 0;
        }

        public static decimal ToDecimal(this object Value)
        {
            decimal Result;
            if (decimal.TryParse(NumberText(Value), NumberStyles.Number | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out Result))
                return Result;
            return 0;
        }

        public static float ToFloat(this object Value)
        {
            return Value.ToFloatE();
        }

        /// <summary>The number with that many decimals.</summary>
        public static string ToStringD(this decimal Value, int Decimals)
        {
            return Value.ToString("F" + Decimals);
        }

        public static bool IsBetweenOrEquals(this DateTime Value, DateTime From, DateTime To)
        {
            return Value >= From && Value <= To;
        }

        public static bool In<T>(this T Value, params T[] List)
        {
            return List.Contains(Value);
        }

        public static bool In<T>(this T Value, IEnumerable<T> List)
        {
            return List.Contains(Value);
        }

        /// <summary>
        /// The entry of that column; SQL names are matched without regard to case. Null when
        /// the list has none.
        /// </summary>
        public static EAL GetEnt(this List<EAL> ObjE, string ColumnName)
        {
            if (ObjE == null)
                return null;
            return ObjE.FirstOrDefault(e => string.Equals(e.ColumnName, ColumnName, StringComparison.OrdinalIgnoreCase));
        }

        public static object ColumnValue(this List<EAL> ObjE, string ColumnName)
        {
            return ObjE.ColumnValue(ColumnName, null);
        }

        /// <summary>The value of that column, or DefaultValue when the list holds none.</summary>
        public static object ColumnValue(this List<EAL> ObjE, string ColumnName, object DefaultValue)
        {
            EAL Entry = ObjE.GetEnt(ColumnName);
            return Entry == null || Entry.ColumnData == null ? DefaultValue : Entry.ColumnData;
        }
    }
}
