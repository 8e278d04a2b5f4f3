/*
 * Round-trips one exam result through the valdaZa data layer on a fresh copy of the shipped
 * BackUp.db. The summary is saved first. Its id is then read back with the GetMaxResultId query,
 * and only then can each answer be saved under it. The detail and list queries both run before Sp
 * is disposed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using SL_EAL;
using Xunit;

namespace Concept.Tests
{
    public class ResultTests
    {
        /// <summary>
        /// An exam saved as frmResultScreen saves it: its summary, then each answer under the
        /// newest result's id; the result list shows the exam and its answers read back.
        /// </summary>
        [Fact]
        public void AnExamsSummaryAndAnswersReadBackUnderItsResult()
        {
            // Overwriting resets the file the data layer opens to the shipped copy, so rows from
            // earlier runs don't reach the list read at the end.
            File.Copy(TestDb.Shipped("BackUp.db"), TestDb.ProgramFile("BackUp.db"), true);
            QuaveVo.valdaZa Sp = DataLayerTests.ValdaZaOn("Data Source=" + TestDb.ProgramFile("BackUp.db") + ";Version=3;Password=" + TestDb.Password);

            Sp.SaveResult(new List<EAL> { new EAL("ExamName", "Unit 1"), new EAL("SubjectId", 3, EntityDataType.Int), new EAL("NRChapterId", "4,5"),
                new EAL("TotalQue", 2, EntityDataType.Int), new EAL("RightAns", 1, EntityDataType.Int), new EAL("WrongAns", 1, EntityDataType.Int),
                new EAL("GainedMarks", 0.75m, EntityDataType.Decimal), new EAL("PostDate", DateTime.Now, EntityDataType.DateTime), new EAL("ResultId", 0, EntityDataType.Int, true) });
            // The summary went in with ResultId 0, so its id is taken from the newest row instead.
            int ResultId = Convert.ToInt32(Sp.ExecuteData(new List<EAL> { new EAL("PageName", "GetMaxResultId") }).Tables[0].Rows[0]["ResultID"]);
            foreach (int QueNo in new[] { 1, 2 })
                Sp.SaveDetailResult(new List<EAL> { new EAL("ResultId", ResultId, EntityDataType.Int), new EAL("QueNo", QueNo, EntityDataType.Int),
                    new EAL("GivenAns", QueNo, EntityDataType.Int), new EAL("AnsPosition", 1, EntityDataType.Int), new EAL("PostDate", DateTime.Now, EntityDataType.DateTime) });

            DataTable Answers = Sp.ExecuteData(new List<EAL> { new EAL("PageName", "DetailResult"), new EAL("ResultId", ResultId) }).Tables[0];
            DataTable Results = Sp.ExecuteGrid(new List<EAL> { new EAL("PageName", "ResultList") }).Tables[0];
            Sp.Dispose();

            // Sorting the strings makes the check independent of row order; each GivenAns equals
            // its QueNo, giving "1:1" and "2:2".
            Assert.Equal(new[] { "1:1", "2:2" }, Answers.Rows.Cast<DataRow>().Select(r => r["QueNo"] + ":" + r["GivenAns"]).OrderBy(a => a));
            DataRow Exam = Results.Rows.Cast<DataRow>().Single();
            // GainedMarks was saved as decimal 0.75m but must read back as the double 0.75 for
            // boxed equality to hold.
            Assert.Equal(new object[] { "Unit 1", 0.75, "4,5" }, new[] { Exam["ExamName"], Exam["GainedMarks"], Exam["NRChapterId"] });
        }
    }
}
