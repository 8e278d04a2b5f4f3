using System;
using System.Collections.Generic;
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
    }
}
