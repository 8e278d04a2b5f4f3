/*
 * Turns a query's @-placeholders, or a whole list of EAL entities, into SqlParameter or
 * SQLiteParameter lists, and rewrites query text between SQL Server and SQLite syntax. The two
 * filter methods scan the query for @names and take the type and value from the entity that
 * ObjE.GetEnt returns for each name. When no entity comes back, or the value's text is empty, they
 * bind DBNull, and they keep the first parameter per name. SqLiteSetAndFilterParaMeters walks the
 * entity list instead. The conversion methods are chains of regex replacements whose order
 * matters, since later patterns see earlier output.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using SL_EAL;

namespace alleVel
{
    public static class QryConversion
    {
        /// <summary>
        /// Function is for SqlServer to filter the Parameter of the Query string and return list of sqlparameters
        /// </summary>
        /// <param name="Query">string Query to analised for filtering</param>
        /// <param name="ObjE">List of Enities</param>
        /// <returns></returns>
        public static List<SqlParameter> SqlServerFilterParametersForSaveQuery(string Query, List<EAL> ObjE)
        {
            // The hyphen sits last in the character class, so it is literal; "@Emp_Id" and
            // "@from-date" match whole.
            string pattern = @"\@[a-zA-Z0-9_-]*";
            MatchCollection mc = Regex.Matches(Query, pattern);
            List<SqlParameter> SqlSpColl = new List<SqlParameter>();
            // A null entity list returns an empty list before any placeholder is looked at.
            if (ObjE == null)
                return SqlSpColl;
            for (int i = 0; i < mc.Count; i++)
            {
                SqlParameter SqlSp;
                Match m = mc[i];
                string Param = m.Value.Replace("@", "").ToString();
                // A placeholder can appear several times in a query, so the same name can come up
                // more than once; the duplicate checks below keep only the first parameter built
                // for it.
                EAL l = ObjE.GetEnt(Param);
                // With no matching entity the placeholder still gets a parameter, bound to DBNull
                // under the name as written in the query.
                if (l == null)
                {
                    SqlSp = new SqlParameter();
                    SqlSp.ParameterName = "@" + Param;
                    SqlSp.Value = DBNull.Value;
                    if (SqlSpColl.Where(ps => ps.ParameterName == SqlSp.ParameterName).Count() == 0)
                        SqlSpColl.Add(SqlSp);
                }
                else
                {
                    // The SQL type follows the entity's DataType, and the parameter name comes
                    // from the entity's ColumnName rather than the query text; Decimal and
                    // FloatValues both map to SqlDbType.Decimal.
                    switch (l.DataType)
                    {
                        case EntityDataType.Decimal: case EntityDataType.FloatValues: 
                            SqlSp = new SqlParameter("@" + l.ColumnName, System.Data.SqlDbType.Decimal);
                            // Each branch treats a value whose ToStringE text is null or empty as
                            // missing and sends DBNull in place of the raw object.
                            SqlSp.Value = string.IsNullOrEmpty(l.ColumnData.ToStringE()) ? DBNull.Value : l.ColumnData;
                            break;
                        case EntityDataType.Int: 
                            SqlSp = new SqlParameter("@" + l.ColumnName, System.Data.SqlDbType.Int);
                            SqlSp.Value = string.IsNullOrEmpty(l.ColumnData.ToStringE()) ? DBNull.Value : l.ColumnData;
                            break;
                        case EntityDataType.Bool: 
                            SqlSp = new SqlParameter("@" + l.ColumnName, System.Data.SqlDbType.Bit);
                            SqlSp.Value = string.IsNullOrEmpty(l.ColumnData.ToStringE()) ? DBNull.Value : l.ColumnData;
                            break;
                        case EntityDataType.DateTime: 
                            SqlSp = new SqlParameter("@" + l.ColumnName, System.Data.SqlDbType.DateTime);
                            if (string.IsNullOrEmpty(l.ColumnData.ToStringE()))
                                SqlSp.Value = DBNull.Value;
                            else
                            {
                                // A date whose text contains "0001", as the year of
                                // DateTime.MinValue does, is also sent as DBNull, so a default
                                // DateTime reaches SQL Server as NULL rather than a value below
                                // the datetime type's range.
                                if(l.ColumnData.ToStringE().Contains("0001"))
                                    SqlSp.Value = DBNull.Value;
                                else
                                    SqlSp.Value = l.ColumnData;
                            }
                            break;
                        default:
                            SqlSp = new SqlParameter(); SqlSp.ParameterName = "@" + l.ColumnName;
                            SqlSp.Value = string.IsNullOrEmpty(l.ColumnData.ToStringE()) ? DBNull.Value : l.ColumnData;
                            break;
                    
                    }
                    // Names are compared exactly; the first parameter for a name wins and later
                    // occurrences are dropped.
                    if (SqlSpColl.Where(ps => ps.ParameterName == SqlSp.ParameterName).Count() == 0)
                        SqlSpColl.Add(SqlSp);
                }
            }
            return SqlSpColl;
        }
        /// <summary>
        /// Function is for SQLite to filter the Parameter of the Query string and return list of SQLite parameters
        /// </summary>
        /// <param name="Query">string Query to analised for filtering</param>
        /// <param name="ObjE">List of Enities</param>
        /// <returns></returns>
        public static List<SQLiteParameter> SqLiteFilterParametersForSaveQuery(string Query, List<EAL> ObjE)
        {
            string pattern = @"\@[a-zA-Z0-9_-]*";
            MatchCollection mc = Regex.Matches(Query, pattern);
            List<SQLiteParameter> SqlSpColl = new List<SQLiteParameter>();
            for (int i = 0; i < mc.Count; i++)
            {
                SQLiteParameter SqlSp;
                Match m = mc[i];
                string Param = m.Value.Replace("@", "").ToString();
                // Lookup, DBNull fallback and first-wins duplicate check follow the SQL Server
                // version; the differences lie in the type branches below.
                EAL l = ObjE.GetEnt(Param);
                if (l == null)
                {
                    SqlSp = new SQLiteParameter("@" + Param);
                    SqlSp.Value = DBNull.Value;
                    if (SqlSpColl.Where(ps => ps.ParameterName == SqlSp.ParameterName).Count() == 0)
                        SqlSpColl.Add(SqlSp);
                }
                else
                {
                    // DbType is used here rather than SqlDbType: Decimal and FloatValues share
                    // DbType.Decimal, and Int maps to Int32.
                    switch (l.DataType)
                    {
                        case EntityDataType.Decimal: case EntityDataType.FloatValues: 
                            SqlSp = new SQLiteParameter("@" + l.ColumnName, System.Data.DbType.Decimal);
                            if (string.IsNullOrEmpty(l.ColumnData.ToStringE()))
                                SqlSp.Value = DBNull.Value;
                            else
                                SqlSp.Value = l.ColumnData;
                            break;
                        case EntityDataType.Int: 
                            SqlSp = new SQLiteParameter("@" + l.ColumnName, System.Data.DbType.Int32);
                            if (l.ColumnData.ToStringE().Equals(""))
                                SqlSp.Value = DBNull.Value;
                            else
                                SqlSp.Value = l.ColumnData;
                            break;
                        // Bool values pass through Convert.ToBoolean: a string must read True or
                        // False in any letter case, so "1" throws FormatException, while a numeric
                        // value converts as true when nonzero.
                        case EntityDataType.Bool: 
                            SqlSp = new SQLiteParameter("@" + l.ColumnName, System.Data.DbType.Boolean);
                            if (string.IsNullOrEmpty(l.ColumnData.ToStringE()))
                                SqlSp.Value = DBNull.Value;
                            else
                                SqlSp.Value = Convert.ToBoolean(l.ColumnData);
                            break;
                        case EntityDataType.DateTime: 
                            // Unlike the SQL Server version there is no "0001" check, so a
                            // DateTime.MinValue value is passed on as it is.
                            SqlSp = new SQLiteParameter("@" + l.ColumnName, System.Data.DbType.DateTime);
                            if (string.IsNullOrEmpty(l.ColumnData.ToStringE()))
                                SqlSp.Value = DBNull.Value;
                            else
                                SqlSp.Value = l.ColumnData;
                            break;
                        default:
                            SqlSp = new SQLiteParameter("@" + l.ColumnName);
                            if (string.IsNullOrEmpty(l.ColumnData.ToStringE()))
                                SqlSp.Value = DBNull.Value;
                            else
                                SqlSp.Value = l.ColumnData;
                            break;
                    }
                    if (SqlSpColl.Where(ps => ps.ParameterName == SqlSp.ParameterName).Count() == 0)
                        SqlSpColl.Add(SqlSp);
                }
            }
            return SqlSpColl;
        } /// <summary>
        /// Function is for SQLite to build the list of SQLite parameters from the list of entities
        /// </summary>
        /// <param name="Query">string Query to analised for filtering</param>
        /// <param name="ObjE">List of Enities</param>
        /// <returns></returns>
        public static List<SQLiteParameter> SqLiteSetAndFilterParaMeters(string Query, List<EAL> ObjE)
        {
            // Builds one parameter per entity in list order with no duplicate check, so two
            // entities with the same ColumnName give two parameters.
            List<SQLiteParameter> objPara = new List<SQLiteParameter>();
            if (ObjE == null)
                return objPara;
            for (int i = 0; i < ObjE.Count; i++)
            {
                EAL la = (EAL)ObjE[i];
                SQLiteParameter objSCP;
                switch (la.DataType)
                {
                    case EntityDataType.Decimal:
                    case EntityDataType.FloatValues: 
                        objSCP = new SQLiteParameter("@" + la.ColumnName, System.Data.DbType.Decimal);
                        objSCP.Value = string.IsNullOrEmpty(la.ColumnData.ToStringE())? DBNull.Value : la.ColumnData;
                        break;
                    case EntityDataType.Int: 
                        objSCP = new SQLiteParameter("@" + la.ColumnName, System.Data.DbType.Int32);
                        objSCP.Value = string.IsNullOrEmpty(la.ColumnData.ToStringE()) ? DBNull.Value : la.ColumnData;
                        break;
                    case EntityDataType.Bool: 
                        objSCP = new SQLiteParameter("@" + la.ColumnName, System.Data.DbType.Boolean);
                        if (string.IsNullOrEmpty(la.ColumnData.ToStringE()))
                            objSCP.Value = DBNull.Value;
                        else
                            objSCP.Value = Convert.ToBoolean(la.ColumnData);
                        break;
                    case EntityDataType.DateTime: 
                        objSCP = new SQLiteParameter("@" + la.ColumnName, System.Data.DbType.DateTime);
                        objSCP.Value = string.IsNullOrEmpty(la.ColumnData.ToStringE()) ? DBNull.Value : la.ColumnData;
                        break;
                    default:
                        // Types with no branch of their own are bound as DbType.Object, whereas
                        // the filter methods leave the type unset.
                        objSCP = new SQLiteParameter("@" + la.ColumnName, System.Data.DbType.Object);
                        objSCP.Value = string.IsNullOrEmpty(la.ColumnData.ToStringE()) ? DBNull.Value : la.ColumnData;
                        break;    
                }
                objPara.Add(objSCP);
            }
            return objPara;
        }
        /// <summary>
        /// Function for conversion of Sql Server query to SQLite query
        /// </summary>
        /// <param name="Query"></param>
        /// <returns></returns>
        public static string MsQueryToAccess(string Query)
        {
            // Steps run in order on the running result, so moving one can change what a later
            // pattern sees.
            string pattern = "";
            pattern = @"IsNull\(";
            Query = Regex.Replace(Query, pattern, "IfNull(", RegexOptions.IgnoreCase);
            // Must run before the generic dbo strip below, which would otherwise turn "INSERT
            // [dbo].T" into "INSERT T" without the INTO that SQLite requires; here it becomes
            // "INSERT INTO T".
            pattern = @"INSERT\s+\[dbo\]\.";
            Query = Regex.Replace(Query, pattern, "INSERT INTO ", RegexOptions.IgnoreCase);
            // Drops the N prefix of Unicode literals only right after "(" or after a comma and one
            // whitespace character, so "VALUES (N'a', N'b')" becomes "VALUES ('a', 'b')".
            pattern = @"\(N\'";
            Query = Regex.Replace(Query, pattern, "('", RegexOptions.IgnoreCase);
            pattern = @"\,\sN\'";
            Query = Regex.Replace(Query, pattern, ", '", RegexOptions.IgnoreCase);
            pattern = @"SUBSTRING\(";
            Query = Regex.Replace(Query, pattern, "SUBSTR(", RegexOptions.IgnoreCase);
            // The brackets are optional, so both "[dbo]." and "dbo." are removed anywhere in the
            // text.
            pattern = @"\[?dbo\]?\.";
            Query = Regex.Replace(Query, pattern, "", RegexOptions.IgnoreCase);
            pattern = @"Top\s+[0-9]+";
            Match m = Regex.Match(Query, pattern, RegexOptions.IgnoreCase);
            // Only the first TOP n is moved. "Limit n" goes where the select that holds it ends:
            // before the ")" that closes its subquery, before a ";", or at the very end.
            if (m.Success)
            {
                // end starts at TOP and walks right, while depth counts the parentheses opened
                // since then.
                int end = m.Index, depth = 0;
                // The depth update sits inside the condition and runs for each character before
                // the test, so the ")" that takes depth below zero stops the walk, and a ";" stops
                // it before being counted.
                while (end < Query.Length && Query[end] != ';' && (depth += Query[end] == '(' ? 1 : Query[end] == ')' ? -1 : 0) >= 0)
                    end++;
                // Example: "SELECT * FROM (SELECT Top 3 a FROM T) s" stops at the ")" and gives
                // "SELECT * FROM (SELECT  a FROM T Limit 3) s"; Replace removes every copy of the
                // matched text "Top 3" from both halves, not only the first.
                Query = Query.Substring(0, end).Replace(m.Value, "") + " Limit " + Regex.Replace(m.Value, @"Top\s+", "", RegexOptions.IgnoreCase) + Query.Substring(end).Replace(m.Value, "");
            }
            // The create form must be replaced before the plain "``#" strip below, or the table
            // would lose its marker and be created as an ordinary table.
            pattern = @"create\s+table\s+``#";
            Query = Regex.Replace(Query, pattern, "create temp table ", RegexOptions.IgnoreCase);
            pattern = @"``#";
            Query = Regex.Replace(Query, pattern, "", RegexOptions.IgnoreCase);
            pattern = @"varchar\(max\)";
            Query = Regex.Replace(Query, pattern, @"varchar(8000)", RegexOptions.IgnoreCase);
            // The table name has already lost any dbo prefix, so "IDENT_CURRENT('Orders')" becomes
            // " last_insert_rowid() ", which gives the connection's last inserted rowid whatever
            // the table.
            pattern = @"IDENT_CURRENT\([A-Za-z0-9.,_']*\)";
            Query = Regex.Replace(Query, pattern, " last_insert_rowid() ", RegexOptions.IgnoreCase);
            // "identity(1,1)" becomes " AUTOINCREMENT ", and the seed and step are dropped.
            pattern = @"identity\([0-9.,\s]*\)";
            Query = Regex.Replace(Query, pattern, " AUTOINCREMENT ", RegexOptions.IgnoreCase);
            pattern = "SQL_Latin1_General_CP1_CS_AS";
            // The collation name is swapped for SQLite's BINARY collation, so "COLLATE
            // SQL_Latin1_General_CP1_CS_AS" becomes "COLLATE BINARY ".
            Query = Regex.Replace(Query, pattern, "BINARY ", RegexOptions.IgnoreCase);
            // SQLite's Date() yields the date alone, without the time part that GETDATE returns.
            pattern = @"GETDATE\(\)";
            Query = Regex.Replace(Query, pattern, "Date()", RegexOptions.IgnoreCase);
            return Query;
        }
        /// <summary>
        /// Function for conversion of SQLite Query to Sql Server Query
        /// </summary>
        /// <param name="Query"></param>
        /// <returns></returns>
        public static string AccessToMsSql(string Query)
        {
            string pattern = @"create\s+table\s+``#";
            pattern = @"``#";
            // The "``#" temp-table marker becomes SQL Server's "#" prefix.
            Query = Regex.Replace(Query, pattern, "#", RegexOptions.IgnoreCase);
            // Matching ignores case, so an INTEGER column type becomes int.
            pattern = @"integer";
            Query = Regex.Replace(Query, pattern, "int", RegexOptions.IgnoreCase);
            // The SQLite-side text quotes type and date-part names as strings, and the following
            // steps unquote them; "DatePart('yyyy', d)" becomes "DatePart(yyyy, d)".
            pattern = @"convert\(\'varchar\'";
            Query = Regex.Replace(Query, pattern, "convert(varchar", RegexOptions.IgnoreCase);
            pattern = @"COLLATE\s+NOCASE";
            Query = Regex.Replace(Query, pattern, "", RegexOptions.IgnoreCase);
            pattern = @"DateName\(\'month\'";
            Query = Regex.Replace(Query, pattern, "DateName(month", RegexOptions.IgnoreCase);
            pattern = @"DatePart\(\'month\'";
            Query = Regex.Replace(Query, pattern, "DatePart(month", RegexOptions.IgnoreCase);
            pattern = @"DatePart\(\'mm\'";
            Query = Regex.Replace(Query, pattern, "DatePart(mm", RegexOptions.IgnoreCase);
            pattern = @"DatePart\(\'dd\'";
            Query = Regex.Replace(Query, pattern, "DatePart(dd", RegexOptions.IgnoreCase);
            pattern = @"DatePart\(\'day\'";
            Query = Regex.Replace(Query, pattern, "DatePart(day", RegexOptions.IgnoreCase);
            pattern = @"DatePart\(\'year\'";
            Query = Regex.Replace(Query, pattern, "DatePart(year", RegexOptions.IgnoreCase);
            // Each pattern needs the closing quote, so 'y' does not catch 'yy' or 'yyyy', which
            // have their own steps.
            pattern = @"DatePart\(\'y\'";
            Query = Regex.Replace(Query, pattern, "DatePart(y", RegexOptions.IgnoreCase);
            pattern = @"DatePart\(\'yy\'";
            Query = Regex.Replace(Query, pattern, "DatePart(yy", RegexOptions.IgnoreCase);
            pattern = @"DatePart\(\'yyyy\'";
            Query = Regex.Replace(Query, pattern, "DatePart(yyyy", RegexOptions.IgnoreCase);
            pattern = @"DateAdd\(\'dd\'";
            Query = Regex.Replace(Query, pattern, "DateAdd(dd", RegexOptions.IgnoreCase);
            pattern = @"DateAdd\(\'mm\'";
            Query = Regex.Replace(Query, pattern, "DateAdd(mm", RegexOptions.IgnoreCase);
            pattern = @"DateAdd\(\'day\'";
            Query = Regex.Replace(Query, pattern, "DateAdd(day", RegexOptions.IgnoreCase);
            pattern = @"DATEDIFF\(\'DD\'";
            Query = Regex.Replace(Query, pattern, "DATEDIFF(DD", RegexOptions.IgnoreCase);
            // "a || b" becomes "a + b", SQL Server's string concatenation.
            pattern = @"\|\|";
            Query = Regex.Replace(Query, pattern, "+", RegexOptions.IgnoreCase);
            // Reverses the first replacement made by MsQueryToAccess.
            pattern = @"IfNull\(";
            Query = Regex.Replace(Query, pattern, "IsNull(", RegexOptions.IgnoreCase);
            return Query;
        }
    }
}
