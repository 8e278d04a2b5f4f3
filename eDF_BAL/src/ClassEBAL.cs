/*
 * Sends save, read, scalar and delete requests either to the data layer or to a method called by
 * reflection; a five-character prefix on the query string picks the route. Each eBAL method
 * lowercases the prefix and strips it off, then passes the rest on as a table name, SQL text or
 * method name. On the "store" route, Invoker builds a valdaZa with the stored connection value,
 * calls the named public method with the column list as its only argument, and commits or rolls
 * back. Invoker hands failures to LogHandler.SaveLog before rethrowing them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using QuaveVo;
using System.Reflection;
using alleVel;
using SL_EAL;
using eDF_BAL.ErrorHandler;

namespace eDF_BAL
{
    public class eBAL
    {
        /// <summary>
        /// One data-layer object per eBAL instance, shared by every call made on that instance.
        /// </summary>
        private eDAL ObjD;
        /// <summary>
        /// Given to Invoker on the "store" route; it holds the constructor argument, or
        /// "ConnectionString" when the parameterless constructor is used.
        /// </summary>
        private string CsName = "";
        public eBAL()
        {
            ObjD = new eDAL();
            CsName = "ConnectionString";
        }
        public eBAL(string ConnectionString)
        {
            CsName = ConnectionString;
            ObjD = new eDAL(ConnectionString);
        }

        /// <summary>
        /// "table" saves through the data layer, "query" runs SQL and returns its result converted
        /// to a string, and "store" runs a reflected method inside a transaction and returns a
        /// status text. On the "store" route, errors from the method come back as an error-code
        /// string instead of an exception.
        /// </summary>
        public string SavePageData(List<EAL> ObjE, string Query)
        {
            if (ObjE == null)
                ObjE = new List<SL_EAL.EAL>();
            // The prefix takes five characters, so the remainder must be at least two long:
            // "tableAB" (7) passes, but "storeX" (6) is rejected even though its prefix is valid.
            if (Query.Length < 7)
                throw new Exception("Define Query Properly: Query Length is not proper");
            // The prefix match ignores case ("STORE" works); the remainder keeps its case and is
            // not trimmed.
            string Type = Query.Substring(0, 5).ToLower();
            Query = Query.Remove(0, 5);
            switch (Type)
            {
                case "table":
                    return ObjD.SaveDataWithTable(ObjE, Query);
                case "store":
                    // Find returns only the first entry flagged IsUniqueKey, so only that one
                    // value is checked before the save; its ColumnData must be non-null for the
                    // warning text to be built.
                    EAL unique = ObjE.Find(FindUniqueKey);
                    if (unique != null)
                    {
                        if (!ObjD.CheckUniqueKeyConstrain(unique))
                        {
                            return ResourceClass.Warning + " '" + unique.ColumnData.ToString() + "' " + ResourceClass.UniqueKeyError;
                        }
                    }
                    try
                    {
                        object res = Invoker.CreateAndInvokeWithRollBack(CsName, Query, new object[] { ObjE });
                        return ResourceClass.SavedSuccessfully + res.ToStringE();
                    }
                    catch (Exception ex)
                    {
                        // A fault inside the reflected method reaches here wrapped in
                        // TargetInvocationException by MethodInfo.Invoke, so ex.Message is the
                        // wrapper's text rather than the inner error's.
                        return ResourceClass.ErrorCode + ex.Message.ToString();
                    }
                case "query":
                     return Convert.ToString(ObjD.ExecuteNonQuery(Query, ObjE));
                default:
                    throw new Exception("Define Query Properly");

            }
        }
        /// <summary>
        /// Predicate for List.Find; null entries count as not matching instead of throwing.
        /// </summary>
        private bool FindUniqueKey(EAL ent)
        {
            if (ent != null)
                if (ent.IsUniqueKey)
                    return true;
            return false;
        }

        /// <summary>
        /// Uses the same prefix scheme as SavePageData, plus "sqlsp" for stored procedures. The
        /// "store" route uses a soft cast, so a reflected method that returns anything other than a
        /// DataSet gives null here.
        /// </summary>
        public DataSet ExcuteDataSet(List<EAL> ObjE, string Query)
        {
            if (ObjE == null)
                ObjE = new List<EAL>();
            if (Query.Length < 7)
                throw new Exception("Define Query Properly: Query Length is not proper");
            string Type = Query.Substring(0, 5).ToLower();
            Query = Query.Remove(0, 5);
            switch (Type)
            {
                case "table":
                    return ObjD.ExcuteDataSetWithTable(ObjE, Query);
                case "store":
                    return Invoker.CreateAndInvokeWithRollBack(CsName, Query, new object[] { ObjE }) as DataSet;
                case "query":
                    return ObjD.ExcuteDataSetWithDirectSql(Query, ObjE);
                case "sqlsp":
                    return ObjD.ExcuteDataSetWithStoredProcedure(Query, ObjE);
                default:
                    throw new Exception("Define Query Properly");
            }
        }

        /// <summary>
        /// Accepts only "store" and "query"; "table" and "sqlsp" fall through to the default and
        /// throw.
        /// </summary>
        public object ExecuteScalar(List<EAL> ObjE, string Query)
        {
            if (ObjE == null)
                ObjE = new List<EAL>();
            if (Query.Length < 7)
                throw new Exception("Define Query Properly: Query Length is not proper");
            string Type = Query.Substring(0, 5).ToLower();
            Query = Query.Remove(0, 5);
            switch (Type)
            {
                case "store":
                    return Invoker.CreateAndInvokeWithRollBack(CsName, Query, new object[] { ObjE });
                case "query":
                    return ObjD.ExecuteScalarWithSql(Query, ObjE);
                default:
                    throw new Exception("Define Query Properly");
            }
        }

        /// <summary>
        /// For "table", only the first entry is passed to DeleteRow. With an empty list the switch
        /// breaks and DeleteRow is called with null, which is the only path that reaches the final
        /// return.
        /// </summary>
        public string DeleteR(List<EAL> ObjE, string Query)
        {
            if (ObjE == null)
                ObjE = new List<EAL>();
            if (Query.Length < 7)
                throw new Exception("Define Query Properly: Query Length is not proper");
            string Type = Query.Substring(0, 5).ToLower();
            Query = Query.Remove(0, 5);
            switch (Type)
            {
                case "table":
                    if (ObjE.Count > 0)
                    {
                        return ObjD.DeleteRow(ObjE[0], Query);
                    }
                    break;
                case "store":
                    // ToString is called on the reflected method's return value, so a null result,
                    // including one from a void method, throws here, and nothing in this method
                    // catches it.
                    return Invoker.CreateAndInvokeWithRollBack(CsName, Query, new object[] { ObjE }).ToString();
                case "query":
                    throw new NotSupportedException();
                default:
                    throw new Exception("Define Query Properly");
            }
            return ObjD.DeleteRow(null, Query);
        }
    }

    /// <summary>
    /// Calls a public method of valdaZa by name, with a new valdaZa for every call.
    /// </summary>
    public static class Invoker
    {
        /// <summary>
        /// Disposes the valdaZa on both success and failure. An unknown method name makes GetMethod
        /// return null, so the Invoke call throws and the error goes through the catch like any
        /// other.
        /// </summary>
        public static object CreateAndInvoke(string CsName, string methodName, object[] methodArgs)
        {
            valdaZa barecc = null;
            try
            {
                barecc = new valdaZa(CsName);

                MethodInfo methodInfo = typeof(QuaveVo.valdaZa).GetMethod(methodName);
                object returnValue = methodInfo.Invoke(barecc, methodArgs);
                barecc.Dispose();
                // Clearing the reference after Dispose keeps the catch block from disposing the
                // object a second time.
                barecc = null;
                return returnValue;
            }
            catch (Exception ex)
            {
                if (barecc != null)
                {
                    barecc.Dispose();
                }
                // SaveLog catches its own mail and file errors, so the rethrow below still runs
                // when reporting fails.
                LogHandler.SaveLog("Invoker In BAL, SP Not Found In c#", "SP Name " + methodName, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Same as CreateAndInvoke, but the valdaZa is built with true as its first argument. The
        /// work is committed after the call returns, or rolled back if the call or the commit
        /// throws.
        /// </summary>
        public static object CreateAndInvokeWithRollBack(string CsName, string methodName, object[] methodArgs)
        {
            valdaZa valdaza = null;
            try
            {
                valdaza = new valdaZa(true,CsName);
                MethodInfo methodInfo = typeof(QuaveVo.valdaZa).GetMethod(methodName);
                object returnValue = methodInfo.Invoke(valdaza, methodArgs);

                // Commit comes before Dispose and before the reference is cleared, so a failing
                // commit still reaches the rollback in the catch.
                valdaza.MainConnection.Commit();
                valdaza.Dispose();
                valdaza = null;

                return returnValue;
            }
            catch (Exception ex)
            {
                if (valdaza != null)
                {
                    valdaza.MainConnection.RollBack();
                    valdaza.Dispose();
                }
                LogHandler.SaveLog("Invoker In BAL, SP Not Found In c#", "SP Name " + methodName, ex);
                throw ex;
            }
        }
    }
}
