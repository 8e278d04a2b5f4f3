/*
 * Match evaluators that rewrite one matched SQL expression into function-call syntax: IsNull(x, y)
 * becomes an Iif over ISNULL, and Cast(x as type(n)) becomes a conversion function chosen by type
 * name. Each reads its operands from the match text with further regexes and returns the rebuilt
 * string.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;


namespace alleVel
{
    public static class FunHelpers
    {
        public static string ReplaceIifIsNull(Match m)
        {
            string Value = m.Value;
            string First = "";
            string Second = "";
            string pattern = @"IsNull\([a-zA-Z\s.,()0-9@-_]*,";
            // Only the last match survives the loop, and the greedy class runs up to the last
            // comma, so "IsNull(a.Qty, 0)" gives First "a.Qty".
            foreach (Match m1 in Regex.Matches(Value, pattern, RegexOptions.IgnoreCase))
            {
                string pattern1 = @"IsNull\(";
                First = Regex.Replace(m1.Value, pattern1, "", RegexOptions.IgnoreCase);
                First = First.Substring(0, First.Length - 1).Trim();
            }
            // Second drops every comma and parenthesis from the last ", ...)" match; for the
            // example it is "0", giving "Iif(ISNULL(a.Qty),0,a.Qty)".
            pattern = @",[a-zA-Z\s.,0-9'@-_]*\)";
            foreach (Match m1 in Regex.Matches(Value, pattern, RegexOptions.IgnoreCase))
                Second = m1.Value.Replace(",", "").Replace(")", "").Trim();
            return "Iif(ISNULL(" + First + ")," + Second + "," + First + ")";
        }
        public static string CastingChange(Match m)
        {
            string Value = m.Value;
            string First = "";
            string Second = "";
            string pattern = "";
            Match m1 = null;
            pattern = @"Cast\([a-zA-Z.,()0-9@-_]* as";
            m1 = Regex.Match(Value, pattern, RegexOptions.IgnoreCase);
            if (m1.Success)
            {
                string pattern1 = @"Cast\(";
                First = Regex.Replace(m1.Value, pattern1, "", RegexOptions.IgnoreCase);
                First = First.Replace(" as", "").Trim();
            }
            // The type must be followed by a size in parentheses and the Cast's own closing ")";
            // "Cast(a.Price as numeric(18,2))" gives "numeric" and then "CDbl(a.Price)", while
            // without that size Second stays empty.
            pattern = @"\w*\([.,0-9]*\)\)";
            m1 = Regex.Match(Value, pattern, RegexOptions.IgnoreCase);
            if (m1.Success)
            {
                string pattern1 = @"\([.,0-9]*\)\)";
                Second = Regex.Replace(m1.Value, pattern1, "", RegexOptions.IgnoreCase);
                // Checks run in order on substrings, so "datetime" picks CDate, and a type name
                // none of them matches is emitted as it stands.
                if (Second.ToLower().Trim().Contains("varchar"))
                    Second = "CStr";
                else if (Second.ToLower().Trim().Contains("numeric"))
                    Second = "CDbl";
                else if (Second.ToLower().Trim().Contains("float"))
                    Second = "CDec";
                else if (Second.ToLower().Trim().Contains("date"))
                    Second = "CDate";
                else if (Second.ToLower().Trim().Contains("bit"))
                    Second = "CBool";
            }
            return Second + "(" + First + ")";
        }
    }
}
