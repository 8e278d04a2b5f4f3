/*
 * Sets up and refreshes a company's local SQLite database from SQL scripts held as resources and
 * from a template database, Data\Concept.db under the application folder. Most methods open a
 * Connection(true), run their statements, then Commit and Dispose it, so each step is committed on
 * its own before the next begins. CreateCompny drives a new company: it creates the Fyrmst year
 * table and row, then calls UpdateMaster, InstallFirstData, UpdateCompany, InstallDefaultData and
 * the other loaders in a fixed order before applying the caller's settings. IndexingDatabase
 * reruns the refresh steps on an existing database. Progress and failed statements are appended to
 * the text log eLog.db in the current directory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuaveVo;
using SL_EAL;
using System.Data;
using System.IO;

namespace ComUtility
{
    /// <summary>
    /// Static helpers with no fields of their own; state passes between methods only through the
    /// database, the resources and the Company object, which UpdateCompany changes.
    /// </summary>
    public static class Lite
    {
        /// <summary>
        /// Runs LiteIndexing with a null argument on a new valdaZa and commits its MainConnection
        /// whether the call returned true or false; the result is passed back unchanged, and
        /// IndexingDatabase stops its chain when it is false.
        /// </summary>
        public static bool UpdateMaster()
        {
            QuaveVo.valdaZa eCnt = new QuaveVo.valdaZa();
            bool b = false;
            b = eCnt.LiteIndexing(null);
            eCnt.MainConnection.Commit();
            eCnt.Dispose();
            return b;
        }
        /// <summary>
        /// Loads the base rows for one financial year, then adjusts setup tables by business type.
        /// Fyrid is the three-character year id that CreateCompny builds, so with Fyrid "024"
        /// inserts written for tables named with T014 go to tables named with T024. Insert failures
        /// are logged and skipped, and the method returns true whenever it does not throw.
        /// </summary>
        public static bool InstallFirstData(string Fyrid, Company Cmp)
        {
            string q = "";
            // When no business-type test below matches, the caller's existing CompanyType is kept,
            // unlike UpdateCompany, which falls back to COMMAN.
            string CompTypeString = Cmp.CompanyType.ToString();
            // Tests run in this order and the first match wins. TRANSPORT must equal the whole
            // trimmed value, while the others are substring tests; e.g. "Transport" gives TRANS,
            // "Ply-Lam Boards" gives PLY, and a type containing both "crm" and "address" gives
            // CRM.
            if (Cmp.BusinessType.ToUpper().Trim() == "TRANSPORT") CompTypeString = "TRANS";
            else if (Cmp.BusinessType.ToLower().Trim().ToLower().Contains("crm")) CompTypeString = "CRM";
            else if (Cmp.BusinessType.ToLower().Trim().Contains("ply-lam")) CompTypeString = "PLY";
            else if (Cmp.BusinessType.ToLower().Trim().Contains("adverti")) CompTypeString = "PRESS";
            else if (Cmp.BusinessType.ToLower().Trim().Contains("lpg")) CompTypeString = "LPG";
            else if (Cmp.BusinessType.ToLower().Trim().Contains("address")) CompTypeString = "ADDBOOK";
            else if (Cmp.BusinessType.ToLower().Trim().Contains("binding")) CompTypeString = "PAPER";

            // Binding businesses get the paper script appended to the common script, so both run
            // in the one pass below.
            string FirstData = Resource.FirstData;
            if (CompTypeString == "PAPER") FirstData += Resource.FirstDataPaper;

            // Dropping carriage returns before splitting on newline makes CRLF and LF scripts
            // split alike; each resulting line is handled as one complete statement.
            string[] Lines = FirstData.Replace("\r", "").Split('\n');
            // One connection carries every statement in this method and is committed once at the
            // end.
            Connection lcl_cn_osj = new Connection(true);
            // Parameter list shared by the setup updates below; it is cleared and refilled before
            // each group.
            List<EAL> eal_ulst = new List<EAL>();
            String TableName = "T" + Fyrid;
            foreach (String line in Lines)
            {
                // Placeholder marker lines are skipped rather than executed.
                if (line.Contains("{#CompanyTypeData#}"))
                {
                    continue;
                }
                else if (line.Contains("INSERT [dbo].") && !line.Contains("SET IDENTITY_INSERT"))
                {
                    // Only data inserts run: IDENTITY_INSERT switches and other statement kinds
                    // are ignored, and VouSetup inserts are excluded, so this method only updates
                    // VouSetup rows already present.
                    if (!line.Contains("INSERT [dbo].[VouSetup]"))
                    {

                        string OldLine = line;
                        // Every occurrence of T014 in the line is replaced, e.g. INSERT
                        // [dbo].[T014ITM] becomes INSERT [dbo].[T024ITM] for Fyrid 024.
                        string NewLine = OldLine.Replace("T014", TableName);
                        string sqlF = NewLine;
                        // Each insert has its own try, so a failing row is logged and the loop
                        // moves on to the next line.
                        try
                        {
                            // Each log write opens, appends and closes eLog.db, so the statement
                            // is on disk before it runs.
                            using (StreamWriter w = File.AppendText("eLog.db"))
                            {
                                w.WriteLine("FirstData Inserting :" + sqlF);
                            }

                            CallDb.ExecuteNonQuery(lcl_cn_osj, NewLine);

                            using (StreamWriter w = File.AppendText("eLog.db"))
                            {

                                w.WriteLine("Inserted Row :");
                            }
                        }
                        catch
                        {
                            using (StreamWriter w = File.AppendText("eLog.db"))
                            {

                                w.WriteLine("Error in inserting Table :");
                            }
                        }
                    }
                }
            }
            // One try wraps all the setup updates: the first failing statement aborts the rest,
            // and its text is still in q for the log entry below; the connection is committed
            // afterwards either way.
            try
            {
                // These two types are written into CompanySetup here; in CreateCompny,
                // UpdateCompany later deletes and rewrites CompanySetup with its own mapping.
                if (CompTypeString == "ADDBOOK")
                {
                    q = "update CompanySetup set CompanyType='ADDBOOK'";
                    CallDb.ExecuteNonQuery(lcl_cn_osj, q);
                }
                if (CompTypeString == "PAPER")
                {
                    q = "update CompanySetup set CompanyType='PAPER'";
                    CallDb.ExecuteNonQuery(lcl_cn_osj, q);
                }

                // T and F are the boolean parameters every following update binds.
                eal_ulst.Clear();
                eal_ulst.Add(new EAL("T", true, EntityDataType.Boolean));
                eal_ulst.Add(new EAL("F", false, EntityDataType.Boolean));

                // Runs for all business types and binds docno for voucher 9 to the boolean true
                // parameter.
                q = "update VouSetup set docno=@T where Vch_id in (9)";
                CallDb.ExecuteNonQuery(lcl_cn_osj, q, eal_ulst);



                // PLY switches on FormulaReq, GroupWiseFormula and the MistryReq and RepresenReq
                // flags for vouchers 13 and 15; the final else sets those same fields off, while
                // both branches keep LiveStock on, GroupFilter off and the same date options.
                if (CompTypeString == "PLY")
                {
                    q = "update eSetup set FormulaReq=@T,GroupWiseFormula=@T,LiveStock=@T,GroupFilter=@F,StartDateOp='Year Start',EndDateOp='Current'";
                    CallDb.ExecuteNonQuery(lcl_cn_osj, q, eal_ulst);

                    q = "update VouSetup set MistryReq=@T,RepresenReq=@T where Vch_id in (13,15)";
                    CallDb.ExecuteNonQuery(lcl_cn_osj, q, eal_ulst);

                    // Reset NegQtyWarn On
                    q = "update VouSetup set NegQtyWarn=@F,NegQtyAllow=@T ";
                    CallDb.ExecuteNonQuery(lcl_cn_osj, q, eal_ulst);


                }
                else if (CompTypeString == "TRANS")
                {
                    // TRANS only changes VouSetup flags, on every voucher row; eSetup and the
                    // negative-quantity settings are left as loaded.
                    eal_ulst.Clear();
                    eal_ulst.Add(new EAL("T", true, EntityDataType.Boolean));
                    eal_ulst.Add(new EAL("F", false, EntityDataType.Boolean));

                    q = "update VouSetup set StatementBill=@T,SeperateItem=@F,CollectionReq=@F,WHousingReq=@F,[AutoIncrement]=@T,ManualEdit=@T ";
                    CallDb.ExecuteNonQuery(lcl_cn_osj, q, eal_ulst);


                }
                else
                {
                    // Covers every other type, including CRM, PRESS, LPG, ADDBOOK, PAPER and the
                    // unmapped fallback.
                    eal_ulst.Clear();
                    eal_ulst.Add(new EAL("T", true, EntityDataType.Boolean));
                    eal_ulst.Add(new EAL("F", false, EntityDataType.Boolean));

                    q = "update eSetup set FormulaReq=@F,GroupWiseFormula=@F,LiveStock=@T,GroupFilter=@F,StartDateOp='Year Start',EndDateOp='Current'";
                    CallDb.ExecuteNonQuery(lcl_cn_osj, q, eal_ulst);

                    q = "update VouSetup set MistryReq=@F,RepresenReq=@F where Vch_id in (13,15)";
                    CallDb.ExecuteNonQuery(lcl_cn_osj, q, eal_ulst);

                    // Reset NegQtyWarn On
                    q = "update VouSetup set NegQtyWarn=@F,NegQtyAllow=@T ";
                    CallDb.ExecuteNonQuery(lcl_cn_osj, q, eal_ulst);
                }
            }
            catch
            {
                using (StreamWriter w = File.AppendText("eLog.db"))
                {

                    w.WriteLine("Error in Updating Setup : " + q);
                }
            }

            // Reached even after logged failures, so whatever statements succeeded are committed.
            lcl_cn_osj.Commit();
            lcl_cn_osj.Dispose();
            return true;
        }
        /// <summary>
        /// Applies the default-data script, an extra tax script for Maharashtra companies, role
        /// permissions for new pages, a quick-link restore and conversion defaults. A failing
        /// insert logs the error and returns false at once, before the commit at the end; delete
        /// and update lines run without a try, so their errors propagate. Otherwise the method
        /// returns true.
        /// </summary>
        public static bool InstallDefaultData(Company Cmp)
        {
            string[] Lines = Resource.DefaultData.Replace("\r", "").Split('\n');
            Connection lcl_cn_osj = new Connection(true);

            String q = "";
            List<EAL> eal_ulst = new List<EAL>();

            eal_ulst.Add(new EAL("T", true, EntityDataType.Boolean));

            // The current quick links and their order are read before the script runs, so they can
            // be re-applied after it.
            String Sql = "select PageName,OrderNo from MyMenu where IsQuickLink=@T";
            DataRow[] NewQL = CallDb.ExecuteMultipleRows(lcl_cn_osj, Sql, eal_ulst);


            foreach (String Line in Lines)
            {
                // Same insert filter as InstallFirstData, but here the first failing insert ends
                // the whole method.
                if (Line.Contains("INSERT [dbo].") && !Line.Contains("SET IDENTITY_INSERT"))
                {
                    using (StreamWriter w = File.AppendText("eLog.db"))
                    {

                        w.WriteLine("DefaultData Inserting :" + Line);
                    }
                    try
                    {
                        CallDb.ExecuteNonQuery(lcl_cn_osj, Line);
                    }
                    catch (Exception Ex)
                    {
                        using (StreamWriter w = File.AppendText("eLog.db"))
                        {

                            w.WriteLine("Insert Failed " + Line + " ERRR:" + Ex.ToString());
                        }
                        return false;
                    }

                    using (StreamWriter w = File.AppendText("eLog.db"))
                    {
                        w.WriteLine("DefaultData Inserted ");
                    }
                }
                else if (Line.Contains("DELETE [dbo].") || Line.Contains("update") || Line.Contains("delete from"))
                {

                    // Lines that delete, or contain the lowercase word update, also run, except
                    // updates to DisplayFormat and eDataGridColumns; Contains is case-sensitive,
                    // so an uppercase UPDATE line is not picked up.
                    if (!Line.Contains("update DisplayFormat") && !Line.Contains("update eDataGridColumns"))
                    {
                        // A line such as DELETE [dbo].[Unit] becomes DELETE from [Unit]; the same
                        // replacement is applied to every line picked here.
                        string NewLine = Line.Replace("[dbo].", "from ");
                        CallDb.ExecuteNonQuery(lcl_cn_osj, NewLine);
                    }

                }

            }

            //On State Basis Tax Master
            if (Cmp.CompanyState != null)
            {
                // The state name is compared case-insensitively; the tax script lines follow the
                // same insert and delete/update rules as the default script, including the early
                // false return.
                if (Cmp.CompanyState.ToLower() == "maharashtra")
                {
                    string[] TaxMMH = Resource.Tax_MstMH.Replace("\r", "").Split('\n');
                    foreach (String Line in TaxMMH)
                    {
                        if (Line.Contains("INSERT [dbo].") && !Line.Contains("SET IDENTITY_INSERT"))
                        {
                            using (StreamWriter w = File.AppendText("eLog.db"))
                            {

                                w.WriteLine("DefaultData Inserting :" + Line);
                            }
                            try
                            {
                                CallDb.ExecuteNonQuery(lcl_cn_osj, Line);
                            }
                            catch (Exception Ex)
                            {
                                using (StreamWriter w = File.AppendText("eLog.db"))
                                {

                                    w.WriteLine("Insert Failed " + Line + " ERRR:" + Ex.ToString());
                                }
                                return false;
                            }

                            using (StreamWriter w = File.AppendText("eLog.db"))
                            {

                                w.WriteLine("DefaultData Inserted ");
                            }
                        }
                        else if (Line.Contains("DELETE [dbo].") || Line.Contains("update") || Line.Contains("delete from"))
                        {

                            if (!Line.Contains("update DisplayFormat") && !Line.Contains("update eDataGridColumns"))
                            {
                                string NewLine = Line.Replace("[dbo].", "from ");
                                CallDb.ExecuteNonQuery(lcl_cn_osj, NewLine);
                            }

                        }

                    }
                }
            }

            // Selects pages with no permission rows at all, so a rerun adds nothing for pages
            // already set up.
            Sql = " select PageName from PageMaster where PageName not in(select PageName from PageOperation) ";
            DataRow[] dr_r = CallDb.ExecuteMultipleRows(lcl_cn_osj, Sql);
            String PName = "";
            eal_ulst.Clear();
            foreach (DataRow dr in dr_r)
            {
                PName = dr["PageName"].ToString();
                // Empty page names are skipped.
                if (PName != "")
                {
                    eal_ulst.Clear();
                    eal_ulst.Add(new EAL("T", true, EntityDataType.Boolean));
                    eal_ulst.Add(new EAL("F", false, EntityDataType.Boolean));
                    eal_ulst.Add(new EAL("PageName", PName));
                    // Adds one row per RoleMaster role for the page: add, edit, view, CSV and
                    // enabled are true, delete is false.
                    Sql = "insert into PageOperation(oAdd,oEdit,oView,oDelete,oCSV,PageName,IsEnable,RID)  select @T,@T,@T,@F,@T,@PageName,@T,RID from RoleMaster";
                    CallDb.ExecuteNonQuery(lcl_cn_osj, Sql, eal_ulst);
                }
            }

            
            

            String COmpanyType;
            eal_ulst.Clear();
            eal_ulst.Add(new EAL("T", true));
            // Reads the type that UpdateCompany stored; in CreateCompny UpdateCompany runs first,
            // so this sees the mapped code.
            Sql = "select top 1 CompanyType from CompanySetup where IsActive=@T";
            COmpanyType = CallDb.ExecuteScaler(lcl_cn_osj, Sql, eal_ulst).ToString();

            // Transport companies drop salesinvoice grid columns not tagged TRANS; rows with a
            // null CompanyType count as not TRANS through ISNULL.
            if (COmpanyType == "TRANS")
            {
                Sql = " delete from eDataGridColumns where PageName='salesinvoice' and ISNULL(CompanyType,'')<>'TRANS' ";
                CallDb.ExecuteNonQuery(lcl_cn_osj, Sql);
            }

            Int32 i = 0;
            // Restores each quick link saved at the start with its old OrderNo; pages not in the
            // saved list keep whatever IsQuickLink value they now have.
            for (int j = 0; j < NewQL.Count(); j++)
            {
                PName = NewQL[j]["PageName"].ToString();
                i = NewQL[j]["OrderNo"].ToInt();
                eal_ulst.Clear();
                eal_ulst.Add(new EAL("PageName", PName));
                eal_ulst.Add(new EAL("T", true, EntityDataType.Boolean));
                eal_ulst.Add(new EAL("OrderNo", i, EntityDataType.Numeric));
                Sql = "update MyMenu set IsQuickLink=@T ,OrderNo=@OrderNo where PageName=@PageName";
                CallDb.ExecuteNonQuery(lcl_cn_osj, Sql, eal_ulst);
            }


            

            // Year ids are read up front; each year has its own item table named T plus Fyrid plus
            // ITM, e.g. T024ITM.
            DataRow[] DRFyrid = CallDb.ExecuteMultipleRows(lcl_cn_osj, "Select Fyrid from Fyrmst");
            // Null or zero conversion factors on products become 1.
            Sql = "update Product set SalesConversion=1 where ISNULL(SalesConversion,0) = 0 ";
            CallDb.ExecuteNonQuery(lcl_cn_osj, Sql);

            Sql = "update Product set PurchConversion=1 where ISNULL(PurchConversion,0)=0 ";
            CallDb.ExecuteNonQuery(lcl_cn_osj, Sql);

            Sql = "update Product set ConRatio=1 where ISNULL(ConRatio,0)=0 ";
            CallDb.ExecuteNonQuery(lcl_cn_osj, Sql);


            for (int j = 0; j < DRFyrid.Count(); j++)
            {
                // For Fyrid 024 this targets T024ITM: a row with Quantity 12 and ConQty 0 gets
                // ConQty 12, and a null or zero ConRatio becomes 1.
                string Fyrid = DRFyrid[j]["Fyrid"].ToString();

                //Convertion Setup For Installation Point Of View
                Sql = "update T" + Fyrid + "ITM set ConQty=Quantity where ISNULL(ConQty,0) = 0 ";
                CallDb.ExecuteNonQuery(lcl_cn_osj, Sql);

                Sql = "update T" + Fyrid + "ITM set ConRatio=1 where ISNULL(ConRatio,0) = 0 ";
                CallDb.ExecuteNonQuery(lcl_cn_osj, Sql);

            }


            lcl_cn_osj.Commit();
            lcl_cn_osj.Dispose();

            return true;
        }

        /// <summary>
        /// Rebuilds a scratch table TempeDataGridColumns, runs the eDataGrid script's insert lines,
        /// then copies the scratch rows into eDataGridColumns for pages that have no columns there
        /// yet. A page with any existing row keeps its columns unchanged; new columns for it are
        /// not merged in. Errors are logged and skipped, and the method returns true whenever it
        /// does not throw.
        /// </summary>
        public static bool UpdateEDataGrid()
        {
            string[] Lines = Resource.eDataGrid.Replace("\r", "").Split('\n');
            Connection lcl_cn_osj = new Connection(true);


            Int32 n = 0;
            // Checks SQLite's catalog so a scratch table left from an earlier run is dropped; the
            // plain CREATE TABLE below fails if the table already exists.
            String Sql = "SELECT count(*) as Total FROM sqlite_master where type='table'  and name='TempeDataGridColumns'";
            n = CallDb.ExecuteScaler(lcl_cn_osj, Sql).ToInt();
            if (n > 0)
            {
                Sql = "DROP TABLE TempeDataGridColumns";
                CallDb.ExecuteNonQuery(lcl_cn_osj, Sql);

                using (StreamWriter w = File.AppendText("eLog.db"))
                {
                    w.WriteLine("Droped Table TempeDataGridColumns");
                }
            }
            // ColumnId is left out of the copy further down, so scratch ids are not carried into
            // eDataGridColumns.
            Sql = "CREATE TABLE [TempeDataGridColumns] ([ColumnId]\tinteger PRIMARY KEY AUTOINCREMENT NOT NULL,[PageName]\tvarchar(100) COLLATE NOCASE,[ColumnName]\tvarchar(100) NOT NULL COLLATE NOCASE,[ColumnHeader]\tvarchar(100) COLLATE NOCASE,[ColumnType]\tvarchar(100) COLLATE NOCASE,[SeqNo]\tinteger,[ColumnNameForTotal]\tvarchar(50) COLLATE NOCASE,[ColumnWidth]\tfloat,\t[CompanyType]\tvarchar(50) COLLATE NOCASE,\t[PageTitle]\tvarchar(100) COLLATE NOCASE,\t[RemoveFromPrint]\tbit,\t[DataBaraMode]\tinteger,\t[SortColumnName]\tvarchar(50) COLLATE NOCASE,\t[ListButton]\tbit,\t[ReportFileName]\tvarchar(100) COLLATE NOCASE,[TextAlign] varchar(50) COLLATE NOCASE)";
            CallDb.ExecuteNonQuery(lcl_cn_osj, Sql);



            foreach (String Line in Lines)
            {
                // Script inserts that fail are logged with the message and statement and the loop
                // continues.
                if (Line.Contains("INSERT [dbo].") && !Line.Contains("SET IDENTITY_INSERT"))
                {
                    try
                    {
                        CallDb.ExecuteNonQuery(lcl_cn_osj, Line);
                    }
                    catch (Exception Ex)
                    {
                        using (StreamWriter w = File.AppendText("eLog.db"))
                        {

                            w.WriteLine("Error In Insert :" + Ex.Message + " Qr :" + Line);
                        }
                    }
                }
            }

            // The check is per page: if PageName salesinvoice already has any row in
            // eDataGridColumns, none of its scratch rows are copied.
            Sql = " INSERT into [eDataGridColumns] ( [PageName], [ColumnName], [ColumnHeader], [ColumnType], [SeqNo], [ColumnNameForTotal], [ColumnWidth], [CompanyType], [PageTitle], [RemoveFromPrint], [DataBaraMode], [SortColumnName], [ListButton], [ReportFileName], [TextAlign])  select [PageName], [ColumnName], [ColumnHeader], [ColumnType], [SeqNo], [ColumnNameForTotal], [ColumnWidth], [CompanyType], [PageTitle], [RemoveFromPrint], [DataBaraMode], [SortColumnName], [ListButton], [ReportFileName], [TextAlign] from TempeDataGridColumns where  PageName not in (Select distinct PageName from eDataGridColumns) ";
            try
            {
                CallDb.ExecuteNonQuery(lcl_cn_osj, Sql);
            }
            catch (Exception Ex)
            {
                using (StreamWriter w = File.AppendText("eLog.db"))
                {

                    w.WriteLine("Error In Insert :" + Ex.Message + " Qr :" + Sql);
                }
            }

            lcl_cn_osj.Commit();
            lcl_cn_osj.Dispose();


            return true;
        }

        /// <summary>
        /// Runs the common display-format script, then copies each format in TempFormatMaster whose
        /// FGUID is not yet in FormatMaster, together with its display columns. No statement is
        /// wrapped in a try, so any failure throws before the commit.
        /// </summary>
        public static bool UpdateDisplayFormat()
        {
            Connection lcl_cn_osj = new Connection(true);
            
            List<EAL> eal_ulst = new List<EAL>();
            eal_ulst.Add(new EAL("IsActive", true, EntityDataType.Boolean));

            string Sql = "";

            string[] Lines = Resource.DisplayFormatComman.Replace("\r", "").Split('\n');
            //Installing Comman Display Format
            foreach (String Line in Lines)
            {
                // Insert and delete lines run; update lines in this script are not executed.
                if (Line.Contains("INSERT [dbo].") && !Line.Contains("SET IDENTITY_INSERT"))
                    CallDb.ExecuteNonQuery(lcl_cn_osj, Line);
                else if (Line.Contains("DELETE [dbo].") || Line.Contains("delete from"))
                {
                    string NewLine = Line.Replace("[dbo].", "from ");
                    CallDb.ExecuteNonQuery(lcl_cn_osj, NewLine);
                }
            }

            //Installing special Display Format
            
            Sql = " select FGUID,FormatId from TempFormatMaster where FGUID not in ( select IFNULL(FGUID,'') from FormatMaster)";
            // IFNULL turns NULL FGUIDs in FormatMaster into empty strings, because a NULL inside a
            // NOT IN list makes the test yield no rows at all.
            DataRow[] DR = CallDb.ExecuteMultipleRows(lcl_cn_osj, Sql);
            string Guid = "";
            Int32 LiteFormatId = 0;
            Int32 FormatId = 0;
            
            // Format ids in the temp tables do not carry over, so the new FormatMaster id is read
            // back by FGUID and used to relink columns; e.g. temp format 7 copied as FormatMaster
            // 42 moves TempDisplayFormat rows with FormatId 7 into DisplayFormat with FormatId 42.
            foreach (DataRow Dr in DR)
            {
                LiteFormatId = Dr["FormatId"].ToInt();
                Guid = Dr["FGUID"].ToString();

                eal_ulst.Clear();
                eal_ulst.Add(new EAL("GUID", Guid));
                Sql = " INSERT INTO [FormatMaster]([FormatName],[IsDefault],[Para],[PageName],[IsSystem],[PageTitle],[GroupColumn],[ViewMode],[DetailDepth],[HasZoom],[ZoomToViewMode],[ReportFileName],[ReportOption],[NoCompanyType],[TextFileName],[FGUID])  select [FormatName],[IsDefault],[Para],[PageName],[IsSystem],[PageTitle],[GroupColumn],[ViewMode],[DetailDepth],[HasZoom],[ZoomToViewMode],[ReportFileName],[ReportOption],[NoCompanyType],[TextFileName],[FGUID] from TempFormatMaster where FGUID=@GUID ";
                CallDb.ExecuteNonQuery(lcl_cn_osj, Sql, eal_ulst);

                Sql = "select FormatId from FormatMaster where FGUID=@GUID";
                // Queried on the same connection as the insert, so the just-inserted row is
                // visible.
                FormatId = CallDb.ExecuteScaler(lcl_cn_osj, Sql, eal_ulst).ToInt();


                // Both ids come through ToInt, so the concatenation puts plain integers into the
                // SQL.
                Sql = " INSERT INTO [DisplayFormat]([FormatId],[FieldId],[SeqNo],[ExpId],[ColumnName],[ColumnWidth],[Title],[ColumnType],[ColumnNameForTotal],[RemoveFromPrint],[SortColumnName],[TotalRequired])  select " + FormatId + ",[FieldId],[SeqNo],[ExpId],[ColumnName],[ColumnWidth],[Title],[ColumnType],[ColumnNameForTotal],[RemoveFromPrint],[SortColumnName],[TotalRequired] from TempDisplayFormat where FormatId=" + LiteFormatId + "";
                CallDb.ExecuteNonQuery(lcl_cn_osj, Sql);
            }


            lcl_cn_osj.Commit();
            lcl_cn_osj.Dispose();
            return true;
        }

        /// <summary>
        /// Inserts default tax accounts for year Fyrid, rewriting T014ABAL to T plus Fyrid plus
        /// ABAL, e.g. T024ABAL; Maharashtra companies get their own script instead, used as loaded.
        /// Failed inserts are appended to Error.html with message and statement, the rest continue,
        /// and the method returns true whenever it does not throw.
        /// </summary>
        public static bool InsertTaxAccount(Company Cmp,string Fyrid)
        {
            string[] Lines = Resource.DefaultTaxAccounts.Replace("T014ABAL", "T" + Fyrid + "ABAL").Replace("\r", "").Split('\n');
            if (Cmp.CompanyState != null)
            {
                if (Cmp.CompanyState.ToString().ToLower() == "maharashtra")
                    Lines = Resource.DefaultTaxAccountsMH.Replace("\r", "").Split('\n');
            }
            Connection lcl_cn_osj = new Connection(true);
            foreach (String Line in Lines)
            {
                if (Line.Contains("INSERT [dbo].") && !Line.Contains("SET IDENTITY_INSERT"))
                {
                    try
                    {
                        CallDb.ExecuteNonQuery(lcl_cn_osj, Line);
                    }
                    catch (Exception Ex)
                    {
                        using (StreamWriter w = File.AppendText("Error.html"))
                        {
                            w.WriteLine("Error In Insert :" + Ex.Message + " Qr :" + Line);
                        }
                    }

                }

            }
            lcl_cn_osj.Commit();
            lcl_cn_osj.Dispose();
            return true;
        }

        /// <summary>
        /// Copies AutoDataBox and UFO rows from the template database into the company database,
        /// adding only entries the company lacks. Three groups of AutoDataBox rows are deleted
        /// locally first, so the template's rows for those groups get inserted fresh. Returns true
        /// whenever it does not throw.
        /// </summary>
        public static bool InsertAutoDataBox()
        {
            string[] Lines = Resource.DefaultTaxAccounts.Replace("\r", "").Split('\n');
            Connection lcl_cn_osj = new Connection(true);


            // The template path is the application's base folder plus Data\Concept.db, opened as a
            // second connection that this method only reads from.
            String conStr =
              "Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "Data\\Concept.db;Version=3;";
            Connection cnGd = new Connection(conStr);
            Int32 n = 0;
            String Sql = "";

            Sql = "Select * from AutoDataBox";
            // Template rows are read first; the deletes that follow touch only the company
            // database.
            DataRow[] DR = CallDb.ExecuteMultipleRows(cnGd, Sql);

            //*******************For Loction *********************//
            Sql = "delete From AutoDataBox where BindName='LocationMaster' and ISNULL(PageName,'')=''";
            CallDb.ExecuteNonQuery(lcl_cn_osj, Sql);

            //*******************For PurchaseAccount*********************//
            Sql = "delete From AutoDataBox where BindName='PurchaseAccount' and ISNULL(PageName,'')='PurchaseAccount'";
            CallDb.ExecuteNonQuery(lcl_cn_osj, Sql);

            //*******************For Bank Cash*********************//
            Sql = "delete From AutoDataBox where BindName='BankCashAccountProvider' and ISNULL(ColumnName,'')='AccountId'";
            CallDb.ExecuteNonQuery(lcl_cn_osj, Sql);

            //-----------------------------------------------------------




            string BindName = "";
            string Name = "";
            string ColumnName = "";
            string ColumnId = "";
            string CachedDataName = "";
            string PageName = "";
            string MyQuery = "";
            string ExtraDisplay = "";
            string Style = "";
            string CompanyType = "";
            bool IsDefault = false;
            string WhereCnd = "";
            bool IsUFM = false;

            List<EAL> eal_ulst = new List<EAL>();

            // Presence is checked by BindName alone, so any local row with a BindName blocks every
            // template row of that name; the deletes above clear the LocationMaster,
            // PurchaseAccount and BankCashAccountProvider rows they match so template rows can
            // replace them.
            for (int i = 0; i < DR.Count(); i++)
            {
                BindName = DR[i]["BindName"].ToString();
                eal_ulst.Clear();
                eal_ulst.Add(new EAL("BindName", BindName));
                Sql = "Select count(*) from AutoDataBox where BindName=@BindName";
                n = CallDb.ExecuteScaler(lcl_cn_osj, Sql, eal_ulst).ToInt();

                if (n == 0)
                {
                    Name = DR[i]["Name"].ToStringE();
                    ColumnName = DR[i]["ColumnName"].ToStringE();
                    ColumnId = DR[i]["ColumnId"].ToStringE();
                    CachedDataName = DR[i]["CachedDataName"].ToStringE();
                    PageName = DR[i]["PageName"].ToStringE();
                    MyQuery = DR[i]["MyQuery"].ToStringE();
                    ExtraDisplay = DR[i]["ExtraDisplay"].ToStringE();
                    Style = DR[i]["Style"].ToStringE();
                    CompanyType = DR[i]["CompanyType"].ToStringE();
                    IsDefault = DR[i]["IsDefault"].ToBool();
                    WhereCnd = DR[i]["WhereCnd"].ToStringE();
                    IsUFM = DR[i]["IsUFM"].ToBool();

                    eal_ulst.Clear();
                    eal_ulst.Add(new EAL("BindName", BindName));
                    eal_ulst.Add(new EAL("Name", Name));
                    eal_ulst.Add(new EAL("ColumnName", ColumnName));
                    eal_ulst.Add(new EAL("ColumnId", ColumnId));
                    eal_ulst.Add(new EAL("CachedDataName", CachedDataName));
                    eal_ulst.Add(new EAL("PageName", PageName));
                    eal_ulst.Add(new EAL("ExtraDisplay", ExtraDisplay));
                    eal_ulst.Add(new EAL("Style", Style));
                    eal_ulst.Add(new EAL("CompanyType", CompanyType));
                    eal_ulst.Add(new EAL("IsDefault", IsDefault, EntityDataType.Boolean));
                    eal_ulst.Add(new EAL("WhereCnd", WhereCnd));
                    eal_ulst.Add(new EAL("IsUFM", IsUFM, EntityDataType.Boolean));
                    eal_ulst.Add(new EAL("Id", 0, EntityDataType.Numeric, true));
                    eal_ulst.Add(new EAL("MyQuery", MyQuery));
                    QuaveVo.Function.InsertIntoLite(eal_ulst, "AutoDataBox", lcl_cn_osj);
                }
            }
            
            
            // UFO rows are matched on PageName plus FieldName; missing ones are inserted with
            // FieldTitle equal to FieldName, position DataGrid, order 15, type numeric, width 10
            // and marked default, while size, decimals and the three equations come from the
            // template.
            Sql = "Select * from UFO";
            DataRow[] DR_UFO = CallDb.ExecuteMultipleRows(cnGd, Sql);
            for (int i = 0; i < DR_UFO.Count(); i++)
            {
                PageName = DR_UFO[i]["PageName"].ToString();
                Name = DR_UFO[i]["FieldName"].ToString();
                eal_ulst.Clear();
                eal_ulst.Add(new EAL("PageName", PageName));
                eal_ulst.Add(new EAL("Name", Name));
                eal_ulst.Add(new EAL("Size", DR_UFO[i]["Size"].ToInt()));
                eal_ulst.Add(new EAL("DecimalPosition", DR_UFO[i]["DecimalPosition"].ToInt()));
                eal_ulst.Add(new EAL("Equation", DR_UFO[i]["Equation"].ToString()));
                eal_ulst.Add(new EAL("PreEquation", DR_UFO[i]["PreEquation"].ToString()));
                eal_ulst.Add(new EAL("PostEquation", DR_UFO[i]["PostEquation"].ToString()));

                
                Sql = "Select count(*) from UFO where PageName=@PageName and FieldName=@Name";
                n = CallDb.ExecuteScaler(lcl_cn_osj, Sql, eal_ulst).ToInt();
                if (n == 0)
                {
                    eal_ulst.Add(new EAL("T", true, EntityDataType.Boolean));
                    eal_ulst.Add(new EAL("Name", Name));
                    Sql = "INSERT INTO [UFO] ([FieldTitle],[FieldName],[Position],[OrderNo],[FieldType],[Size],[pagename],[DecimalPosition],[Equation],[IsDefault],[ColumnWidth],[PostEquation],[PreEquation]) Values (@Name,@Name,'DataGrid',15,'numeric',@Size,@PageName,@DecimalPosition,@Equation,@T,10,@PostEquation,@PreEquation)";
                    CallDb.ExecuteNonQuery(lcl_cn_osj, Sql, eal_ulst);
                }

            }

            lcl_cn_osj.Commit();
            lcl_cn_osj.Dispose();
            return true;
        }

        /// <summary>
        /// Adjusts quick links and reminders for ADDBOOK companies only. Other types leave the
        /// tables unchanged, and the method returns true whenever it does not throw.
        /// </summary>
        public static bool SETQUICKLINK()
        {
           
            Connection lcl_cn_osj = new Connection(true);

            string Sql = "select CompanyType from CompanySetup";
            // Reads the type written by UpdateCompany, which keeps CompanySetup at one row.
            String CompanyType = CallDb.ExecuteScaler(lcl_cn_osj, Sql).ToStringE("COMMAN");

            List<EAL> eal_ulst = new List<EAL>();
            eal_ulst.Add(new EAL("F", false, EntityDataType.Boolean));
            eal_ulst.Add(new EAL("T", true, EntityDataType.Boolean));

            //Setup Quicklink Menus
            if (CompanyType == "ADDBOOK")
            {
                // Clearing every link first makes the six MainIds below the only quick links.
                Sql = "update MyMenu SET IsQuickLink=@F";
                CallDb.ExecuteNonQuery(lcl_cn_osj, Sql, eal_ulst);
                Sql = "update MyMenu SET IsQuickLink=@T Where MainId IN (16,17,18,230,231,245)";
                CallDb.ExecuteNonQuery(lcl_cn_osj, Sql, eal_ulst);
                Sql = "update eSetup SET IsContactInReminder=@T";
                CallDb.ExecuteNonQuery(lcl_cn_osj, Sql, eal_ulst);
            }
            
            lcl_cn_osj.Commit();
            lcl_cn_osj.Dispose();

            return true;
            
        }

        /// <summary>
        /// Copies PriceListColumnMst rows from the template database that the company lacks,
        /// matched by ColumnName and GroupName together, so one column name can exist once per
        /// group. Returns true whenever it does not throw.
        /// </summary>
        public static bool InsertPriceListColumn()
        {

            Connection lcl_cn_osj = new Connection(true);

            String conStr =
             "Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "Data\\Concept.db;Version=3;";
            Connection cnGd = new Connection(conStr);
            Int32 n = 0;
            String Sql = "";

            Sql = "Select * from PriceListColumnMst";
            DataRow[] DR = CallDb.ExecuteMultipleRows(cnGd, Sql);

            //*******************For Column name*********************//
            string ColumnName = "";
            string SrNo = "";
            string GroupName = "";
            bool Active = false;
            string Header = "";
            string DataType = "";


            List<EAL> eal_ulst = new List<EAL>();

            for (int i = 0; i < DR.Count(); i++)
            {
                ColumnName = DR[i]["ColumnName"].ToString();
                GroupName = DR[i]["GroupName"].ToString();
                eal_ulst.Clear();
                eal_ulst.Add(new EAL("ColumnName", ColumnName));
                eal_ulst.Add(new EAL("GroupName", GroupName));
                Sql = "Select count(*) from PriceListColumnMst where ColumnName=@ColumnName and GroupName=@GroupName";
                n = CallDb.ExecuteScaler(lcl_cn_osj, Sql, eal_ulst).ToInt();

                if (n == 0)
                {


                    // OrderNo is read as text and bound with the Numeric type; IsSelected carries
                    // the template's flag.
                    SrNo = DR[i]["OrderNo"].ToStringE();
                    ColumnName = DR[i]["ColumnName"].ToStringE();
                    Active = DR[i]["IsSelected"].ToBool();
                    Header = DR[i]["Header"].ToStringE();
                    DataType = DR[i]["DataType"].ToStringE();
                    

                    eal_ulst.Add(new EAL("ColumnName", ColumnName));
                    eal_ulst.Add(new EAL("OrderNo", SrNo, EntityDataType.Numeric));
                    eal_ulst.Add(new EAL("GroupName", GroupName));
                    eal_ulst.Add(new EAL("IsSelected", Active));
                    eal_ulst.Add(new EAL("Header", Header));
                    eal_ulst.Add(new EAL("DataType", DataType, EntityDataType.Text));
                    eal_ulst.Add(new EAL("ColumnId", 0, EntityDataType.Numeric, true));

                    QuaveVo.Function.InsertIntoLite(eal_ulst, "PriceListColumnMst", lcl_cn_osj);


                }
            }

            lcl_cn_osj.Commit();
            lcl_cn_osj.Dispose();

            return true;
        }

        /// <summary>
        /// Maps BusinessType to a company-type code, writes it back into Cmp.CompanyType and
        /// replaces CompanySetup with a single row, Id 1, for this company. It also adds one
        /// ReportSetup row per BranchMaster branch with the name and six address lines, and a first
        /// user when login is required. Apostrophes are stripped before binding, e.g. "Star's
        /// Traders" becomes "Stars Traders".
        /// </summary>
        public static bool UpdateCompany(Company Cmp)
        {
            String Sql="";
            List<EAL> eal_ulst = new List<EAL>();
            eal_ulst.Add(new EAL("T", true, EntityDataType.Boolean));

            
           

           

            Connection lcl_cn_osj = new Connection(true);
            // Same first-match rules as InstallFirstData, but anything unmatched becomes COMMAN.
            string CompTypeString = "COMMAN";
            if (Cmp.BusinessType.ToUpper().Trim() == "TRANSPORT") CompTypeString = "TRANS";
            else if (Cmp.BusinessType.ToLower().Trim().ToLower().Contains("crm")) CompTypeString = "CRM";
            else if (Cmp.BusinessType.ToLower().Trim().Contains("ply-lam")) CompTypeString = "PLY";
            else if (Cmp.BusinessType.ToLower().Trim().Contains("adverti")) CompTypeString = "PRESS";
            else if (Cmp.BusinessType.ToLower().Trim().Contains("lpg")) CompTypeString = "LPG";
            else if (Cmp.BusinessType.ToLower().Trim().Contains("address")) CompTypeString = "ADDBOOK";
            else if (Cmp.BusinessType.ToLower().Trim().Contains("binding")) CompTypeString = "PAPER";

            // This changes the caller's Company object, so later steps that read Cmp.CompanyType
            // see the mapped code.
            Cmp.CompanyType = CompTypeString;
            // Deleting all rows first keeps CompanySetup at one row across reruns.
            Sql = " delete from CompanySetup";
            CallDb.ExecuteNonQuery(lcl_cn_osj, Sql);

            eal_ulst.Add(new EAL("CompanyName", Cmp.CompanyName.Replace("'", "")));
            eal_ulst.Add(new EAL("CompanyType", Cmp.CompanyType));
            Sql = " insert into CompanySetup(Id,CompanyName,CompanyType,IsActive) values(1,@CompanyName,@CompanyType,@T) ";
            CallDb.ExecuteNonQuery(lcl_cn_osj, Sql, eal_ulst);

            // The list still holds T, CompanyName and CompanyType from the setup insert; the
            // address lines are added alongside them.
            eal_ulst.Add(new EAL("Line1", Cmp.Line1.Replace("'", "")));
            eal_ulst.Add(new EAL("Line2", Cmp.Line2.Replace("'", "")));
            eal_ulst.Add(new EAL("Line3", Cmp.Line3.Replace("'", "")));
            eal_ulst.Add(new EAL("Line4", Cmp.Line4.Replace("'", "")));
            eal_ulst.Add(new EAL("Line5", Cmp.Line5.Replace("'", "")));
            eal_ulst.Add(new EAL("Line6", Cmp.Line6.Replace("'", "")));
            // Inserts rather than updates, so each call adds another row per branch.
            Sql = " insert into ReportSetup(BID,CompanyName,Line1,Line2,Line3,Line4,Line5,Line6,ImageAlign,TextAlign)  select BID ,@CompanyName,@Line1,@Line2   ,@Line3,@Line4,@Line5,@Line6,'Left','Left' from BranchMaster";
            CallDb.ExecuteNonQuery(lcl_cn_osj, Sql, eal_ulst);

            // The first user gets branch 0 and role 3, with FirstName set to the user name and the
            // password bound as passed in.
            if (Cmp.IsLoginReq)
            {
                eal_ulst.Clear();
                eal_ulst.Add(new EAL("T", true));
                eal_ulst.Add(new EAL("F", false));
                eal_ulst.Add(new EAL("UserName", Cmp.FirstUserName));
                eal_ulst.Add(new EAL("Password", Cmp.UserPassword));
                Sql = "insert into LoginMaster(BID,RID,FirstName,UserName,Password,IsActive)  values(0,3,@UserName,@UserName,@Password,@T)";
                CallDb.ExecuteNonQuery(lcl_cn_osj, Sql, eal_ulst);
            }
            Sql = " INSERT INTO [ReminderSetup] ([UID],[IsBirthDay],[BirthDayBefore],[IsAnniversary],[AnniversaryBefore],[IsDuePayment],[DuePaymentBefore],[DuePaymentAfter],[DashboardInStartUp])  select MAX(UID),@F,0,@F,0,@F,0,0,@F from LoginMaster ";

            lcl_cn_osj.Commit();
            lcl_cn_osj.Dispose();
            return true;
        }

        /// <summary>
        /// Reruns the refresh steps on an existing database in order, stopping at the first step
        /// that returns false. Of these steps only UpdateMaster and InstallDefaultData can return
        /// false; the others return true or throw. Company rows, quick links and tax accounts are
        /// not touched here.
        /// </summary>
        public static bool IndexingDatabase(Company Cmp)
        {
            bool b = false;
            b = UpdateMaster();
            if (!b) { return b; }
            b = InstallDefaultData(Cmp);
            if (!b) { return b; }
            b = UpdateEDataGrid();
            if (!b) { return b; }
            b = UpdateDisplayFormat();
            if (!b) { return b; }
            b = InsertAutoDataBox();
            if (!b) { return b; }
            b = InsertPriceListColumn();
            if (!b) { return b; }

             


            return b;
        }


        /// <summary>
        /// Builds a new company database end to end. _ObjE is the caller's settings list; it must
        /// carry every parameter named by the eSetup, ReportSetup, VouSetup and Fyrmst updates near
        /// the end, and it gains a T entry as a side effect.
        /// </summary>
        public static bool CreateCompny(Company Cmp, List<EAL> _ObjE)
        {
            
            bool ret = true;
            List<EAL> eal_ulst = new List<EAL>();

            Connection lcl_cn_osj = new Connection(true);


            // Plain CREATE TABLE, so this expects a database without Fyrmst and throws otherwise.
            string sql = "CREATE TABLE [Fyrmst] ([Fyrid]char(3) NOT NULL COLLATE NOCASE,\t[Fyrfrdt]\tdatetime,\t[Fyrtodt]\tdatetime,\t[Descr]\tvarchar(50) COLLATE NOCASE,\t[Active]\tbit,\t[CalculationAmount]\tfloat,\t[STPercentage]\tfloat,    PRIMARY KEY ([Fyrid]) )";

            CallDb.ExecuteNonQuery(lcl_cn_osj, sql);


            DateTime sd = Cmp.FStartDate;
            DateTime ed = Cmp.FEndDate;
            int y1 = sd.Year;
            int y2 = ed.Year;

            // Year id and description come from the two years; e.g. 2024-04-01 to 2025-03-31 gives
            // Fyrid "024", the year string without its first digit, and description "(2024 -
            // 2025)".
            string yd = "(" + y1.ToString() + " - " + y2.ToString() + ")";
            string fy = y1.ToString().Substring(1);
            eal_ulst.Add(new EAL("StartDate", sd.ToString("yyyy-MM-dd"), EntityDataType.DateTime));
            eal_ulst.Add(new EAL("EndDate", ed.ToString("yyyy-MM-dd"), EntityDataType.DateTime));
            eal_ulst.Add(new EAL("Fyrid", fy));
            eal_ulst.Add(new EAL("T", true, EntityDataType.Boolean));
            eal_ulst.Add(new EAL("Decription", yd));
            // The amount and percentage written here are replaced later from _ObjE.
            sql = " INSERT into  Fyrmst (Fyrid, Fyrfrdt, Fyrtodt, Descr, Active,CalculationAmount,STPercentage)   VALUES (@Fyrid,@StartDate,@EndDate,@Decription,@T, 750, 3.09) ";
            CallDb.ExecuteNonQuery(lcl_cn_osj, sql, eal_ulst);


            // Committed and closed before UpdateMaster, which works through its own connection.
            lcl_cn_osj.Commit();
            lcl_cn_osj.Dispose();


            UpdateMaster();

            lcl_cn_osj = new Connection(true);
            eal_ulst.Clear();
            eal_ulst.Add(new EAL("T", true, EntityDataType.Boolean));
            // CompanyMaster stores BusinessType as the company name, with code $$$.
            eal_ulst.Add(new EAL("CompanyName", Cmp.BusinessType.ToString()));
            sql = " INSERT into  CompanyMaster (CompanyCode, CompanyName, IsActive,Count)   VALUES ('$$$',@CompanyName,@T,5) ";
            CallDb.ExecuteNonQuery(lcl_cn_osj, sql, eal_ulst);
            lcl_cn_osj.Commit();
            lcl_cn_osj.Dispose();

            // Runs before UpdateCompany, so its fallback type is the CompanyType the caller set;
            // its CompanySetup updates are replaced when UpdateCompany rewrites that table.
            InstallFirstData(fy, Cmp);

            // Must come before InstallDefaultData and SETQUICKLINK, which read the type from
            // CompanySetup.
            UpdateCompany(Cmp);

            ret = InstallDefaultData(Cmp);
            if (!ret) return ret;
            // These two steps return true unless they throw, so only the InsertAutoDataBox result
            // is checked next.
            ret = UpdateEDataGrid();
            ret = UpdateDisplayFormat();
            ret = InsertAutoDataBox();
            if (!ret) return ret;

            // Tax accounts use the same three-character year id, so T014ABAL references go to this
            // year's table.
            if (Cmp.CreateTaxAccounts)
            ret = InsertTaxAccount(Cmp, fy);
            ret = SETQUICKLINK();
            if (!ret) return ret;

            
            // LoginReq takes the Company flag rather than a fixed true, bound under the name T.
            eal_ulst.Clear();
            eal_ulst.Add(new EAL("T", Cmp.IsLoginReq, EntityDataType.Boolean));
            sql = "update eSetup set LoginReq= @T";
            // A fresh connection carries the settings updates below and is committed once at the
            // end.
            lcl_cn_osj = new Connection(true);
            CallDb.ExecuteNonQuery(lcl_cn_osj, sql, eal_ulst);

            // Appends T to the caller's list so the eSetup update can set AutoBillToBill through
            // it.
            _ObjE.Add(new EAL("T", true, EntityDataType.Numeric));

            sql = "update eSetup SET BillByBill=@BillByBill,LocationStock=@LocationStock,ChallanEffectOnQty=@ChallanEffectOnQty,BatchWise=@BatchWise,AutoSTCalculate=@AutoSTCalculate,AutoBillToBill=@T";

            CallDb.ExecuteNonQuery(lcl_cn_osj, sql, _ObjE);

            sql = "update ReportSetup SET CompanyName=@CompanyName,Line1=@Line1,Line2=@Line2,Line3=@Line3,Line4=@Line4,Line5=@Line5,Line6=@Line6,CSTNO=@CSTNO,STNO=@STNO,PANNO=@PANNO,CENO=@CENO";

            CallDb.ExecuteNonQuery(lcl_cn_osj, sql, _ObjE);

            // Vouchers 9 and 13 take separate bookcode, MultiTax and VatPaid values; the
            // P-suffixed names go to voucher 9.
            sql = "update VouSetup SET bookcode=@bookcodeP,MultiTax=@MultiTaxP,VatPaid=@VatPaidP Where Vch_id=9";

            CallDb.ExecuteNonQuery(lcl_cn_osj, sql, _ObjE);

            sql = "update VouSetup SET bookcode=@bookcode,MultiTax=@MultiTax,VatPaid=@VatPaid Where Vch_id=13";

            CallDb.ExecuteNonQuery(lcl_cn_osj, sql, _ObjE);

            // Vouchers 46 and 19 take their own flags and both get AutoIncrement on.
            sql = "update VouSetup SET ShortageReq=@ShortageReq,PumpDetail=@PumpDetail,ExpenseReq=@ExpenseReq,UnloadingReq=@UnloadingReq,DetentionReq=@DetentionReq,[AutoIncrement]=@T Where Vch_id=46";

            CallDb.ExecuteNonQuery(lcl_cn_osj, sql, _ObjE);


            sql = "update VouSetup SET DeliveryReq=@DeliveryReq,[AutoIncrement]=@T Where Vch_id=19";

            CallDb.ExecuteNonQuery(lcl_cn_osj, sql, _ObjE);

            // Replaces the amount and percentage written when Fyrmst was filled, on every year
            // row.
            sql = "update Fyrmst set CalculationAmount=@CalculationAmount,STPercentage=@STPercentage";

            CallDb.ExecuteNonQuery(lcl_cn_osj, sql, _ObjE);

            // These last updates have no WHERE, so every VouSetup row gets StatementBill,
            // AutoIncrement, ManualEdit and WeightReq on and SeperateItem, CollectionReq and
            // WHousingReq off, whatever the business type.
            eal_ulst.Clear();
            eal_ulst.Add(new EAL("T", true, EntityDataType.Boolean));
            eal_ulst.Add(new EAL("F", false, EntityDataType.Boolean));
            sql = "update VouSetup set StatementBill=@T,SeperateItem=@F,CollectionReq=@F,WHousingReq=@F,[AutoIncrement]=@T,ManualEdit=@T ";

            CallDb.ExecuteNonQuery(lcl_cn_osj, sql, eal_ulst);

            sql = "update VouSetup set [WeightReq]=@T,[AutoIncrement]=@T,ManualEdit=@T ";

            CallDb.ExecuteNonQuery(lcl_cn_osj, sql, eal_ulst);

            lcl_cn_osj.Commit();
            lcl_cn_osj.Dispose();

            // Always true here, since a false SETQUICKLINK result returned earlier.
            return ret;
        }


    }
}
