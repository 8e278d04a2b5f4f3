using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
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
            CallDb.ExecuteNonQuery(Sp.MainConnection, @"
                insert into SubjectMaster (SubjectId, SubjectName, StandardId) values (1, 'Science', 8), (2, 'Maths', 9);
                insert into ChapterMaster (ChapterId, ChapterName, SubjectId, StandardId) values (1, 'Motion', 1, 8), (2, 'Numbers', 2, 9);
                insert into ImportQuestionMaster (StandardId, SubjectId, ChapterId, Question, AnsA, QueNo) values (8, 1, 1, 'q1', 'a1', 1), (8, 1, 1, 'q2', 'a2', 2), (9, 2, 2, 'q3', 'a3', 1);");
            File.Copy(TestDb.Shipped("Concept.db"), TestDb.ProgramFile("G8MCQ.db"), true);

            Sp.SaveStandardDB(new List<EAL> { new EAL("DBName", "G8MCQ.db"), new EAL("StandardId", 8, EntityDataType.Int) });
            Sp.Dispose();

            string Mcq = "Data Source=" + TestDb.ProgramFile("G8MCQ.db") + ";Version=3;Password=" + TestDb.Password;
            Assert.Equal("q1,q2", TestDb.Scalar(Mcq, "select group_concat(Question) from (select Question from ImportQuestionMaster order by QueNo)"));
            Assert.Equal("Science", TestDb.Scalar(Mcq, "select group_concat(SubjectName) from SubjectMaster"));
            Assert.Equal("Motion", TestDb.Scalar(Mcq, "select group_concat(ChapterName) from ChapterMaster"));
            Assert.Equal(0L, TestDb.Scalar(Mcq, "select count(*) from sqlite_master where name = 'MasterTable'"));
        }
    }
}
