/*
 * Runs database work against either SQL Server, through the SQLHelper library, or SQLite, and
 * picks between them by whether the configured connection string contains ".db". Callers pass a
 * list of EAL column descriptors. Each method turns that list into command parameters, either with
 * SetSQLParams, with one SqlParameter per entry, or with QryConversion. It then runs the command
 * and returns a DataSet, a reader, a scalar, or a status string that begins with a ResourceClass
 * prefix. Saves first check one unique-key entry with CheckUniqueKeyConstrain, and the table-based
 * save then builds its insert or update text with DefineQuerySaveData. Most failures are formatted
 * by DataDetails and handed to SendMailForError, which emails an HTML report and writes to a local
 * file if sending fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient; 
using System.Net.Mail; 
using System.IO; 
using SQLHelper; 
using SL_EAL;
using System.Windows;
using System.Data.SQLite;

namespace alleVel
{
    /// <summary>
    /// Each instance holds only a connection string and a backend flag. Each call either hands the
    /// string to SQLHelper or opens a new SQLiteConnection, so no connection is kept between calls.
    /// </summary>
    public class eDAL
    {
        /// <summary>
        /// Read once from the WPF application resources in the constructor and used unchanged by
        /// every call.
        /// </summary>
        string ConnectionString;
        /// <summary>
        /// Static, so all instances share it; only the file fallback in SendMailForError assigns
        /// it.
        /// </summary>
        static StreamWriter ErrorFile;

        /// <summary>
        /// Selects the SQLite branches of the direct-SQL, table, delete and unique-key methods. The
        /// stored-procedure methods and the parameterless direct-SQL overloads ignore it and always
        /// go to SQL Server. It is public, so a caller can change it after construction.
        /// </summary>
        public bool IsLiteDatabase = false;

        public eDAL()
        {
            ConnectionString = Application.Current.Resources["ConnectionString"].ToString();

            // A plain substring test: for example, "Data Source=app.db" sets the flag, and any
            // other connection string containing ".db" anywhere would set it too.
            if (ConnectionString.Contains(".db")) IsLiteDatabase = true;
        }

        /// <summary>
        /// Same as the default constructor, but it reads the resource named by the caller, so one
        /// application can hold several connection strings.
        /// </summary>
        public eDAL(string ConnectionStringName)
        {
            ConnectionString = Application.Current.Resources[ConnectionStringName].ToString(); 
            
            if (ConnectionString.Contains(".db")) IsLiteDatabase = true;
        }

        #region public Functions

        /// <summary>
        /// Always runs on SQL Server. Failures are mailed with the parameter list, then rethrown as
        /// an ArgumentException whose text carries the original message but not the original
        /// exception object.
        /// </summary>
        public DataSet ExcuteDataSetWithStoredProcedure(string SpName, List<EAL> ObjE)
        {
            // A null list and an empty list behave the same way: the procedure runs with no
            // parameters.
            if (ObjE == null)
            {
                try
                {
                    return SQLHelper.SqlHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, SpName); 
                }
                catch (Exception ex)
                {
                    SendMailForError(DataDetails(ObjE, SpName, ex));
                    throw new ArgumentException("GetDataSet: Error" + ex.Message.ToString());
                }
            }
            else if (ObjE.Count == 0)
            {
                try
                {
                    return SQLHelper.SqlHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, SpName); 
                }
                catch (Exception ex)
                {
                    SendMailForError(DataDetails(ObjE, SpName, ex));
                    throw new ArgumentException("GetDataSet: Error" + ex.Message.ToString());
                }
            }
            else
            {
                // Built outside the try, so a failure inside SetSQLParams is mailed by
                // SetSQLParams itself and reaches the caller without this method's
                // ArgumentException wrapping.
                List<SqlParameter> Params = SetSQLParams(ObjE);

                try
                {

                    return SQLHelper.SqlHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure, SpName, Params.ToArray()); 
                }
                catch (Exception ex)
                {
                    SendMailForError(DataDetails(ObjE, SpName, ex));
                    throw new ArgumentException("GetDataSet: Error" + ex.Message.ToString());
                }
            }
        }
              

        /// <summary>
        /// Reader counterpart of ExcuteDataSetWithStoredProcedure, with the same null and empty
        /// handling. The caller owns the returned reader and must close it.
        /// </summary>
        public SqlDataReader ExcuteReaderStoredProcedure(string SpName, List<EAL> ObjE)
        {
            if (ObjE == null)
            {
                try
                {
                    return SQLHelper.SqlHelper.ExecuteReader(ConnectionString, CommandType.StoredProcedure, SpName);
                }
                catch (Exception ex)
                {
                    SendMailForError(DataDetails(ObjE, SpName, ex));
                    throw new ArgumentException("GetReaderSet: Error" + ex.Message.ToString());
                }
            }
            else if (ObjE.Count == 0)
            {
                try
                {
                    return SQLHelper.SqlHelper.ExecuteReader(ConnectionString, CommandType.StoredProcedure, SpName);
                }
                catch (Exception ex)
                {
                    SendMailForError(DataDetails(ObjE, SpName, ex));
                    throw new ArgumentException("GetDataSet: Error" + ex.Message.ToString());
                }
            }
            else
            {
                List<SqlParameter> Params = SetSQLParams(ObjE);

                try
                {
                    return SQLHelper.SqlHelper.ExecuteReader(ConnectionString, CommandType.StoredProcedure, SpName, Params.ToArray());
                }
                catch (Exception ex)
                {
                    SendMailForError(DataDetails(ObjE, SpName, ex));
                    throw new ArgumentException("GetDataSet: Error" + ex.Message.ToString());
                }
            }
        }

        public string DeleteRowWithSp(string SpName, List<EAL> ObjE)
        {
            if (ObjE == null)
            {
                return ResourceClass.ErrorCode + " Delete Row Id Not Found: Data Null";
            }

            List<SqlParameter> Params = SetSQLParams(ObjE);

            try
            {
                // Appended after the caller's parameters. The procedure's value comes back through
                // this object once ExecuteNonQuery returns.
                SqlParameter Result = new SqlParameter("@Result", SqlDbType.BigInt);
                Result.Direction = ParameterDirection.Output;

                Params.Add(Result);
                SQLHelper.SqlHelper.ExecuteNonQuery(ConnectionString, CommandType.StoredProcedure, SpName, Params.ToArray());
                // For example, if @Result comes back as 3, the caller gets SavedSuccessfully
                // followed by "3". If the procedure leaves @Result unset its value is DBNull,
                // Convert.ToInt32 throws, and the catch returns an error string even though the
                // procedure already ran.
                return ResourceClass.SavedSuccessfully + Convert.ToInt32(Result.Value).ToString();
            }
            catch (Exception ex)
            {
                SendMailForError(DataDetails(ObjE, SpName, ex));

                return ResourceClass.ErrorCode + ex.Message.ToString();
            }
        }

        public string SaveDataWithStoreProcedure(string SpName, List<EAL> ObjE)
        {
            List<SqlParameter> Params = new List<SqlParameter>();


            if (ObjE == null)
            {
                SqlParameter Result = new SqlParameter("@Result", SqlDbType.BigInt);
                Result.Direction = ParameterDirection.Output;

                Params.Add(Result);
                SQLHelper.SqlHelper.ExecuteNonQuery(ConnectionString, CommandType.StoredProcedure, SpName, Params.ToArray());
                return ResourceClass.SavedSuccessfully + Convert.ToInt32(Result.Value).ToString();
            }

            else if (ObjE.Count == 0)
            {
                SqlParameter Result = new SqlParameter("@Result", SqlDbType.BigInt);
                Result.Direction = ParameterDirection.Output;

                Params.Add(Result);
                SQLHelper.SqlHelper.ExecuteNonQuery(ConnectionString, CommandType.StoredProcedure, SpName, Params.ToArray());
                return ResourceClass.SavedSuccessfully + Convert.ToInt32(Result.Value).ToString();
            }

            // List.Find returns only the first entry marked IsUniqueKey, so at most one column is
            // checked per save.
            EAL UniqueKeyEal = ObjE.Find(FindUniqueKey);

            if (UniqueKeyEal != null)
            {
                // False covers a duplicate value, a missing UniqueKeyConditions text and a failed
                // check query alike. All three give the same warning, and nothing is saved.
                if (CheckUniqueKeyConstrain(UniqueKeyEal) == false)
                    return ResourceClass.Warning + " '" + UniqueKeyEal.ColumnData.ToString() + "' " + ResourceClass.UniqueKeyError;
            }

            // Replaces the empty list made above. This is built outside the try for the same
            // reason as in ExcuteDataSetWithStoredProcedure.
            Params = SetSQLParams(ObjE);

            try
            {
                SqlParameter Result = new SqlParameter("@Result", SqlDbType.BigInt);
                Result.Direction = ParameterDirection.Output;

                Params.Add(Result);
                SQLHelper.SqlHelper.ExecuteNonQuery(ConnectionString, CommandType.StoredProcedure, SpName, Params.ToArray());

                return ResourceClass.SavedSuccessfully + Convert.ToInt32(Result.Value).ToString();
            }
            catch (Exception ex)
            {
               SendMailForError(DataDetails(ObjE, SpName, ex));
               return (ResourceClass.ErrorCode + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Returns the first column of the first row, null, or a string starting with
        /// ResourceClass.ErrorCode on failure, so callers must tell an error string apart from a
        /// real value.
        /// </summary>
        public object ExecuteScalarWithStoredProcedure(string SpName, List<EAL> ObjE)
        {
            try
            {
                object Result = null;

                if (ObjE == null)
                {
                    Result = SQLHelper.SqlHelper.ExecuteScalar(ConnectionString, CommandType.StoredProcedure, SpName);

                    if (Result != null)
                    {
                        // Blank or whitespace results become null. DBNull's ToString is an empty
                        // string, so a DBNull result also comes back as null here.
                        if (Result.ToString().Trim() == "")
                        {
                            return null;
                        }
                    }

                    return Result;
                }

                if (ObjE.Count == 0)
                {
                    Result = SQLHelper.SqlHelper.ExecuteScalar(ConnectionString, CommandType.StoredProcedure, SpName);
                    if (Result != null)
                    {
                        if (Result.ToString().Trim() == "")
                        {
                            return null;
                        }
                    }

                    return Result;
                }
                               

                List<SqlParameter> Params = SetSQLParams(ObjE);

                Result= SQLHelper.SqlHelper.ExecuteScalar(ConnectionString, CommandType.StoredProcedure, SpName, Params.ToArray());
                if (Result != null)
                {
                    if (Result.ToString().Trim() == "")
                    {
                        return null;
                    }
                }
                return Result;
            }
            catch (Exception ex)
            { 
                // Passes null instead of ObjE, so the report shows no parameter values for this
                // failure.
                SendMailForError(DataDetails(null, SpName, ex));
                return ResourceClass.ErrorCode + " " + ex.Message.ToString(); 
            }
        }

    #endregion

        #region Data Access Layer

        /// <summary>
        /// The SQLite branch rewrites the query with MsQueryToAccess and lets QryConversion pick
        /// from ObjE the parameters the query text uses. The SQL Server branch rewrites it with
        /// AccessToMsSql and passes every entry.
        /// </summary>
        public DataSet ExcuteDataSetWithDirectSql(string Query, List<EAL> ObjE)
        {
            try
            {  
                if (IsLiteDatabase)
                {
                    //Convery Ms Query to Access Query 
                    Query = QryConversion.MsQueryToAccess(Query);
                     
                    // Opens a dedicated SQLite connection for this one query.
                    SQLiteConnection Conn = new SQLiteConnection(ConnectionString);
                    Conn.Open();
                     
                    SQLiteCommand Cmd = new SQLiteCommand(Query, Conn);

                    //Find Params From Qry And Set From Ealist
                    List<SQLiteParameter> Params = QryConversion.SqLiteSetAndFilterParaMeters(Query.ToString(), ObjE);

                    if (Params.Count > 0) Cmd.Parameters.AddRange(Params.ToArray());

                    SQLiteDataAdapter Adapter = new SQLiteDataAdapter(Cmd);

                    DataSet Ds = new DataSet();

                    // Naming the table "Table" lets callers read it as Ds.Tables["Table"] or
                    // Tables[0], the same as on the SQL Server path.
                    Adapter.Fill(Ds, "Table");

                    Conn.Close();

                    return Ds;
                }
                else
                {
                    Query = QryConversion.AccessToMsSql(Query); 
                
                    List<SqlParameter> Params = new List<SqlParameter>();

                    if (ObjE != null)
                    {
                        // Entries are used with their ColumnName exactly as given; no "@" is added
                        // here, unlike SetSQLParams and the table methods.
                        foreach (EAL oo in ObjE)
                            Params.Add(new SqlParameter(oo.ColumnName, oo.ColumnData));

                    }

                    return SQLHelper.SqlHelper.ExecuteDataset(ConnectionString, CommandType.Text, Query, Params.ToArray());
                }

                
            }
            catch (Exception ex)
            {
                // Query has already been reassigned by the conversion call, so the report shows
                // the converted text when the conversion itself succeeded.
                SendMailForError(DataDetails(ObjE,Query, ex));
                throw new ArgumentException(" ExcuteDataSetWithDirectSql: Error" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Parameterless overload that always runs on SQL Server without query conversion, whatever
        /// IsLiteDatabase says.
        /// </summary>
        public DataSet ExcuteDataSetWithDirectSql(string Query)
        {
            try
            { 
                return  SQLHelper.SqlHelper.ExecuteDataset(ConnectionString, CommandType.Text, Query);
            }
            catch (Exception ex)
            {
                SendMailForError(DataDetails(null, Query, ex));
                throw new ArgumentException(" ExcuteDataSetWithDirectSql: Error" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Returns the affected-row count as a boxed int, or an error string on failure. It always
        /// runs on SQL Server.
        /// </summary>
        public object ExecuteNonQuery(string Query)
        {
            try
            {
                int Result = SQLHelper.SqlHelper.ExecuteNonQuery(ConnectionString, CommandType.Text, Query);
                if (Result.ToString().Trim() == "") { return 0; }
                return Result;
            }
            catch (Exception ex)
            {
                SendMailForError(DataDetails(null, Query, ex));
                return ResourceClass.ErrorCode + " " + ex.Message.ToString();
            }
        }

        /// <summary>
        /// SQL Server only. Blank and DBNull results become null, and failures return an error
        /// string instead of throwing.
        /// </summary>
        public object ExecuteScalarWithSql(string Query)
        {
            try
            {
                object Result = SQLHelper.SqlHelper.ExecuteScalar(ConnectionString, CommandType.Text, Query);
                if (Result != null)
                {
                    if (Result.ToString().Trim() == "")
                    {
                        return null;
                    }
                }
                return Result;
            }
            catch (Exception ex)
            {
                SendMailForError(DataDetails(null, Query, ex));
                return ResourceClass.ErrorCode + " " + ex.Message.ToString();
            }
        }

        /// <summary>
        /// SQL Server only. The caller must close the returned reader; failures are mailed and
        /// rethrown as ArgumentException.
        /// </summary>
        public SqlDataReader ExcuteReaderSetWithDirectSql(string Query)
        {
            try
            {
               return SQLHelper.SqlHelper.ExecuteReader(ConnectionString, CommandType.Text, Query);
            }
            catch (Exception ex)
            {
                SendMailForError(DataDetails(null, Query, ex));
                throw new ArgumentException(" ExcuteDataSetWithDirectSql: Error" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Parameterised non-query for both backends, built the same way as
        /// ExcuteDataSetWithDirectSql. It returns the affected-row count, or an error string with
        /// the failure mailed.
        /// </summary>
        public object ExecuteNonQuery(string Query, List<EAL> ObjE)
        {
            try
            {

                if (IsLiteDatabase)
                {
                    //Convery Ms Query to Access Query 
                    Query = QryConversion.MsQueryToAccess(Query);

                    SQLiteConnection Conn = new SQLiteConnection(ConnectionString);
                    Conn.Open();


                    SQLiteCommand Cmd = new SQLiteCommand(Query, Conn);

                    //Find Params From Qry And Set From Ealist
                    List<SQLiteParameter> Params = QryConversion.SqLiteSetAndFilterParaMeters(Query.ToString(), ObjE);

                    if (Params.Count > 0) Cmd.Parameters.AddRange(Params.ToArray());

                    // Number of rows changed by the statement.
                    int Result = Cmd.ExecuteNonQuery();
                    if (Result.ToString().Trim() == "") return 0;
                    Conn.Close();
                    return Result;

                }

                else
                {
                    Query = QryConversion.AccessToMsSql(Query);

                    List<SqlParameter> Params = new List<SqlParameter>();

                    if (ObjE != null)
                    {
                        foreach (EAL oo in ObjE)
                            Params.Add(new SqlParameter(oo.ColumnName, oo.ColumnData));
                    }
                      
                    int Result = SQLHelper.SqlHelper.ExecuteNonQuery(ConnectionString, CommandType.Text, Query, Params.ToArray());
                    if (Result.ToString().Trim() == "") return 0;
                    return Result;
                }

            }
            catch (Exception ex)
            {

                SendMailForError(DataDetails(ObjE, Query, ex));

                return ResourceClass.ErrorCode + " " + ex.Message.ToString();
            }
        }

        public object ExecuteNonQueryOnelineSp(string Query, List<EAL> ObjE)
        {
            try
            {
                List<SqlParameter> Params = new List<SqlParameter>();
                SqlParameter Result = new SqlParameter("@Result", SqlDbType.BigInt);
                Result.Direction = ParameterDirection.Output;

                Params.Add(Result);
                Params.AddRange(SetSQLParams(ObjE));

                SQLHelper.SqlHelper.ExecuteNonQuery(ConnectionString, CommandType.StoredProcedure, Query, Params.ToArray());

               return Result.Value;
            }
            catch (Exception ex)
            {
                return ResourceClass.ErrorCode + " " + ex.Message.ToString();
            }
        }

        /// <summary>
        /// Scalar counterpart of the parameterised ExecuteNonQuery, with the same backend switch
        /// and the same blank-to-null rule as the other scalar methods.
        /// </summary>
        public object ExecuteScalarWithSql(string Query, List<EAL> ObjE)
        {
            try
            {
               
                
                if (IsLiteDatabase)
                {
                    //Convery Ms Query to Access Query 
                    Query = QryConversion.MsQueryToAccess(Query);

                    SQLiteConnection Conn = new SQLiteConnection(ConnectionString);
                    Conn.Open();


                    SQLiteCommand Cmd = new SQLiteCommand(Query, Conn);

                    //Find Params From Qry And Set From Ealist
                    List<SQLiteParameter> Params = QryConversion.SqLiteSetAndFilterParaMeters(Query.ToString(), ObjE);

                    if (Params.Count > 0) Cmd.Parameters.AddRange(Params.ToArray());

                    object Result = Cmd.ExecuteScalar();
                    if (Result != null)
                    {
                        if (Result.ToString().Trim() == "")
                        {
                            return null;
                        }
                    }
 
                    Conn.Close();
                    return Result; 
                }

                else
                {
                    Query = QryConversion.AccessToMsSql(Query); 

                    List<SqlParameter> Params = new List<SqlParameter>();

                    // A null list is replaced by an empty one, so the loop below adds nothing.
                    if (ObjE == null) ObjE = new List<EAL>();

                        foreach (EAL oo in ObjE)
                            Params.Add(new SqlParameter(oo.ColumnName, oo.ColumnData));                    

                    object Result = SQLHelper.SqlHelper.ExecuteScalar(ConnectionString, CommandType.Text, Query, Params.ToArray());
                    if (Result != null)
                    {
                        if (Result.ToString().Trim() == "")
                        {
                            return null;
                        }
                    }

                    return Result;
                }
            }
            catch (Exception ex)
            {
                SendMailForError(DataDetails(null, Query, ex));
                return ResourceClass.ErrorCode + " " + ex.Message.ToString();
            }
        }

        public DataSet ExcuteDataSetWithTable(List<EAL> ObjE, string Table)
        {
            string Qry = "";

            try
            {
                if (ObjE != null)
                {
                    if (ObjE.Count == 1) Qry = DefineQueryForDataSet(ObjE[0], Table);
                    else Qry = DefineQueryForDataSet(null, Table);
                }
                else
                {
                    Qry = DefineQueryForDataSet(null, Table);
                }


                if (IsLiteDatabase)
                {
                    //Convery Ms Query to Access Query 
                    Qry = QryConversion.MsQueryToAccess(Qry);

                    SQLiteConnection Conn = new SQLiteConnection(ConnectionString);
                    Conn.Open();


                    SQLiteCommand Cmd = new SQLiteCommand(Qry, Conn);

                    //Find Params From Qry And Set From Ealist
                    List<SQLiteParameter> Params= QryConversion.SqLiteSetAndFilterParaMeters(Qry.ToString(), ObjE);

                    if (Params.Count > 0) Cmd.Parameters.AddRange(Params.ToArray());


                    DataSet Ds = new DataSet();

                    SQLiteDataAdapter Adapter = new SQLiteDataAdapter(Cmd);
                    // Fill with no table name gives the default name "Table", matching
                    // ExcuteDataSetWithDirectSql.
                    Adapter.Fill(Ds); 

                    Conn.Close();

                    return Ds; 
                }

                // "@" is added to the column name here to match the placeholder
                // DefineQueryForDataSet wrote.
                if (ObjE != null && ObjE.Count == 1) return SQLHelper.SqlHelper.ExecuteDataset(ConnectionString, CommandType.Text, Qry, new SqlParameter("@" + ObjE[0].ColumnName, ObjE[0].ColumnData));

                return SQLHelper.SqlHelper.ExecuteDataset(ConnectionString, CommandType.Text, Qry);
            }
            catch (Exception ex)
            {
                SendMailForError(DataDetails(ObjE, "ExcuteDataSetWithTable:- " + Qry, ex));
                throw new ArgumentException("ExcuteDataSetWithTable: Error" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Builds its query like ExcuteDataSetWithTable but always runs on SQL Server. The caller
        /// closes the returned reader.
        /// </summary>
        public SqlDataReader ExcuteReaderWithTable(List<EAL> ObjE, string Table)
        {
            string Qry = "";

            try
            {
                if (ObjE != null)
                {
                    if (ObjE.Count == 1) Qry = DefineQueryForDataSet(ObjE[0], Table);
                    else Qry = DefineQueryForDataSet(null, Table);
                }
                else
                {
                    Qry = DefineQueryForDataSet(null, Table);
                }


                if (ObjE != null && ObjE.Count == 1) return SQLHelper.SqlHelper.ExecuteReader(ConnectionString, CommandType.Text, Qry, new SqlParameter("@" + ObjE[0].ColumnName, ObjE[0].ColumnData));

                return SQLHelper.SqlHelper.ExecuteReader(ConnectionString, CommandType.Text, Qry);
            }
            catch (Exception ex)
            {
                SendMailForError(DataDetails(ObjE, "ExcuteReaderWithTable:- " + Qry, ex));
                throw new ArgumentException("ExcuteReaderWithTable: Error" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Inserts or updates one row from the entry list. The result is SavedSuccessfully followed
        /// by the affected-row count, not a new id. A null or empty list is mailed and returned as
        /// an error string without running anything.
        /// </summary>
        public string SaveDataWithTable(List<EAL> ObjE, string Table)
        {

            if (ObjE == null)
            {
                SendMailForError(DataDetails(ObjE, Table, new Exception("Saved Data Not Found")));
                return ResourceClass.ErrorCode + "Save Data Not Found";
            }
            
            else if (ObjE.Count == 0)
            {
                SendMailForError(DataDetails(ObjE, Table, new Exception("Saved Data Not Found")));
                return ResourceClass.ErrorCode + "Save Data Not Found";
            }


            EAL UniqueKeyEal = ObjE.Find(FindUniqueKey);

            if (UniqueKeyEal != null)
            {
                if (CheckUniqueKeyConstrain(UniqueKeyEal) == false)
                    return ResourceClass.Warning + " '" + UniqueKeyEal.ColumnData.ToString() + "' " + ResourceClass.UniqueKeyError;
            }


            // Built outside the try: a primary-key value that is not an integer makes int.Parse
            // throw straight to the caller. A list with no primary key gives an empty query, which
            // then fails inside the try and is returned as an error string.
            string Qry = DefineQuerySaveData(ObjE, Table);

            try
            {
                if (IsLiteDatabase)
                {
                    Qry = QryConversion.MsQueryToAccess(Qry); 

                    SQLiteConnection Conn = new SQLiteConnection(ConnectionString);
                    Conn.Open();

                
                    SQLiteCommand Cmd = new SQLiteCommand(Qry, Conn);

                    //Find Params From Qry And Set From Ealist
                    List<SQLiteParameter> Params = QryConversion.SqLiteSetAndFilterParaMeters(Qry.ToString(), ObjE);

                    if (Params.Count > 0) Cmd.Parameters.AddRange(Params.ToArray());


                    string X = ResourceClass.SavedSuccessfully + Cmd.ExecuteNonQuery().ToString();

                    Conn.Close();
                    Conn.Dispose();

                    return X;
                }

                // QryConversion picks from ObjE the SQL Server parameters that the built insert or
                // update text needs.
                List<SqlParameter> SqlParams = QryConversion.SqlServerFilterParametersForSaveQuery(Qry, ObjE);

                return ResourceClass.SavedSuccessfully + SQLHelper.SqlHelper.ExecuteNonQuery(ConnectionString, CommandType.Text, Qry, SqlParams.ToArray()).ToString();
            }
            catch (Exception ex)
            {
                SendMailForError(DataDetails(ObjE, "SaveDataWithTable:- " + Qry, ex));
                return ResourceClass.ErrorCode + ex.Message.ToString();
            }
        }

        /// <summary>
        /// Deletes rows where the single given column equals its value. The value is sent as text
        /// through Convert.ToString. No QryConversion is applied, and the success prefix is the
        /// same SavedSuccessfully used by saves.
        /// </summary>
        public string DeleteRow(EAL ObjE, string TableName)
        {
            if (ObjE == null) return ResourceClass.ErrorCode + " No Data Found For Deleting";

            string Qry = "Delete from " + TableName + " where " + ObjE.ColumnName + " = @" + ObjE.ColumnName;

            try
            {
              
                if (IsLiteDatabase)
                {
                    SQLiteConnection Conn = new SQLiteConnection(ConnectionString);
                    Conn.Open();
                    
                    SQLiteCommand Cmd = new SQLiteCommand(Qry, Conn); 
                    Cmd.Parameters.AddWithValue("@" + ObjE.ColumnName, Convert.ToString(ObjE.ColumnData));

                    string X = ResourceClass.SavedSuccessfully + Cmd.ExecuteNonQuery().ToString();

                    Conn.Close();
                    Conn.Dispose();

                    return X;
                }

                SqlParameter[] Params = new SqlParameter[] { new SqlParameter("@" + ObjE.ColumnName, Convert.ToString(ObjE.ColumnData)) };

                return ResourceClass.SavedSuccessfully + SQLHelper.SqlHelper.ExecuteNonQuery(ConnectionString, CommandType.Text, Qry, Params).ToString();
            }
            catch (Exception ex)
            {
                // DataDetails expects a list, so the single entry is wrapped. The report labels
                // this failure "GetDataSetDirect".
                List<EAL> eSal = new List<EAL>();
                eSal.Add(ObjE);
                SendMailForError(DataDetails(eSal, "GetDataSetDirect:- " + Qry, ex));

                return ResourceClass.ErrorCode + " " + ex.Message.ToString();
            }
        }

        #endregion

        #region Private Functions
        private string DefineQueryForDataSet(EAL ObjE, string Table)
        {
            string Qry = "select * from " + Table + "";

            if (ObjE != null) Qry += " where " + ObjE.ColumnName + " = @" + ObjE.ColumnName;

            return Qry;

        }

        public string DefineQuerySaveData(List<EAL> ObjE, string Table)
        {
            StringBuilder Qry = new StringBuilder();

            if (ObjE == null) return "";

            // View List Of Primary Key in Esal Data 
            EAL PrimeryData = ObjE.Where(oo => oo.IsPrimaryKey).FirstOrDefault();

            if (PrimeryData == null) return "";

            // int.Parse throws on non-numeric text or values beyond the int range, so the primary
            // key must hold a whole number.
            int PrimaryValue = int.Parse(PrimeryData.ColumnData.ToString());

            List<EAL> ListUniqueKeyData = new List<EAL>();
            // Despite its name, this list holds every primary-key entry. Index 0 is PrimeryData,
            // and any further ones become extra AND conditions below.
            ListUniqueKeyData.AddRange(ObjE.Where(oo => oo.IsPrimaryKey));

            if (PrimaryValue == 0)
            {
                Qry.Append("insert into " + Table + " ");
               
                string ListAllColumns = "";
                string ListAllColumnsValues = "";
                int IndexColumnPlaceChecked = 0;

                //Add All Data one By Look
                for (int x = 0; x < ObjE.Count; x++)
                {
                    EAL eo = ObjE[x];

                    // The insert skips entries by matching the primary key's name, while the
                    // update below skips every entry flagged IsPrimaryKey.
                    if (eo.ColumnName == PrimeryData.ColumnName) continue; 

                    // A separator goes before every written column except the first. A counter is
                    // used instead of x because the skipped primary key may sit at index 0.
                    if (IndexColumnPlaceChecked != 0 && x != ObjE.Count)
                    {
                        ListAllColumns += ", ";
                        ListAllColumnsValues += ", " ;
                    }

                    IndexColumnPlaceChecked += 1;
                    
                    ListAllColumns += "[" + eo.ColumnName.ToString() +"]";
                    ListAllColumnsValues += "@" + eo.ColumnName.ToString();

                }

                Qry.Append(" ( " + ListAllColumns+" ) ");
                Qry.Append(" values (" + ListAllColumnsValues + ") ");

                return Qry.ToString();

            }

            //else Update Qry 

            Qry.Append("update " + Table + " set ");

            StringBuilder ListColumn = new StringBuilder();

            int IndexColumnPlaced = 0;
            
            for (int x = 0; x < ObjE.Count; x++)
            {
                EAL eo = ObjE[x];

                if (eo.IsPrimaryKey) continue;


                // Same separator rule as the insert: a comma goes before each SET item after the
                // first one written.
                if (IndexColumnPlaced != 0 && x != ObjE.Count)
                    ListColumn.Append(", ");

                IndexColumnPlaced += 1;

                ListColumn.Append("[" + eo.ColumnName + "] = @" + eo.ColumnName + "");
            }

            Qry.Append(ListColumn + " where " + PrimeryData.ColumnName + " = @" + PrimeryData.ColumnName);

            // Composite keys: with primary keys Id=5 and Branch=2 the text ends "where Id = @Id
            // and Branch = @Branch".
            if (ListUniqueKeyData.Count > 1)
            {
                for (int x = 1; x < ListUniqueKeyData.Count; x++)
                {
                    EAL eo = ListUniqueKeyData[x];

                    Qry.Append(" and " + eo.ColumnName + " = @" + eo.ColumnName );
                }
            }


            return Qry.ToString();
        }

        /// <summary>
        /// Predicate equal to the entry's IsPrimaryKey flag.
        /// </summary>
        private bool CheckThisContainId(EAL ObjE)
        {
            return ObjE.IsPrimaryKey;

        }

        /// <summary>
        /// Predicate for List.Find; null entries count as not unique.
        /// </summary>
        private bool FindUniqueKey(EAL ObjE)
        {
            if (ObjE != null)
                if (ObjE.IsUniqueKey)
                    return true;

            return false;
        }

        /// <summary>
        /// Returns true when no conflicting row exists. UniqueKeyConditions must be query text that
        /// already has a WHERE clause, because " and column = value" is appended to it. If the
        /// first column of the first row returned equals ColumnData, the value is taken as a
        /// duplicate and the result is false. Empty conditions or a query failure also give false,
        /// after mailing.
        /// </summary>
        public bool CheckUniqueKeyConstrain(EAL ObjE)
        {
            List<EAL> eSal = new List<EAL>();
            eSal.Add(ObjE);


            if (ObjE.UniqueKeyConditions.Trim() == "")
            {
                SendMailForError(DataDetails(eSal, ObjE.ColumnName, new Exception("Forgot to Define UniqueKey Conditions")));
                return false;
            }


            if (IsLiteDatabase)
            { 
                SQLiteDataReader Dr = null;
                SQLiteConnection Conn = null;

                try
                {
                    StringBuilder Qry = new StringBuilder(ObjE.UniqueKeyConditions);
                    Qry.Append(" and " + ObjE.ColumnName.ToString().Trim() + " = @" + ObjE.ColumnName.ToString().Trim() + "");

                    Conn = new SQLiteConnection(ConnectionString);

                    // Adds the key column itself to the caller's ExtraPara list, so SQLite
                    // parameter filtering can find it. Each call appends one more entry to that
                    // same list.
                    if (ObjE.ExtraPara == null) ObjE.ExtraPara = new List<EAL>();

                    ObjE.ExtraPara.Add(new EAL(ObjE.ColumnName, ObjE.ColumnData, ObjE.DataType));

                    Conn.Open();
                     
                    // The command text is converted with MsQueryToAccess, but the parameters are
                    // filtered from the unconverted text.
                    SQLiteCommand Cmd = new SQLiteCommand(QryConversion.MsQueryToAccess(Qry.ToString()), Conn); 
                    //Find Params From Qry And Set From Ealist
                    List<SQLiteParameter> Params = QryConversion.SqLiteSetAndFilterParaMeters(Qry.ToString(), ObjE.ExtraPara);

                    if (Params.Count > 0) Cmd.Parameters.AddRange(Params.ToArray());

                    // Only the first row is read, so SingleRow is enough.
                    Dr = Cmd.ExecuteReader(CommandBehavior.SingleRow);

                    if (Dr.Read())
                    {
                        // For example, a stored "ABC" against a new "abc" is equal when case is
                        // ignored, so the check returns false.
                        return (Dr[0].ToString().Equals(ObjE.ColumnData.ToString(), StringComparison.OrdinalIgnoreCase) ? false : true);
                    }
                    else
                    {
                        return true;
                    }

                }
                catch (Exception Ex)
                {
                    SendMailForError(DataDetails(eSal, "Unique Key Error:" + ObjE.ColumnName, Ex));
                    return false;
                }
                finally
                { 
                    // Runs on every return path above, so the reader and the connection are
                    // released even after an early return.
                    if (Dr != null)
                    {
                        if (!Dr.IsClosed) Dr.Close();
                        Dr.Dispose();
                    }
                    if (Conn != null) Conn.Dispose();
                } 
            }
            else
            {
                SqlDataReader Dr = null;
                try
                {
                    string Qry = ObjE.UniqueKeyConditions;
                    // On SQL Server the checked value is trimmed, its single quotes are doubled by
                    // EncodeStringForSql, and it is placed in the text as a quoted literal.
                    // ExtraPara entries are passed as parameters under their names as given.
                    Qry = Qry + " and " + ObjE.ColumnName.ToString().Trim() + " = '" + EncodeStringForSql(ObjE.ColumnData.ToString().Trim()) + "'";


                    List<SqlParameter> Params = new List<SqlParameter>();

                    if (ObjE.ExtraPara != null)
                    {
                        foreach (EAL oo in ObjE.ExtraPara)
                            Params.Add(new SqlParameter(oo.ColumnName, oo.ColumnData));
                    }

                    Dr = SQLHelper.SqlHelper.ExecuteReader(ConnectionString, CommandType.Text, Qry, Params.ToArray());

                    if (Dr.Read())
                    {
                        // Both sides are lowercased and trimmed, so " abc " matches a stored "ABC"
                        // here, while the SQLite branch, which does not trim, would treat them as
                        // different.
                        if (Dr[0].ToString().ToLower().Trim() == ObjE.ColumnData.ToString().ToLower().Trim()) return false;
                        else return true;
                    }
                    else
                    {
                        return true;
                    }
                }
                catch (Exception Ex)
                {
                    SendMailForError(DataDetails(eSal, "Unique Key Error:" + ObjE.ColumnName, Ex));
                    return false;
                }
                finally
                {
                    //Sql connection must be closed otherwise it remains in sleep mode.
                    if (Dr != null)
                    {
                        if (!Dr.IsClosed) Dr.Close();
                        Dr.Dispose();
                    }
                } 
            }
        }

        /// <summary>
        /// Doubles each single quote so the text can sit inside a quoted SQL literal: it's becomes
        /// it''s. A null input returns null.
        /// </summary>
        private string EncodeStringForSql(string stringData)
        {
            if (stringData == null) return null;

            return stringData.Replace("'", "''");
        }

        /// <summary>
        /// Maps each entry to an "@"+ColumnName parameter typed by its DataType. Typed entries
        /// whose ToStringE text is empty are left out entirely. Date entries are also left out when
        /// their text contains "0001". Entries of any other type go in as strings, or as a
        /// parameter with a null value when empty.
        /// </summary>
        public List<SqlParameter> SetSQLParams(List<EAL> ObjE)
        {
            EAL EntityDataProperties = null;
            try
            {
                List<SqlParameter> Params = new List<SqlParameter>();

                for (int Index = 0; Index < ObjE.Count; Index++)
                {
                    EntityDataProperties = ObjE[Index];

                    if (EntityDataProperties.DataType == EntityDataType.Integer)
                    {
                        if (EntityDataProperties.ColumnData.ToStringE() == "") continue;

                        SqlParameter Param = new SqlParameter("@" + EntityDataProperties.ColumnName, SqlDbType.Int);
                        Param.Value = EntityDataProperties.ColumnData;
                        Params.Add((Param));
                        continue;
                    }
                    else if (EntityDataProperties.DataType == EntityDataType.Date)
                    {
                        if (EntityDataProperties.ColumnData.ToStringE() == "") continue;
                        if (EntityDataProperties.ColumnData.ToString().Contains("0001")) continue;

                        SqlParameter Param = new SqlParameter("@" + EntityDataProperties.ColumnName, SqlDbType.DateTime);

                        Param.Value = EntityDataProperties.ColumnData;
                        Params.Add((Param));
                        continue;
                    }
                    else if (EntityDataProperties.DataType == EntityDataType.Decimal)
                    {
                        if (EntityDataProperties.ColumnData.ToStringE() == "") continue;

                        SqlParameter Param = new SqlParameter("@" + EntityDataProperties.ColumnName, SqlDbType.Decimal);
                        Param.Value = EntityDataProperties.ColumnData;
                        Params.Add((Param));
                        continue;
                    }
                    else if (EntityDataProperties.DataType == EntityDataType.Float)
                    {
                        if (EntityDataProperties.ColumnData.ToStringE() == "") continue;

                        SqlParameter Param = new SqlParameter("@" + EntityDataProperties.ColumnName, SqlDbType.Float);
                        Param.Value = EntityDataProperties.ColumnData;
                        Params.Add((Param));
                        continue;
                    }
                    else if (EntityDataProperties.DataType == EntityDataType.Bool)
                    {
                        if (EntityDataProperties.ColumnData.ToStringE() == "") continue;

                        SqlParameter Param = new SqlParameter("@" + EntityDataProperties.ColumnName, SqlDbType.Bit);
                        Param.Value = EntityDataProperties.ColumnData;
                        Params.Add((Param));
                        continue;

                    }

                    // Entries with none of the five typed DataTypes reach this point and are
                    // always sent, with text or null, whereas empty typed entries were skipped
                    // above.
                    if (EntityDataProperties.ColumnData != null && EntityDataProperties.ColumnData != "")
                    {
                        Params.Add(new SqlParameter("@" + EntityDataProperties.ColumnName, EntityDataProperties.ColumnData.ToString()));
                        continue;
                    }
                    else
                        Params.Add(new SqlParameter("@" + EntityDataProperties.ColumnName, null));
                }

                return Params;
            }
            catch (Exception ex)
            {
                List<EAL> eSal = new List<EAL>();
                eSal.Add(EntityDataProperties);

                SendMailForError(DataDetails(eSal, "Only Display One object here SetSQLParams Function", ex));

                // Mails the entry that was being processed when the failure happened, then
                // rethrows so the calling method's own handling runs.
                throw ex;
            }
        }

        /// <summary>
        /// Builds an HTML fragment with the current time, the exception message, stack trace and
        /// source, the query or procedure name, and one line per entry. A null list is reported as
        /// such instead of being listed.
        /// </summary>
        public static string DataDetails(List<EAL> ObjE, string spName, Exception err)
        {
            StringBuilder Msg = new StringBuilder();

            Msg.Append("<h2>#Error Details @  " + DateTime.Now.ToString() + "  </h2><hr> Exception: Message " + Convert.ToString(err.Message) + "=> Trace" + Convert.ToString(err.StackTrace) + "<br>=> Source" + Convert.ToString(err.Source));

            Msg.Append("<br> <hr /><b>Query Name: " + spName.ToString() + "</b><br>");


            if (ObjE == null)
            {
                Msg.Append("ObjE -- Data is Null<br>");
                return Msg.ToString();
            }

            Msg.Append("Entity Length: " + ObjE.Count);

            for (int Index = 0; Index < ObjE.Count; Index++)
            {
                EAL EntityDataProperties = ObjE[Index];
                Msg.Append("<br>ColumnName: - " + EntityDataProperties.ColumnName + " => ColumnData: " + EntityDataProperties.ColumnData + " =>ColumnType " + EntityDataProperties.DataType.ToString() + ";");
            }

            return Msg.ToString();
        }
      
        /// <summary>
        /// Wraps the details in a styled HTML page and mails it. It returns true only if Send
        /// completes. On any send failure it appends the time and details to Error.html in the
        /// working directory and returns false.
        /// </summary>
        public static bool SendMailForError(string ErrorDetails)
        {
            // Fixed text shown in the mail subject and in the footer.
            string DomainName = "NULL";


            StringBuilder EmailContent = new StringBuilder();

            EmailContent.Append("<html><head><style>" +
            "\t.clsFont\t" +
            "{FONT-WEIGHT: 500;" +
            "FONT-SIZE: 10pt;" +
            "COLOR: black;" +
            "FONT-FAMILY: Verdana, Arial;" +
            "TEXT-DECORATION: none}" +
            "\t.clsBody\t" +
            "{FONT-WEIGHT: 500;" +
            "FONT-SIZE: 10pt;" +
            "COLOR: #333333;" +
            "FONT-FAMILY: Verdana, Arial;" +
            "TEXT-DECORATION: none}" +
            "</style></head>" +
            "<body bgcolor='#ffffff'>");


            EmailContent.Append("<table border=0 width='100%' cellspacing=0 cellpadding=0>" +
            "<tr>" +
            "<td class='clsBody'>" +
            " <b> Message: </b> <br><br>" + ErrorDetails + "</td></tr></table><hr>");

            EmailContent.Append("<table border=0 width='100%' cellspacing=0 cellpadding=0>" +
                                "<tr>" +
                                "<td align='left' class='clsFont'>" +
                                   " This message comes from  " + DomainName + " </td>" +
                                "<td align='right' class='clsFont'>" +
                                    DateTime.Now.ToString() + " </td></tr></table>");


            try
            {

                // Sender and recipient are fixed here; the subject is "Error @ " followed by
                // DomainName.
                MailMessage msg = new MailMessage
                (
                   "error-sender@mail.example",
                    "admin@mail.example",
                    "Error @ " + DomainName,
                    EmailContent.ToString()
                );

                msg.IsBodyHtml = true;


                // The parameterless SmtpClient takes its host and credentials from the
                // application's mail configuration.
                SmtpClient mclient = new SmtpClient();
                mclient.Send(msg);

            }
            catch (Exception ex)
            {
                string FilePath = "Error.html";

                try
                {
                    // Reassigns the shared static writer; the using block disposes it after each
                    // append.
                    using (ErrorFile = File.AppendText(FilePath))
                    {
                        ErrorFile.Write(DateTime.Now.ToString() + "::" + ErrorDetails);
                    }
                }
                catch (Exception r)
                {
                    // If the file write also fails, the report is lost and only false reaches the
                    // caller.
                    return false;
                }

                return false;
            }

            return true;
        }


        #endregion 
    }
}
