/*
 * Runs SQL against either a SQLite or a SQL Server database through a shared Connection, picking
 * the backend by whether Cs.AccessConnection is set. Each public method has two shorthand
 * overloads that pass the same text as both queries, and the second also passes no parameter list.
 * The four-argument overload converts the query for its backend, builds parameters from the
 * ColumnEntry list through QryConversion, and runs the command. Every failure is first reported
 * through ErrorReporter with the parameters, the query text and the exception, then rethrown.
 * Opening, committing and closing stay with the caller's Connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Data.SQLite;
using SL_EAL;
using ColumnEntry = SL_EAL.EAL;
using alleVel;
using ErrorReporter = alleVel.eDAL;


namespace QuaveVo
{
    /// <summary>
    /// Holds no state of its own, so every call depends only on the Connection passed in, which
    /// must already be open.
    /// </summary>
    public static class CallDb
    {
        #region ExecuteScaler

        public static object ExecuteScaler(Connection Cs, string Qry)
        {
            return ExecuteScaler(Cs, Qry, Qry, null);
        }

        public static object ExecuteScaler(Connection Cs, string Qry, List<ColumnEntry> ObjE)
        {
            return ExecuteScaler(Cs, Qry, Qry, ObjE);
        }

        /// <summary>
        /// Returns the first column of the first row, or null when the query yields no rows, which
        /// is standard ADO.NET ExecuteScalar behaviour.
        /// </summary>
        public static object ExecuteScaler(Connection Cs, string AccessQry, string MsSqlQry, List<ColumnEntry> ObjE)
        {
            try
            {
                // A non-null SQLite connection wins, so the SQL Server branch only runs when
                // AccessConnection is null.
                if (Cs.AccessConnection != null)
                {
                    // The conversion result overwrites AccessQry, so the catch block reports the
                    // converted text, or the unconverted text if conversion itself threw.
                    AccessQry = QryConversion.MsQueryToAccess(AccessQry);
                    SQLiteCommand Cmd = new SQLiteCommand(AccessQry, Cs.AccessConnection);
                    // Read commands on SQLite use SqLiteSetAndFilterParaMeters, while
                    // ExecuteNonQuery uses SqLiteFilterParametersForSaveQuery.
                    List<SQLiteParameter> ParaMeters = QryConversion.SqLiteSetAndFilterParaMeters(AccessQry, ObjE);
                    if (ParaMeters.Count > 0)
                        Cmd.Parameters.AddRange(ParaMeters.ToArray());
                    return Cmd.ExecuteScalar();
                }
                else
                {
                    MsSqlQry = QryConversion.AccessToMsSql(MsSqlQry);
                    SqlCommand Cmd = new SqlCommand(MsSqlQry, Cs.SqlConnection);
                    // SqlClient rejects a command on a connection with a pending local transaction
                    // unless the command names that transaction, so SqlTrans is attached even when
                    // it is null.
                    Cmd.Transaction = Cs.SqlTrans;
                    List<SqlParameter> ParaMeters = QryConversion.SqlServerFilterParametersForSaveQuery(MsSqlQry, ObjE);
                    if (ParaMeters.Count > 0)
                        Cmd.Parameters.AddRange(ParaMeters.ToArray());
                    return Cmd.ExecuteScalar();
                }
            }
            catch (Exception Err)
            {
                // Picks the query text that matches the backend that was running, so the report
                // holds the SQL that was actually sent.
                if (Cs.AccessConnection != null)
                    ErrorReporter.SendMailForError(ErrorReporter.DataDetails(ObjE, AccessQry, Err));
                else
                    ErrorReporter.SendMailForError(ErrorReporter.DataDetails(ObjE, MsSqlQry, Err));

                // Rethrows after reporting, so callers still see the failure and can roll back the
                // Connection.
                throw Err;
            }
        }

        #endregion

        #region ExecuteReader

        public static List<ColumnEntry> ExecuteReader(Connection Cs, string Qry)
        {
            return ExecuteReader(Cs, Qry, Qry, null);
        }

        public static List<ColumnEntry> ExecuteReader(Connection Cs, string Qry, List<ColumnEntry> ObjE)
        {
            return ExecuteReader(Cs, Qry, Qry, ObjE);
        }

        /// <summary>
        /// Reads only the first row and returns one ColumnEntry per column, holding the column name
        /// and its value. For example, a row Id=5, Name='A' gives two entries, ('Id', 5) and
        /// ('Name', 'A'). A query with no rows gives an empty list, never null, and null columns
        /// come back as DBNull.Value.
        /// </summary>
        public static List<ColumnEntry> ExecuteReader(Connection Cs, string AccessQry, string MsSqlQry, List<ColumnEntry> ObjE)
        {
            try
            {
                // Built before the branch so both backends fill and return the same list.
                List<ColumnEntry> ObjEAccess = new List<ColumnEntry>();

                if (Cs.AccessConnection != null)
                {
                    AccessQry = QryConversion.MsQueryToAccess(AccessQry);
                    SQLiteCommand Cmd = new SQLiteCommand(AccessQry, Cs.AccessConnection);
                    List<SQLiteParameter> ParaMeters = QryConversion.SqLiteSetAndFilterParaMeters(AccessQry, ObjE);
                    if (ParaMeters.Count > 0)
                        Cmd.Parameters.AddRange(ParaMeters.ToArray());
                    // SingleRow lets the provider stop after one row, which matches the single
                    // Read below.
                    SQLiteDataReader Rdr = Cmd.ExecuteReader(CommandBehavior.SingleRow);
                    if (Rdr.Read())
                    {
                        for (int i = 0; i < Rdr.FieldCount; i++)
                            ObjEAccess.Add(new ColumnEntry(Rdr.GetName(i), Rdr[i]));
                    }
                    // The reader is closed before returning so the connection can run its next
                    // command.
                    Rdr.Close();
                }
                else
                {
                    MsSqlQry = QryConversion.AccessToMsSql(MsSqlQry);
                    SqlCommand Cmd = new SqlCommand(MsSqlQry, Cs.SqlConnection);
                    Cmd.Transaction = Cs.SqlTrans;
                    List<SqlParameter> ParaMeters = QryConversion.SqlServerFilterParametersForSaveQuery(MsSqlQry, ObjE);
                    if (ParaMeters.Count > 0)
                        Cmd.Parameters.AddRange(ParaMeters.ToArray());
                    SqlDataReader Rdr = Cmd.ExecuteReader(CommandBehavior.SingleRow);
                    if (Rdr.Read())
                    {
                        for (int i = 0; i < Rdr.FieldCount; i++)
                            ObjEAccess.Add(new ColumnEntry(Rdr.GetName(i), Rdr[i]));
                    }
                    Rdr.Close();
                }
                return ObjEAccess;
            }
            catch (Exception Err)
            {
                if (Cs.AccessConnection != null)
                    ErrorReporter.SendMailForError(ErrorReporter.DataDetails(ObjE, AccessQry, Err));
                else
                    ErrorReporter.SendMailForError(ErrorReporter.DataDetails(ObjE, MsSqlQry, Err));

                throw Err;
            }
        }

        #endregion

        #region ExecuteMultipleRows

        public static DataRow[] ExecuteMultipleRows(Connection Cs, string Qry)
        {
            return ExecuteMultipleRows(Cs, Qry, Qry, null);
        }

        public static DataRow[] ExecuteMultipleRows(Connection Cs, string Qry, List<ColumnEntry> ObjE)
        {
            return ExecuteMultipleRows(Cs, Qry, Qry, ObjE);
        }

        /// <summary>
        /// Returns every row of the first result set as a DataRow array. It is empty, not null,
        /// when the query matches nothing.
        /// </summary>
        public static DataRow[] ExecuteMultipleRows(Connection Cs, string AccessQry, string MsSqlQry, List<ColumnEntry> ObjE)
        {
            try
            {
                if (Cs.AccessConnection != null)
                {
                    AccessQry = QryConversion.MsQueryToAccess(AccessQry);
                    SQLiteCommand Cmd = new SQLiteCommand(AccessQry, Cs.AccessConnection);
                    List<SQLiteParameter> ParaMeters = QryConversion.SqLiteSetAndFilterParaMeters(AccessQry, ObjE);
                    if (ParaMeters.Count > 0)
                        Cmd.Parameters.AddRange(ParaMeters.ToArray());

                    SQLiteDataAdapter Adapter = new SQLiteDataAdapter(Cmd);
                    DataSet Ds = new DataSet();
                    // Fill names the first result set "Table" and any later ones "Table1",
                    // "Table2" and so on. Only Tables[0] is used here.
                    Adapter.Fill(Ds, "Table");
                    // The rows stay attached to the DataSet's table, so their Table and column
                    // metadata remain reachable from each DataRow.
                    return Ds.Tables[0].AsEnumerable().ToArray();
                }
                else
                {
                    MsSqlQry = QryConversion.AccessToMsSql(MsSqlQry);
                    SqlCommand Cmd = new SqlCommand(MsSqlQry, Cs.SqlConnection);
                    Cmd.Transaction = Cs.SqlTrans;
                    List<SqlParameter> ParaMeters = QryConversion.SqlServerFilterParametersForSaveQuery(MsSqlQry, ObjE);
                    if (ParaMeters.Count > 0)
                        Cmd.Parameters.AddRange(ParaMeters.ToArray());

                    SqlDataAdapter Adapter = new SqlDataAdapter(Cmd);
                    DataSet Ds = new DataSet();
                    Adapter.Fill(Ds, "Table");
                    return Ds.Tables[0].AsEnumerable().ToArray();
                }
            }
            catch (Exception Err)
            {
                if (Cs.AccessConnection != null)
                    ErrorReporter.SendMailForError(ErrorReporter.DataDetails(ObjE, AccessQry, Err));
                else
                    ErrorReporter.SendMailForError(ErrorReporter.DataDetails(ObjE, MsSqlQry, Err));

                throw Err;
            }
        }

        #endregion

        #region ExecuteDataSet

        public static DataSet ExecuteDataSet(Connection Cs, string Qry)
        {
            return ExecuteDataSet(Cs, Qry, Qry, null);
        }

        public static DataSet ExecuteDataSet(Connection Cs, string Qry, List<ColumnEntry> ObjE)
        {
            return ExecuteDataSet(Cs, Qry, Qry, ObjE);
        }

        /// <summary>
        /// Unlike ExecuteMultipleRows, this returns the whole DataSet, so callers can reach every
        /// result set of a batch by table name or index.
        /// </summary>
        public static DataSet ExecuteDataSet(Connection Cs, string AccessQry, string MsSqlQry, List<ColumnEntry> ObjE)
        {
            try
            {
                if (Cs.AccessConnection != null)
                {
                    AccessQry = QryConversion.MsQueryToAccess(AccessQry);
                    SQLiteCommand Cmd = new SQLiteCommand(AccessQry, Cs.AccessConnection);
                    List<SQLiteParameter> ParaMeters = QryConversion.SqLiteSetAndFilterParaMeters(AccessQry, ObjE);
                    if (ParaMeters.Count > 0)
                        Cmd.Parameters.AddRange(ParaMeters.ToArray());

                    SQLiteDataAdapter Adapter = new SQLiteDataAdapter(Cmd);
                    DataSet Ds = new DataSet();
                    Adapter.Fill(Ds, "Table");
                    return Ds;
                }
                else
                {
                    MsSqlQry = QryConversion.AccessToMsSql(MsSqlQry);
                    SqlCommand Cmd = new SqlCommand(MsSqlQry, Cs.SqlConnection);
                    Cmd.Transaction = Cs.SqlTrans;
                    List<SqlParameter> ParaMeters = QryConversion.SqlServerFilterParametersForSaveQuery(MsSqlQry, ObjE);
                    if (ParaMeters.Count > 0)
                        Cmd.Parameters.AddRange(ParaMeters.ToArray());

                    SqlDataAdapter Adapter = new SqlDataAdapter(Cmd);
                    DataSet Ds = new DataSet();
                    Adapter.Fill(Ds, "Table");
                    return Ds;
                }
            }
            catch (Exception Err)
            {
                if (Cs.AccessConnection != null)
                    ErrorReporter.SendMailForError(ErrorReporter.DataDetails(ObjE, AccessQry, Err));
                else
                    ErrorReporter.SendMailForError(ErrorReporter.DataDetails(ObjE, MsSqlQry, Err));

                throw Err;
            }
        }

        #endregion

        #region ExecuteNonQuery

        public static int ExecuteNonQuery(Connection Cs, string Qry)
        {
            return ExecuteNonQuery(Cs, Qry, Qry, null);
        }

        public static int ExecuteNonQuery(Connection Cs, string Qry, List<ColumnEntry> ObjE)
        {
            return ExecuteNonQuery(Cs, Qry, Qry, ObjE);
        }

        /// <summary>
        /// Returns the affected-row count reported by the provider, for INSERT, UPDATE or DELETE
        /// style statements.
        /// </summary>
        public static int ExecuteNonQuery(Connection Cs, string AccessQry, string MsSqlQry, List<ColumnEntry> ObjE)
        {
            try
            {
                if (Cs.AccessConnection != null)
                {
                    AccessQry = QryConversion.MsQueryToAccess(AccessQry);
                    SQLiteCommand Cmd = new SQLiteCommand(AccessQry, Cs.AccessConnection);
                    // Write statements on SQLite use the save-query filter, unlike the read
                    // methods above.
                    List<SQLiteParameter> ParaMeters = QryConversion.SqLiteFilterParametersForSaveQuery(AccessQry, ObjE);
                    if (ParaMeters.Count > 0)
                        Cmd.Parameters.AddRange(ParaMeters.ToArray());

                    return Cmd.ExecuteNonQuery();
                }
                else
                {
                    MsSqlQry = QryConversion.AccessToMsSql(MsSqlQry);
                    SqlCommand Cmd = new SqlCommand(MsSqlQry, Cs.SqlConnection);
                    Cmd.Transaction = Cs.SqlTrans;
                    // SQL Server uses the same save-query filter for reads and writes alike.
                    List<SqlParameter> ParaMeters = QryConversion.SqlServerFilterParametersForSaveQuery(MsSqlQry, ObjE);
                    if (ParaMeters.Count > 0)
                        Cmd.Parameters.AddRange(ParaMeters.ToArray());

                    return Cmd.ExecuteNonQuery();
                }
            }
            catch (Exception Err)
            {
                if (Cs.AccessConnection != null)
                    ErrorReporter.SendMailForError(ErrorReporter.DataDetails(ObjE, AccessQry, Err));
                else
                    ErrorReporter.SendMailForError(ErrorReporter.DataDetails(ObjE, MsSqlQry, Err));

                throw Err;
            }
        }

        #endregion
    }
}
