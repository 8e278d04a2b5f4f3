/*
 * Static helpers for balance arithmetic, SQL text building, bill-print row rewriting and row
 * inserts. The balance methods sign an opening amount with GetCrDbValue, add DbAmt, subtract the
 * other amount, and report either the size or the side of the result. The bill-print methods walk
 * table 0 of a DataSet and rewrite each row through GetPriorityName, GetProductName, GetOrgOrderNo
 * and CalculateRate. Every database helper clears the shared static para list, fills it and passes
 * it to CallDb, so each lookup overwrites what the previous one left there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SL_EAL;
using ColumnEntry = SL_EAL.EAL;
using System.Data;
using alleVel;
using ErrorReporter = alleVel.eDAL;

namespace QuaveVo
{
    public static class Function
    {
        /// <summary>
        /// Shared parameter list that every query helper and the DataSet InsertInto overloads clear
        /// and refill, so after any call it holds only the parameters of the last query run.
        /// </summary>
        public static List<ColumnEntry> para = new List<ColumnEntry>();
        /// <summary>
        /// Signs the opening amount (negative when the side is "Cr"), adds DbAmt, subtracts Cramt
        /// and returns the magnitude. Example: 100 "Cr", DbAmt 30, Cramt 50 gives -100 + 30 - 50 =
        /// -120, returned as 120. GetAcClBlCrDb with the same inputs gives the side.
        /// </summary>
        public static decimal GetAcClBl(decimal AcOpBl, decimal DbAmt, decimal Cramt, string AcOpCrDb)
        {
            decimal AcClBl = 0;
            AcClBl = GetCrDbValue(AcOpBl, AcOpCrDb);
            AcClBl = AcClBl + DbAmt - Cramt;
            if (AcClBl < 0)
                AcClBl *= -1;
            return AcClBl;
        }
        public static string GetAcClBlCrDb(decimal AcOpBl, decimal DbAmt, decimal Cramt, string AcOpCrDb)
        {
            decimal AcClBl = 0;
            AcClBl = AcClBl = GetCrDbValue(AcOpBl, AcOpCrDb);
            AcClBl = AcClBl + DbAmt - Cramt;
            // A negative total is "Cr" and zero or positive is "Db", so the example above (-120)
            // yields "Cr" and an exact zero yields "Db".
            if (AcClBl < 0)
                AcOpCrDb = "Cr";
            else
                AcOpCrDb = "Db";
            return AcOpCrDb;
        }

        public static string SetQuery(string Query, string FieldName)
        {
            if (Query.ToLower().Contains("where"))
                Query = Query + " and " + FieldName + " >= @StartDate and " + FieldName + " <= @EndDate ";
            else
                Query = Query + " where " + FieldName + " >= @StartDate and " + FieldName + " <= @EndDate ";
            // ORDER BY is always appended, so the incoming query must not already end with one. It
            // is descending only when the field name contains "date" in any case: "InvDate" sorts
            // newest first, while "VchNo" sorts ascending.
            Query = Query + " Order By " + FieldName;
            if (FieldName.ToLower().Contains("date"))
                Query += " desc";
            return Query;
        }

        /// <summary>
        /// Adds a filter on the lower-cased first character of FieldName. A CharacterSet of "0" or
        /// blank (after trimming) returns the query unchanged. For example, "'a','b'" appends "
        /// where LOWER(Substring(Name,1,1)) IN ('a','b')" when no where is present.
        /// </summary>
        public static string SetQueryOnBar(string Query,string FieldName,string CharacterSet)
        {
            if (CharacterSet.Trim() != "0" && CharacterSet.Trim() != "")
            {
                // The list is pasted into the SQL text, so it must pass the literal scan first;
                // otherwise ArgumentException is thrown and the query is not changed.
                if (!IsLiteralList(CharacterSet))
                    throw new ArgumentException("CharacterSet must be a comma-separated list of literals.", "CharacterSet");
                if (Query.ToLower().Contains("where"))
                    Query = Query + " and LOWER(Substring(" + FieldName + ",1,1)) IN (" + CharacterSet + ")";
                else
                    Query = Query + " where LOWER(Substring(" + FieldName + ",1,1)) IN (" + CharacterSet + ")";
            }
            return Query;
        }  

        /// <summary>
        /// Scans for one or more comma-separated items, each either a single-quoted literal or a
        /// run of ASCII digits, with optional whitespace around them. An empty string, a trailing
        /// comma or an unterminated quote returns false. Example: "'it''s', 12" returns true, while
        /// "'a',,'b'" returns false at the empty second item.
        /// </summary>
        private static bool IsLiteralList(string list)
        {
            int i = 0, n = list.Length;
            while (true)
            {
                while (i < n && char.IsWhiteSpace(list[i])) i++;
                if (i < n && list[i] == '\'')
                {
                    i++;
                    while (true)
                    {
                        if (i >= n) return false;
                        if (list[i] == '\'')
                        {
                            // A doubled quote is an escaped quote inside the literal, so both
                            // characters are skipped and the scan stays in the string.
                            if (i + 1 < n && list[i + 1] == '\'') { i += 2; continue; }
                            i++;
                            break;
                        }
                        i++;
                    }
                }
                else
                {
                    int start = i;
                    while (i < n && list[i] >= '0' && list[i] <= '9') i++;
                    // No digits here means the item is empty or starts with something else, such
                    // as a minus sign or a letter, and the whole list is rejected.
                    if (i == start) return false;
                }
                while (i < n && char.IsWhiteSpace(list[i])) i++;
                if (i == n) return true;
                // Anything other than a comma after an item, as in "12 13" or "'a'x", rejects the
                // list. Ending exactly after an item accepts it.
                if (list[i] != ',') return false;
                i++;
            }
        }

        /// <summary>
        /// Uses the default names: blank InvNo values are filled from AllInvNo.
        /// </summary>
        public static DataSet GetInvNo(this DataSet Ds)
        {
            return GetInvNo(Ds, "InvNo", "AllInvNo", "InvNo");
        }

        public static DataSet GetInvNo(this DataSet Ds, string InvColumName, string AllInvColumnName)
        {
            // Here the target column is InvColumName itself, so the blank rows are filled from
            // AllInvColumnName.
            return GetInvNo(Ds, InvColumName, AllInvColumnName, InvColumName);
        }

        /// <summary>
        /// For rows of table 0 whose InvColumName value turns to "" through ToStringE, copies
        /// AllInvColumnName into NewColumnName. Rows are changed in place, and the same DataSet is
        /// returned for chaining. The LINQ filter runs lazily inside the foreach.
        /// </summary>
        public static DataSet GetInvNo(this DataSet Ds, string InvColumName, string AllInvColumnName, string NewColumnName)
        {
            string InvNo = "";
            var keys = from abc in Ds.Tables[0].AsEnumerable()
                       where abc[InvColumName].ToStringE() == ""
                       select abc;
            foreach (DataRow abc in keys)
            {
                InvNo = abc[AllInvColumnName].ToStringE();
                abc[NewColumnName] = InvNo;
            }
            return Ds;
        }

        /// <summary>
        /// Only the exact, case-sensitive text "Cr" negates the value. "cr", "Db", null or anything
        /// else returns it unchanged.
        /// </summary>
        public static decimal GetCrDbValue(decimal value, string CrDb)
        {
            return CrDb == "Cr" ? value * -1 : value;
        }

        /// <summary>
        /// Same arithmetic as GetAcClBl with the side argument second. Example: 200 "Db", DbAmt 0,
        /// CrAmt 250 gives -50, returned as 50.
        /// </summary>
        public static decimal GetAcClBlValue(decimal AcOpBl, string AcOpBlCrDb, decimal DbAmt, decimal CrAmt)
        {
            decimal AcClBl = GetCrDbValue(AcOpBl, AcOpBlCrDb) + DbAmt - CrAmt;
            return AcClBl < 0 ? AcClBl * -1 : AcClBl;
        }

        /// <summary>
        /// Companion of GetAcClBlValue: a negative total gives "Cr", and zero or more gives "Db".
        /// </summary>
        public static string GetAcClBlCrDb(decimal AcOpBl, string AcOpBlCrDb, decimal DbAmt, decimal CrAmt)
        {
            decimal AcClBl = GetCrDbValue(AcOpBl, AcOpBlCrDb) + DbAmt - CrAmt;
            return AcClBl < 0 ? "Cr" : "Db";
        }

        /// <summary>
        /// For each row of table 0, builds ProductName from the database and replaces each Party*
        /// column with its own value, or with the matching plain column when it is blank. Every
        /// named column must exist, or the row indexer throws. Each row costs two queries through
        /// GetProductName.
        /// </summary>
        public static DataSet SetOpOnSaleBillPrintPLY(this DataSet Ds, Connection Cs)
        {
            DataTable Dt = Ds.Tables[0];
            for (int i = 0; i < Dt.Rows.Count; i++)
            {
                DataRow row = Dt.Rows[i];
                string ThName = row["ThiknessName"].ToString();
                string SizeName = row["SizeName"].ToString();
                string DesignName = row["DesignName"].ToString();
                string ProductName = GetProductName(Extensions.ToInt(row["Item_id"].ToString()), Cs, ThName, SizeName, DesignName);
                row["ProductName"] = ProductName;

                // The party-specific value wins whenever it has any non-whitespace character. The
                // account-level column is only a fallback.
                string PartyAccountName = GetPriorityName(row["PartyAccountName"].ToString(), row["AccountName"].ToString());
                row["PartyAccountName"] = PartyAccountName;
                string PartyAddress = GetPriorityName(row["PartyAddress"].ToString(), row["Address"].ToString());
                row["PartyAddress"] = PartyAddress;
                string PartyAddress2 = GetPriorityName(row["PartyAddress2"].ToString(), row["Address2"].ToString());
                row["PartyAddress2"] = PartyAddress2;
                string PartyAddress3 = GetPriorityName(row["PartyAddress3"].ToString(), row["Address3"].ToString());
                row["PartyAddress3"] = PartyAddress3;
                string PartyCity = GetPriorityName(row["PartyCity"].ToString(), row["city"].ToString());
                row["PartyCity"] = PartyCity;
                string PartyTINNO = GetPriorityName(row["PartyTINNO"].ToString(), row["TINNO"].ToString());
                row["PartyTINNO"] = PartyTINNO;
                string PartyCSTNO = GetPriorityName(row["PartyCSTNO"].ToString(), row["CSTNO"].ToString());
                row["PartyCSTNO"] = PartyCSTNO;
                string PartyMobile = GetPriorityName(row["PartyMobile"].ToString(), row["Mobile"].ToString());
                row["PartyMobile"] = PartyMobile;

            }
            return Ds;
        }

        /// <summary>
        /// Applies the same party fallbacks as the PLY variant, then fills OrderNo from a two-query
        /// lookup keyed by ParentId and CRate from Amount and Quantity.
        /// </summary>
        public static DataSet SetOpOnSaleBillPrintCOMMAN(this DataSet Ds, Connection Cs, string Fyrid)
        {
            DataTable Dt = Ds.Tables[0];
            for (int i = 0; i < Dt.Rows.Count; i++)
            {
                DataRow row = Dt.Rows[i];
                string PartyAccountName = GetPriorityName(row["PartyAccountName"].ToString(), row["AccountName"].ToString());
                row["PartyAccountName"] = PartyAccountName;
                string PartyAddress = GetPriorityName(row["PartyAddress"].ToString(), row["Address"].ToString());
                row["PartyAddress"] = PartyAddress;
                string PartyAddress2 = GetPriorityName(row["PartyAddress2"].ToString(), row["Address2"].ToString());
                row["PartyAddress2"] = PartyAddress2;
                string PartyAddress3 = GetPriorityName(row["PartyAddress3"].ToString(), row["Address3"].ToString());
                row["PartyAddress3"] = PartyAddress3;
                string PartyCity = GetPriorityName(row["PartyCity"].ToString(), row["city"].ToString());
                row["PartyCity"] = PartyCity;
                string PartyTINNO = GetPriorityName(row["PartyTINNO"].ToString(), row["TINNO"].ToString());
                row["PartyTINNO"] = PartyTINNO;
                string PartyCSTNO = GetPriorityName(row["PartyCSTNO"].ToString(), row["CSTNO"].ToString());
                row["PartyCSTNO"] = PartyCSTNO;
                string PartyMobile = GetPriorityName(row["PartyMobile"].ToString(), row["Mobile"].ToString());
                row["PartyMobile"] = PartyMobile;

                int ParentId = 0;
                // TryParse leaves ParentId at 0 when the text does not parse, and the lookup then
                // runs with "0".
                int.TryParse(row["ParentId"].ToString(), out ParentId);
                row["OrderNo"] = GetOrgOrderNo(ParentId.ToString(), Fyrid, Cs);

                float Amount = 0;
                // Unparseable Amount or Quantity become 0. A zero Quantity makes CalculateRate
                // return 0, so no division happens.
                float.TryParse(row["Amount"].ToString(), out Amount);

                float Quantity = 0;
                float.TryParse(row["Quantity"].ToString(), out Quantity);

                row["CRate"] = CalculateRate(Amount, Quantity);

            }
            return Ds;
        }
        /// <summary>
        /// Reads the base name and GroupId from Product, then the thickness, size and design
        /// positions from GroupMaster, and appends the three parts in that order separated by
        /// spaces. The positions default to 1, 2, 3 when GroupMaster returns no row.
        /// </summary>
        public static string GetProductName(int Item_id, Connection Cs, string ThName, string SizeName, string DesignName)
        {
            string ProductName = "";
            int GroupId = 0;
            int ThicknessOrder = 1;
            int SizeOrder = 2;
            int DesignOrder = 3;
            string Query = "";
            // Null parts become "" so the concatenation works, though their separating spaces
            // remain. With only SizeName null, "Base" gives "Base T  D".
            if (ThName == null)
                ThName = "";
            if (SizeName == null)
                SizeName = "";
            if (DesignName == null)
                DesignName = "";
            para.Clear();
            para.Add(new ColumnEntry("ProductId", Item_id, EntityDataType.Integer));
            Query = "select top 1 ProductName,GroupId from Product where ProductId = @ProductId";
            List<ColumnEntry> ProductNameGet = CallDb.ExecuteReader(Cs, Query, para);

            if (ProductNameGet != null)
            {
                ProductName = ProductNameGet.ColumnValue("ProductName").ToString();
                if (ProductName == null)
                    ProductName = "";
                // If no product row comes back, GroupId stays 0, and the GroupMaster lookup still
                // runs with 0.
                GroupId = Extensions.ToInt(ProductNameGet.ColumnValue("GroupId").ToString());
            }

            Query = "select ThicknessOrder,SizeOrder,DesignOrder from GroupMaster where GroupId = @GroupId";
            para.Clear();
            para.Add(new ColumnEntry("GroupId", GroupId, EntityDataType.Integer));
            List<ColumnEntry> ConvertName = CallDb.ExecuteReader(Cs, Query, para);
            if (ConvertName != null)
            {
                if (ConvertName.Count > 0)
                {
                    ThicknessOrder = ConvertName.ColumnValue("ThicknessOrder", 1).ToString().ToInt();
                    SizeOrder = ConvertName.ColumnValue("SizeOrder", 2).ToString().ToInt();
                    DesignOrder = ConvertName.ColumnValue("DesignOrder", 3).ToString().ToInt();
                }
            }


            // Only the six orderings of 1, 2, 3 are matched. Any other combination, such as 1, 1,
            // 2, leaves just the base name. Example: 2, 1, 3 gives base + size + thickness +
            // design.
            if (ThicknessOrder == 1 && SizeOrder == 2 && DesignOrder == 3)
                ProductName = ProductName + " " + ThName + " " + SizeName + " " + DesignName;
            if (ThicknessOrder == 1 && SizeOrder == 3 && DesignOrder == 2)
                ProductName = ProductName + " " + ThName + " " + DesignName + " " + SizeName;
            if (ThicknessOrder == 2 && SizeOrder == 1 && DesignOrder == 3)
                ProductName = ProductName + " " + SizeName + " " + ThName + " " + DesignName;
            if (ThicknessOrder == 2 && SizeOrder == 3 && DesignOrder == 1)
                ProductName = ProductName + " " + DesignName + " " + ThName + " " + SizeName;
            if (ThicknessOrder == 3 && SizeOrder == 1 && DesignOrder == 2)
                ProductName = ProductName + " " + SizeName + " " + DesignName + " " + ThName;
            if (ThicknessOrder == 3 && SizeOrder == 2 && DesignOrder == 1)
                ProductName = ProductName + " " + DesignName + " " + SizeName + " " + ThName;

            return ProductName;

        }

        /// <summary>
        /// Returns Priority1 untrimmed when it holds non-whitespace. Otherwise it returns Priority2
        /// exactly as given, which may itself be blank or null. A null Priority1 counts as blank.
        /// </summary>
        public static string GetPriorityName(string Priority1, string Priority2)
        {
            string PriorityName = "";
            if (Priority1 == null)
                Priority1 = "";
            if (Priority1.TrimEnd().TrimStart() != "")
                PriorityName = Priority1;
            else
                PriorityName = Priority2;
            return PriorityName;
        }

        /// <summary>
        /// A zero quantity returns 0 instead of dividing. Otherwise the quotient goes through
        /// ToFloatE; for example, 250 / 4 gives 62.5.
        /// </summary>
        public static float CalculateRate(float Amount, float Quantity)
        {
            return Quantity == 0 ? 0 : (Amount / Quantity).ToFloatE();
        }

        /// <summary>
        /// Two-step lookup in tables named from Fyrid (for "2": T2ITM, then T2CHA). Uniq_ID gives
        /// T_id, and T_id gives Docno. A missing item leaves T_Id at 0, the second query still
        /// runs, and "" comes back when nothing matches.
        /// </summary>
        public static string GetOrderNo(string Ref, string Fyrid, Connection Cs)
        {
            string OrderNo = "";
            int T_Id = 0;
            int Vch_Id = 0;
            string Query = "";
            para.Clear();
            para.Add(new ColumnEntry("Ref", Ref, EntityDataType.Integer));
            Query = "select T_id,Vch_id from T" + Fyrid + "ITM where Uniq_ID = @Ref";
            List<ColumnEntry> ItemValues = CallDb.ExecuteReader(Cs, Query, para);
            if (ItemValues != null && ItemValues.Count > 0)
            {
                T_Id = ItemValues.ColumnValue("T_id").ToString().ToInt();
                Vch_Id = ItemValues.ColumnValue("Vch_id").ToString().ToInt();
            }

            para.Clear();
            para.Add(new ColumnEntry("VchRef", T_Id, EntityDataType.Integer));
            Query = "select Docno from T" + Fyrid + "CHA where T_id = @VchRef";
            List<ColumnEntry> DocNO = CallDb.ExecuteReader(Cs, Query, para);
            if (DocNO != null && DocNO.Count > 0)
                OrderNo = DocNO.ColumnValue("Docno").ToString();

            return OrderNo;
        }

        /// <summary>
        /// Follows the same path as GetOrderNo but returns BVch_no from the T{Fyrid}CHA row instead
        /// of Docno.
        /// </summary>
        public static string GetOrgOrderNo(string Ref, string Fyrid, Connection Cs)
        {
            string OrderNo = "";
            int T_Id = 0;
            int Vch_Id = 0;
            string Query = "";
            para.Clear();
            para.Add(new ColumnEntry("Ref", Ref, EntityDataType.Integer));
            Query = "select T_id,Vch_id from T" + Fyrid + "ITM where Uniq_ID = @Ref";
            List<ColumnEntry> ItemValues = CallDb.ExecuteReader(Cs, Query, para);
            if (ItemValues != null && ItemValues.Count > 0)
            {
                T_Id = ItemValues.ColumnValue("T_id").ToString().ToInt();
                Vch_Id = ItemValues.ColumnValue("Vch_id").ToString().ToInt();
            }

            para.Clear();
            para.Add(new ColumnEntry("VchRef", T_Id, EntityDataType.Integer));
            Query = "select BVch_no from T" + Fyrid + "CHA where T_id = @VchRef";
            List<ColumnEntry> DocNO = CallDb.ExecuteReader(Cs, Query, para);
            if (DocNO != null && DocNO.Count > 0)
                OrderNo = DocNO.ColumnValue("BVch_no").ToString();

            return OrderNo;
        }

        /// <summary>
        /// Inserts each row of table 0 as its own statement, with every column passed under its own
        /// name. Returns the number of rows processed, not what ExecuteNonQuery reports. An empty
        /// table makes no database calls and returns 0.
        /// </summary>
        public static int InsertInto(this DataSet Ds, string TableName, valdaZa ec)
        {
            List<ColumnEntry> ParaList = new List<ColumnEntry>();
            int ReturnValue = 0;
            for (int i = 0; i < Ds.Tables[0].Rows.Count; i++)
            {
                DataRow row = Ds.Tables[0].Rows[i];
                para.Clear();
                foreach (DataColumn col in Ds.Tables[0].Columns)
                    para.Add(new ColumnEntry(col.ColumnName, row[col.ColumnName]));
                ErrorReporter dl = new ErrorReporter(ec._CsName);
                // When no entry counts as a primary key, a TemppIdd entry of 0 built with the
                // extra true argument is appended before DefineQuerySaveData builds the statement.
                int PrimaryCount = para.Where(oo => oo.IsPrimaryKey == true).ToList().Count;
                if (PrimaryCount == 0)
                    para.Add(new ColumnEntry("TemppIdd", 0, EntityDataType.Integer, true));
                string Query = dl.DefineQuerySaveData(para, TableName);
                CallDb.ExecuteNonQuery(ec.MainConnection, Query, para);
                ReturnValue++;
            }
            return ReturnValue;
        }

        /// <summary>
        /// Maps columns per ColLst: each entry's ColumnName selects the source cell, and its
        /// ColumnData text becomes the target name. ExtraPara entries are appended to every row's
        /// list, so the same instances are reused for each row.
        /// </summary>
        public static int InsertInto(this DataSet Ds, string TableName, List<ColumnEntry> ColLst, valdaZa ec, List<ColumnEntry> ExtraPara = null)
        {
            List<ColumnEntry> ParaList = new List<ColumnEntry>();
            int ReturnValue = 0;
            for (int i = 0; i < Ds.Tables[0].Rows.Count; i++)
            {
                DataRow row = Ds.Tables[0].Rows[i];
                para.Clear();
                foreach (ColumnEntry EL in ColLst)
                {
                    para.Add(new ColumnEntry(EL.ColumnData.ToString(), row[EL.ColumnName]));
                }
                if (ExtraPara != null)
                {
                    if (ExtraPara.Count > 0)
                        para.AddRange(ExtraPara);
                }
                ErrorReporter dl = new ErrorReporter(ec._CsName);
                int PrimaryCount = para.Where(oo => oo.IsPrimaryKey == true).ToList().Count;
                if (PrimaryCount == 0)
                    para.Add(new ColumnEntry("TemppIdd", 0, EntityDataType.Integer, true));
                string Query = dl.DefineQuerySaveData(para, TableName);
                CallDb.ExecuteNonQuery(ec.MainConnection, Query, para);
                ReturnValue++;
            }
            return ReturnValue;
        }
        /// <summary>
        /// Inserts one ready-made list as a single statement and returns the ExecuteNonQuery
        /// result. Unlike the DataSet overloads, it adds no TemppIdd entry.
        /// </summary>
        public static int InsertInto(this List<ColumnEntry> Ds, string TableName, valdaZa ec)
        {
            ErrorReporter dl = new ErrorReporter(ec._CsName);
            string Query = dl.DefineQuerySaveData(Ds, TableName);
            return CallDb.ExecuteNonQuery(ec.MainConnection, Query, Ds);
        }

        /// <summary>
        /// Builds the statement with a parameterless ErrorReporter and runs it on the given
        /// Connection instead of ec.MainConnection.
        /// </summary>
        public static int InsertIntoLite(this List<ColumnEntry> Ds, string TableName, Connection ec)
        {
            ErrorReporter dl = new ErrorReporter();
            string Query = dl.DefineQuerySaveData(Ds, TableName);
            return CallDb.ExecuteNonQuery(ec, Query, Ds);
        }
    }
}
