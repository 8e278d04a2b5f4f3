using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using alleVel;
using eDF_BAL;
using SL_EAL;
using TalmeRix;
using Xunit;

namespace Concept.Tests
{
    /// <summary>eBAL, the dispatcher every form's save and load goes through (TalmeRix.Receiver.ADO, Service).</summary>
    public class DispatcherTests
    {
        /// <summary>
        /// eBAL's and eDAL's constructors read the connection string from the WPF application's
        /// resources, which a test has none of, so both are made without them and given the
        /// fields those constructors set, as for the default "ConnectionString".
        /// </summary>
        internal static eBAL EBalOn(string Cs)
        {
            eDAL Dal = (eDAL)RuntimeHelpers.GetUninitializedObject(typeof(eDAL));
            typeof(eDAL).GetField("ConnectionString", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Dal, Cs);
            Dal.IsLiteDatabase = Cs.Contains(".db");
            eBAL Bal = (eBAL)RuntimeHelpers.GetUninitializedObject(typeof(eBAL));
            typeof(eBAL).GetField("ObjD", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Bal, Dal);
            typeof(eBAL).GetField("CsName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Bal, "ConnectionString");
            return Bal;
        }

        /// <summary>
        /// A chapter saved as frmChapter saves it (AdoSave.Save): its key, then the form's fields
        /// in order, the code a unique key checked against every other chapter.
        /// </summary>
        [Fact]
        public void AMasterRowIsAddedEditedUnderItsKeyAndRefusedForATakenCode()
        {
            string Cs = TestDb.School(TestDb.NewPath());
            eBAL Bal = EBalOn(Cs);
            string Query = Comman.SetQuery("ChapterMaster", QueryFormat.AUTO);
            Func<int, string, string, List<EAL>> Form = (Id, Name, Code) => new List<EAL> { new EAL("ChapterId", Id.ToString(), EntityDataType.INT, true),
                new EAL("ChapterName", Name, EntityDataType.String, false, null, false),
                new EAL("ChapterCode", Code, EntityDataType.String, true, "select ChapterCode from ChapterMaster where ChapterId <> '" + Id + "'", false),
                new EAL("StandardId", "8", EntityDataType.ts_str), new EAL("SubjectId", "3", EntityDataType.ts_str) };

            Assert.Equal("#saved#1", Bal.SavePageData(Form(0, "Motion", "CH1"), Query));
            Assert.Equal("#saved#1", Bal.SavePageData(Form(0, "Force", "CH2"), Query));
            Assert.Equal("#saved#1", Bal.SavePageData(Form(1, "Motion and rest", "CH1"), Query));
            Assert.Equal("#warning# 'CH2' Record Already Exist in Database", Bal.SavePageData(Form(0, "Light", "CH2"), Query));

            Assert.Equal("1:Motion and rest:CH1:8:3,2:Force:CH2:8:3", TestDb.Scalar(Cs,
                "select group_concat(ChapterId || ':' || ChapterName || ':' || ChapterCode || ':' || StandardId || ':' || SubjectId) from (select * from ChapterMaster order by ChapterId)"));
        }

        /// <summary>
        /// A query too short or with no known route is refused with its own message; a query
        /// route runs its SQL: here the viewing frmPlayer logs in BackUp.db, which the
        /// AnimationList page then lists.
        /// </summary>
        [Fact]
        public void UnroutedQueriesAreRefusedAndAQueryRouteRunsItsSql()
        {
            File.Copy(TestDb.Shipped("BackUp.db"), TestDb.ProgramFile("BackUp.db"), true);
            string Cs = "Data Source=" + TestDb.ProgramFile("BackUp.db") + ";Version=3;Password=" + TestDb.Password;
            eBAL Bal = EBalOn(Cs);

            Assert.Equal("Define Query Properly: Query Length is not proper", Assert.Throws<Exception>(() => Bal.SavePageData(null, "table")).Message);
            Assert.Equal("Define Query Properly: Query Length is not proper", Assert.Throws<Exception>(() => Bal.ExcuteDataSet(null, "query1")).Message);
            Assert.Equal("Define Query Properly", Assert.Throws<Exception>(() => Bal.SavePageData(null, "sqlspAnalysisMaster")).Message);
            Assert.Equal("Define Query Properly", Assert.Throws<Exception>(() => Bal.ExcuteDataSet(null, "AnalysisMaster")).Message);

            List<EAL> Viewing = new List<EAL> { new EAL("PgName", "AnalysisMaster", EntityDataType.String), new EAL("StandardId", 8), new EAL("SubjectId", 0),
                new EAL("ChapterId", 4), new EAL("TopicId", 12), new EAL("PostDate", DateTime.Now), new EAL("Duration", "00:02:30"),
                new EAL("StandardName", "Eighth", EntityDataType.String), new EAL("SubjectName", "Science", EntityDataType.String),
                new EAL("ChapterName", "Light", EntityDataType.String), new EAL("TopicName", "Mirrors", EntityDataType.String) };
            Assert.Equal("1", Bal.SavePageData(Viewing, Comman.SetQuery(" insert into AnalysisMaster(PageName, StandardId,SubjectId,ChapterId,TopicId,PostDate,Duration,StandardName,SubjectName,ChapterName,TopicName)  values(@PgName,@StandardId,@SubjectId,@ChapterId,@TopicId,@PostDate,@Duration,@StandardName,@SubjectName,@ChapterName,@TopicName)", QueryFormat.SQL)));

            QuaveVo.valdaZa Sp = DataLayerTests.ValdaZaOn(Cs);
            DataRow Listed = Sp.ExecuteGrid(new List<EAL> { new EAL("PageName", "AnimationList") }).Tables[0].Rows.Cast<DataRow>().Single();
            Sp.Dispose();
            Assert.Equal(new object[] { "AnalysisMaster", 8L, "Mirrors", "00:02:30" }, new[] { Listed["PageName"], Listed["StandardId"], Listed["TopicName"], Listed["Duration"] });
        }
    }
}
