/*
 * Tests of the data layer on SQLite files made for each test. The first test checks that CallDb
 * runs SQL Server-style queries (dbo names, Top, IsNull, SUBSTRING, nvarchar(max)) on a
 * password-protected file. The second checks that a bad query's SQLiteException reaches the
 * caller. The third checks that a list of EAL keeps its values and flags through Encrypting and
 * Decrypting. The last draws an exam paper through valdaZa from a school database and a template
 * written into a copy of the shipped BackUp.db.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using eDF_BAL;
using eProjectLib;
using QuaveVo;
using SL_EAL;
using Xunit;

namespace Concept.Tests
{
    public class DataLayerTests
    {
        [Fact]
        public void SqlServerQueryRunsOnAPasswordedSQLiteDatabase()
        {
            string FilePath = TestDb.NewPath();
            string Cs = "Data Source=" + FilePath + ";Version=3;Password=" + TestDb.Password;
            Connection Conn = new Connection(Cs);
            CallDb.ExecuteNonQuery(Conn, "create table Student (Id integer primary key autoincrement, Name nvarchar(max), Marks decimal(10,2), Active bit)");
            string Insert = "INSERT [dbo].Student (Name, Marks, Active) values (@Name, @Marks, @Active)";
            CallDb.ExecuteNonQuery(Conn, Insert, new List<EAL> { new EAL("Name", "Asha", EntityDataType.String), new EAL("Marks", 91.5m, EntityDataType.Decimal), new EAL("Active", "True", EntityDataType.Bool) });
            CallDb.ExecuteNonQuery(Conn, Insert, new List<EAL> { new EAL("Name", "Ravi", EntityDataType.String), new EAL("Marks", "", EntityDataType.Decimal), new EAL("Active", false, EntityDataType.Bool) });

            List<EAL> Active = new List<EAL> { new EAL("Active", true, EntityDataType.Bool) };
            Assert.Equal("Asha", CallDb.ExecuteScaler(Conn, "select Top 1 IsNull(Name, '') from dbo.Student where Active = @Active order by Id", Active));
            // Top 1 inside the subquery leaves one row, so the count is 1; it is compared as a
            // long because SQLite returns count(*) as a 64-bit integer.
            Assert.Equal(1L, CallDb.ExecuteScaler(Conn, "select count(*) from (select Top 1 Id from Student)"));
            // Top 1 cuts the two students to one row, and the trailing semicolon is accepted.
            Assert.Single(CallDb.ExecuteMultipleRows(Conn, "select Top 1 Name from Student;"));
            List<EAL> Row = CallDb.ExecuteReader(Conn, "select Name, Marks from Student where Name = @Name", new List<EAL> { new EAL("Name", "Ravi") });
            // ExecuteReader gives one EAL per column of the matched row, in the order of the
            // select list.
            Assert.Equal(new[] { "Name", "Marks" }, Row.Select(e => e.ColumnName));
            Assert.Equal(DBNull.Value, Row[1].ColumnData);
            Assert.Equal(2, CallDb.ExecuteMultipleRows(Conn, "select * from Student").Length);
            // The bare, dotted and bracketed dbo forms all reach the same two-row table.
            Assert.Equal(2, CallDb.ExecuteMultipleRows(Conn, "select * from [dbo].[Student]").Length);
            DataSet Ds = CallDb.ExecuteDataSet(Conn, "select SUBSTRING(Name, 1, 2) as Short from Student order by Id");
            // SUBSTRING(Name, 1, 2) counts from 1, so "Asha" gives "As".
            Assert.Equal("As", Ds.Tables[0].Rows[0]["Short"]);
            Conn.Dispose();

            Assert.ThrowsAny<Exception>(() => TestDb.Scalar("Data Source=" + FilePath + ";Version=3;Password=other", "select count(*) from Student"));
            Assert.Equal(2L, TestDb.Scalar(Cs, "select count(*) from Student"));
        }

        [Fact]
        public void BadSqlIsRethrownAfterTheReport()
        {
            Connection Conn = new Connection("Data Source=" + TestDb.NewPath() + ";Version=3;");
            // This file has no password, and NoSuchTable is never created, so the query fails
            // inside SQLite.
            Assert.Throws<SQLiteException>(() => CallDb.ExecuteDataSet(Conn, "select * from NoSuchTable"));
            Conn.Dispose();
        }

        [Fact]
        public void EncryptedEntitiesReadBackWithTheirTypes()
        {
            // A fixed time lets the round trip be checked with exact equality.
            DateTime When = new DateTime(2026, 3, 4, 5, 6, 7);
            List<EAL> Sent = new List<EAL>
            {
                new EAL("StandardId", 8, EntityDataType.Numeric, true),
                new EAL("PostDate", When, EntityDataType.DateTime),
                new EAL("ChapterCode", "CH-1", EntityDataType.String, true, "select ChapterCode from ChapterMaster where 1=1", false)
            };
            string Cipher = Encrypting.EncryptObject(Sent);
            Assert.EndsWith("..rar", Cipher);

            List<EAL> Back = (List<EAL>)Decrypting.DeserializeObject(typeof(List<EAL>), Cipher);
            Assert.Equal(Sent.Select(e => e.ColumnName), Back.Select(e => e.ColumnName));
            // Assert.Equal on objects compares type as well as value, so 8 must come back as an
            // int, not a long or a string.
            Assert.Equal(new object[] { 8, When, "CH-1" }, Back.Select(e => e.ColumnData));
            Assert.Equal(Sent.Select(e => e.DataType), Back.Select(e => e.DataType));
            Assert.True(Back[0].IsPrimaryKey);
            Assert.True(Back[2].IsUniqueKey);
            Assert.Equal(Sent[2].UniqueKeyConditions, Back[2].UniqueKeyConditions);
        }

        /// <summary>
        /// valdaZa's constructors read the connection string from the WPF application's resources,
        /// which a test has none of, so the object is made without them and given its connection
        /// to a school database of the test's own; the template comes from Data\BackUp.db as in
        /// the program.
        /// </summary>
        internal static QuaveVo.valdaZa ValdaZaOn(string Cs)
        {
            // No constructor runs, so MainConnection is the only field given a value here.
            QuaveVo.valdaZa Sp = (QuaveVo.valdaZa)RuntimeHelpers.GetUninitializedObject(typeof(QuaveVo.valdaZa));
            Sp.MainConnection = new Connection(Cs);
            return Sp;
        }

        /// <summary>
        /// A paper drawn from a school's questions by a template in BackUp.db. Each template line
        /// asks for more questions than the school holds, so every question of the chosen
        /// chapters comes on each run, and a question of another chapter would come too.
        /// </summary>
        [Fact]
        public void AutoGeneratedPaperTakesTheAskedQuestionsOfEachTemplateLine()
        {
            QuaveVo.valdaZa Sp = ValdaZaOn(TestDb.School(TestDb.NewPath()));
            // Chapters 1 and 2 hold s1, s2, s3 (short) and l1 (long); chapter 3 holds s4 and l2,
            // which the paper must leave out.
            CallDb.ExecuteNonQuery(Sp.MainConnection, @"insert into QuestionMaster (TopicName, TopicDetail, StandardId, SubjectId, ChapterId, QTypeId) values
                ('s1', 'a', 8, 3, 1, 1), ('s2', 'a', 8, 3, 1, 1), ('s3', 'a', 8, 3, 2, 1), ('s4', 'a', 8, 3, 3, 1), ('l1', 'a', 8, 3, 2, 2), ('l2', 'a', 8, 3, 3, 2);");
            // The shipped file is copied to the program's path each run, so the template rows
            // added below start from a clean copy and never reach the shipped file.
            File.Copy(TestDb.Shipped("BackUp.db"), TestDb.ProgramFile("BackUp.db"), true);
            Connection BackUp = new Connection("Data Source=" + TestDb.ProgramFile("BackUp.db") + ";Version=3;Password=" + TestDb.Password);
            // Both template lines ask for 9 questions (TotalQS), more than the school holds, so
            // each line takes every matching question of the chosen chapters.
            CallDb.ExecuteNonQuery(BackUp, @"insert into QuestionTypeMst (QTypeId, QTypeName) values (1, 'Short answers'), (2, 'Long answers');
                insert into TemplateMaster (TemplateId, TemplateName, StandardId, SubjectId) values (1, 'Unit test', 8, 3);
                insert into TemplateITMMst (TemplateId, QuestionNo, SubQuestionNo, StandardId, SubjectId, QTypeId, TotalQS, ITMTotalMarks, OptinalQS) values
                    (1, '1', 'A', 8, 3, 1, 9, 6, 0), (1, '2', 'B', 8, 3, 2, 9, 5, 0);");
            BackUp.Dispose();

            // ChapterId is passed as one comma-separated string naming chapters 1 and 2.
            DataRow[] Rows = Sp.GetAutoGenratedPaper(new List<EAL> { new EAL("TemplateId", 1), new EAL("ChapterId", "1, 2") }).Tables[0].Rows.Cast<DataRow>().ToArray();
            Sp.Dispose();

            // Question 1 gets the three short answers of chapters 1 and 2 and question 2 gets only
            // l1; the rows are sorted because the draw order is not fixed.
            Assert.Equal(new[] { "1:Short answers:s1", "1:Short answers:s2", "1:Short answers:s3", "2:Long answers:l1" },
                Rows.Select(r => r["QuestionNo"] + ":" + r["QTypeName"] + ":" + r["Question"]).OrderBy(q => q));
            // StdId comes back as the text "8", not a number.
            Assert.All(Rows, r => Assert.Equal("8", r["StdId"]));
        }
    }
}
