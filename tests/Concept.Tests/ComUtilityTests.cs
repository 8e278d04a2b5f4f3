using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using ComUtility;
using QuaveVo;
using SL_EAL;
using Xunit;

namespace Concept.Tests
{
    public class ComUtilityTests
    {
        /// <summary>The template's MasterTable rows for two tables, in column order.</summary>
        private const string MasterTable = @"
            create table MasterTable (TABLE_NAME varchar(128), COLUMN_NAME varchar(128), DATA_TYPE varchar(50), CHARACTER_MAXIMUM_LENGTH integer,
                NUMERIC_PRECISION integer, NUMERIC_SCALE integer, IsIdentity bit, IsPrimaryKey bit);
            insert into MasterTable values
                ('ChapterMaster', 'ChapterId', 'int', null, 10, 0, 1, 1),
                ('ChapterMaster', 'ChapterName', 'nvarchar', 200, null, null, 0, 0),
                ('ChapterMaster', 'ChapterCode', 'varchar', 50, null, null, 0, 0),
                ('LoginMaster', 'UID', 'int', null, 10, 0, 1, 1),
                ('LoginMaster', 'UserName', 'varchar', -1, null, null, 0, 0),
                ('LoginMaster', 'Marks', 'decimal', null, 18, 2, 0, 0),
                ('LoginMaster', 'IsActive', 'bit', null, null, null, 0, 0);";

        [Fact]
        public void IndexingBringsASchoolDatabaseToTheTemplateSchema()
        {
            TestDb.Create(TestDb.ProgramFile("Concept.db"), TestDb.Password, MasterTable);
            string School = TestDb.Create(TestDb.NewPath(), TestDb.Password, "create table ChapterMaster (ChapterId integer primary key autoincrement, ChapterName nvarchar(200)); insert into ChapterMaster (ChapterName) values ('Motion');");

            QuaveVo.valdaZa Sp = DataLayerTests.ValdaZaOn(School);
            Assert.True(Sp.LiteIndexing(null));
            Sp.Dispose();

            using (SQLiteConnection Conn = new SQLiteConnection(School))
            {
                Conn.Open();
                DataTable Login = new SQLiteCommand("pragma table_info(LoginMaster)", Conn).ExecuteReader().ToTable();
                Assert.Equal(new[] { "UID", "UserName", "Marks", "IsActive" }, Login.Rows.Cast<DataRow>().Select(r => r["name"]));
                Assert.Equal(new[] { "integer", "varchar(8000)", "numeric", "bit" }, Login.Rows.Cast<DataRow>().Select(r => r["type"].ToString().ToLower()));
                Assert.Equal(1L, Login.Rows[0]["pk"]);
                Assert.Contains("AUTOINCREMENT", (string)new SQLiteCommand("select sql from sqlite_master where name = 'LoginMaster'", Conn).ExecuteScalar());

                DataTable Chapter = new SQLiteCommand("pragma table_info(ChapterMaster)", Conn).ExecuteReader().ToTable();
                Assert.Equal("varchar(50)", Chapter.Rows.Cast<DataRow>().Single(r => (string)r["name"] == "ChapterCode")["type"]);
                Assert.Equal("Motion", new SQLiteCommand("select ChapterName from ChapterMaster", Conn).ExecuteScalar());
            }
        }

        [Fact]
        public void OfflineStringGivesAPasswordToAnOpenDatabase()
        {
            string FilePath = TestDb.ProgramFile("School1.db");
            TestDb.Create(FilePath, null, "create table SchoolSetup (LanguageName varchar(50)); insert into SchoolSetup values ('Gujarati');");

            string Cs = Utility.GetOfflineString("School1.db");

            Assert.Contains("Password=" + TestDb.Password, Cs);
            Assert.Equal("Gujarati", TestDb.Scalar(Cs, "select LanguageName from SchoolSetup"));
            Assert.ThrowsAny<Exception>(() => TestDb.Scalar("Data Source=" + FilePath + ";Version=3;", "select count(*) from SchoolSetup"));
            Assert.Equal("", Utility.GetOfflineString("NoSuchSchool.db"));
        }

        /// <summary>
        /// Lite.UpdateEDataGrid takes its connection from the WPF application's resources, so the
        /// default grid columns it installs are run here the way it runs them, line by line
        /// through CallDb into its TempeDataGridColumns table.
        /// </summary>
        [Fact]
        public void DefaultGridColumnsInstallForEveryListPage()
        {
            Connection Conn = new Connection("Data Source=" + TestDb.NewPath() + ";Version=3;");
            CallDb.ExecuteNonQuery(Conn, "CREATE TABLE [TempeDataGridColumns] ([ColumnId] integer PRIMARY KEY AUTOINCREMENT NOT NULL,[PageName] varchar(100),[ColumnName] varchar(100) NOT NULL,[ColumnHeader] varchar(100),[ColumnType] varchar(100),[SeqNo] integer,[ColumnNameForTotal] varchar(50),[ColumnWidth] float,[CompanyType] varchar(50),[PageTitle] varchar(100),[RemoveFromPrint] bit,[DataBaraMode] integer,[SortColumnName] varchar(50),[ListButton] bit,[ReportFileName] varchar(100),[TextAlign] varchar(50))");
            string[] Lines = Resource.eDataGrid.Replace("\r", "").Split('\n').Where(l => l.Contains("INSERT [dbo].")).ToArray();

            foreach (string Line in Lines)
                Assert.Equal(1, CallDb.ExecuteNonQuery(Conn, Line));

            string[] Pages = CallDb.ExecuteMultipleRows(Conn, "select distinct PageName from TempeDataGridColumns").Select(r => r["PageName"].ToString()).ToArray();
            Assert.Equal(new[] { "AnimationList", "AssessmentList", "AssessmentMaster", "ChapterMaster", "ImportQuestionList", "PaperMaster", "QTypeMaster", "QuestionList", "ResultList", "StandardMaster", "SubjectMaster", "TemplateMaster", "TopicMaster" }, Pages.OrderBy(p => p));
            Assert.Equal(Lines.Length, CallDb.ExecuteScaler(Conn, "select count(*) from TempeDataGridColumns where SeqNo > 0 and ColumnWidth > 0").ToInt());
            Conn.Dispose();
        }
    }

    internal static class ReaderExtensions
    {
        public static DataTable ToTable(this IDataReader Reader)
        {
            DataTable Table = new DataTable();
            Table.Load(Reader);
            return Table;
        }
    }
}
