/*
 * Reads and writes the data of a question-bank and exam application, plus family-relation and
 * asset-report lookups. Most methods take a List of ColumnEntry pairs, read a routing key such as
 * PageName, Case or TableName from it to choose fixed SQL text, and pass the list to CallDb as
 * named parameters. MainConnection, created in the constructor, holds the master content. Results,
 * papers, templates and analysis rows are written to BackUp.db through a connection that each
 * method creates for itself. Schema sync reads column definitions from Concept.db and creates or
 * extends tables on MainConnection, and two routines copy master rows into other database files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using SL_EAL;
using ColumnEntry = SL_EAL.EAL;
using alleVel;
using ErrorReporter = alleVel.eDAL;
using System.IO;
using System.Text.RegularExpressions;

namespace QuaveVo
{
    /// <summary>
    /// Methods keep no state between calls apart from MainConnection. Each connection to a file
    /// other than the main one is created inside the method that uses it and is held only in a
    /// local variable.
    /// </summary>
    public class valdaZa
    {
        /// <summary>
        /// Every query that is not sent to BackUp.db, Concept.db or a DBName file goes through this
        /// connection. All three constructors fill it, and Dispose is the only member that releases
        /// it.
        /// </summary>
        public Connection MainConnection;
        const string LogPath = "Error.html";
        /// <summary>
        /// Holds the connection-string name handed to the Connection constructor. The parameterless
        /// constructor sets it to ConnectionString.
        /// </summary>
        public string _CsName = "";
        /// <summary>
        /// Uses the name ConnectionString and passes false as the Connection's first argument, the
        /// same false that the single-string overload passes.
        /// </summary>
        public valdaZa()
        {
            MainConnection = new Connection(false, "ConnectionString");
            _CsName = "ConnectionString";
        }

        public valdaZa(string CsName)
        {
            MainConnection = new Connection(false, CsName);
            _CsName = CsName;
        }
        /// <summary>
        /// This is the only overload that lets the caller choose the first Connection argument; the
        /// other two constructors always pass false. The class does not store the flag, so its
        /// effect lies entirely inside Connection.
        /// </summary>
        public valdaZa(bool CommitRequired, string CsName)
        {
            MainConnection = new Connection(CommitRequired, CsName);
            _CsName = CsName;
        }

        /// <summary>
        /// Releases MainConnection only. The connections that methods create for BackUp.db and the
        /// other files are separate objects that this call does not reach. The class does not
        /// declare IDisposable, so a using statement will not accept an instance, and callers must
        /// call this method themselves.
        /// </summary>
        public void Dispose()
        {
            MainConnection.Dispose();
        }

        /// <summary>
        /// Brings the MainConnection schema in line with the column catalogue held in the
        /// MasterTable of Concept.db. The catalogue is grouped by table name. For each table its
        /// catalogue rows are fetched, then sqlite_master on MainConnection decides whether
        /// CreateTableIndexing builds the table from scratch or AlterTableIndexing adds only the
        /// columns it lacks. It returns true whenever the loop finishes; any failure inside
        /// surfaces as an exception, not as a false result.
        /// </summary>
        public bool LiteIndexing(List<ColumnEntry> ObjE)
        {
            List<ColumnEntry> Obj = new List<ColumnEntry>();
            string Qry = "";
            // The catalogue file sits in the Data folder under the application base directory,
            // independent of the connection-string name given to the constructor, so every
            // instance reads the same catalogue.
            string connStr = "Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "Data\\Concept.db;Version=3;Password=<sqlite-password>";
            Connection Cs1 = new Connection(connStr);
            Qry = "select Distinct TABLE_NAME from MasterTable";

            DataRow[] dr = CallDb.ExecuteMultipleRows(Cs1, Qry);
            string TableName = "";
            string ColumnName = "";
            string DataType = "";
            int Length = 0;
            int Precision = 0;
            int Scale = 0;
            bool InIdentity = false;
            bool InPK = false;
            string _PrevTableName = "";
            int SrNo = 0;
            string EXTRA = "";
            string TMName = "";
            foreach (DataRow drw in dr)
            {
                TableName = drw["TABLE_NAME"].ToString();
                TMName = TableName;
                Obj.Clear();
                Obj.Add(new ColumnEntry("TableName", TableName));
                Qry = "Select * from MasterTable where TABLE_NAME=@TableName";
                // The column rows are fetched before the skip test below, so even a skipped table
                // costs one catalogue query. Obj holds a single entry named TableName, which fills
                // the @TableName placeholder both here and in the sqlite_master count.
                DataRow[] dr1 = CallDb.ExecuteMultipleRows(Cs1, Qry, Obj);
                int Exist = 0;
                // Tables whose names begin with T0 are left untouched, except the two listed.
                // StartsWith is case-sensitive here: T005X is skipped, T011TRIP is processed, and
                // t005x with a lower-case t is processed too.
                if (TableName.StartsWith("T0") && !(TableName.In("T011LRBOOK", "T011TRIP")))
                {
                    continue;
                }
                // sqlite_master keeps one row per schema object, so filtering on type table and
                // the name yields 1 when the table exists and 0 otherwise. Obj still holds the
                // TableName entry from the catalogue query and is reused for this binding.
                Qry = "SELECT count(*) as Total FROM sqlite_master where type='table'  and name=@TableName";
                Exist = Extensions.ToInt(CallDb.ExecuteScaler(MainConnection, Qry, Obj));
                if (Exist == 0)
                    CreateTableIndexing(TableName, dr1);
                else
                    AlterTableIndexing(TMName, dr1);
            }
            // Cs1 is released only after every table has been handled. MainConnection stays open
            // for the caller.
            Cs1.Dispose();
            return true;
            }

        /// <summary>
        /// Turns the catalogue rows for one table into a single CREATE TABLE statement and runs it
        /// on MainConnection. It appends a text line to eLog.db at the start, on success and on
        /// failure. Each row's DATA_TYPE passes through a small translation so that catalogue types
        /// read as SQLite declarations, and the identity, primary-key and varchar flags add clauses
        /// after the type. Column order follows the row order of ColumnList.
        /// </summary>
        private void CreateTableIndexing(string TableName, DataRow[] ColumnList)
        {
            string strSql = "";
            string ColumnName = "";
            string DataType = "";
            int Length = 0;
            int Precision = 0;
            int Scale = 0;
            bool InIdentity = false;
            bool InPK = false;
            int SrNo = 0;
            bool HasVarChar = false;
            string Column1 = "";
            int LineNo = 0;

            strSql = " CREATE TABLE [" + TableName + "] ( ";
            foreach (DataRow drr in ColumnList)
            {
                HasVarChar = false;
                ColumnName = drr["COLUMN_NAME"].ToString();
                DataType = drr["DATA_TYPE"].ToString();
                Length = Extensions.ToInt(drr["CHARACTER_MAXIMUM_LENGTH"]);
                Precision = Extensions.ToInt(drr["NUMERIC_PRECISION"]);
                Scale = Extensions.ToInt(drr["NUMERIC_SCALE"]);
                InIdentity = Extensions.ToBool(drr["IsIdentity"]);
                InPK = Extensions.ToBool(drr["IsPrimaryKey"]);
                // SQLite accepts AUTOINCREMENT only on a column declared INTEGER PRIMARY KEY. An
                // int identity column must therefore become integer for the clauses added below to
                // be accepted.
                if (DataType == "int")
                    DataType = "integer";
                // Identity implies primary key. AUTOINCREMENT is rejected unless the same column
                // is also the primary key, so this flag is forced on before the clauses are
                // appended.
                if (InIdentity)
                    InPK = true;
                // SrNo counts the columns already written, so the separator goes before every
                // column except the first.
                if (SrNo > 0)
                    strSql += ", ";
                if (DataType == "varchar")
                {
                    // A length of -1 in the catalogue becomes a fixed 8000. varchar with -1 is
                    // declared varchar(8000), while varchar with 50 stays varchar(50).
                    if (Length == -1)
                        Length = 8000;
                    DataType = "varchar(" + Length.ToString() + ")";
                    HasVarChar = true;
                }
                if (DataType == "decimal")
                    DataType = "numeric";

                Column1 = "[" + ColumnName + "] " + DataType;
                // Every flagged column gets its own PRIMARY KEY clause. The statement is accepted
                // only when the catalogue marks at most one column of the table as primary key,
                // counting identity columns; SQLite rejects a second one.
                if (InPK)
                {
                    Column1 += " PRIMARY KEY";
                }
                if (InIdentity)
                {
                    Column1 += " AUTOINCREMENT NOT NULL";
                }
                
                // Text columns compare ASCII letters without regard to case. HasVarChar is reset
                // at the top of each iteration, so this clause never carries over to the next
                // column.
                if (HasVarChar)
                    Column1 += " COLLATE NOCASE";

                strSql += Column1;
                SrNo++;
            }
            // Example: rows Id int identity, Name varchar -1 and Amt decimal give ' CREATE TABLE
            // [X] ( [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL, [Name] varchar(8000) COLLATE
            // NOCASE, [Amt] numeric )'. An empty ColumnList leaves only the parentheses, which
            // SQLite refuses, and control passes to the catch below.
            strSql += " )";
            string stt = strSql;
            try
            {
                // eLog.db is a relative path, so the log is written in the process's current
                // directory, not necessarily beside the Data folder. AppendText creates the file
                // on first use, and the file holds plain text lines despite its .db extension.
                using (StreamWriter sw = File.AppendText("eLog.db"))
                {
                    sw.WriteLine("Creating Table :" + TableName);
                }
                CallDb.ExecuteNonQuery(MainConnection, strSql);
                using (StreamWriter sw = File.AppendText("eLog.db"))
                {
                    sw.WriteLine("Created Table Table :" + TableName);
                }
            }
            catch
            {
                // Any failure in the try block lands here, including a failure of the first log
                // write, so a logging problem is also reported as a table-creation error.
                using (StreamWriter sw = File.AppendText("eLog.db"))
                {
                    sw.WriteLine("Error In Creating Table :" + TableName + "  Query : " + strSql);
                }
                // The caller receives a plain Exception whose message repeats the logged line: the
                // table name and the full SQL text.
                throw new Exception("Error In Creating Table :" + TableName + "  Query : " + strSql);
            }
        }

        /// <summary>
        /// Adds to an existing table the catalogue columns it does not yet have, running one ALTER
        /// TABLE statement per missing column. Existing columns are never changed or dropped, even
        /// when their catalogue type differs.
        /// </summary>
        private void AlterTableIndexing(string TableName, DataRow[] ColumnList)
        {
            string Qry = "";
            string ColumnName = "";
            string DataType = "";
            int Length = 0;
            int Precision = 0;
            int Scale = 0;
            bool InIdentity = false;
            bool InPK = false;
            int SrNo = 0;

            Qry = "pragma table_info('" + TableName + "')";
            DataRow[] drAll = CallDb.ExecuteMultipleRows(MainConnection, Qry);
            int cnt = 0;
            bool HasVarChar = false;
            foreach (DataRow drr in ColumnList)
            {
                ColumnName = drr["COLUMN_NAME"].ToString();
                
                // The match lowercases both sides: a catalogue entry StudentName finds an existing
                // studentname column and is skipped. drAll is not refreshed, so a column listed
                // twice in the catalogue is added by the first pass and tried again by the second,
                // which SQLite refuses as a duplicate column.
                cnt = (from oo in drAll where oo["name"].ToString().ToLower() == ColumnName.ToLower() select oo).Count();
                if (cnt == 0)
                {
                    DataType = drr["DATA_TYPE"].ToString();
                    Length = Extensions.ToInt(drr["CHARACTER_MAXIMUM_LENGTH"]);
                    Precision = Extensions.ToInt(drr["NUMERIC_PRECISION"]);
                    Scale = Extensions.ToInt(drr["NUMERIC_SCALE"]);
                    InIdentity = Extensions.ToBool(drr["IsIdentity"]);
                    InPK = Extensions.ToBool(drr["IsPrimaryKey"]);
                    if (DataType == "int")
                        DataType = "integer";
                    if (InIdentity)
                        InPK = true;
                    if (SrNo > 0)
                        Qry += ", ";
                    if (DataType == "varchar")
                    {
                        if (Length == -1)
                            Length = 8000;
                        DataType = "varchar(" + Length.ToString() + ")";
                        HasVarChar = true;
                    }
                    if (DataType == "decimal")
                        DataType = "numeric";

                    if (HasVarChar)
                        Qry += " COLLATE NOCASE";
                    
                    // The statement is built from the table name, the column name and the
                    // translated type alone, for example 'Alter table [T]  add [Note]
                    // varchar(8000)'. SQLite's ADD COLUMN places the new column at the end of the
                    // table.
                    Qry = "Alter table [" + TableName + "]  add [" + ColumnName + "] " + DataType;
                    CallDb.ExecuteNonQuery(MainConnection, Qry);
                }
            }
        }

        /// <summary>
        /// Writes one standard's subjects, chapters and imported questions into a separate database
        /// file named by DBName in the Data folder. The target must already contain MasterTable,
        /// which is dropped. It must not yet contain the three tables created next, since neither
        /// statement is conditional. Rows are read from MainConnection by StandardId and inserted
        /// one at a time with their source ids. The method returns 0 on success.
        /// </summary>
        public int SaveStandardDB(List<ColumnEntry> ObjE)
        {
            try
            {
                string DBName = Extensions.ToStringE(Extensions.ColumnValue(ObjE, "DBName", ""));
                int StandardId = Extensions.ToInt(Extensions.ColumnValue(ObjE, "StandardId", 0));
                List<ColumnEntry> Obj = new List<ColumnEntry>();
                string Qry = "";
                Connection Cs1 = new Connection("Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "Data\\" + DBName + ";Version=3;PRAGMA cache_size=200000; PRAGMA page_size=65536;PRAGMA synchronous=off;Password=<sqlite-password>");
                Qry = "drop  table MasterTable";
                CallDb.ExecuteNonQuery(Cs1, Qry, Obj);
                // The three CREATE statements declare exactly the columns that the copy loops
                // below fill, in the same order as each insert list.
                Qry = "CREATE TABLE `ImportQuestionMaster` (`QuestionId`	integer NOT NULL PRIMARY KEY AUTOINCREMENT,`StandardId`	integer,`SubjectId`	integer,`ChapterId`	integer,`Question`	nvarchar,`AnsA`	nvarchar,`AnsB`	nvarchar,`AnsC`	nvarchar,`AnsD`	nvarchar,`AnsE`	nvarchar,`QueNo` integer,`AnsF`	nvarchar,`AnsG`	nvarchar,`AnsH`	nvarchar,`PostDate`	datetime);";
                CallDb.ExecuteNonQuery(Cs1, Qry, Obj);
                Qry = "CREATE TABLE `SubjectMaster` (`SubjectId` integer NOT NULL PRIMARY KEY AUTOINCREMENT,`SubjectName` nvarchar,`StandardId` integer,`OrderNo` integer,`IsActive` bit,`ImagePath` varchar(8000),`TopicFolder` nvarchar,`Detail`	nvarchar,`PWKey` varchar(250),`LanguageName` varchar(50),`SubjectCode` varchar(50));";
                CallDb.ExecuteNonQuery(Cs1, Qry, Obj);
                Qry = "CREATE TABLE `ChapterMaster` (`ChapterId` integer NOT NULL PRIMARY KEY AUTOINCREMENT,`ChapterName` nvarchar,`SubjectId` integer,`StandardId` integer,`OrderNo`	integer, `IsActive`	bit,`ChapterCode` nvarchar);";
                CallDb.ExecuteNonQuery(Cs1, Qry, Obj);
                // StandardId has already been reduced to an int, so the filter text is a plain
                // number. A missing StandardId falls back to the default 0, which copies only rows
                // stored with StandardId 0.
                DataSet ds = CallDb.ExecuteDataSet(MainConnection, "Select * from ImportQuestionMaster Where StandardId = " + StandardId + " ");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        Qry = "insert into ImportQuestionMaster(QuestionId,StandardId,SubjectId,ChapterId,Question,AnsA,AnsB,AnsC,AnsD,AnsE,QueNo,AnsF,AnsG,AnsH,PostDate)  values(@QuestionId,@StandardId,@SubjectId,@ChapterId,@Question,@AnsA,@AnsB,@AnsC,@AnsD,@AnsE,@QueNo,@AnsF,@AnsG,@AnsH,@PostDate)";
                        Obj.Clear();
                        // QuestionId is inserted explicitly, so the copy keeps the source ids
                        // instead of taking fresh AUTOINCREMENT values. The SubjectId and
                        // ChapterId stored in each question therefore still match the subject and
                        // chapter rows copied below with their own source ids.
                        Obj.Add(new ColumnEntry("QuestionId", Extensions.ToStringE(ds.Tables[0].Rows[i]["QuestionId"]), EntityDataType.String));
                        Obj.Add(new ColumnEntry("StandardId", Extensions.ToStringE(ds.Tables[0].Rows[i]["StandardId"]), EntityDataType.String));
                        Obj.Add(new ColumnEntry("SubjectId", Extensions.ToInt(ds.Tables[0].Rows[i]["SubjectId"]), EntityDataType.String));
                        Obj.Add(new ColumnEntry("ChapterId", Extensions.ToInt(ds.Tables[0].Rows[i]["ChapterId"]), EntityDataType.String));
                        Obj.Add(new ColumnEntry("Question", Extensions.ToStringE(ds.Tables[0].Rows[i]["Question"]), EntityDataType.Number));
                        Obj.Add(new ColumnEntry("AnsA", Extensions.ToStringE(ds.Tables[0].Rows[i]["AnsA"]), EntityDataType.Number));
                        Obj.Add(new ColumnEntry("AnsB", Extensions.ToStringE(ds.Tables[0].Rows[i]["AnsB"]), EntityDataType.Number));
                        Obj.Add(new ColumnEntry("AnsC", Extensions.ToStringE(ds.Tables[0].Rows[i]["AnsC"]), EntityDataType.Number));
                        Obj.Add(new ColumnEntry("AnsD", Extensions.ToStringE(ds.Tables[0].Rows[i]["AnsD"]), EntityDataType.Number));
                        Obj.Add(new ColumnEntry("AnsE", Extensions.ToStringE(ds.Tables[0].Rows[i]["AnsE"]), EntityDataType.Number));
                        Obj.Add(new ColumnEntry("QueNo", Extensions.ToInt(ds.Tables[0].Rows[i]["QueNo"]), EntityDataType.String));
                        Obj.Add(new ColumnEntry("AnsF", Extensions.ToStringE(ds.Tables[0].Rows[i]["AnsF"]), EntityDataType.Number));
                        Obj.Add(new ColumnEntry("AnsG", Extensions.ToStringE(ds.Tables[0].Rows[i]["AnsG"]), EntityDataType.Number));
                        Obj.Add(new ColumnEntry("AnsH", Extensions.ToStringE(ds.Tables[0].Rows[i]["AnsH"]), EntityDataType.Number));
                        // PostDate is not copied. Every exported question is stamped with the
                        // local time at which its row is written.
                        Obj.Add(new ColumnEntry("PostDate", DateTime.Now, EntityDataType.Date));
                        CallDb.ExecuteNonQuery(Cs1, Qry, Obj);
                    }
                }
                ds = CallDb.ExecuteDataSet(MainConnection, "Select * from SubjectMaster Where StandardId = " + StandardId + " ");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        Qry = "insert into SubjectMaster(SubjectId,SubjectName,StandardId,OrderNo,IsActive,ImagePath,TopicFolder,Detail,PWKey,LanguageName,SubjectCode)  values(@SubjectId,@SubjectName,@StandardId,@OrderNo,@IsActive,@ImagePath,@TopicFolder,@Detail,@PWKey,@LanguageName,@SubjectCode)";
                        Obj.Clear();
                        Obj.Add(new ColumnEntry("SubjectId", Extensions.ToStringE(ds.Tables[0].Rows[i]["SubjectId"]), EntityDataType.String));
                        Obj.Add(new ColumnEntry("SubjectName", Extensions.ToStringE(ds.Tables[0].Rows[i]["SubjectName"]), EntityDataType.Number));
                        Obj.Add(new ColumnEntry("StandardId", Extensions.ToInt(ds.Tables[0].Rows[i]["StandardId"]), EntityDataType.String));
                        Obj.Add(new ColumnEntry("OrderNo", Extensions.ToInt(ds.Tables[0].Rows[i]["OrderNo"]), EntityDataType.String));
                        Obj.Add(new ColumnEntry("IsActive", Extensions.ToBool(ds.Tables[0].Rows[i]["IsActive"]), EntityDataType.Bool));
                        Obj.Add(new ColumnEntry("ImagePath", Extensions.ToStringE(ds.Tables[0].Rows[i]["ImagePath"]), EntityDataType.Number));
                        Obj.Add(new ColumnEntry("TopicFolder", Extensions.ToStringE(ds.Tables[0].Rows[i]["TopicFolder"]), EntityDataType.Number));
                        Obj.Add(new ColumnEntry("Detail", Extensions.ToStringE(ds.Tables[0].Rows[i]["Detail"]), EntityDataType.Number));
                        Obj.Add(new ColumnEntry("PWKey", Extensions.ToStringE(ds.Tables[0].Rows[i]["PWKey"]), EntityDataType.Number));
                        Obj.Add(new ColumnEntry("LanguageName", Extensions.ToStringE(ds.Tables[0].Rows[i]["LanguageName"]), EntityDataType.Number));
                        Obj.Add(new ColumnEntry("SubjectCode", Extensions.ToStringE(ds.Tables[0].Rows[i]["SubjectCode"]), EntityDataType.Number));
                        CallDb.ExecuteNonQuery(Cs1, Qry, Obj);
                    }
                }
                ds = CallDb.ExecuteDataSet(MainConnection, "Select * from ChapterMaster Where StandardId = " + StandardId + " ");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        Qry = "insert into ChapterMaster(ChapterId,ChapterName,SubjectId,StandardId,OrderNo,IsActive,ChapterCode)  values(@ChapterId,@ChapterName,@SubjectId,@StandardId,@OrderNo,@IsActive,@ChapterCode)";
                        Obj.Clear();
                        Obj.Add(new ColumnEntry("ChapterId", Extensions.ToStringE(ds.Tables[0].Rows[i]["ChapterId"]), EntityDataType.String));
                        Obj.Add(new ColumnEntry("ChapterName", Extensions.ToStringE(ds.Tables[0].Rows[i]["ChapterName"]), EntityDataType.Number));
                        Obj.Add(new ColumnEntry("SubjectId", Extensions.ToInt(ds.Tables[0].Rows[i]["SubjectId"]), EntityDataType.String));
                        Obj.Add(new ColumnEntry("StandardId", Extensions.ToInt(ds.Tables[0].Rows[i]["StandardId"]), EntityDataType.String));
                        Obj.Add(new ColumnEntry("OrderNo", Extensions.ToInt(ds.Tables[0].Rows[i]["OrderNo"]), EntityDataType.String));
                        Obj.Add(new ColumnEntry("IsActive", Extensions.ToBool(ds.Tables[0].Rows[i]["IsActive"]), EntityDataType.Bool));
                        Obj.Add(new ColumnEntry("ChapterCode", Extensions.ToStringE(ds.Tables[0].Rows[i]["ChapterCode"]), EntityDataType.Number));
                        CallDb.ExecuteNonQuery(Cs1, Qry, Obj);
                    }
                }
                // Commit is called once, after all three tables are filled. An exception before
                // this point skips both Commit and Dispose on Cs1.
                Cs1.Commit();
                Cs1.Dispose();
                return 0;
            }
            catch (Exception Ex)
            {
                // ErrorReporter formats the incoming list with the method name and the exception,
                // and passes the result to SendMailForError; the same exception object is then
                // thrown again. throw Ex restarts the stack trace at this line, so callers see
                // this method as the origin.
                ErrorReporter.SendMailForError(ErrorReporter.DataDetails(ObjE, "SaveStandardDB", Ex));
                throw Ex;
            }
        }

        /// <summary>
        /// Upserts one row into a BackUp.db table chosen by the TableName entry. Each case deletes
        /// any row that carries the incoming key and then inserts the full row with that key, so
        /// saving the same record twice leaves one row. The whole incoming list is bound to the
        /// insert, so each placeholder is filled from the entry of the same name.
        /// </summary>
        public int SaveData(List<ColumnEntry> ObjE)
        {
            try
            {
                Connection Cs = new Connection("Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "Data\\BackUp.db;Version=3;PRAGMA cache_size=200000; PRAGMA page_size=65536;PRAGMA synchronous=off;Password=<sqlite-password>");
                string TableName = Extensions.ToStringE(Extensions.ColumnValue(ObjE, "TableName", ""));
                List<ColumnEntry> Obj = new List<ColumnEntry>();
                string Qry = "";
                // Only the six names below are recognised, and the match is case-sensitive. For
                // any other TableName no delete runs, and Qry is still empty when it reaches
                // ExecuteNonQuery.
                switch (TableName)
                { 
                    case "PaperMaster":
                        Obj.Clear();
                        // The key passes through ToInt before binding, so a PaperId of "12"
                        // deletes row 12. The insert afterwards binds the PaperId entry from ObjE
                        // as given.
                        Obj.Add(new ColumnEntry("PaperId", Extensions.ToInt(Extensions.ColumnValue(ObjE, "PaperId")), EntityDataType.String));
                        Qry = "Delete from PaperMaster Where PaperId = @PaperId";
                        // The delete and the insert are separate statements, and nothing in this
                        // method groups them. If the insert fails after the delete has succeeded,
                        // the old row is not restored here.
                        CallDb.ExecuteNonQuery(Cs, Qry, Obj);
                        Qry = " insert into PaperMaster(PaperId,PaperDate, LanguageName, StandardId, SubjectId, ChapterId,QuestionPaper,WithAnswer)  values(@PaperId,@PaperDate, @LanguageName, @StandardId, @SubjectId, @ChapterId,@QuestionPaper,@WithAnswer)";
                        break;
                    case "TemplateMaster":
                        Obj.Clear();
                        Obj.Add(new ColumnEntry("TemplateId", Extensions.ToInt(Extensions.ColumnValue(ObjE, "TemplateId")), EntityDataType.String));
                        Qry = "Delete from TemplateMaster Where TemplateId = @TemplateId";
                        CallDb.ExecuteNonQuery(Cs, Qry, Obj);
                        Qry = " insert into TemplateMaster(TemplateId, TemplateName, ETemplateName, TotalMarks, TotalQuestion, IsActive, StandardId,SubjectId, ChapterId)  values(@TemplateId, @TemplateName, @ETemplateName, @TotalMarks, @TotalQuestion, @IsActive, @StandardId, @SubjectId, @ChapterId)	";
                        break;
                    case "TemplateITMMst":
                        Obj.Clear();
                        Obj.Add(new ColumnEntry("Uniq_ID", Extensions.ToInt(Extensions.ColumnValue(ObjE, "Uniq_ID")), EntityDataType.String));
                        Qry = "Delete from TemplateITMMst Where Uniq_ID = @Uniq_ID";
                        CallDb.ExecuteNonQuery(Cs, Qry, Obj);
                        Qry = " insert into TemplateITMMst(Uniq_ID, TemplateId, QuestionNo, SubQuestionNo, SubjectId, StandardId, QTypeId, Marks, QSrno, NoOfQuestion, AvailableQs, TotalQS, ITMTotalMarks, OptinalQS)  values(@Uniq_ID, @TemplateId, @QuestionNo, @SubQuestionNo, @SubjectId, @StandardId, @QTypeId, @Marks, @QSrno, @NoOfQuestion, @AvailableQs, @TotalQS, @ITMTotalMarks, @OptinalQS)	";
                        break;
                    case "AnalysisMaster":
                        Obj.Clear();
                        Obj.Add(new ColumnEntry("AnalysisId", Extensions.ToInt(Extensions.ColumnValue(ObjE, "AnalysisId")), EntityDataType.String));
                        Qry = "Delete from AnalysisMaster Where AnalysisId = @AnalysisId";
                        CallDb.ExecuteNonQuery(Cs, Qry, Obj);
                        Qry = " insert into AnalysisMaster(AnalysisId, PageName, StandardId, SubjectId, ChapterId, TopicId, PostDate, ExamName, Duration)  values(@AnalysisId, @PageName, @StandardId, @SubjectId, @ChapterId, @TopicId, @PostDate, @ExamName, @Duration)\t";
                        break;
                    case "ResultMaster":
                        Obj.Clear();
                        Obj.Add(new ColumnEntry("ResultId", Extensions.ToInt(Extensions.ColumnValue(ObjE, "ResultId")), EntityDataType.String));
                        Qry = "Delete from ResultMaster Where ResultId = @ResultId";
                        CallDb.ExecuteNonQuery(Cs, Qry, Obj);
                        Qry = " insert into ResultMaster(ResultId,SubjectId, ChapterId, NRChapterId, TotalQue, AttemptedQue, SkippedQue, WrongAns, RightAns, TotalMarks, GainedMarks, PostDate, ExamName, CorrectAnsMarks, InCorrectAnsMarks, Duration, StandardId)  values(@ResultId ,@SubjectId, @ChapterId, @NRChapterId, @TotalQue, @AttemptedQue, @SkippedQue, @WrongAns, @RightAns, @TotalMarks, @GainedMarks, @PostDate, @ExamName, @CorrectAnsMarks, @InCorrectAnsMarks, @Duration, @StandardId)\t";
                        break;
                    case "DetailResultMaster":
                        Obj.Clear();
                        Obj.Add(new ColumnEntry("Id", Extensions.ToInt(Extensions.ColumnValue(ObjE, "Id")), EntityDataType.String));
                        Qry = "Delete from DetailResultMaster Where Id = @Id";
                        CallDb.ExecuteNonQuery(Cs, Qry, Obj);
                        Qry = " insert into DetailResultMaster (Id,ResultId,StandardId,SubjectId,NChapterId, QueNo,Question,AnsA, AnsB,AnsC,AnsD,AnsPosition, AnsPosA,AnsPosB,AnsPosC,AnsPosD, GivenAns,Answer,PostDate)  values (@Id,@ResultId,@StandardId,@SubjectId,@NChapterId,@QueNo,@Question,@AnsA,@AnsB,@AnsC,@AnsD,@AnsPosition,@AnsPosA,@AnsPosB,@AnsPosC,@AnsPosD,@GivenAns,@Answer,@PostDate)\t";
                        break;
                }
                // Obj is rebuilt from the caller's full list, so the insert sees every field,
                // including the key used by the delete above and the TableName routing entry
                // itself.
                Obj.Clear();
                Obj.AddRange(ObjE);
                CallDb.ExecuteNonQuery(Cs, Qry, Obj);
                return 0;
            }
            catch (Exception Ex)
            {
                // The report label includes the table name, so a failure is attributed to the
                // table being saved. The exception is then thrown again to the caller.
                ErrorReporter.SendMailForError(ErrorReporter.DataDetails(ObjE, "SaveData Table : " + Extensions.ToStringE(Extensions.ColumnValue(ObjE, "TableName", "")), Ex));
                throw Ex;
            }
        }

        /// <summary>
        /// Saves one PaperMaster row in BackUp.db. It inserts when PaperId is missing or 0 and
        /// updates the row with that id otherwise. Only seven known fields are copied from the
        /// incoming list, so other entries never reach the statement. It returns 0 either way; a
        /// newly assigned PaperId is not returned.
        /// </summary>
        public int SavePaperMaster(List<ColumnEntry> ObjE)
        {
            try
            {
                Connection Cs = new Connection("Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "Data\\BackUp.db;Version=3;PRAGMA cache_size=200000; PRAGMA page_size=65536;PRAGMA synchronous=off;Password=<sqlite-password>");
                List<ColumnEntry> Obj = new List<ColumnEntry>();
                string Qry = "";
                Obj.Clear();
                // PaperId is not in this list. The update branch adds it below, and the insert has
                // no PaperId placeholder, so the table assigns the id.
                Obj.AddRange(ObjE.Where(a => (a.ColumnName.In("PaperDate", "LanguageName", "StandardId", "SubjectId", "ChapterId", "QuestionPaper", "WithAnswer"))));
                // Example: PaperId absent or "0" gives 0 and an insert, while PaperId 7 gives the
                // update with WHERE PaperId = 7. SaveData's PaperMaster case, by contrast, always
                // writes the caller's PaperId.
                if (Extensions.ToInt(Extensions.ColumnValue(ObjE, "PaperId", 0)) == 0)
                {
                    Qry = " insert into PaperMaster(PaperDate, LanguageName, StandardId, SubjectId, ChapterId,QuestionPaper,WithAnswer)  values(@PaperDate, @LanguageName, @StandardId, @SubjectId, @ChapterId,@QuestionPaper,@WithAnswer)";
                }
                else
                {
                    Qry = " Update PaperMaster set PaperDate = @PaperDate, LanguageName = @LanguageName,  StandardId = @StandardId, SubjectId = @SubjectId, ChapterId = @ChapterId,QuestionPaper = @QuestionPaper,  WithAnswer = @WithAnswer Where PaperId = @PaperId";
                    Obj.Add(new ColumnEntry("PaperId", Extensions.ToInt(Extensions.ColumnValue(ObjE, "PaperId", 0)), EntityDataType.String));
                }
                CallDb.ExecuteNonQuery(Cs, Qry, Obj);
                return 0;
            }
            catch (Exception Ex)
            {
                ErrorReporter.SendMailForError(ErrorReporter.DataDetails(ObjE, "SavePaperMaster", Ex));
                throw Ex;
            }
        }

        /// <summary>
        /// Appends one AnalysisMaster row to BackUp.db. There is no update path, so every call adds
        /// a row and the table assigns its id. The eleven listed fields are the only ones bound.
        /// </summary>
        public int SaveAnalysisMaster(List<ColumnEntry> ObjE)
        {
            try
            {
                Connection Cs = new Connection("Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "Data\\BackUp.db;Version=3;PRAGMA cache_size=200000; PRAGMA page_size=65536;PRAGMA synchronous=off;Password=<sqlite-password>");
                List<ColumnEntry> Obj = new List<ColumnEntry>();
                string Qry = "";
                Obj.Clear();
                // The page value arrives under the key PgName and is bound to the PageName column,
                // so an entry literally named PageName in the list is ignored here. ExecuteGrid's
                // AssessmentList later filters these rows on PageName = 'Assessment'.
                Obj.AddRange(ObjE.Where(a => (a.ColumnName.In("PgName", "StandardId", "SubjectId", "ChapterId", "TopicId", "PostDate", "Duration", "StandardName", "SubjectName", "ChapterName", "TopicName"))));
                Qry = " insert into AnalysisMaster(PageName, StandardId,SubjectId,ChapterId,TopicId,PostDate,Duration,StandardName,SubjectName,ChapterName,TopicName)  values(@PgName,@StandardId,@SubjectId,@ChapterId,@TopicId,@PostDate,@Duration,@StandardName,@SubjectName,@ChapterName,@TopicName)";
                CallDb.ExecuteNonQuery(Cs, Qry, Obj);
                return 0;
            }
            catch (Exception Ex)
            {
                ErrorReporter.SendMailForError(ErrorReporter.DataDetails(ObjE, "SaveAnalysisMaster", Ex));
                throw Ex;
            }
        }

        /// <summary>
        /// Runs one of a fixed set of read queries against BackUp.db, chosen by PageName. The
        /// incoming list is bound unchanged, so the caller supplies ResultId, QTypeId or TemplateId
        /// entries under those exact names.
        /// </summary>
        public DataSet ExecuteData(List<ColumnEntry> ObjE)
        {
            Connection Cs = new Connection("Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "Data\\BackUp.db;Version=3;PRAGMA cache_size=200000; PRAGMA page_size=65536;PRAGMA synchronous=off;Password=<sqlite-password>");
            string PageName = Extensions.ColumnValue(ObjE, "PageName", "").ToString();
            int ResultId = Extensions.ToInt(Extensions.ColumnValue(ObjE, "Id", "0"));
            string Qry = "";
            // PageName is matched case-sensitively. An unknown name leaves Qry empty when it
            // reaches ExecuteDataSet.
            switch (PageName)
            {
                case "GetMaxResultId":
                    // MAX over an empty ResultMaster gives one row whose ResultID is NULL, not an
                    // empty result. Read after SaveResult, it gives the highest id stored, which
                    // is the new row only if no other row has been written in between.
                    Qry = "Select MAX(ResultId) as ResultID from ResultMaster";
                    break;
                case "DetailResult":
                    Qry = " Select * from DetailResultMaster  Where DetailResultMaster.ResultId =  @ResultId ";
                    break;
                case "SelectTemplateMaster":
                    Qry = "SELECT * from TemplateMaster ";
                    break;
                case "GetTemplateITMData":
                    Qry = "Select * from  TemplateITMMst   Where QTypeId = @QTypeId  and TemplateId = @TemplateId  ";
                    break;
                case "GetTemplateData":
                    Qry = "Select  * from TemplateMaster  Where TemplateMaster.TemplateId = @TemplateId";
                    break;
                case "GetTemplateITM":
                    Qry = "Select * from  TemplateITMMst   Where  TemplateId = @TemplateId  ";
                    break;
            }
            return CallDb.ExecuteDataSet(Cs, Qry, ObjE);
        }

        /// <summary>
        /// Appends one answer-level row to DetailResultMaster in BackUp.db, binding the caller's
        /// list unfiltered. The statement names no Id column, so the table assigns it; SaveData's
        /// DetailResultMaster case is the path that writes a caller-chosen Id.
        /// </summary>
        public int SaveDetailResult(List<ColumnEntry> ObjE)
        {
            try
            {
                Connection Cs = new Connection("Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "Data\\BackUp.db;Version=3;PRAGMA cache_size=200000; PRAGMA page_size=65536;PRAGMA synchronous=off;Password=<sqlite-password>");
                List<ColumnEntry> Obj = new List<ColumnEntry>();
                string Qry = "";
                Obj.Clear();
                Obj.AddRange(ObjE);
                Qry = " insert into DetailResultMaster (ResultId,StandardId,SubjectId,NChapterId, QueNo,Question,AnsA, AnsB,AnsC,AnsD,AnsPosition, AnsPosA,AnsPosB,AnsPosC,AnsPosD, GivenAns,Answer,PostDate,StandardName,SubjectName,ChapterName)  values (@ResultId,@StandardId,@SubjectId,@NChapterId,@QueNo,@Question,@AnsA,@AnsB,@AnsC,@AnsD,@AnsPosition,@AnsPosA,@AnsPosB,@AnsPosC,@AnsPosD,@GivenAns,@Answer,@PostDate,@StandardName,@SubjectName,@ChapterName)	";

                CallDb.ExecuteNonQuery(Cs, Qry, Obj);
                return 0;
            }
            catch (Exception Ex)
            {
                ErrorReporter.SendMailForError(ErrorReporter.DataDetails(ObjE, "SaveDetailResult", Ex));
                throw Ex;
            }
        }

        /// <summary>
        /// Appends a ResultMaster row to BackUp.db from nineteen whitelisted fields. ResultId is
        /// not among them, so the table assigns it, and the new id is not returned. The
        /// GetMaxResultId case in ExecuteData and in ExecuteRow reads the largest ResultId from the
        /// same file.
        /// </summary>
        public int SaveResult(List<ColumnEntry> ObjE)
        {
            try
            {
                Connection Cs = new Connection("Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "Data\\BackUp.db;Version=3;PRAGMA cache_size=200000; PRAGMA page_size=65536;PRAGMA synchronous=off;Password=<sqlite-password>");
                List<ColumnEntry> Obj = new List<ColumnEntry>();
                string Qry = "";
                Obj.Clear();
                Obj.AddRange(ObjE.Where(a => (a.ColumnName.In("SubjectId", "ChapterId", "NRChapterId", "TotalQue", "AttemptedQue", "SkippedQue", "WrongAns", "RightAns", "TotalMarks", "GainedMarks", "PostDate", "ExamName", "CorrectAnsMarks", "InCorrectAnsMarks", "Duration", "StandardId", "ChapterName", "SubjectName", "StandardName"))));
                Qry = " insert into ResultMaster(SubjectId, ChapterId, NRChapterId, TotalQue, AttemptedQue, SkippedQue, WrongAns, RightAns, TotalMarks, GainedMarks, PostDate, ExamName, CorrectAnsMarks, InCorrectAnsMarks, Duration, StandardId,ChapterName,SubjectName,StandardName)  values(@SubjectId, @ChapterId, @NRChapterId, @TotalQue, @AttemptedQue, @SkippedQue, @WrongAns, @RightAns, @TotalMarks, @GainedMarks, @PostDate, @ExamName, @CorrectAnsMarks, @InCorrectAnsMarks, @Duration, @StandardId,@ChapterName,@SubjectName,@StandardName)	";
                CallDb.ExecuteNonQuery(Cs, Qry, Obj);
                return 0;
            }
            catch (Exception Ex)
            {
                ErrorReporter.SendMailForError(ErrorReporter.DataDetails(ObjE, "SaveResult", Ex));
                throw Ex;
            }
        }

        /// <summary>
        /// Lists QuestionMaster rows from MainConnection, filtered by whichever of StandardId,
        /// SubjectId, ChapterId and QTypeId are given. Each filter is appended as literal text,
        /// joined with where for the first and with and for the rest.
        /// </summary>
        public DataSet GetSelectedQuestionList(List<ColumnEntry> ObjE)
        {
            int StandardId = Extensions.ToInt(Extensions.ColumnValue(ObjE, "StandardId", "0"));
            string ChapterId = Extensions.ToStringE(Extensions.ColumnValue(ObjE, "ChapterId", "0"));
            int SubjectId = Extensions.ToInt(Extensions.ColumnValue(ObjE, "SubjectId", "0"));
            int QTypeId = Extensions.ToInt(Extensions.ColumnValue(ObjE, "QTypeId", "0"));
            string Query = "";
            // An empty chk column is added to every row. The base text contains no where, so the
            // Contains tests below tell whether a filter has already been added.
            Query = " select '' as chk,* from QuestionMaster ";
            if (StandardId > 0)
                Query = Query + " where StandardId = " + StandardId;
            if (SubjectId > 0)
                if (Query.Contains("where"))
                    Query = Query + " and SubjectId = " + SubjectId;
                else
                    Query = Query + " where SubjectId = " + SubjectId;
            // ChapterId defaults to "0", which is not empty. When no ChapterId is supplied this
            // branch still runs and restricts the list to ChapterId IN ( 0 ); only an explicitly
            // empty ChapterId skips the chapter filter.
            if (Extensions.ToStringE(ChapterId) != "")
            {
                // Each comma-separated piece is trimmed and passed through ToInt before being
                // joined back, so " 4, 5" becomes "4,5" and the IN list holds only numbers.
                ChapterId = string.Join(",", ChapterId.Split(',').Select(c => Extensions.ToInt(c.Trim())));
                if (Query.Contains("where"))
                    Query = Query + " and ChapterId IN ( " + ChapterId + ")";
                else
                    Query = Query + " where ChapterId IN ( " + ChapterId + " )";
            }
            if (QTypeId > 0)
                if (Query.Contains("where"))
                    Query = Query + " and QTypeId = " + QTypeId;
                else
                    Query = Query + " where QTypeId = " + QTypeId;
            // Example: StandardId 2, SubjectId 0, ChapterId "4,5" and QTypeId 1 give ' select ''
            // as chk,* from QuestionMaster  where StandardId = 2 and ChapterId IN ( 4,5) and
            // QTypeId = 1'.
            DataSet ds = CallDb.ExecuteDataSet(MainConnection, Query, ObjE);
            return ds;
        }

        /// <summary>
        /// Builds a question paper from a saved template. Each template item names a question type
        /// and a count, and that many questions of the type are drawn at random from
        /// QuestionMaster, optionally limited to the given chapters. The picked questions are
        /// collected in a scratch table on MainConnection and read back with the standard, subject
        /// and chapter ids prefixed to every row. The table is then dropped and the DataSet is
        /// returned.
        /// </summary>
        public DataSet GetAutoGenratedPaper(List<ColumnEntry> ObjE)
        {
            int TemplateId = Extensions.ToInt(Extensions.ColumnValue(ObjE, "TemplateId", "0"));
            string ChapterId = Extensions.ColumnValue(ObjE, "ChapterId", "0").ToString();
            string Query = "";
            string StandardId = "";
            string SubjectId = "";
            List<ColumnEntry> Obj = new List<ColumnEntry>();
            // The template and its items come from ExecuteRow's TemplateMaster case, which reads
            // BackUp.db and returns one row per TemplateITMMst item joined with its question-type
            // name. The Id entry carries the template id.
            Obj.Add(new ColumnEntry("Id", TemplateId, EntityDataType.String));
            Obj.Add(new ColumnEntry("PageName", "TemplateMaster"));
            DataSet ds = ExecuteRow(Obj);

            // The scratch table's name is fixed. The create fails if a table of that name is still
            // present on MainConnection from an earlier call that did not reach the drop at the
            // end.
            Query = "create table ``#tempPaper (QuestionNo nvarchar(250),QTypeId integer,QTypeName nvarchar(MAX),NoOfQuestion integer,TotalMarks float,QuestionId integer,SQNo nvarchar(250),Question nvarchar(MAX),Answer nvarchar(MAX),SubQuestionNo nvarchar(4000),OptionalQS int) ";
            CallDb.ExecuteNonQuery(MainConnection, Query);

            // An empty ChapterId is treated like "0". After the ToInt pass, " 3 , 8" becomes "3,8"
            // and "0" stays "0", which the test inside the loop treats as no chapter filter.
            if (ChapterId == "") ChapterId = "0";
            ChapterId = string.Join(",", ChapterId.Split(',').Select(c => Extensions.ToInt(c.Trim())));
            if (ds != null)
            {
                int tds = ds.Tables[0].Rows.Count;
                for (int i = 0; i < tds; i++)
                {
                    string QTypeName = ds.Tables[0].Rows[i]["QTypeName"].ToString();
                    string QuestionNo = ds.Tables[0].Rows[i]["QuestionNo"].ToString();
                    string SubQuestionNo = ds.Tables[0].Rows[i]["SubQuestionNo"].ToString();
                    int QTypeId = Extensions.ToInt(ds.Tables[0].Rows[i]["QTypeId"]);
                    // NoOfQuestion comes from the item's TotalQS field and TotalMarks from
                    // ITMTotalMarks, the per-item values that SavePaperTemplate stores. QuestionNo
                    // and SubQuestionNo are copied as text onto each picked question.
                    int NoOfQuestion = Extensions.ToInt(ds.Tables[0].Rows[i]["TotalQS"]);
                    float TotalMarks = Extensions.ToFloatE(ds.Tables[0].Rows[i]["ITMTotalMarks"]);
                    Obj.Clear();
                    Obj.Add(new ColumnEntry("QTypeName", QTypeName, EntityDataType.Number));
                    Obj.Add(new ColumnEntry("QTypeId", QTypeId, EntityDataType.String));
                    Obj.Add(new ColumnEntry("QNo", QuestionNo, EntityDataType.Number));
                    Obj.Add(new ColumnEntry("NoOfQ", NoOfQuestion, EntityDataType.String));
                    Obj.Add(new ColumnEntry("TotalMarks", TotalMarks, EntityDataType.Float));
                    // Only a real chapter list adds the IN clause. With "0", questions of the type
                    // are drawn from the whole QuestionMaster table, across all standards and
                    // subjects.
                    if (Extensions.ToStringE(ChapterId) != "" && Extensions.ToStringE(ChapterId) != "0")
                    {
                        // Example: QTypeId 2, TotalQS 3 and ChapterId "4,5" give 'select * from
                        // QuestionMaster Where ChapterId In (4,5) and QTypeId = 2 Order By
                        // RANDOM() limit 3 '. RANDOM() makes each call pick afresh. Fewer matching
                        // rows than the limit simply return fewer, and TotalQS 0 returns none. Two
                        // items with the same type draw independently, so one question can appear
                        // under both.
                        Query = "select * from QuestionMaster Where ChapterId In (" + ChapterId + ") and QTypeId = " + QTypeId + " Order By RANDOM() limit " + NoOfQuestion + " ";
                    }
                    else
                    {
                        Query = "select * from QuestionMaster Where QTypeId = " + QTypeId + " Order By RANDOM() limit " + NoOfQuestion + " ";
                    }
                    
                    DataSet dsQuestion = CallDb.ExecuteDataSet(MainConnection, Query);
                    if (dsQuestion != null && dsQuestion.Tables[0].Rows.Count > 0)
                    {
                        int qcnt = dsQuestion.Tables[0].Rows.Count;
                        // StandardId and SubjectId are taken from the first picked question and
                        // overwritten for each item that finds questions. The values prefixed to
                        // the result therefore come from the last such item, and they stay empty
                        // when no question was picked.
                        StandardId = Extensions.ToStringE(dsQuestion.Tables[0].Rows[0]["StandardId"]);
                        SubjectId = Extensions.ToStringE(dsQuestion.Tables[0].Rows[0]["SubjectId"]);
                        // QuestionNo keeps the template's numbering, while SQNo numbers the picked
                        // questions 1, 2, 3 within the item. The question text is read from
                        // TopicName, the answer from TopicDetail and the id from TopicId.
                        for (int qc = 0; qc < qcnt; qc++)
                        {
                            string QS = dsQuestion.Tables[0].Rows[qc]["TopicName"].ToString();
                            string Ans = dsQuestion.Tables[0].Rows[qc]["TopicDetail"].ToString();
                            int QId = Extensions.ToInt(dsQuestion.Tables[0].Rows[qc]["TopicId"]);
                            Obj.Clear();
                            Obj.Add(new ColumnEntry("QTypeName", QTypeName, EntityDataType.Number));
                            Obj.Add(new ColumnEntry("QTypeId", QTypeId, EntityDataType.String));
                            Obj.Add(new ColumnEntry("QNo", QuestionNo, EntityDataType.Number));
                            Obj.Add(new ColumnEntry("NoOfQ", NoOfQuestion, EntityDataType.String));
                            Obj.Add(new ColumnEntry("SQNo", (qc + 1).ToString(), EntityDataType.Number));
                            Obj.Add(new ColumnEntry("QId", QId, EntityDataType.String));
                            Obj.Add(new ColumnEntry("Ans", Ans));
                            Obj.Add(new ColumnEntry("QS", QS));
                            Obj.Add(new ColumnEntry("SubQuestionNo", SubQuestionNo));
                            Obj.Add(new ColumnEntry("QTypeName", QTypeName, EntityDataType.Number));
                            Obj.Add(new ColumnEntry("QTypeId", QTypeId, EntityDataType.String));
                            Obj.Add(new ColumnEntry("QNo", QuestionNo, EntityDataType.Number));
                            Obj.Add(new ColumnEntry("NoOfQ", NoOfQuestion, EntityDataType.String));
                            Obj.Add(new ColumnEntry("TotalMarks", TotalMarks, EntityDataType.Float));
                            // OptionalQS comes from template item row i, not from the question, so
                            // every question drawn for one item carries the same value.
                            Obj.Add(new ColumnEntry("OptionalQS", Extensions.ToInt(ds.Tables[0].Rows[i]["OptinalQS"]), EntityDataType.String));
                            Query = "insert into ``#tempPaper (QuestionNo,QTypeId,QTypeName,NoOfQuestion,QuestionId,Question,Answer,SQNo,SubQuestionNo,TotalMarks,OptionalQS) values (@QNo,@QTypeId,@QTypeName,@NoOfQ,@QId,@QS,@Ans,@SQNo,@SubQuestionNo,@TotalMarks,@OptionalQS) ";
                            CallDb.ExecuteNonQuery(MainConnection, Query, Obj);
                        }
                    }

                }
            }
            // The three ids are placed as quoted literals ahead of the scratch table's columns, so
            // every row carries StdId, SubId and ChpId. ChpId is the normalised chapter list, for
            // example '4,5', or '0' when none was given.
            Query = "select  '" + StandardId + "' as StdId ,'" + SubjectId + "' as SubId,  '" + ChapterId  + "' as ChpId, * from ``#tempPaper";
            ds = CallDb.ExecuteDataSet(MainConnection, Query, ObjE);
            // The DataSet is filled before the drop, so the returned rows no longer depend on the
            // table.
            Query = "drop table ``#tempPaper";
            CallDb.ExecuteNonQuery(MainConnection, Query);
            return ds;
        }

        /// <summary>
        /// Deletes records chosen by the Case entry and its Id parameter. A master record on
        /// MainConnection is removed only when no dependent row refers to it; otherwise -1 is
        /// returned. Paper and template records are removed from BackUp.db, and two bulk cases
        /// clear whole tables. In all other outcomes the return value is whatever ExecuteNonQuery
        /// returned for the last statement run.
        /// </summary>
        public int DeleteMe(List<ColumnEntry> ObjE)
        {
            Connection Cs = new Connection("Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "Data\\BackUp.db;Version=3;PRAGMA cache_size=200000; PRAGMA page_size=65536;PRAGMA synchronous=off;Password=<sqlite-password>");
            string PageName = Extensions.ColumnValue(ObjE, "Case", "").ToString();
            int Id = Extensions.ToInt(Extensions.ColumnValue(ObjE, "Id", "0"));
            string Qry = "";
            // result starts at 1, so a Case that matches no branch returns 1 without touching any
            // database.
            int result = 1;
            int cnt = 0;
            // Case is lowercased before matching, so StandardMaster and standardmaster both reach
            // the first branch. ObjE is bound to every statement, so the caller's Id entry fills
            // @Id.
            switch (PageName.ToLower())
            {
                case "standardmaster":
                    // The dependent tables are counted in turn, and the first non-zero count
                    // returns -1 at once. The delete runs only after all four counts are zero.
                    cnt = Extensions.ToInt(CallDb.ExecuteScaler(MainConnection, "select COUNT(*) from SubjectMaster Where StandardId = @Id", ObjE));
                    if (cnt > 0) return -1;
                    cnt = Extensions.ToInt(CallDb.ExecuteScaler(MainConnection, "select COUNT(*) from QuestionTypeMst Where StandardId = @Id", ObjE));
                    if (cnt > 0) return -1;
                    cnt = Extensions.ToInt(CallDb.ExecuteScaler(MainConnection, "select COUNT(*) from ChapterMaster Where StandardId = @Id", ObjE));
                    if (cnt > 0) return -1;
                    cnt = Extensions.ToInt(CallDb.ExecuteScaler(MainConnection, "select COUNT(*) from QuestionMaster Where StandardId = @Id", ObjE));
                    if (cnt > 0) return -1;
                    Qry = "delete from StandardMaster Where StandardId=@Id";
                    result = CallDb.ExecuteNonQuery(MainConnection, Qry, ObjE);
                    break;
                case "subjectmaster":
                    cnt = Extensions.ToInt(CallDb.ExecuteScaler(MainConnection, "select COUNT(*) from QuestionTypeMst Where SubjectId = @Id", ObjE));
                    if (cnt > 0) return -1;
                    cnt = Extensions.ToInt(CallDb.ExecuteScaler(MainConnection, "select COUNT(*) from ChapterMaster Where SubjectId = @Id", ObjE));
                    if (cnt > 0) return -1;
                    cnt = Extensions.ToInt(CallDb.ExecuteScaler(MainConnection, "select COUNT(*) from QuestionMaster Where SubjectId = @Id", ObjE));
                    if (cnt > 0) return -1;
                    Qry = "delete from SubjectMaster Where SubjectId=@Id";
                    result = CallDb.ExecuteNonQuery(MainConnection, Qry, ObjE);
                    break;
                case "qtypemaster":
                    cnt = Extensions.ToInt(CallDb.ExecuteScaler(MainConnection, "select COUNT(*) from QuestionMaster Where QTypeId = @Id", ObjE));
                    if (cnt > 0) return -1;
                    Qry = "delete from QuestionTypeMst Where QTypeId=@Id";
                    result = CallDb.ExecuteNonQuery(MainConnection, Qry, ObjE);
                    break;
                case "chaptermaster":
                    cnt = Extensions.ToInt(CallDb.ExecuteScaler(MainConnection, "select COUNT(*) from QuestionMaster Where ChapterId = @Id", ObjE));
                    if (cnt > 0) return -1;
                    Qry = "delete from ChapterMaster Where ChapterId=@Id";
                    result = CallDb.ExecuteNonQuery(MainConnection, Qry, ObjE);
                    break;
                case "questionmaster":
                    // QuestionMaster rows are keyed by TopicId here, the same column that
                    // GetAutoGenratedPaper reads as the question id.
                    Qry = "delete from QuestionMaster Where TopicId=@Id";
                    result = CallDb.ExecuteNonQuery(MainConnection, Qry, ObjE);
                    break;
                case "importquestionmaster":
                    Qry = "delete from ImportQuestionMaster Where QuestionId=@Id";
                    result = CallDb.ExecuteNonQuery(MainConnection, Qry, ObjE);
                    break;
                case "topicmaster":
                    Qry = "delete from TopicMaster Where TopicId=@Id";
                    result = CallDb.ExecuteNonQuery(MainConnection, Qry, ObjE);
                    break;
                case "assessmentmaster":
                    Qry = "delete from AssessmentMaster Where TopicId=@Id";
                    result = CallDb.ExecuteNonQuery(MainConnection, Qry, ObjE);
                    break;
                case "papermaster":
                    Qry = "delete from PaperMaster Where PaperId=@Id";
                    result = CallDb.ExecuteNonQuery(Cs, Qry, ObjE);
                    break;
                case "templatemaster":
                    // The items are deleted first and the template header second. result ends up
                    // holding the header delete's return, not the item count.
                    Qry = "delete from TemplateITMMst Where TemplateId=@Id";
                    result = CallDb.ExecuteNonQuery(Cs, Qry, ObjE);
                    Qry = "delete from TemplateMaster Where TemplateId=@Id";
                    result = CallDb.ExecuteNonQuery(Cs, Qry, ObjE);
                    break;
                case "deleteall":
                    // deleteall runs a statement supplied by the caller in DelQry against
                    // BackUp.db. When that text mentions DetailResultMaster anywhere, ResultMaster
                    // is emptied as well, on both MainConnection and BackUp.db, and result
                    // reflects the last of those deletes.
                    Qry = Extensions.ToStringE(Extensions.ColumnValue(ObjE, "DelQry"));
                    result = CallDb.ExecuteNonQuery(Cs, Qry, ObjE);
                    if (Qry.Contains("DetailResultMaster"))
                    {
                        Qry = "Delete  from ResultMaster";
                        result = CallDb.ExecuteNonQuery(MainConnection, Qry, ObjE);
                        result = CallDb.ExecuteNonQuery(Cs, Qry, ObjE);
                    }
                    break;
                case "deleteallmain":
                    // Empties six result, paper and template tables on MainConnection only; the
                    // BackUp.db copies are untouched. result holds the count returned for
                    // TemplateITMMst.
                    Qry = "Delete  from ResultMaster";
                    result = CallDb.ExecuteNonQuery(MainConnection, Qry, ObjE);
                    Qry = "Delete  from DetailResultMaster";
                    result = CallDb.ExecuteNonQuery(MainConnection, Qry, ObjE);
                    Qry = "Delete  from AnalysisMaster";
                    result = CallDb.ExecuteNonQuery(MainConnection, Qry, ObjE);
                    Qry = "Delete  from PaperMaster";
                    result = CallDb.ExecuteNonQuery(MainConnection, Qry, ObjE);
                    Qry = "Delete  from TemplateMaster";
                    result = CallDb.ExecuteNonQuery(MainConnection, Qry, ObjE);
                    Qry = "Delete  from TemplateITMMst";
                    result = CallDb.ExecuteNonQuery(MainConnection, Qry, ObjE);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Refreshes five master tables in BackUp.db from MainConnection. For each table the row
        /// counts are compared. Only when the backup holds fewer rows is its copy wiped and
        /// refilled row by row with the main ids. Tables are handled independently, in the order
        /// question types, standards, subjects, chapters, topics. The method always returns 0.
        /// </summary>
        public int CheckAndInsertIfDataNotExistInBackUp(List<ColumnEntry> ObjE)
        {
            List<ColumnEntry> Obj = new List<ColumnEntry>();

            Connection Cs1 = new Connection("Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "Data\\BackUp.db;Version=3;PRAGMA cache_size=200000; PRAGMA page_size=65536;PRAGMA synchronous=off;Password=<sqlite-password>");
            string Qry = "";
            int id = 0;

            // Only counts are compared. A backup with 10 rows against 12 in main is rebuilt with
            // all 12, while one holding the same number of rows, or more, is left as it is even if
            // the contents differ.
            int cntBk = Extensions.ToInt(CallDb.ExecuteScaler(Cs1, "Select COUNT(*) as Cnt from QuestionTypeMst"));
            int cnt = Extensions.ToInt(CallDb.ExecuteScaler(MainConnection, "Select COUNT(*) as Cnt from QuestionTypeMst"));
            if (cntBk < cnt)
            {
                // The delete and the reload are separate steps. If the reload fails partway, the
                // backup table holds only the rows copied so far.
                CallDb.ExecuteNonQuery(Cs1, "Delete from QuestionTypeMst");
                DataSet ds = CallDb.ExecuteDataSet(MainConnection, "Select * from QuestionTypeMst");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        Obj.Clear();
                        // Ids are copied explicitly, so BackUp.db rows keep the same ids as in
                        // MainConnection. The backup queries in ExecuteGrid join these tables on
                        // StandardId, SubjectId and ChapterId.
                        Obj.Add(new ColumnEntry("QTypeId", Extensions.ToInt(ds.Tables[0].Rows[i]["QTypeId"]), EntityDataType.String));
                        Obj.Add(new ColumnEntry("QTypeName", Extensions.ToStringE(ds.Tables[0].Rows[i]["QTypeName"]), EntityDataType.Number));
                        Obj.Add(new ColumnEntry("SubjectId", Extensions.ToInt(ds.Tables[0].Rows[i]["SubjectId"]), EntityDataType.String));
                        Obj.Add(new ColumnEntry("StandardId", Extensions.ToInt(ds.Tables[0].Rows[i]["StandardId"]), EntityDataType.String));
                        Qry = "Insert Into QuestionTypeMst(QTypeId,QTypeName,SubjectId,StandardId)  values(@QTypeId,@QTypeName,@SubjectId,@StandardId)";
                        int res = CallDb.ExecuteNonQuery(Cs1, Qry, Obj);
                    }
                }
            }
            cntBk = Extensions.ToInt(CallDb.ExecuteScaler(Cs1, "Select COUNT(*) as Cnt from StandardMaster"));
            cnt = Extensions.ToInt(CallDb.ExecuteScaler(MainConnection, "Select COUNT(*) as Cnt from StandardMaster"));
            if (cntBk < cnt)
            {
                CallDb.ExecuteNonQuery(Cs1, "Delete from StandardMaster");
                DataSet ds = CallDb.ExecuteDataSet(MainConnection, "Select * from StandardMaster");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        Obj.Clear();
                        Obj.Add(new ColumnEntry("StandardId", Extensions.ToInt(ds.Tables[0].Rows[i]["StandardId"]), EntityDataType.String));
                        Obj.Add(new ColumnEntry("StandardName", Extensions.ToStringE(ds.Tables[0].Rows[i]["StandardName"]), EntityDataType.Number));
                        Obj.Add(new ColumnEntry("OrderNo", Extensions.ToInt(ds.Tables[0].Rows[i]["OrderNo"]), EntityDataType.String));
                        Obj.Add(new ColumnEntry("IsActive", Extensions.ToBool(ds.Tables[0].Rows[i]["IsActive"]), EntityDataType.Bool));
                        Obj.Add(new ColumnEntry("IsEnglish", Extensions.ToBool(ds.Tables[0].Rows[i]["IsEnglish"]), EntityDataType.Bool));
                        Obj.Add(new ColumnEntry("LanguageName", Extensions.ToStringE(ds.Tables[0].Rows[i]["LanguageName"]), EntityDataType.Number));
                        Obj.Add(new ColumnEntry("IsInAnimation", Extensions.ToBool(ds.Tables[0].Rows[i]["IsInAnimation"]), EntityDataType.Bool));
                        Obj.Add(new ColumnEntry("IsInAssessment", Extensions.ToBool(ds.Tables[0].Rows[i]["IsInAssessment"]), EntityDataType.Bool));
                        Obj.Add(new ColumnEntry("IsInExam", Extensions.ToBool(ds.Tables[0].Rows[i]["IsInExam"]), EntityDataType.Bool));
                        Obj.Add(new ColumnEntry("IsInPaperGeneration", Extensions.ToBool(ds.Tables[0].Rows[i]["IsInPaperGeneration"]), EntityDataType.Bool));
                        Obj.Add(new ColumnEntry("StandardCode", Extensions.ToStringE(ds.Tables[0].Rows[i]["StandardCode"]), EntityDataType.Number));
                        Qry = " Insert Into StandardMaster(StandardId,StandardName,OrderNo,IsActive,IsEnglish,LanguageName,IsInAnimation,IsInAssessment,IsInExam,IsInPaperGeneration,StandardCode)  values(@StandardId,@StandardName,@OrderNo,@IsActive,@IsEnglish,@LanguageName,@IsInAnimation,@IsInAssessment,@IsInExam,@IsInPaperGeneration,@StandardCode) ";
                        int res = CallDb.ExecuteNonQuery(Cs1, Qry, Obj);
                    }
                }
            }
            cntBk = Extensions.ToInt(CallDb.ExecuteScaler(Cs1, "Select COUNT(*) as Cnt from SubjectMaster"));
            cnt = Extensions.ToInt(CallDb.ExecuteScaler(MainConnection, "Select COUNT(*) as Cnt from SubjectMaster"));
            if (cntBk < cnt)
            {
                CallDb.ExecuteNonQuery(Cs1, "Delete from SubjectMaster");
                DataSet ds = CallDb.ExecuteDataSet(MainConnection, "Select * from SubjectMaster");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        Obj.Clear();
                        Obj.Add(new ColumnEntry("SubjectId", Extensions.ToInt(ds.Tables[0].Rows[i]["SubjectId"]), EntityDataType.String));
                        Obj.Add(new ColumnEntry("SubjectName", Extensions.ToStringE(ds.Tables[0].Rows[i]["SubjectName"]), EntityDataType.Number));
                        Obj.Add(new ColumnEntry("StandardId", Extensions.ToInt(ds.Tables[0].Rows[i]["StandardId"]), EntityDataType.String));
                        Obj.Add(new ColumnEntry("OrderNo", Extensions.ToInt(ds.Tables[0].Rows[i]["OrderNo"]), EntityDataType.String));
                        Obj.Add(new ColumnEntry("IsActive", Extensions.ToBool(ds.Tables[0].Rows[i]["IsActive"]), EntityDataType.Bool));
                        Obj.Add(new ColumnEntry("ImagePath", Extensions.ToStringE(ds.Tables[0].Rows[i]["ImagePath"]), EntityDataType.Number));
                        Obj.Add(new ColumnEntry("TopicFolder", Extensions.ToStringE(ds.Tables[0].Rows[i]["TopicFolder"]), EntityDataType.Number));
                        Obj.Add(new ColumnEntry("Detail", Extensions.ToStringE(ds.Tables[0].Rows[i]["Detail"]), EntityDataType.Number));
                        Obj.Add(new ColumnEntry("PWKey", Extensions.ToStringE(ds.Tables[0].Rows[i]["PWKey"]), EntityDataType.Number));
                        Obj.Add(new ColumnEntry("LanguageName", Extensions.ToStringE(ds.Tables[0].Rows[i]["LanguageName"]), EntityDataType.Number));
                        Obj.Add(new ColumnEntry("IsInAnimation", Extensions.ToBool(ds.Tables[0].Rows[i]["IsInAnimation"]), EntityDataType.Bool));
                        Obj.Add(new ColumnEntry("IsInAssessment", Extensions.ToBool(ds.Tables[0].Rows[i]["IsInAssessment"]), EntityDataType.Bool));
                        Obj.Add(new ColumnEntry("IsInExam", Extensions.ToBool(ds.Tables[0].Rows[i]["IsInExam"]), EntityDataType.Bool));
                        Obj.Add(new ColumnEntry("IsInPaperGeneration", Extensions.ToBool(ds.Tables[0].Rows[i]["IsInPaperGeneration"]), EntityDataType.Bool));
                        Obj.Add(new ColumnEntry("SubjectCode", Extensions.ToStringE(ds.Tables[0].Rows[i]["SubjectCode"]), EntityDataType.Number));
                        Qry = " Insert Into SubjectMaster(SubjectId,SubjectName,StandardId,OrderNo,IsActive,ImagePath,TopicFolder,Detail,PWKey,LanguageName,IsInAnimation,IsInAssessment,IsInExam,IsInPaperGeneration,SubjectCode)  values(@SubjectId,@SubjectName,@StandardId,@OrderNo,@IsActive,@ImagePath,@TopicFolder,@Detail,@PWKey,@LanguageName,@IsInAnimation,@IsInAssessment,@IsInExam,@IsInPaperGeneration,@SubjectCode) ";
                        int res = CallDb.ExecuteNonQuery(Cs1, Qry, Obj);
                    }
                }
            }
            cntBk = Extensions.ToInt(CallDb.ExecuteScaler(Cs1, "Select COUNT(*) as Cnt from ChapterMaster"));
            cnt = Extensions.ToInt(CallDb.ExecuteScaler(MainConnection, "Select COUNT(*) as Cnt from ChapterMaster"));
            if (cntBk < cnt)
            {
                CallDb.ExecuteNonQuery(Cs1, "Delete from ChapterMaster");
                DataSet ds = CallDb.ExecuteDataSet(MainConnection, "Select * from ChapterMaster");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        Obj.Clear();
                        Obj.Add(new ColumnEntry("ChapterId", Extensions.ToInt(ds.Tables[0].Rows[i]["ChapterId"]), EntityDataType.String));
                        Obj.Add(new ColumnEntry("ChapterName", Extensions.ToStringE(ds.Tables[0].Rows[i]["ChapterName"]), EntityDataType.Number));
                        Obj.Add(new ColumnEntry("StandardId", Extensions.ToInt(ds.Tables[0].Rows[i]["StandardId"]), EntityDataType.String));
                        Obj.Add(new ColumnEntry("SubjectId", Extensions.ToInt(ds.Tables[0].Rows[i]["SubjectId"]), EntityDataType.String));
                        Obj.Add(new ColumnEntry("OrderNo", Extensions.ToInt(ds.Tables[0].Rows[i]["OrderNo"]), EntityDataType.String));
                        Obj.Add(new ColumnEntry("IsActive", Extensions.ToBool(ds.Tables[0].Rows[i]["IsActive"]), EntityDataType.Bool));
                        Obj.Add(new ColumnEntry("ChapterCode", Extensions.ToStringE(ds.Tables[0].Rows[i]["ChapterCode"]), EntityDataType.Number));
                        Qry = " Insert Into ChapterMaster(ChapterId,ChapterName,StandardId,SubjectId,OrderNo,IsActive,ChapterCode)  values (@ChapterId,@ChapterName,@StandardId,@SubjectId,@OrderNo,@IsActive,@ChapterCode) ";
                        int res = CallDb.ExecuteNonQuery(Cs1, Qry, Obj);
                    }
                }
            }
            cntBk = Extensions.ToInt(CallDb.ExecuteScaler(Cs1, "Select COUNT(*) as Cnt from TopicMaster"));
            cnt = Extensions.ToInt(CallDb.ExecuteScaler(MainConnection, "Select COUNT(*) as Cnt from TopicMaster"));
            if (cntBk < cnt)
            {
                CallDb.ExecuteNonQuery(Cs1, "Delete from TopicMaster");
                DataSet ds = CallDb.ExecuteDataSet(MainConnection, "Select * from TopicMaster");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        Obj.Clear();
                        Obj.Add(new ColumnEntry("TopicId", Extensions.ToInt(ds.Tables[0].Rows[i]["TopicId"]), EntityDataType.String));
                        Obj.Add(new ColumnEntry("ChapterId", Extensions.ToInt(ds.Tables[0].Rows[i]["ChapterId"]), EntityDataType.String));
                        Obj.Add(new ColumnEntry("TopicName", Extensions.ToStringE(ds.Tables[0].Rows[i]["TopicName"]), EntityDataType.Number));
                        Obj.Add(new ColumnEntry("StandardId", Extensions.ToInt(ds.Tables[0].Rows[i]["StandardId"]), EntityDataType.String));
                        Obj.Add(new ColumnEntry("SubjectId", Extensions.ToInt(ds.Tables[0].Rows[i]["SubjectId"]), EntityDataType.String));
                        Obj.Add(new ColumnEntry("OrderNo", Extensions.ToInt(ds.Tables[0].Rows[i]["OrderNo"]), EntityDataType.String));
                        Obj.Add(new ColumnEntry("IsActive", Extensions.ToBool(ds.Tables[0].Rows[i]["IsActive"]), EntityDataType.Bool));
                        Obj.Add(new ColumnEntry("IsDemo", Extensions.ToBool(ds.Tables[0].Rows[i]["IsDemo"]), EntityDataType.Bool));
                        Obj.Add(new ColumnEntry("VideoPath", Extensions.ToStringE(ds.Tables[0].Rows[i]["VideoPath"]), EntityDataType.Number));
                        Qry = " Insert Into TopicMaster(TopicId,ChapterId,TopicName,StandardId,SubjectId,OrderNo,IsActive,IsDemo,VideoPath)  values (@TopicId,@ChapterId,@TopicName,@StandardId,@SubjectId,@OrderNo,@IsActive,@IsDemo,@VideoPath) ";
                        int res = CallDb.ExecuteNonQuery(Cs1, Qry, Obj);
                    }
                }
            }
            return id;
        }

        /// <summary>
        /// Returns list data for the grid page named by PageName. Each case builds a select with an
        /// empty IsCheck column. Most cases restrict the rows to the standard's LanguageName and to
        /// any StandardId, SubjectId or ChapterId above 0, appended as literal numbers. Result,
        /// analysis, paper and template lists are read from BackUp.db; the rest come from
        /// MainConnection.
        /// </summary>
        public DataSet ExecuteGrid(List<ColumnEntry> ObjE)
        {
            Connection Cs = new Connection("Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "Data\\BackUp.db;Version=3;PRAGMA cache_size=200000; PRAGMA page_size=65536;PRAGMA synchronous=off;Password=<sqlite-password>");
            string PageName = Extensions.ColumnValue(ObjE, "PageName", "").ToString();
            string Qry = "";

            int SubjectId = Extensions.ToInt(Extensions.ColumnValue(ObjE, "SubjectId", "0"));
            int StandardId = Extensions.ToInt(Extensions.ColumnValue(ObjE, "StandardId", "0"));
            int ChapterId = Extensions.ToInt(Extensions.ColumnValue(ObjE, "ChapterId", "0"));
            int TopicId = Extensions.ToInt(Extensions.ColumnValue(ObjE, "TopicId", "0"));
            // LanguageName defaults to English and IsDemo to true when the caller leaves them out.
            string LanguageName = Extensions.ToStringE(Extensions.ColumnValue(ObjE, "LanguageName", "English"));
            bool IsDemo = Extensions.ToBool(Extensions.ColumnValue(ObjE, "IsDemo", true));

            switch (PageName)
            {
                case "StandardMaster":
                    Qry = @"select '' as IsCheck,* from StandardMaster";
                    // The filter is on a column of the LEFT OUTER JOINed StandardMaster. Rows
                    // whose StandardId has no match, or whose standard has a NULL LanguageName,
                    // drop out, because NULL never equals a parameter value.
                    Qry = Qry + " where StandardMaster.LanguageName = @LanguageName ";
                    break;
                case "SubjectMaster":
                    Qry = @"select '' as IsCheck,SubjectMaster.*,StandardMaster.StandardName,StandardMaster.IsEnglish,StandardMaster.LanguageName from SubjectMaster LEFT OUTER JOIN StandardMaster ON SubjectMaster.StandardId = StandardMaster.StandardId ";
                    Qry = Qry + " where StandardMaster.LanguageName = @LanguageName ";
                    if (StandardId > 0) Qry = Qry + " and SubjectMaster.StandardId = " + StandardId;
                    break;
                case "QTypeMaster":
                    Qry = @"select '' as IsCheck,QuestionTypeMst.*,StandardMaster.StandardName,StandardMaster.IsEnglish,SubjectMaster.SubjectName,SubjectMaster.LanguageName from QuestionTypeMst LEFT OUTER JOIN StandardMaster ON QuestionTypeMst.StandardId = StandardMaster.StandardId LEFT OUTER JOIN SubjectMaster ON QuestionTypeMst.SubjectId = SubjectMaster.SubjectId ";
                    Qry = Qry + " where StandardMaster.LanguageName = @LanguageName ";
                    if (StandardId > 0) Qry = Qry + " and QuestionTypeMst.StandardId = " + StandardId;
                    if (SubjectId > 0 && Qry.Contains("where")) Qry = Qry + " and QuestionTypeMst.SubjectId = " + SubjectId;
                    else if (SubjectId > 0) Qry = Qry + " where QuestionTypeMst.SubjectId = " + SubjectId;
                    break;
                case "ChapterMaster":
                    Qry = @"select '' as IsCheck,ChapterMaster.*,StandardMaster.StandardName,StandardMaster.IsEnglish,SubjectMaster.SubjectName,SubjectMaster.LanguageName from ChapterMaster LEFT OUTER JOIN StandardMaster ON ChapterMaster.StandardId = StandardMaster.StandardId LEFT OUTER JOIN SubjectMaster ON ChapterMaster.SubjectId = SubjectMaster.SubjectId ";
                    Qry = Qry + " where StandardMaster.LanguageName = @LanguageName ";
                    if (StandardId > 0) Qry = Qry + " and ChapterMaster.StandardId = " + StandardId;
                    if (SubjectId > 0 && Qry.Contains("where")) Qry = Qry + " and ChapterMaster.SubjectId = " + SubjectId;
                    else if (SubjectId > 0) Qry = Qry + " where ChapterMaster.SubjectId = " + SubjectId;
                    break;
                case "QuestionList":
                    Qry = @"select '' as IsCheck,QuestionMaster.*,StandardMaster.StandardName,StandardMaster.IsEnglish,SubjectMaster.SubjectName,ChapterMaster.ChapterName,SubjectMaster.LanguageName from QuestionMaster LEFT OUTER JOIN StandardMaster ON QuestionMaster.StandardId = StandardMaster.StandardId LEFT OUTER JOIN SubjectMaster ON QuestionMaster.SubjectId = SubjectMaster.SubjectId LEFT OUTER JOIN ChapterMaster ON QuestionMaster.ChapterId = ChapterMaster.ChapterId ";
                    Qry = Qry + " where StandardMaster.LanguageName = @LanguageName ";
                    if (StandardId > 0) Qry = Qry + " and QuestionMaster.StandardId = " + StandardId;
                    if (SubjectId > 0 && Qry.Contains("where")) Qry = Qry + " and QuestionMaster.SubjectId = " + SubjectId;
                    else if (SubjectId > 0) Qry = Qry + " where QuestionMaster.SubjectId = " + SubjectId;
                    if (ChapterId > 0 && Qry.Contains("where")) Qry = Qry + " and QuestionMaster.ChapterId = " + ChapterId;
                    else if (ChapterId > 0) Qry = Qry + " where QuestionMaster.ChapterId = " + ChapterId;
                    break;
                case "TopicMaster":
                    Qry = @"select '' as IsCheck,TopicMaster.*,StandardMaster.StandardName,StandardMaster.IsEnglish,SubjectMaster.SubjectName,ChapterMaster.ChapterName,SubjectMaster.LanguageName from TopicMaster LEFT OUTER JOIN StandardMaster ON TopicMaster.StandardId = StandardMaster.StandardId LEFT OUTER JOIN SubjectMaster ON TopicMaster.SubjectId = SubjectMaster.SubjectId LEFT OUTER JOIN ChapterMaster ON TopicMaster.ChapterId = ChapterMaster.ChapterId ";
                    Qry = Qry + " where StandardMaster.LanguageName = @LanguageName ";
                    if (StandardId > 0) Qry = Qry + " and TopicMaster.StandardId = " + StandardId;
                    if (SubjectId > 0) Qry = Qry + " and TopicMaster.SubjectId = " + SubjectId;
                    if (ChapterId > 0) Qry = Qry + " and TopicMaster.ChapterId = " + ChapterId;
                    // The demo filter is added only when IsDemo is true, and it then matches
                    // IsDemo = true. Passing false removes the filter, so demo and non-demo topics
                    // are listed together; it does not select only non-demo topics.
                    if (IsDemo) Qry += " and TopicMaster.IsDemo = @IsDemo ";
                    break;
                case "AssessmentMaster":
                    Qry = @"select '' as IsCheck,AssessmentMaster.*,StandardMaster.StandardName,StandardMaster.IsEnglish,  SubjectMaster.SubjectName,ChapterMaster.ChapterName,SubjectMaster.LanguageName from AssessmentMaster
                      LEFT OUTER JOIN StandardMaster ON AssessmentMaster.StandardId = StandardMaster.StandardId
                      LEFT OUTER JOIN SubjectMaster ON AssessmentMaster.SubjectId = SubjectMaster.SubjectId
                      LEFT OUTER JOIN ChapterMaster ON AssessmentMaster.ChapterId = ChapterMaster.ChapterId ";
                    Qry = Qry + " where StandardMaster.LanguageName = @LanguageName ";
                    if (StandardId > 0) Qry = Qry + " and AssessmentMaster.StandardId = " + StandardId;
                    if (SubjectId > 0) Qry = Qry + " and AssessmentMaster.SubjectId = " + SubjectId;
                    if (ChapterId > 0) Qry = Qry + " and AssessmentMaster.ChapterId = " + ChapterId;
                    if (IsDemo) Qry += " and AssessmentMaster.IsDemo = @IsDemo ";
                    break;
                case "TemplateMaster":
                    Qry = @"select '' as IsCheck,* from TemplateMaster ";
                    if (StandardId > 0) Qry = Qry + " where TemplateMaster.StandardId = " + StandardId;
                    if (SubjectId > 0 && Qry.Contains("where")) Qry = Qry + " and TemplateMaster.SubjectId = " + SubjectId;
                    else if (SubjectId > 0) Qry = Qry + " where TemplateMaster.SubjectId = " + SubjectId;
                    break;
                case "PaperMaster":
                    Qry = @"select '' as IsCheck,StandardMaster.StandardName,SubjectMaster.SubjectName,PaperMaster.* from PaperMaster LEFT OUTER JOIN StandardMaster ON PaperMaster.StandardId = StandardMaster.StandardId 
LEFT OUTER JOIN SubjectMaster ON PaperMaster.SubjectId = SubjectMaster.SubjectId 
";
                    // Papers are filtered on their own LanguageName, not the standard's, and the
                    // newest PaperId comes first.
                    Qry = Qry + " where PaperMaster.LanguageName = @LanguageName ";
                    Qry += " Order By PaperMaster.PaperId DESC ";
                    break;
                case "ImportQuestionList":
                    Qry = @"select '' as IsCheck,ImportQuestionMaster.*,StandardMaster.StandardName,StandardMaster.IsEnglish,SubjectMaster.SubjectName,ChapterMaster.ChapterName,SubjectMaster.LanguageName from ImportQuestionMaster 
                        LEFT OUTER JOIN StandardMaster ON ImportQuestionMaster.StandardId = StandardMaster.StandardId 
                        LEFT OUTER JOIN SubjectMaster ON ImportQuestionMaster.SubjectId = SubjectMaster.SubjectId 
                        LEFT OUTER JOIN ChapterMaster ON ImportQuestionMaster.ChapterId = ChapterMaster.ChapterId ";
                    Qry = Qry + " where StandardMaster.LanguageName = @LanguageName ";
                    if (StandardId > 0) Qry = Qry + " and ImportQuestionMaster.StandardId = " + StandardId;
                    if (SubjectId > 0 && Qry.Contains("where")) Qry = Qry + " and ImportQuestionMaster.SubjectId = " + SubjectId;
                    else if (SubjectId > 0) Qry = Qry + " where ImportQuestionMaster.SubjectId = " + SubjectId;
                    if (ChapterId > 0 && Qry.Contains("where")) Qry = Qry + " and ImportQuestionMaster.ChapterId = " + ChapterId;
                    else if (ChapterId > 0) Qry = Qry + " where ImportQuestionMaster.ChapterId = " + ChapterId;
                    break;
                case "ResultList":
                    Qry = @"select '' as IsCheck,ResultMaster.* From ResultMaster ";
                    Qry += " Order By ResultMaster.PostDate DESC";
                    break;
                case "AnimationList":
                    Qry = @"select '' as IsCheck,AnalysisMaster.* From AnalysisMaster ";
                    Qry += "Order By AnalysisMaster.PostDate DESC";
                    break;
                case "AssessmentList":
                    Qry = @"select '' as IsCheck,AnalysisMaster.*,AssessmentMaster.TopicName, StandardMaster.StandardName,
                        StandardMaster.IsEnglish,SubjectMaster.SubjectName,ChapterMaster.ChapterName,SubjectMaster.LanguageName from AnalysisMaster 
                        LEFT OUTER JOIN AssessmentMaster 
                        ON AnalysisMaster.TopicId = AssessmentMaster.TopicId 
                        LEFT OUTER JOIN StandardMaster ON AnalysisMaster.StandardId = StandardMaster.StandardId 
                        LEFT OUTER JOIN SubjectMaster ON AnalysisMaster.SubjectId = SubjectMaster.SubjectId 
                        LEFT OUTER JOIN ChapterMaster ON AnalysisMaster.ChapterId = ChapterMaster.ChapterId ";
                    Qry = Qry + " where StandardMaster.LanguageName = @LanguageName ";
                    // Restricts the list to analysis rows saved with PageName Assessment, the
                    // value that SaveAnalysisMaster writes from the PgName entry. This list is
                    // read from BackUp.db, so the joined standard, subject and chapter names come
                    // from the copies kept by CheckAndInsertIfDataNotExistInBackUp.
                    Qry = Qry + " and PageName = 'Assessment' ";
                    if (StandardId > 0) Qry = Qry + " and AnalysisMaster.StandardId = " + StandardId;
                    if (SubjectId > 0 && Qry.Contains("where")) Qry = Qry + " and AnalysisMaster.SubjectId = " + SubjectId;
                    else if (SubjectId > 0) Qry = Qry + " where AnalysisMaster.SubjectId = " + SubjectId;
                    if (ChapterId > 0 && Qry.Contains("where")) Qry = Qry + " and AnalysisMaster.ChapterId = " + ChapterId;
                    else if (ChapterId > 0) Qry = Qry + " where AnalysisMaster.ChapterId = " + ChapterId;
                    Qry += " Order By AnalysisMaster.PostDate DESC";
                    break;
            }
            // Only IsDemo and LanguageName are bound. Every other value has already been written
            // into the text, and the other entries of ObjE are not passed on.
            List<ColumnEntry> Obj = new List<ColumnEntry>();
            Obj.Add(new ColumnEntry("IsDemo", IsDemo, EntityDataType.Bool));
            Obj.Add(new ColumnEntry("LanguageName", LanguageName));
            // The listed pages read BackUp.db, where SaveResult, SaveAnalysisMaster,
            // SavePaperMaster and SavePaperTemplate write. Any other page name goes to
            // MainConnection, including an unknown one whose Qry is empty.
            if (PageName.In("ResultList", "AssessmentList", "AnimationList", "PaperMaster", "TemplateMaster"))
            {
                return CallDb.ExecuteDataSet(Cs, Qry, Obj);
            }
            else
                return CallDb.ExecuteDataSet(MainConnection, Qry, Obj);
        }

        /// <summary>
        /// Fetches a single record by Id for the page named by PageName, joined with the names of
        /// its standard, subject or question type. Id passes through ToInt and is written into the
        /// text as a number.
        /// </summary>
        public DataSet ExecuteRow(List<ColumnEntry> ObjE)
        {
            Connection Cs = new Connection("Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "Data\\BackUp.db;Version=3;PRAGMA cache_size=200000; PRAGMA page_size=65536;PRAGMA synchronous=off;Password=<sqlite-password>");
            string PageName = Extensions.ColumnValue(ObjE, "PageName", "").ToString();
            int Id = Extensions.ToInt(Extensions.ColumnValue(ObjE, "Id", "0"));
            string Qry = "";
            switch (PageName)
            {
                case "StandardMaster":
                    Qry = @"select * from StandardMaster where StandardId = " + Id + " ";
                    break;
                case "SubjectMaster":
                    Qry = @"select SubjectMaster.*,StandardMaster.StandardName,StandardMaster.IsEnglish,StandardMaster.LanguageName from SubjectMaster LEFT OUTER JOIN StandardMaster ON SubjectMaster.StandardId = StandardMaster.StandardId Where SubjectMaster.SubjectId = " + Id + " ";
                    break;
                case "QTypeMaster":
                    Qry = @"select QuestionTypeMst.*,StandardMaster.StandardName,StandardMaster.IsEnglish,StandardMaster.LanguageName,SubjectMaster.SubjectName from QuestionTypeMst LEFT OUTER JOIN StandardMaster ON QuestionTypeMst.StandardId = StandardMaster.StandardId LEFT OUTER JOIN SubjectMaster ON QuestionTypeMst.SubjectId = SubjectMaster.SubjectId Where QuestionTypeMst.QTypeId = " + Id + " ";
                    break;
                case "ChapterMaster":
                    Qry = @"select ChapterMaster.*,StandardMaster.StandardName,StandardMaster.IsEnglish,StandardMaster.LanguageName,SubjectMaster.SubjectName from ChapterMaster LEFT OUTER JOIN StandardMaster ON ChapterMaster.StandardId = StandardMaster.StandardId LEFT OUTER JOIN SubjectMaster ON ChapterMaster.SubjectId = SubjectMaster.SubjectId Where ChapterMaster.ChapterId = " + Id + " ";
                    break;
                case "TemplateMaster":
                    // TemplateMaster yields one row per TemplateITMMst item, each repeating the
                    // header fields. Because of the LEFT OUTER JOIN, a template without items
                    // still returns one row with NULL item fields. GetAutoGenratedPaper walks
                    // these rows as the paper's items.
                    Qry = @" select TemplateMaster.*,TemplateITMMst.*,StandardMaster.StandardName,StandardMaster.LanguageName,StandardMaster.IsEnglish,SubjectMaster.SubjectName,QuestionTypeMst.QTypeName  from TemplateMaster 
                             LEFT OUTER JOIN TemplateITMMst ON TemplateMaster.TemplateId = TemplateITMMst.TemplateId 
                             LEFT OUTER JOIN StandardMaster ON TemplateITMMst.StandardId = StandardMaster.StandardId 
                             LEFT OUTER JOIN SubjectMaster ON TemplateITMMst.SubjectId = SubjectMaster.SubjectId 
                             LEFT OUTER JOIN QuestionTypeMst ON TemplateITMMst.QTypeId = QuestionTypeMst.QTypeId 
                             Where TemplateMaster.TemplateId = " + Id + " ";
                    break;
                case "GetMaxResultId":
                    Qry = "Select MAX(ResultId) from ResultMaster";
                    break;
            }
            // Template and result-id lookups read BackUp.db, where SavePaperTemplate and
            // SaveResult write. The other cases read MainConnection.
            if (PageName.In("TemplateMaster", "GetMaxResultId"))
            {
                return CallDb.ExecuteDataSet(Cs, Qry, ObjE);
            }
            else
            {
                return CallDb.ExecuteDataSet(MainConnection, Qry, ObjE);
            }
            
        }

        /// <summary>
        /// Collects the members linked to MemberId by RelationId 3, reading the link in both
        /// directions: first ContactId where the member is Ref, then Ref where the member is
        /// ContactId. The ids come back as strings.
        /// </summary>
        public List<string> GetSpouse(string MemberId)
        {
            List<string> Fia = new List<string>();
            string Qry = "";

            // MemberId passes through ToInt before it is written into the text. No duplicate check
            // is made, so a pair stored once in each direction appears twice in the result.
            Qry = "select ContactId from JoinRelationMst where RelationId = 3 and Ref  = " + Extensions.ToInt(MemberId);
            DataRow[] dr = CallDb.ExecuteMultipleRows(MainConnection, Qry);
            foreach (DataRow drr in dr) Fia.Add(drr["ContactId"].ToString());

            Qry = "select Ref from JoinRelationMst where RelationId = 3 and ContactId  = " + Extensions.ToInt(MemberId);
            dr = CallDb.ExecuteMultipleRows(MainConnection, Qry);
            foreach (DataRow drr in dr) Fia.Add(drr["Ref"].ToString());
            return Fia;
        }

        /// <summary>
        /// Gathers related member ids from JoinRelationMst in stages. It first takes direct links
        /// by RelationId 1 and 6, then the members joined to those by RelationId 4 or 5 in either
        /// direction, then one further 4-or-5 hop from everything collected so far. Results are
        /// strings in the order they are found.
        /// </summary>
        public List<string> GetChildIds(string MemberId)
        {
            List<string> Fia = new List<string>();
            string Qry = "";
            int MemberNo = Extensions.ToInt(MemberId);

            // The first two lookups append without checking for duplicates. The later stages use
            // Contains, so from then on each id is added only once.
            Qry = "select Ref from JoinRelationMst where ContactId = " + MemberNo + " and RelationId = 1";
            DataRow[] dr = CallDb.ExecuteMultipleRows(MainConnection, Qry);
            foreach (DataRow drr in dr) Fia.Add(drr["Ref"].ToString());

            Qry = "select ContactId from JoinRelationMst where Ref = " + MemberNo + " and RelationId = 6";
            dr = CallDb.ExecuteMultipleRows(MainConnection, Qry);
            foreach (DataRow drr in dr) Fia.Add(drr["ContactId"].ToString());

            // The subquery recomputes the RelationId 1 targets instead of reusing Fia, so this
            // stage and the next cover only those targets. The RelationId 6 targets get the same
            // two stages afterwards.
            Qry = "select ContactId from JoinRelationMst where Ref In  (select Ref from JoinRelationMst where ContactId = " + MemberNo + " and RelationId = 1) and RelationId In (4,5) ";
            DataRow[] drn = CallDb.ExecuteMultipleRows(MainConnection, Qry);
            foreach (DataRow drr in drn)
            {
                string TId = drr["ContactId"].ToString();
                if (!Fia.Contains(TId))
                    Fia.Add(TId);
            }

            Qry = "select Ref from JoinRelationMst where ContactId In  (select Ref from JoinRelationMst where ContactId = " + MemberNo + " and RelationId = 1) and RelationId In (4,5) ";
            drn = CallDb.ExecuteMultipleRows(MainConnection, Qry);
            foreach (DataRow drr in drn)
            {
                string TId = drr["Ref"].ToString();
                if (!Fia.Contains(TId))
                    Fia.Add(TId);
            }

            Qry = "select ContactId from JoinRelationMst where Ref In  (select ContactId from JoinRelationMst where Ref = " + MemberNo + " and RelationId = 6) and RelationId In (4,5) ";
            drn = CallDb.ExecuteMultipleRows(MainConnection, Qry);
            foreach (DataRow drr in drn)
            {
                string TId = drr["ContactId"].ToString();
                if (!Fia.Contains(TId))
                    Fia.Add(TId);
            }

            Qry = "select Ref from JoinRelationMst where ContactId In  (select ContactId from JoinRelationMst where Ref = " + MemberNo + " and RelationId = 6) and RelationId In (4,5) ";
            drn = CallDb.ExecuteMultipleRows(MainConnection, Qry);
            foreach (DataRow drr in drn)
            {
                string TId = drr["Ref"].ToString();
                if (!Fia.Contains(TId))
                    Fia.Add(TId);
            }

            // Example: member 10 with links (ContactId 10, Ref 20, Rel 1), (ContactId 30, Ref 10,
            // Rel 6) and (ContactId 40, Ref 20, Rel 4) gives Fia 20 and 30, then 40 from the
            // Ref-side stage, so MIds becomes 20,30,40.
            string MIds = "";
            for (int i = 0; i < Fia.Count; i++)
            {
                if (i != 0) MIds += ",";
                MIds += Fia[i];
            }

            // The last hop runs once only, so members linked by 4 or 5 to someone added in this
            // hop are not followed further. With nothing collected, MIds is empty and no query
            // runs. In the example above the two queries return 40 and 20, both already present,
            // so the result stays 20, 30, 40.
            if (MIds != "")
            {
                Qry = "select ContactId from JoinRelationMst where Ref In (" + MIds + ") and RelationId In (4,5)";
                drn = CallDb.ExecuteMultipleRows(MainConnection, Qry);
                foreach (DataRow drr in drn)
                {
                    string TId = drr["ContactId"].ToString();
                    if (!Fia.Contains(TId))
                        Fia.Add(TId);
                }

                Qry = "select Ref from JoinRelationMst where ContactId In (" + MIds + ") and RelationId In (4,5)";
                drn = CallDb.ExecuteMultipleRows(MainConnection, Qry);
                foreach (DataRow drr in drn)
                {
                    string TId = drr["Ref"].ToString();
                    if (!Fia.Contains(TId))
                        Fia.Add(TId);
                }
            }
            return Fia;
        }

        public DataSet GetParentList(List<ColumnEntry> ObjE)
        {
            string Qry = "";
            // ISNULL with a MALE default lets a contact without a MemberMaster row, or with a NULL
            // Gender, pass the filter. Only one row is taken.
            Qry = "select top 1 JoinRelationMst.* from JoinRelationMst LEFT OUTER JOIN MemberMaster ON JoinRelationMst.ContactId=MemberMaster.MemberId Where ISNULL(MemberMaster.Gender,'MALE')='MALE'";

            DataSet ds = CallDb.ExecuteDataSet(MainConnection, Qry);
            int cnt = ds.Tables[0].Rows.Count;
            int i = 0;
            string MIds = "";
            int Father = 0;
            List<int> TempIds = new List<int>();
            if (cnt > 0)
            {
                int MemberId = Extensions.ToInt(ds.Tables[0].Rows[0]["ContactId"]);
                // A non-zero result from GetFather is taken as the answer, while 0 switches to the
                // sibling list.
                Father = GetFather(MemberId);
                if (Father == 0)
                    TempIds = GetSibling(MemberId);
                else
                    MIds = Father.ToString();
                // Each sibling's ancestor is tried in turn, and the first non-zero one wins. When
                // Father was already set, the sibling list is empty and the loop does nothing.
                foreach (int drr in TempIds)
                {
                    Father = GetFather(drr);
                    if (Father > 0) break;
                }
                // When no ancestor is found, every sibling id is written into a comma list, so the
                // result lists the siblings themselves.
                if (Father == 0)
                    foreach (int drr in TempIds)
                    {
                        if (i != 0) MIds += ",";
                        MIds += drr;
                        i++;
                    }
                else MIds = Father.ToString();
            }
            // When no relation row was found, MIds stays empty and the IN list has nothing in it.
            Qry = "select * from MemberMaster Where MemberId IN (" + MIds + ")";
            return CallDb.ExecuteDataSet(MainConnection, Qry);
        }

        /// <summary>
        /// Returns the ids reached through Sister or Brother links, following each linked ContactId
        /// recursively. Rows where MemberId appears as either Ref or ContactId are examined, but
        /// only the ContactId side is taken.
        /// </summary>
        public List<int> GetSibling(int MemberId)
        {
            List<int> Fa = new List<int>();
            string Qry = "select JoinRelationMst.*,RelationMaster.RelationName from JoinRelationMst LEFT OUTER JOIN RelationMaster ON JoinRelationMst.RelationId=RelationMaster.RelationId Where JoinRelationMst.Ref='" + MemberId + "' or JoinRelationMst.ContactId='" + MemberId + "'";
            DataSet ds = CallDb.ExecuteDataSet(MainConnection, Qry);
            int cnt = ds.Tables[0].Rows.Count;
            for (int k = 0; k < cnt; k++)
            {
                string RelName = ds.Tables[0].Rows[k]["RelationName"].ToString();
                if (RelName.In("Sister", "Brother"))
                {
                    int Id = Extensions.ToInt(ds.Tables[0].Rows[k]["ContactId"]);
                    // When the member is itself the ContactId of the row, its own id is added, so
                    // a member listed as someone's sibling appears in its own result. The list can
                    // also hold the same id more than once.
                    if (MemberId == Id) Fa.Add(Id);
                    else
                    {
                        Id = Extensions.ToInt(ds.Tables[0].Rows[k]["ContactId"]);
                        Fa.Add(Id);
                        // The recursion keeps no visited set, so it ends only if following
                        // ContactId values never leads back to a member already being expanded.
                        // For example, two links recorded in opposite directions between the same
                        // pair make each call recurse into the other.
                        Fa.AddRange(GetSibling(Id));
                    }
                }
            }
            return Fa;
        }

        /// <summary>
        /// Walks up the relation links to the topmost ancestor reachable from MemberId and returns
        /// it, or returns MemberId itself when no upward link exists. A Father row with the member
        /// as Ref moves to that row's ContactId. Failing that, a Son or Daughter row with the
        /// member as ContactId moves to that row's Ref.
        /// </summary>
        public int GetFather(int MemberId)
        {
            int Father = MemberId;
            string Qry = "select JoinRelationMst.*,RelationMaster.RelationName from JoinRelationMst LEFT OUTER JOIN RelationMaster ON JoinRelationMst.RelationId=RelationMaster.RelationId Where JoinRelationMst.Ref='" + MemberId + "'";
            DataSet ds = CallDb.ExecuteDataSet(MainConnection, Qry);
            int cnt = ds.Tables[0].Rows.Count;
            for (int k = 0; k < cnt; k++)
            {
                string RelName = Extensions.ToStringE(ds.Tables[0].Rows[k]["RelationName"]);
                // Only the first matching Father row is followed. The recursion returns at once,
                // so later rows are not examined.
                if (RelName == "Father")
                {
                    Father = GetFather(Extensions.ToInt(ds.Tables[0].Rows[k]["ContactId"]));
                    return Father;
                }
            }
            Qry = "select JoinRelationMst.*,RelationMaster.RelationName from JoinRelationMst LEFT OUTER JOIN RelationMaster ON JoinRelationMst.RelationId=RelationMaster.RelationId Where JoinRelationMst.ContactId='" + MemberId + "'";
            DataSet ds1 = CallDb.ExecuteDataSet(MainConnection, Qry);
            int cnt1 = ds1.Tables[0].Rows.Count;
            for (int k = 0; k < cnt1; k++)
            {
                string RelName = Extensions.ToStringE(ds1.Tables[0].Rows[k]["RelationName"]);
                // Example: GetFather(5) finds (Ref 5, ContactId 2, Father) and calls GetFather(2).
                // Member 2 has no Father row but has (ContactId 2, Ref 1, Son), so GetFather(1)
                // runs, finds nothing and returns 1, which comes back as the answer for 5.
                if (RelName.In("Son", "Daughter"))
                {
                    Father = GetFather(Extensions.ToInt(ds1.Tables[0].Rows[k]["Ref"]));
                    return Father;
                }
            }
            // Father still holds MemberId here, since no link was followed. As with GetSibling, a
            // cycle of links makes the recursion continue without end.
            return Father;
        }

        /// <summary>
        /// Builds asset reports from MainConnection for the page named in PageName. Optional
        /// asset-type, location, condition, department and room filters become SQL fragments, with
        /// an always-true '1'='1' used for each filter that is missing. A per-format DetailDepth
        /// decides whether barcode data is one row per asset or one row per verified unit.
        /// </summary>
        public DataSet GetReportsData(List<ColumnEntry> ObjE)
        {
            string PageName = Extensions.ToStringE(Extensions.ColumnValue(ObjE, "PageName", ""));
            int FormatId = Extensions.ToInt(Extensions.ColumnValue(ObjE, "FormatId", "0"));
            string AssetTypeId = Extensions.ToStringE(Extensions.ColumnValue(ObjE, "AssetTypeId", ""));
            string LocationId = Extensions.ToStringE(Extensions.ColumnValue(ObjE, "LocationId", ""));
            string ConditionId = Extensions.ToStringE(Extensions.ColumnValue(ObjE, "ConditionId", ""));
            string DepId = Extensions.ToStringE(Extensions.ColumnValue(ObjE, "DepId", ""));
            string RoomNo = Extensions.ToStringE(Extensions.ColumnValue(ObjE, "RoomNo", ""));
            List<ColumnEntry> Obj = new List<ColumnEntry>();
            string StartDate = Extensions.ToStringE(Extensions.ColumnValue(ObjE, "StartDate", ""));
            string EndDate = Extensions.ToStringE(Extensions.ColumnValue(ObjE, "EndDate", ""));
            string Qry = "";
            string StrWhrAst = "";
            string StrWhrVer1 = "";
            string StrWhrAst1 = "";
            string StrWhrVer = "";

            // A filter is applied only when the id is neither empty nor "0". Example: AssetTypeId
            // "3" and LocationId "" give ' AssetMaster.AssetTypeId=3 ' and ' and '1'='1' ', so the
            // where clause stays well formed either way. The first fragment has no leading and
            // because it opens the where clause.
            if (AssetTypeId != "" && AssetTypeId != "0")
            {
                StrWhrAst = @" AssetMaster.AssetTypeId=" + Extensions.ToInt(AssetTypeId) + " ";
                StrWhrVer1 = @" VerificationMst.AssetTypeId = " + Extensions.ToInt(AssetTypeId) + " ";
            }
            else
                StrWhrAst = StrWhrVer1 = @" '1'='1' ";

            string StrWhrLoc = "";
            string StrWhrLoc1 = "";
            if (LocationId != "" && LocationId != "0")
            {
                StrWhrLoc = @" and AssetMaster.LocationId=" + Extensions.ToInt(LocationId) + " ";
                StrWhrLoc1 = @" and VerificationMst.LocationId = " + Extensions.ToInt(LocationId) + " ";
            }
            else
                StrWhrLoc = StrWhrLoc1 = @" and '1'='1' ";

            string StrWhrCon = "";
            if (ConditionId != "" && ConditionId != "0")
                StrWhrCon = @" and AssetMaster.ConditionId=" + Extensions.ToInt(ConditionId) + " ";
            else
                StrWhrCon = @" and '1'='1' ";
            string StrWhrDep = "";
            if (DepId != "" && DepId != "0")
                StrWhrDep = @" and AssetMaster.DepId=" + Extensions.ToInt(DepId) + " ";
            else
                StrWhrDep = @" and '1'='1' ";

            // RoomNo is the only filter bound as a parameter, @RoomNo, which is filled from the
            // caller's list when the final query runs. Only the PhVeriRegister query includes it.
            if (RoomNo != "" && RoomNo != "0")
                StrWhrVer = @" and VerificationMst.RoomNo = @RoomNo ";
            else
                StrWhrVer = @" and '1'='1' ";

            int Detail = 0;

            // DetailDepth is fetched for every page, but only the Barcode page uses it. ISNULL and
            // ToInt turn a NULL depth into 0, which selects the per-asset branch.
            Obj.Clear();
            Obj.Add(new ColumnEntry("FormatId", FormatId));
            Qry = " select ISNULL(FormatMaster.DetailDepth,0) from FormatMaster where FormatId=@FormatId ";
            Detail = Extensions.ToInt(CallDb.ExecuteScaler(MainConnection, Qry, Obj));

            switch (PageName)
            {
                case "AssetRegister":
                    Qry = @"select AssetMaster.*,OnelineMaster.ItemName as AssetTypeName,DepMst.ItemName as DepName,Location.ItemName as LocationName from AssetMaster LEFT OUTER JOIN OnelineMaster ON AssetMaster.AssetTypeId=OnelineMaster.Id LEFT OUTER JOIN OnelineMaster as DepMst ON AssetMaster.DepId=DepMst.Id LEFT OUTER JOIN OnelineMaster as Location ON AssetMaster.LocationId=Location.Id Where " + StrWhrAst + " " + StrWhrCon + " " + StrWhrDep + " " + StrWhrLoc + " ";
                    break;
                case "Barcode":
                    // Depth 0 reuses the asset-register query. Any other depth expands
                    // VerificationMst into one row per unit in a scratch table: a row with Qty 3
                    // and Id 17 is inserted three times, each with Qty 1 and Barcode OLD17.
                    if (Detail == 0)
                        Qry = @"select AssetMaster.*,OnelineMaster.ItemName as AssetTypeName,DepMst.ItemName as DepName,Location.ItemName as LocationName from AssetMaster LEFT OUTER JOIN OnelineMaster ON AssetMaster.AssetTypeId=OnelineMaster.Id LEFT OUTER JOIN OnelineMaster as DepMst ON AssetMaster.DepId=DepMst.Id LEFT OUTER JOIN OnelineMaster as Location ON AssetMaster.LocationId=Location.Id Where " + StrWhrAst + " " + StrWhrCon + " " + StrWhrDep + " " + StrWhrLoc + " ";
                    else
                    {
                        Qry = "create table ``#tempData (Id interger,SrNo integer,LocationId integer,RoomNo varchar(50),AssetTypeId integer,EDIR varchar(50),Description varchar(500),Qty integer,Brand varchar(250),Detail1 varchar(250),Detail2 varchar(250),AssetTypeName varchar(250),LocationName varchar(250),Barcode varchar(100))";
                        CallDb.ExecuteNonQuery(MainConnection, Qry);
                        Qry = " Select VerificationMst.*, OnelineMaster.ItemName as AssetTypeName, Location.ItemName as LocationName From VerificationMst  LEFT OUTER JOIN OnelineMaster ON OnelineMaster.Id = VerificationMst.AssetTypeId LEFT OUTER JOIN OnelineMaster as Location  ON Location.Id = VerificationMst.LocationId Where " + StrWhrVer1 + "  " + StrWhrLoc1;
                        DataRow[] drVer = CallDb.ExecuteMultipleRows(MainConnection, Qry);
                        foreach (DataRow drw in drVer)
                        {
                            int Qty = Extensions.ToInt(drw["Qty"]);
                            int VerId = Extensions.ToInt(drw["Id"]);
                            // The loop counts down from Qty to 1, so a Qty of 0 or less inserts
                            // nothing and such rows get no barcode line. Each insert re-reads the
                            // verification row by Id instead of using drw.
                            for (int q = Qty; q >= 1; q--)
                            {
                                Qry = "insert into ``#tempData (Id,SrNo,LocationId,RoomNo,AssetTypeId,EDIR,Description,Qty,Brand,Detail1,Detail2,AssetTypeName,LocationName,Barcode) Select VerificationMst.Id,VerificationMst.SrNo,VerificationMst.LocationId,VerificationMst.RoomNo,VerificationMst.AssetTypeId,VerificationMst.EDIR,VerificationMst.Description,1,VerificationMst.Brand,VerificationMst.Detail1,VerificationMst.Detail2, OnelineMaster.ItemName as AssetTypeName, Location.ItemName as LocationName,'OLD'||CAST(VerificationMst.Id as varchar(50)) From VerificationMst  LEFT OUTER JOIN OnelineMaster ON OnelineMaster.Id = VerificationMst.AssetTypeId LEFT OUTER JOIN OnelineMaster as Location  ON Location.Id = VerificationMst.LocationId Where VerificationMst.Id = " + VerId;
                                CallDb.ExecuteNonQuery(MainConnection, Qry);
                            }
                        }
                        Qry = "select * from ``#tempData";
                    }
                    break;
                case "AuditRegister":
                    // StartDate and EndDate are bound from the caller's list as @StartDate and
                    // @EndDate when the final query runs. Both ends of the ModifyDate range are
                    // inclusive.
                    Qry = @"select AuditMst.*,AssetMaster.*,OnelineMaster.ItemName as AssetTypeName,DepMst.ItemName as DepName,Location.ItemName as LocationName from AuditMst LEFT OUTER JOIN AssetMaster ON AuditMst.AssetId=AssetMaster.AssetId LEFT OUTER JOIN OnelineMaster ON AssetMaster.AssetTypeId=OnelineMaster.Id LEFT OUTER JOIN OnelineMaster as DepMst ON AssetMaster.DepId=DepMst.Id LEFT OUTER JOIN OnelineMaster as Location ON AssetMaster.LocationId=Location.Id Where AuditMst.ModifyDate>=@StartDate and AuditMst.ModifyDate<=@EndDate and " + StrWhrAst + " " + StrWhrCon + " " + StrWhrDep + " " + StrWhrLoc + " ";
                    break;
                case "AssetStocksheet":
                    // The stock sheet is produced separately by GetStockSheet, which reads the
                    // same AssetTypeId and LocationId entries.
                    return GetStockSheet(ObjE);
                case "PhVeriRegister":
                    Qry = @" Select VerificationMst.*, OnelineMaster.ItemName as AssetType, LocationMaster.ItemName as LocationName From VerificationMst LEFT OUTER JOIN OnelineMaster ON OnelineMaster.Id = VerificationMst.AssetTypeId 
                                LEFT OUTER JOIN OnelineMaster as LocationMaster ON  VerificationMst.LocationId = LocationMaster.Id Where " + StrWhrVer1 + " " + StrWhrLoc1 + " " + StrWhrVer + " Order By OnelineMaster.ItemName ";
                    break;
                case "PhLinkRegister":
                    Qry = " Select AssetLinkMst.*, OnelineMaster.ItemName as AssetType, AssetMaster.AssetName, VerificationMst.Description, AssetMaster.Qty as AssetQty,  AssetLinkMst.Qty as VerifiedQty From AssetLinkMst LEFT OUTER JOIN AssetMaster ON AssetMaster.AssetId = AssetLinkMst.T_id LEFT OUTER JOIN  VerificationMst ON VerificationMst.Id = AssetLinkMst.P_id LEFT OUTER JOIN OnelineMaster ON OnelineMaster.Id = AssetMaster.AssetTypeId  LEFT OUTER JOIN OneLineMaster as LocationMaster ON AssetMaster.LocationId = LocationMaster.Id  Where " + StrWhrAst + " " + StrWhrCon + " " + StrWhrLoc + " ";
                    break;
                default:
                    break;

            }
            // The whole incoming list is bound, which fills @StartDate, @EndDate and @RoomNo. An
            // unmatched PageName leaves Qry empty.
            return CallDb.ExecuteDataSet(MainConnection, Qry, ObjE);
        }

        /// <summary>
        /// Builds an asset stock sheet in a scratch table on MainConnection. It writes one opening
        /// row per asset type that has assets, then one addition row per financial year, type name
        /// and location name, with summed quantity and purchase amount. Descriptions are filled in
        /// afterwards, and the rows are returned ordered by year and then by asset type.
        /// </summary>
        public DataSet GetStockSheet(List<ColumnEntry> ObjE)
        {
            string Qry = "";
            string AssetTypeId = Extensions.ToStringE(Extensions.ColumnValue(ObjE, "AssetTypeId", ""));
            string LocationId = Extensions.ToStringE(Extensions.ColumnValue(ObjE, "LocationId", ""));
            List<ColumnEntry> Obj = new List<ColumnEntry>();
            Obj.Add(new ColumnEntry("T", true, EntityDataType.Bool));
            Obj.Add(new ColumnEntry("F", false, EntityDataType.Bool));
            string StrWhrAst = "";
            string StrWhrAst1 = "";
            // Two fragments are needed because the opening rows filter OneLineMaster directly,
            // while the addition rows filter AssetMaster. Either fragment becomes an always-true
            // test when no type is given.
            if (AssetTypeId != "" && AssetTypeId != "0")
            {
                StrWhrAst = @" AssetMaster.AssetTypeId=" + Extensions.ToInt(AssetTypeId) + " ";
                StrWhrAst1 = @" OneLineMaster.Id=" + Extensions.ToInt(AssetTypeId) + " ";
            }
            else
            {
                StrWhrAst = @" '1'='1' ";
                StrWhrAst1 = @" '1' = '1' ";
            }
            string StrWhrLoc = "";
            if (LocationId != "" && LocationId != "0")
                StrWhrLoc = @" and AssetMaster.LocationId=" + Extensions.ToInt(LocationId) + " ";
            else
                StrWhrLoc = @" and '1'='1' ";

            // SrNo is declared as the key and is not supplied by either insert below.
            Qry = @"Create table ``#tempAsset(SrNo integer PRIMARY KEY identity(1,1), AssetTypeId integer, LocationId integer, FinancialYear varchar(50), AssetType varchar(150), 
            GroupName varchar(250),LocationName varchar(100), TotalQuantity float, TotalBalance float, ClosingBalance float, Type varchar(50), IsChecked bit,Description varchar(1000),DisplayYear varchar(100)) ";
            CallDb.ExecuteNonQuery(MainConnection, Qry);

            // Opening rows take the asset type's Value as both TotalBalance and ClosingBalance,
            // with zero quantity, location 0, Type opening, a fixed FinancialYear literal and
            // IsChecked bound to @F, which is false. Only types that occur in AssetMaster are
            // included.
            Qry = @" Insert Into ``#tempAsset(AssetTypeId,LocationId,FinancialYear,AssetType,GroupName,LocationName,TotalQuantity,TotalBalance, 
            ClosingBalance, Type, IsChecked) 
            Select OneLineMaster.Id, 0, '2010-11', OneLineMaster.ItemName,'Opening', '', 0, OneLineMaster.Value, OneLineMaster.Value, 'opening', @F From 
                OneLineMaster Where Type = 'assettype' and OneLineMaster.Id IN (Select AssetTypeId From AssetMaster) and " + StrWhrAst1 + @" ";
            CallDb.ExecuteNonQuery(MainConnection, Qry, Obj);

            // Rows are grouped by financial year, type name and location name, so two types
            // sharing an ItemName merge into one row. ClosingBalance carries the type's Value, and
            // DisplayYear repeats FinancialYear.
            Qry = @" Insert Into ``#tempAsset(AssetTypeId,LocationId,FinancialYear,AssetType,GroupName,LocationName,TotalQuantity,TotalBalance, 
                 ClosingBalance, Type, IsChecked,DisplayYear) 
                Select AssetMaster.AssetTypeId, AssetMaster.LocationId, FinancialYear, 
                OnelineMaster.ItemName as AssetType,OnelineMaster.ItemName, LocationMaster.ItemName as LocationName, SUM(AssetMaster.Qty) as TotalQuantity, 
                SUM(AssetMaster.PurchaseAmt) as TotalBalance, OneLineMaster.Value, 'Asset', @F,FinancialYear From AssetMaster 
                LEFT OUTER JOIN OnelineMaster ON 
                OnelineMaster.Id = AssetMaster.AssetTypeId 
                LEFT OUTER JOIN OnelineMaster as LocationMaster ON LocationMaster.Id = AssetMaster.LocationId 
                Where " + StrWhrAst + StrWhrLoc + @" Group By AssetMaster.FinancialYear, OnelineMaster.ItemName, LocationMaster.ItemName Order By 
                OnelineMaster.ItemName, FinancialYear ";
            CallDb.ExecuteNonQuery(MainConnection, Qry, Obj);

            // Opening rows and addition rows are told apart by GroupName Opening. Each addition
            // row's description ends with its own FinancialYear text.
            Qry = "update ``#tempAsset SET Description = 'As On 1st April' Where GroupName = 'Opening' ";
            CallDb.ExecuteNonQuery(MainConnection, Qry);
            Qry = "update ``#tempAsset SET Description = ('Addition During The Year '||FinancialYear) Where GroupName <> 'Opening' ";
            CallDb.ExecuteNonQuery(MainConnection, Qry);
            // OtherDetail appends each row's FinancialYear to a fixed annexure label.
            Qry = "Select *,('As Per Annexure: FF_'||FinancialYear) as OtherDetail  From ``#tempAsset Order By ``#tempAsset.FinancialYear, ``#tempAsset.AssetTypeId";
            DataSet ds = CallDb.ExecuteDataSet(MainConnection, Qry);
            return ds;
        }

        /// <summary>
        /// Serves lookup lists of standards, subjects, chapters and question types. The query is
        /// chosen by QueryName, or by PageName when QueryName is absent or empty. ExtraId carries a
        /// subject id, or a template id for QTypeMasterManual. An unknown name raises an exception,
        /// which is reported and rethrown like any other failure.
        /// </summary>
        public DataSet MyQuery(List<ColumnEntry> ObjE)
        {
            try
            {
                bool IsInAnimation = Extensions.ToBool(Extensions.ColumnValue(ObjE, "IsInAnimation", ""));
                bool IsInAssessment = Extensions.ToBool(Extensions.ColumnValue(ObjE, "IsInAssessment", ""));
                bool IsInExam = Extensions.ToBool(Extensions.ColumnValue(ObjE, "IsInExam", ""));
                bool IsInPaperGeneration = Extensions.ToBool(Extensions.ColumnValue(ObjE, "IsInPaperGeneration", ""));
                bool IsAdminLogin = Extensions.ToBool(Extensions.ColumnValue(ObjE, "IsAdminLogin", "false"));
                bool IsDemo = Extensions.ToBool(Extensions.ColumnValue(ObjE, "IsDemo", "false"));
                string SubjectCode = Extensions.ToStringE(Extensions.ColumnValue(ObjE, "SubjectCode", ""));
                string PageName = Extensions.ToStringE(Extensions.ColumnValue(ObjE, "PageName", ""));
                string Chapters = Extensions.ToStringE(Extensions.ColumnValue(ObjE, "Chapters", ""));


                string StrWhr = "";
                string Str1Whr = "";
                string Str2Whr = "";
                if (IsInAnimation) Str1Whr = "and IFNULL(StandardMaster.IsInAnimation,0) = 1 ";
                if (IsInAssessment) Str1Whr += "and IFNULL(StandardMaster.IsInAssessment,0) = 1 ";
                if (IsInExam) Str1Whr += "and IFNULL(StandardMaster.IsInExam,0) = 1 ";
                if (IsInPaperGeneration) Str1Whr += "and IFNULL(StandardMaster.IsInPaperGeneration,0) = 1 ";
                if (IsInAnimation) Str2Whr = "and IFNULL(SubjectMaster.IsInAnimation,0) = 1 ";
                if (IsInAssessment) Str2Whr += "and IFNULL(SubjectMaster.IsInAssessment,0) = 1 ";
                if (IsInExam) Str2Whr += "and IFNULL(SubjectMaster.IsInExam,0) = 1 ";
                if (IsInPaperGeneration) Str2Whr += "and IFNULL(SubjectMaster.IsInPaperGeneration,0) = 1 ";

                if (IsAdminLogin || IsDemo)
                    StrWhr = "  and  '1' = '1'";
                else
                    StrWhr = "and SubjectMaster.SubjectCode IN (" + SubjectCode + ")";
                // QueryName takes priority. PageName keeps its own meaning below, where
                // ManualPaperGenrate switches the QTypeMaster case.
                string PageName1 = Extensions.ColumnValue(ObjE, "QueryName", "").ToString();
                if (PageName1 == "")
                {
                    PageName1 = Extensions.ColumnValue(ObjE, "PageName").ToString();
                }
                string Qry = "";
                int SubjectId = Extensions.ToInt(Extensions.ColumnValue(ObjE, "ExtraId", "0"));
                string LanguageName = Extensions.ToStringE(Extensions.ColumnValue(ObjE, "LanguageName", "English"));

                List<ColumnEntry> Obj = new List<ColumnEntry>();
                Obj.Add(new ColumnEntry("T", true, EntityDataType.Bool));
                Obj.Add(new ColumnEntry("F", false, EntityDataType.Bool));
                switch (PageName1)
                {
                    case "StandardMaster":
                        Qry = @"Select DISTINCT  StandardMaster.* from StandardMaster 
                            LEFT OUTER JOIN SubjectMaster ON SubjectMaster.StandardId = StandardMaster.StandardId";
                        break;
                    case "SubjectMaster":
                        Qry = @"select SubjectMaster.* from SubjectMaster ";
                        break;
                    case "ChapterMaster":
                        Qry = @" select ChapterMaster.*,StandardMaster.* from ChapterMaster 
                                LEFT OUTER JOIN  SubjectMaster on SubjectMaster.SubjectId = ChapterMaster.SubjectId 
                                LEFT OUTER JOIN StandardMaster ON ChapterMaster.StandardId = StandardMaster.StandardId ";
                        break;
                    case "QTypeMaster":
                        // Example: QueryName QTypeMaster, PageName ManualPaperGenrate and Chapters
                        // " 2, 9" give 'select * from QuestionTypeMst  Where  QTypeId  IN (Select
                        // QTypeId  from QuestionMaster Where ChapterId IN (2,9)) ', so only types
                        // that have questions in those chapters are listed. Without chapters
                        // ExtraId selects by subject, and ExtraId 0 gives SubjectId IN (0).
                        if (PageName == "ManualPaperGenrate")
                        {
                            Qry = "select * from QuestionTypeMst ";
                            Qry += " Where ";
                            if (Extensions.ToStringE(Chapters) != "" && Extensions.ToStringE(Chapters) != "0")
                            {
                                Chapters = string.Join(",", Chapters.Split(',').Select(c => Extensions.ToInt(c.Trim())));
                                Qry = Qry + " QTypeId  IN (Select QTypeId  from QuestionMaster Where ChapterId IN (" + Chapters + ")) ";
                            }
                            else
                                Qry = Qry + " QTypeId  IN (Select QTypeId  from QuestionMaster Where  SubjectId IN (" + SubjectId + ")) ";
                        }
                        else
                        {
                            Qry = "select * from QuestionTypeMst ";
                            if (SubjectId > 0) Qry = Qry + "Where SubjectId = " + SubjectId + " ";
                        }
                        break;
                    case "QTypeMasterManual":
                        Qry = "Select  * from  QuestionTypeMst ";
                        // The types listed are those used by the template whose id arrives in
                        // ExtraId. With ExtraId 0 every question type is returned.
                        if (SubjectId > 0) Qry = Qry + " Where QuestionTypeMst.QTypeId IN (Select QTypeId From TemplateITMMst Where TemplateId = " + SubjectId + ")";
                        break;
                    default:
                        throw new Exception("Case or Pagename not found in myquery");
                }
                // QTypeMasterManual alone reads BackUp.db, where TemplateITMMst is kept. All other
                // cases read MainConnection.
                if (PageName1.In("QTypeMasterManual"))
                {
                    Connection Cs = new Connection("Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "Data\\BackUp.db;Version=3;PRAGMA cache_size=200000; PRAGMA page_size=65536;PRAGMA synchronous=off;Password=<sqlite-password>");
                    return CallDb.ExecuteDataSet(Cs, Qry, Obj);
                }
                return CallDb.ExecuteDataSet(MainConnection, Qry, Obj);
            }
            catch (Exception Ex)
            {
                ErrorReporter.SendMailForError(ErrorReporter.DataDetails(ObjE, "MyQuery", Ex));
                throw Ex;
            }
        }

        /// <summary>
        /// Replaces the stored column layout of one grid page in eDataGridColumns. Column
        /// properties arrive as parallel '#'-separated lists with one segment per column, and a row
        /// is inserted for each non-blank column name. PageTitle and ReportFileName are shared by
        /// every row.
        /// </summary>
        public int SaveGridColumn(List<ColumnEntry> ObjE)
        {
            try
            {
                List<ColumnEntry> Obj = new List<ColumnEntry>();
                string Qry = "";
               

                string PageName = Extensions.ColumnValue(ObjE, "PageName", "").ToString();
                string ColumnName = Extensions.ColumnValue(ObjE, "ColumnName", "").ToString();
                string ColumnHeader = Extensions.ColumnValue(ObjE, "ColumnHeader", "").ToString();
                string ColumnType = Extensions.ColumnValue(ObjE, "ColumnType", "").ToString();
                string SeqNo = Extensions.ColumnValue(ObjE, "SeqNo", "").ToString();
                string DataBaraMode = Extensions.ColumnValue(ObjE, "DataBaraMode", "").ToString();
                string ColumnNameForTotal = Extensions.ColumnValue(ObjE, "ColumnNameForTotal", "").ToString();
                string ColumnWidth = Extensions.ColumnValue(ObjE, "ColumnWidth", "").ToString();
                string PageTitle = Extensions.ColumnValue(ObjE, "PageTitle", "").ToString();
                string ListButton = Extensions.ColumnValue(ObjE, "ListButton", "").ToString();
                string RemoveFromPrint = Extensions.ColumnValue(ObjE, "RemoveFromPrint", "").ToString();
                string SortColumnName = Extensions.ColumnValue(ObjE, "SortColumnName", "").ToString();
                string ReportFileName = Extensions.ColumnValue(ObjE, "ReportFileName", "").ToString();
                string[] TextAlign = Extensions.ColumnValue(ObjE, "TextAlign", "").ToString().Split('#');
                string ColName = "";
                string ColHeader = "";
                string ColType = "";
                int ColSeqNo = 0;
                string ColNameForTotal = "";
                int ColWidth = 0;
                bool Remove = false;
                string SortCol = "";
                int Bara = 0;
                bool Lst = false;
                int j = 0;

                Obj.Add(new ColumnEntry("PageName", PageName));
                // All rows for the page are deleted before any insert. If a later insert or index
                // lookup fails, the page is left with only the columns written so far.
                Qry = "delete from eDataGridColumns where PageName=@PageName";
                CallDb.ExecuteNonQuery(MainConnection, Qry, Obj);
                // Every list is indexed by column position, so each must have at least as many
                // segments as ColumnName. A shorter list raises an index exception, which is
                // reported and rethrown.
                string[] ColumnNames = ColumnName.Split('#').ToArray();
                string[] ColumnHeaders = ColumnHeader.Split('#').ToArray();
                string[] ColumnTypes = ColumnType.Split('#').ToArray();
                string[] SeqNos = SeqNo.Split('#').ToArray();
                string[] DataBaraModes = DataBaraMode.Split('#').ToArray();
                string[] ColumnNameForTotals = ColumnNameForTotal.Split('#').ToArray();
                string[] ColumnWidths = ColumnWidth.Split('#').ToArray();
                string[] RemoveFromPrints = RemoveFromPrint.Split('#').ToArray();
                string[] SortColumnNames = SortColumnName.Split('#').ToArray();
                string[] ListButtons = ListButton.Split('#').ToArray();
                foreach (string clname in ColumnNames)
                {
                    // j advances for blank names too, which keeps the lists aligned. Example:
                    // ColumnName "Id##Name" with ColumnHeader "No##Title" inserts Id with header
                    // No and Name with header Title, skipping the empty middle segment.
                    if (clname.Trim() != "")
                    {
                        ColName = clname;
                        ColHeader = ColumnHeaders[j].ToString();
                        ColType = ColumnTypes[j].ToString();
                        ColSeqNo = Extensions.ToInt(SeqNos[j]);
                        Bara = Extensions.ToInt(DataBaraModes[j]);
                        ColNameForTotal = ColumnNameForTotals[j].ToString();
                        ColWidth = Extensions.ToInt(ColumnWidths[j]);
                        Remove = Extensions.ToBool(RemoveFromPrints[j]);
                        SortCol = SortColumnNames[j].ToString();
                        Lst = Extensions.ToBool(ListButtons[j]);
                        Obj.Clear();
                        Obj.Add(new ColumnEntry("_ColumnName", ColName));
                        Obj.Add(new ColumnEntry("_ColumnHeader", ColHeader));
                        Obj.Add(new ColumnEntry("_ColumnType", ColType));
                        Obj.Add(new ColumnEntry("_SeqNo", ColSeqNo, EntityDataType.String));
                        Obj.Add(new ColumnEntry("_DataBaraMode", Bara, EntityDataType.String));
                        Obj.Add(new ColumnEntry("_ColumnNameForTotal", ColNameForTotal));
                        Obj.Add(new ColumnEntry("_ColumnWidth", ColWidth, EntityDataType.String));
                        Obj.Add(new ColumnEntry("_RemoveFromPrint", Remove, EntityDataType.Bool));
                        Obj.Add(new ColumnEntry("_SortColumnName", SortCol));
                        Obj.Add(new ColumnEntry("_ListButton", Lst, EntityDataType.Bool));
                        Obj.Add(new ColumnEntry("PageName", PageName));
                        Obj.Add(new ColumnEntry("ReportFileName", ReportFileName));
                        Obj.Add(new ColumnEntry("PageTitle", PageTitle));
                        Obj.Add(new ColumnEntry("TextAlign", Extensions.ToStringE(TextAlign[j])));
                        Qry = " insert into eDataGridColumns(PageName,ColumnName,ColumnHeader,ColumnType,ColumnWidth,ColumnNameForTotal,PageTitle,RemoveFromPrint,ReportFileName,SortColumnName,SeqNo,DataBaraMode,ListButton,TextAlign)  values(@PageName,@_ColumnName,@_ColumnHeader,@_ColumnType,@_ColumnWidth,@_ColumnNameForTotal,@PageTitle,@_RemoveFromPrint,@ReportFileName,@_SortColumnName,@_SeqNo,@_DataBaraMode,@_ListButton,@TextAlign)	";
                        CallDb.ExecuteNonQuery(MainConnection, Qry, Obj);
                    }
                    j++;
                }
                return 0;
            }
            catch (Exception Ex)
            {
                ErrorReporter.SendMailForError(ErrorReporter.DataDetails(ObjE, "SaveGridColumns", Ex));
                throw Ex;
            }
        }

        /// <summary>
        /// Inserts links into AssetLinkMst from three parallel '#'-separated lists, T_id, P_id and
        /// Qty, all sharing one PostDate. A position is written only when all three values are
        /// above zero. The method returns 1 whenever it completes.
        /// </summary>
        public int SaveLinkAsset(List<ColumnEntry> ObjE)
        {
            try
            {
                List<ColumnEntry> Obj = new List<ColumnEntry>();
                string Qry = "";

                int id = 1;
                string T_IDs = Extensions.ToStringE(Extensions.ColumnValue(ObjE, "T_id"));
                string P_IDs = Extensions.ToStringE(Extensions.ColumnValue(ObjE, "P_id"));
                string str_Qtys = Extensions.ToStringE(Extensions.ColumnValue(ObjE, "Qty", "0"));
                // Without a PostDate entry, the current UTC time is formatted as text and parsed
                // back through ToDateTime. All links from one call share that timestamp, truncated
                // to whole seconds.
                DateTime PostDate = Extensions.ToDateTime(Extensions.ToStringE(Extensions.ColumnValue(ObjE, "PostDate", DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss"))));

                // Removes the fifth entry of the caller's own list, so the caller sees one entry
                // fewer afterwards, and any error report that follows shows the shortened list. A
                // list with fewer than five entries throws here, before any insert.
                ObjE.RemoveAt(4);
                int T_Id = 0;
                int P_Id = 0;
                Single Qty = 0;

                List<string> strTIds = T_IDs.Split('#').ToList();
                List<string> strPIds = P_IDs.Split('#').ToList();
                List<string> strQty = str_Qtys.Split('#').ToList();

                for (int i = 0; i < strTIds.Count; i++)
                {
                    T_Id = Extensions.ToInt(strTIds[i]);
                    P_Id = Extensions.ToInt(strPIds[i]);
                    Qty = Extensions.ToFloatE(strQty[i]);
                    // Example: T_id "3#5", P_id "8#0" and Qty "2#1" insert one link (3, 8, 2); the
                    // second position is skipped because its P_id is 0. P_id and Qty must have at
                    // least as many segments as T_id, or indexing throws.
                    if (T_Id > 0 && P_Id > 0 && Qty > 0)
                    {

                        Obj.Clear();
                        Obj.Add(new ColumnEntry("T_id", T_Id, EntityDataType.String));
                        Obj.Add(new ColumnEntry("P_id", P_Id, EntityDataType.String));
                        Obj.Add(new ColumnEntry("Qty", Qty, EntityDataType.Float));
                        Obj.Add(new ColumnEntry("PostDate", PostDate, EntityDataType.DateTime));
                        Qry = "Insert Into AssetLinkMst(T_id, P_id, Qty, PostDate) Values(@T_id, @P_id, @Qty, @PostDate)";
                        CallDb.ExecuteNonQuery(MainConnection, Qry, Obj);
                    }
                }
                return id;
            }
            catch (Exception Ex)
            {
                ErrorReporter.SendMailForError(ErrorReporter.DataDetails(ObjE, "SaveLinkAsset", Ex));
                throw Ex;
            }
        }

        /// <summary>
        /// Saves a paper template and its items to BackUp.db. The header goes through
        /// Function.InsertIntoLite, and the template's existing items are deleted. Each item with a
        /// positive QTypeId is then inserted from parallel '#'-separated lists, and the header's
        /// TotalQuestion and TotalMarks are set from the sums. It returns the new id when
        /// TemplateId was 0, and 0 when an existing template was saved. It has no catch, so
        /// failures reach the caller without going through ErrorReporter.
        /// </summary>
        public int SavePaperTemplate(List<ColumnEntry> ObjE)
        {
            Connection Cs = new Connection("Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "Data\\BackUp.db;Version=3;PRAGMA cache_size=200000; PRAGMA page_size=65536;PRAGMA synchronous=off;Password=<sqlite-password>");
            int res = 0;
            int TemplateId = Extensions.ToInt(Extensions.ColumnValue(ObjE, "TemplateId", "0"));
            int StandardId = Extensions.ToInt(Extensions.ColumnValue(ObjE, "StandardId", "0"));
            int SubjectId = Extensions.ToInt(Extensions.ColumnValue(ObjE, "SubjectId", "0"));
            string ChapterId = Extensions.ToStringE(Extensions.ColumnValue(ObjE, "ChapterId", "0"));
            string Qry = "";

            List<ColumnEntry> Obj = new List<ColumnEntry>();
            // The header carries TemplateId plus five whitelisted fields. InsertIntoLite handles
            // the trailing true on this TemplateId entry, and likewise on the Uniq_ID entry below.
            Obj.Add(new ColumnEntry("TemplateId", TemplateId, EntityDataType.String, true));
            Obj.AddRange(ObjE.Where(w => (w.ColumnName.In("TemplateName", "ETemplateName", "StandardId", "SubjectId", "ChapterId"))));
            Function.InsertIntoLite(Obj, "TemplateMaster", Cs);
            if (TemplateId == 0)
            {
                // The scalar from this query, converted with ToInt, becomes both the id the items
                // are written under and the method's return value.
                TemplateId = Extensions.ToInt(CallDb.ExecuteScaler(Cs, "select IDENT_CURRENT('TemplateMaster')"));
                res = TemplateId;
            }

            //Delete Record in TemplateITMMst
            float TotMarks = 0;
            float TotQuestion = 0;
            // Deleting every item first makes the save a full replacement: items dropped from the
            // lists disappear, and saving the same lists twice leaves one copy. For a new template
            // the delete finds nothing.
            Qry = "delete from TemplateITMMst Where TemplateId = " + TemplateId;
            CallDb.ExecuteNonQuery(Cs, Qry);

            string[] strQuestionNos = Extensions.ColumnValue(ObjE, "QuestionNo").ToString().Split('#');
            string[] strSubQuestionNos = Extensions.ColumnValue(ObjE, "SubQuestionNo").ToString().Split('#');
            string[] strQTypeIds = Extensions.ColumnValue(ObjE, "QTypeId").ToString().Split('#');
            string[] strNoOfQuestions = Extensions.ColumnValue(ObjE, "NoOfQuestion").ToString().Split('#');
            string[] strMarks = Extensions.ColumnValue(ObjE, "Marks").ToString().Split('#');
            string[] strAvailableQs = Extensions.ColumnValue(ObjE, "AvailableQs").ToString().Split('#');
            string[] strOptinalQSs = Extensions.ColumnValue(ObjE, "OptinalQS").ToString().Split('#');
            string[] strTotalQSs = Extensions.ColumnValue(ObjE, "TotalQS").ToString().Split('#');
            string[] strITMTotalMarkss = Extensions.ColumnValue(ObjE, "ITMTotalMarks").ToString().Split('#');
            for (int i = 0; i < strQuestionNos.Length; i++)
            {
                // Positions with a QTypeId of 0 or less are skipped and left out of the totals.
                // Example: QTypeId "4#0#6", NoOfQuestion "5#2#3" and ITMTotalMarks "10#4#6" insert
                // positions 0 and 2 and give TotQuestion 8 and TotMarks 16. Every list is indexed
                // by position and needs as many segments as QuestionNo.
                if (Extensions.ToInt(strQTypeIds[i]) > 0)
                {
                    TotMarks =TotMarks+Extensions.ToFloatE(strITMTotalMarkss[i]);
                    TotQuestion = TotQuestion + Extensions.ToFloatE(strNoOfQuestions[i]);
                    Obj.Clear();
                    Obj.Add(new ColumnEntry("Uniq_ID", 0, EntityDataType.String, true));
                    Obj.Add(new ColumnEntry("TemplateId", TemplateId, EntityDataType.String));
                    Obj.Add(new ColumnEntry("QuestionNo", strQuestionNos[i]));
                    Obj.Add(new ColumnEntry("SubQuestionNo", strSubQuestionNos[i]));
                    Obj.Add(new ColumnEntry("StandardId", StandardId, EntityDataType.String));
                    Obj.Add(new ColumnEntry("SubjectId", SubjectId, EntityDataType.String));
                    Obj.Add(new ColumnEntry("QTypeId", strQTypeIds[i], EntityDataType.String));
                    Obj.Add(new ColumnEntry("NoOfQuestion", strNoOfQuestions[i], EntityDataType.Float));
                    Obj.Add(new ColumnEntry("Marks", strMarks[i], EntityDataType.Float));
                    Obj.Add(new ColumnEntry("AvailableQs", strAvailableQs[i], EntityDataType.Float));
                    Obj.Add(new ColumnEntry("OptinalQS", strOptinalQSs[i], EntityDataType.Float));
                    Obj.Add(new ColumnEntry("TotalQS", strTotalQSs[i], EntityDataType.Float));
                    Obj.Add(new ColumnEntry("ITMTotalMarks", strITMTotalMarkss[i], EntityDataType.Float));
                    Function.InsertIntoLite(Obj, "TemplateITMMst", Cs);
                }
            }
            // The totals are written after all items, so when the call completes, TemplateMaster's
            // TotalQuestion and TotalMarks match the items it inserted. GetAutoGenratedPaper reads
            // the per-item TotalQS instead.
            Qry = "update TemplateMaster SET TotalQuestion = @TotalQuestion, TotalMarks = @TotalMarks Where TemplateId = " + TemplateId + " ";
            Obj.Clear();
            Obj.Add(new ColumnEntry("TotalQuestion", TotQuestion, EntityDataType.Deci));
            Obj.Add(new ColumnEntry("TotalMarks", TotMarks, EntityDataType.Deci));
            CallDb.ExecuteNonQuery(Cs, Qry, Obj);
            return res;
        }
    }
}
