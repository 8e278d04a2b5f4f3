/*
 * Checks the data behind the list screens against a fresh school database: a page's rows filtered
 * by language, refusing to delete a standard that a subject still uses, and saving a grid layout.
 * Each test seeds its own database through SchoolWith, calls one valdaZa method with a list of EAL
 * entries and disposes the valdaZa. It then reads back either the returned table or the file
 * itself through TestDb.Scalar.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using ComUtility;
using QuaveVo;
using SL_EAL;
using Xunit;

namespace Concept.Tests
{
    /// <summary>The list screen's data: a page's rows, deleting them, and its column layout.</summary>
    public class AuthoringTests
    {
        /// <summary>
        /// Gets a school connection string for a new path, opens a valdaZa on it and runs the seed
        /// SQL through its main connection. Cs is passed back so the test can query the file after
        /// the valdaZa is disposed.
        /// </summary>
        private static QuaveVo.valdaZa SchoolWith(string Sql, out string Cs)
        {
            Cs = TestDb.School(TestDb.NewPath());
            QuaveVo.valdaZa Sp = DataLayerTests.ValdaZaOn(Cs);
            CallDb.ExecuteNonQuery(Sp.MainConnection, Sql);
            return Sp;
        }

        [Fact]
        public void AMasterPageListsItsLanguagesRowsWithTheColumnsItsGridShows()
        {
            // Two English standards and one Gujarati standard, so the language filter has a row to
            // drop.
            QuaveVo.valdaZa Sp = SchoolWith(@"insert into StandardMaster (StandardName, StandardCode, LanguageName) values
                ('Eighth', 'G8', 'English'), ('Ninth', 'G9', 'English'), ('Navmu', 'G9G', 'Gujarati')", out _);

            // PageName picks the list and LanguageName filters it, so only Eighth and Ninth should
            // come back, in insert order.
            DataTable Rows = Sp.ExecuteGrid(new List<EAL> { new EAL("PageName", "StandardMaster"), new EAL("LanguageName", "English") }).Tables[0];
            Sp.Dispose();

            Assert.Equal(new[] { "Eighth", "Ninth" }, Rows.Rows.Cast<DataRow>().Select(r => r["StandardName"].ToString()));
            // Collects the column names that the eDataGrid resource script registers for
            // StandardMaster, taking the quoted text after (N'StandardMaster', N' on each line.
            // Every such name must be a column of the returned table.
            string[] GridColumns = Resource.eDataGrid.Split('\n').Where(l => l.Contains("(N'StandardMaster', N'"))
                .Select(l => Regex.Match(l, @"\(N'StandardMaster', N'([^']*)'").Groups[1].Value).ToArray();
            // Without this check a regex that matched nothing would let the Assert.All below pass
            // with no columns checked.
            Assert.NotEmpty(GridColumns);
            Assert.All(GridColumns, c => Assert.True(Rows.Columns.Contains(c), c));
        }

        [Fact]
        public void DeletingAStandardIsRefusedWhileASubjectUsesIt()
        {
            // Standard 2 has a subject pointing at it and standard 1 has none.
            QuaveVo.valdaZa Sp = SchoolWith(@"insert into StandardMaster (StandardId, StandardName) values (1, 'Eighth'), (2, 'Ninth');
                insert into SubjectMaster (SubjectName, StandardId) values ('Science', 2);", out string Cs);

            // DeleteMe answers -1 for the referenced standard and 1 for the free one. The final
            // query finds only Ninth, so the refused delete left its row in place.
            Assert.Equal(-1, Sp.DeleteMe(new List<EAL> { new EAL("Case", "StandardMaster"), new EAL("Id", 2, EntityDataType.Numeric) }));
            Assert.Equal(1, Sp.DeleteMe(new List<EAL> { new EAL("Case", "StandardMaster"), new EAL("Id", 1, EntityDataType.Numeric) }));
            Sp.Dispose();

            Assert.Equal("Ninth", TestDb.Scalar(Cs, "select group_concat(StandardName) from StandardMaster"));
        }

        [Fact]
        public void SavingAGridLayoutReplacesThePagesColumns()
        {
            // select 1 seeds nothing; the template's own grid rows are all this test needs.
            QuaveVo.valdaZa Sp = SchoolWith("select 1", out string Cs);

            // Each setting holds one value per column, split on #. StandardName#StandardCode with
            // widths 200#80 therefore gives two rows, at 200 and 80. An empty slot such as # for
            // the totals gives empty values.
            Sp.SaveGridColumn(new List<EAL> {
                new EAL("PageName", "StandardMaster"), new EAL("ColumnName", "StandardName#StandardCode"), new EAL("ColumnHeader", "Standard#Code"),
                new EAL("ColumnType", "string#string"), new EAL("SeqNo", "1#2"), new EAL("DataBaraMode", "0#0"), new EAL("ColumnNameForTotal", "#"),
                new EAL("ColumnWidth", "200#80"), new EAL("PageTitle", "Standards"), new EAL("ListButton", "False#True"),
                new EAL("RemoveFromPrint", "False#True"), new EAL("SortColumnName", "#"), new EAL("ReportFileName", ""), new EAL("TextAlign", "Left#Right") });
            Sp.Dispose();

            // Read back in SeqNo order, the widths come back as 200.0 and 80.0, and
            // RemoveFromPrint False#True comes back as 0 and 1.
            Assert.Equal("StandardName:Standard:200.0:0:Left,StandardCode:Code:80.0:1:Right", TestDb.Scalar(Cs,
                "select group_concat(ColumnName || ':' || ColumnHeader || ':' || ColumnWidth || ':' || RemoveFromPrint || ':' || TextAlign) from (select * from eDataGridColumns where PageName = 'StandardMaster' order by SeqNo)"));
            // Exactly two StandardMaster rows carry the new title, so the page's earlier columns
            // were replaced rather than added to.
            Assert.Equal(2L, TestDb.Scalar(Cs, "select count(*) from eDataGridColumns where PageName = 'StandardMaster' and PageTitle = 'Standards'"));
            // Layouts of other pages that come with the template are left untouched.
            Assert.True((long)TestDb.Scalar(Cs, "select count(*) from eDataGridColumns where PageName = 'SubjectMaster'") > 0);
        }
    }
}
