using System;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using ComUtility;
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
            // With only these rows in MasterTable, LoginMaster is missing from the school
            // altogether and ChapterMaster lacks ChapterCode.
            TestDb.Create(TestDb.ProgramFile("Concept.db"), TestDb.Password, MasterTable);
            // The school starts with one ChapterMaster row, which must survive the indexing.
            string School = TestDb.Create(TestDb.NewPath(), TestDb.Password, "create table ChapterMaster (ChapterId integer primary key autoincrement, ChapterName nvarchar(200)); insert into ChapterMaster (ChapterName) values ('Motion');");

            QuaveVo.valdaZa Sp = DataLayerTests.ValdaZaOn(School);
            // A null argument list is accepted here, and the call reports success with true.
            Assert.True(Sp.LiteIndexing(null));
            Sp.Dispose();

            using (SQLiteConnection Conn = new SQLiteConnection(School))
            {
                Conn.Open();
                DataTable Login = new SQLiteCommand("pragma table_info(LoginMaster)", Conn).ExecuteReader().ToTable();
                Assert.Equal(new[] { "UID", "UserName", "Marks", "IsActive" }, Login.Rows.Cast<DataRow>().Select(r => r["name"]));
                // Each type traces to its MasterTable row: int becomes integer, varchar with
                // length -1 becomes varchar(8000), decimal becomes numeric and bit stays bit.
                Assert.Equal(new[] { "integer", "varchar(8000)", "numeric", "bit" }, Login.Rows.Cast<DataRow>().Select(r => r["type"].ToString().ToLower()));
                // pk 1 on UID and AUTOINCREMENT in the stored create statement show that
                // IsIdentity and IsPrimaryKey together gave an autoincrement key.
                Assert.Equal(1L, Login.Rows[0]["pk"]);
                Assert.Contains("AUTOINCREMENT", (string)new SQLiteCommand("select sql from sqlite_master where name = 'LoginMaster'", Conn).ExecuteScalar());

                DataTable Chapter = new SQLiteCommand("pragma table_info(ChapterMaster)", Conn).ExecuteReader().ToTable();
                // ChapterCode (varchar, length 50) is added to the existing table without losing
                // the old row.
                Assert.Equal("varchar(50)", Chapter.Rows.Cast<DataRow>().Single(r => (string)r["name"] == "ChapterCode")["type"]);
                Assert.Equal("Motion", new SQLiteCommand("select ChapterName from ChapterMaster", Conn).ExecuteScalar());
            }
        }

        [Fact]
        public void OfflineStringGivesAPasswordToAnOpenDatabase()
        {
            // School1.db is written without a password, and GetOfflineString finds it by file name
            // alone.
            string FilePath = TestDb.ProgramFile("School1.db");
            TestDb.Create(FilePath, null, "create table SchoolSetup (LanguageName varchar(50)); insert into SchoolSetup values ('Gujarati');");

            string Cs = Utility.GetOfflineString("School1.db");

            Assert.Contains("Password=" + TestDb.Password, Cs);
            Assert.Equal("Gujarati", TestDb.Scalar(Cs, "select LanguageName from SchoolSetup"));
            Assert.ThrowsAny<Exception>(() => TestDb.Scalar("Data Source=" + FilePath + ";Version=3;", "select count(*) from SchoolSetup"));
            // A file that does not exist gives an empty string, not an exception.
            Assert.Equal("", Utility.GetOfflineString("NoSuchSchool.db"));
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
