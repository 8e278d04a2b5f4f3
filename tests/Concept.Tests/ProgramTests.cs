using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Xunit;

namespace Concept.Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// A new school workspace, as FamilyList makes it: the shipped template copied under the
        /// school's name, indexed to every table its MasterTable describes, and recorded in the
        /// school list.
        /// </summary>
        [Fact]
        public void ANewSchoolIsTheTemplateIndexedToItsMasterTable()
        {
            string Cs = TestDb.School(TestDb.ProgramFile("E01Test.db"));

            using (SQLiteConnection Conn = new SQLiteConnection(Cs))
            {
                Conn.Open();
                DataTable Wanted = new SQLiteCommand("select TABLE_NAME, COLUMN_NAME from MasterTable", Conn).ExecuteReader().ToTable();
                foreach (IGrouping<string, DataRow> Table in Wanted.Rows.Cast<DataRow>().GroupBy(r => r[0].ToString()))
                {
                    DataTable Has = new SQLiteCommand("pragma table_info(" + Table.Key + ")", Conn).ExecuteReader().ToTable();
                    Assert.Empty(Table.Select(r => r[1].ToString()).Except(Has.Rows.Cast<DataRow>().Select(r => r["name"].ToString()), StringComparer.OrdinalIgnoreCase));
                }
                // Tables the template itself leaves out (an MCQ export makes them) are there now.
                Assert.Subset(Wanted.Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToHashSet(), new HashSet<string> { "SubjectMaster", "ChapterMaster", "ImportQuestionMaster", "ResultMaster" });
                // The list screens' columns come with the template.
                Assert.True(Convert.ToInt32(new SQLiteCommand("select count(*) from eDataGridColumns where PageName = 'ResultList'", Conn).ExecuteScalar()) > 0);
            }

            School Sch = new School { SchoolName = "Test", SchoolNo = "1", DataBaseName = "E01Test.db", DataBasePath = @"Data\E01Test.db", CreationDate = new DateTime(2026, 6, 1) };
            Assert.True(Res.Store(Res.FileName, new List<School> { Sch }));
            School Read = Res.Retrieve<List<School>>(Res.FileName).Single();
            Assert.Equal(new[] { "Test", "E01Test.db", @"Data\E01Test.db" }, new[] { Read.SchoolName, Read.DataBaseName, Read.DataBasePath });
            Assert.Equal(Sch.CreationDate, Read.CreationDate);
            Assert.Equal(Read.DataBaseName, Res.LoadList().Single().DataBaseName);
        }
    }
}
