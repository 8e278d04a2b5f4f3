/*
 * Checks the valdaZa methods that move rows between databases. SaveStandardDB fills a copy of the
 * shipped template with one standard's data. CheckAndInsertIfDataNotExistInBackUp copies a
 * school's masters into BackUp.db. SaveData writes restored rows into BackUp.db under the table
 * their TableName entry names. Each test first copies the shipped file over any earlier copy in
 * the program folder, so every run starts from the same content. Results are read back with
 * TestDb.Scalar once the valdaZa is disposed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using QuaveVo;
using SL_EAL;
using Xunit;

namespace Concept.Tests
{
    public class ExportTests
    {
        /// <summary>
        /// A standard's MCQ database, made as frmExportStandard makes it: a copy of the template,
        /// filled from the school database with that standard's questions, subjects and chapters.
        /// </summary>
        [Fact]
        public void AStandardsMcqDatabaseHoldsOnlyThatStandard()
        {
            string School = TestDb.School(TestDb.NewPath());
            QuaveVo.valdaZa Sp = DataLayerTests.ValdaZaOn(School);
            // Seeds rows for standards 8 and 9, so the export has standard 9 rows it must leave
            // out.
            CallDb.ExecuteNonQuery(Sp.MainConnection, @"
                insert into SubjectMaster (SubjectId, SubjectName, StandardId) values (1, 'Science', 8), (2, 'Maths', 9);
                insert into ChapterMaster (ChapterId, ChapterName, SubjectId, StandardId) values (1, 'Motion', 1, 8), (2, 'Numbers', 2, 9);
                insert into ImportQuestionMaster (StandardId, SubjectId, ChapterId, Question, AnsA, QueNo) values (8, 1, 1, 'q1', 'a1', 1), (8, 1, 1, 'q2', 'a2', 2), (9, 2, 2, 'q3', 'a3', 1);");
            // The target file must exist before the call, because SaveStandardDB is given only its
            // name, G8MCQ.db, plus the standard.
            File.Copy(TestDb.Shipped("Concept.db"), TestDb.ProgramFile("G8MCQ.db"), true);

            Sp.SaveStandardDB(new List<EAL> { new EAL("DBName", "G8MCQ.db"), new EAL("StandardId", 8, EntityDataType.Int) });
            Sp.Dispose();

            // The copy opens with the same password as the template it was copied from.
            string Mcq = "Data Source=" + TestDb.ProgramFile("G8MCQ.db") + ";Version=3;Password=" + TestDb.Password;
            // Only q1 and q2, the standard 8 questions, arrive in QueNo order; q3 of standard 9 is
            // left out, and subjects and chapters are filtered the same way.
            Assert.Equal("q1,q2", TestDb.Scalar(Mcq, "select group_concat(Question) from (select Question from ImportQuestionMaster order by QueNo)"));
            Assert.Equal("Science", TestDb.Scalar(Mcq, "select group_concat(SubjectName) from SubjectMaster"));
            Assert.Equal("Motion", TestDb.Scalar(Mcq, "select group_concat(ChapterName) from ChapterMaster"));
            // The export carries no MasterTable, so the schema list stays out of a standard's
            // database.
            Assert.Equal(0L, TestDb.Scalar(Mcq, "select count(*) from sqlite_master where name = 'MasterTable'"));
        }

        /// <summary>
        /// Overwrites the program folder's BackUp.db with the shipped one and returns a connection
        /// string to it with the test password.
        /// </summary>
        private static string BackUpDb()
        {
            File.Copy(TestDb.Shipped("BackUp.db"), TestDb.ProgramFile("BackUp.db"), true);
            return "Data Source=" + TestDb.ProgramFile("BackUp.db") + ";Version=3;Password=" + TestDb.Password;
        }

        /// <summary>Home's Index copies the school's masters into BackUp.db, whose paper and result pages join them.</summary>
        [Fact]
        public void IndexCopiesTheSchoolsMastersIntoBackUpOnce()
        {
            // The call below is given no BackUp.db path, so it finds that file by itself; BackUpDb
            // places a fresh copy first.
            QuaveVo.valdaZa Sp = DataLayerTests.ValdaZaOn(TestDb.School(TestDb.NewPath()));
            CallDb.ExecuteNonQuery(Sp.MainConnection, @"insert into StandardMaster (StandardId, StandardName, LanguageName) values (8, 'Eighth', 'English'), (9, 'Navmu', 'Gujarati');
                insert into SubjectMaster (SubjectId, SubjectName, StandardId) values (3, 'Science', 8);
                insert into QuestionTypeMst (QTypeId, QTypeName, SubjectId, StandardId) values (1, 'Short answers', 3, 8), (2, 'Long answers', 3, 8);");
            string BackUp = BackUpDb();

            // Called twice: the contents checked below hold each row once, so the second call adds
            // no duplicates.
            Sp.CheckAndInsertIfDataNotExistInBackUp(new List<EAL>());
            Sp.CheckAndInsertIfDataNotExistInBackUp(new List<EAL>());
            Sp.Dispose();

            // Both standards are copied regardless of language, and QuestionTypeMst keeps its ids
            // 1 and 2.
            Assert.Equal("8:Eighth:English,9:Navmu:Gujarati", TestDb.Scalar(BackUp, "select group_concat(StandardId || ':' || StandardName || ':' || LanguageName) from (select * from StandardMaster order by StandardId)"));
            Assert.Equal("3:Science:8", TestDb.Scalar(BackUp, "select group_concat(SubjectId || ':' || SubjectName || ':' || StandardId) from SubjectMaster"));
            Assert.Equal("1:Short answers:3,2:Long answers:3", TestDb.Scalar(BackUp, "select group_concat(QTypeId || ':' || QTypeName || ':' || SubjectId) from (select * from QuestionTypeMst order by QTypeId)"));
        }

        /// <summary>
        /// A restore as Header.ImportData sends it: each row of a backup's papers, templates and
        /// template lines with its TableName, saved by SaveData under its own id.
        /// </summary>
        [Fact]
        public void RestoredRowsLandInBackUpAndARowSentAgainReplacesIt()
        {
            string BackUp = BackUpDb();
            QuaveVo.valdaZa Sp = DataLayerTests.ValdaZaOn(BackUp);
            // Each list starts with TableName, which picks the target table, and the other entries
            // fill its columns, ids included. Paper id 5 is built with the text passed in, so it
            // can be saved twice with different text.
            Func<string, List<EAL>> Paper = Text => new List<EAL> { new EAL("TableName", "PaperMaster", EntityDataType.String), new EAL("PaperId", 5, EntityDataType.Integer),
                new EAL("PaperDate", new DateTime(2026, 6, 1), EntityDataType.DateTime), new EAL("LanguageName", "English", EntityDataType.String),
                new EAL("StandardId", 8, EntityDataType.Integer), new EAL("SubjectId", 3, EntityDataType.Integer), new EAL("ChapterId", "1,2", EntityDataType.String),
                new EAL("QuestionPaper", Text), new EAL("WithAnswer", true, EntityDataType.Boolean) };
            Sp.SaveData(Paper("first"));
            Sp.SaveData(new List<EAL> { new EAL("TableName", "TemplateMaster", EntityDataType.String), new EAL("TemplateId", 7), new EAL("TemplateName", "Unit test", EntityDataType.String),
                new EAL("ETemplateName", "", EntityDataType.String), new EAL("TotalMarks", "11"), new EAL("TotalQuestion", "2"), new EAL("IsActive", true, EntityDataType.Boolean),
                new EAL("StandardId", 8, EntityDataType.Integer), new EAL("SubjectId", 3, EntityDataType.Integer), new EAL("ChapterId", "1,2", EntityDataType.String) });
            foreach (int Line in new[] { 20, 21 })
                Sp.SaveData(new List<EAL> { new EAL("TableName", "TemplateITMMst"), new EAL("Uniq_ID", Line), new EAL("TemplateId", 7, EntityDataType.Integer),
                    new EAL("QuestionNo", (Line - 19).ToString()), new EAL("SubQuestionNo", "A"), new EAL("SubjectId", 3, EntityDataType.Integer), new EAL("StandardId", 8, EntityDataType.Integer),
                    new EAL("QTypeId", Line - 19), new EAL("Marks", "1"), new EAL("QSrno", "1"), new EAL("NoOfQuestion", "1"), new EAL("AvailableQs", "1"), new EAL("TotalQS", "1"),
                    new EAL("ITMTotalMarks", "5"), new EAL("OptinalQS", "0") });
            // Second save of paper 5. The check below finds one row, holding "second", so SaveData
            // replaced the first row instead of adding another or failing on the key.
            Sp.SaveData(Paper("second"));
            Sp.Dispose();

            // WithAnswer true reads back as 1, and ChapterId keeps its comma list as text.
            Assert.Equal("5:second:1,2:1", TestDb.Scalar(BackUp, "select group_concat(PaperId || ':' || QuestionPaper || ':' || ChapterId || ':' || WithAnswer) from PaperMaster"));
            // The template and both of its lines are stored under their given ids 7, 20 and 21.
            Assert.Equal("7:Unit test:20,21", TestDb.Scalar(BackUp, "select TemplateId || ':' || TemplateName || ':' || (select group_concat(Uniq_ID) from TemplateITMMst where TemplateId = 7) from TemplateMaster"));
        }
    }
}
