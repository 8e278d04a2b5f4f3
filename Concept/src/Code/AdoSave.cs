/*
 * ExamQue holds one exam question, and AdoSave runs a save query built from a list of EAL
 * parameters. Both Save overloads first pass the query through Comman.SetQuery for the requested
 * QueryFormat. They then gather every parameter into one list and hand it to the private SavePage,
 * which executes it with ADO.ExecuteNonQuery. SavePage passes QueryFormat.None because the format
 * has already been applied. After a successful run SavePage resets the grids it was given, and it
 * returns the WorkCompleted result either way, so callers must check HasError themselves.
 */
using ComUtility;
using TalmeRix;
using TalmeRix.Receiver;
using SL_EAL;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Concept.Code
{
    /// <summary>
    /// Holds one question row: its ids, the text of answers A to D with their positions, the given
    /// answer and whether it was skipped. The two constructors differ only in _Count, which the
    /// first leaves at 0.
    /// </summary>
    public class ExamQue
    {
        public int _Count { get; set; }
        public int _QuestionId { get; set; }
        public int _StandardId { get; set; }
        public int _SubjectId { get; set; }
        public int _ChapterId { get; set; }
        public string _Question { get; set; }
        public string _Answer { get; set; }
        public string _AnsA { get; set; }
        public string _AnsB { get; set; }
        public string _AnsC { get; set; }
        public string _AnsD { get; set; }
        public string _AnsH { get; set; }
        public string _QueNo { get; set; }
        public int _AnsPosition { get; set; }
        public int _GivenAns { get; set; }

        public int _AnsPosA { get; set; }
        public int _AnsPosB { get; set; }
        public int _AnsPosC { get; set; }
        public int _AnsPosD { get; set; }

        public bool _IsSkipped { get; set; }

        public ExamQue(int QuestionId,int StandardId,int SubjectId,int ChapterId,
                        string  Question,string AnsA,int AnsPosA,string AnsB, int AnsPosB,
                         string AnsC,int AnsPosC, string AnsD,int AnsPosD,string AnsH,
                        string QueNo,int AnsPosition,int GivenAns,bool IsSkipped,string Answer)
        {

            this._QuestionId = QuestionId;
            this._StandardId = StandardId;
            this._SubjectId = SubjectId;
            this._ChapterId = ChapterId;
            this._Question = Question;
            this._AnsA = AnsA;
            this._AnsB = AnsB;
            this._AnsC = AnsC;
            this._AnsD = AnsD;
            this._AnsH = AnsH;
            this._QueNo = QueNo;
            this._AnsPosition = AnsPosition;
            this._GivenAns = GivenAns;

            this._AnsPosA = AnsPosA;
            this._AnsPosB = AnsPosB;
            this._AnsPosC = AnsPosC;
            this._AnsPosD = AnsPosD;
            this._IsSkipped = IsSkipped;
            this._Answer = Answer;
        }

        /// <summary>
        /// Same assignments as the first constructor, plus _Count.
        /// </summary>
        public ExamQue(int Count,int QuestionId, int StandardId, int SubjectId, int ChapterId,
                      string Question, string AnsA, int AnsPosA, string AnsB, int AnsPosB,
                       string AnsC, int AnsPosC, string AnsD, int AnsPosD, string AnsH,
                      string QueNo, int AnsPosition, int GivenAns, bool IsSkipped,string Answer)
        {
            this._Count = Count;
            this._QuestionId = QuestionId;
            this._StandardId = StandardId;
            this._SubjectId = SubjectId;
            this._ChapterId = ChapterId;
            this._Question = Question;
            this._AnsA = AnsA;
            this._AnsB = AnsB;
            this._AnsC = AnsC;
            this._AnsD = AnsD;
            this._AnsH = AnsH;
            this._QueNo = QueNo;
            this._AnsPosition = AnsPosition;
            this._GivenAns = GivenAns;

            this._AnsPosA = AnsPosA;
            this._AnsPosB = AnsPosB;
            this._AnsPosC = AnsPosC;
            this._AnsPosD = AnsPosD;
            this._IsSkipped = IsSkipped;
            this._Answer = Answer;
        }
    }

    public static class AdoSave
    {
        /// <summary>
        /// One instance is shared by every Save call; only its ConvertGridToClass is used, to turn
        /// a grid's fields into EAL parameters.
        /// </summary>
        private static SavePage SPage = new SavePage();

        /// <summary>
        /// Overload for saves without UI: no window, no cached item and no grids, so SavePage gets
        /// null for the grids to reset.
        /// </summary>
        public static WorkCompleted Save(List<EAL> ObjE, string Query, QueryFormat QueryType)
        {
            // The format is applied once here; SavePage then executes with QueryFormat.None so it
            // is not applied a second time.
            Query = Comman.SetQuery(Query, QueryType);

            return SavePage(null, "", Query, ObjE, null);
        }

        /// <param name="CurrentWindow">Window On Which Message to be Shown and form Class</param>
        /// <param name="Query">Name of Query</param>
        /// <param name="AddEditEntity">Entity to Shown as primary key or query dependent EAL to query like SPadd, eAdd</param>
        /// <param name="ObjEpara">Any other parameter need to pass like searializexml, eAdd</param>
        /// <param name="Gd">Any grids need to serailize</param>
        public static WorkCompleted Save(UIElement CurrentWindow, string CachedItem, string Query, QueryFormat QueryType, EAL AddEditEntity, List<EAL> ObjEpara, params Grid[] Gd)
        {
            Query = Comman.SetQuery(Query, QueryType);

            // Parameter order in the list is the extra parameters first, then the primary-key
            // entity, then each grid's converted fields in the order the grids were passed.
            List<EAL> ObjE = new List<EAL>();

            if (ObjEpara != null) ObjE.AddRange(ObjEpara);

            if (AddEditEntity != null)
            {
                // The flag is set on the caller's own object before it is added, so the caller's
                // entity stays marked as primary key after the call.
                AddEditEntity.IsPrimaryKey = true;
                ObjE.Add(AddEditEntity);
            }

            // A params array is null only when null is passed explicitly; calling with no grids
            // gives an empty array and the loop does nothing.
            if (Gd != null)
            {
                foreach (Grid d in Gd)
                {
                    ObjE.AddRange(SPage.ConvertGridToClass(d));
                }
            }

            // The same grids go on to SavePage so their contents can be cleared once the save
            // succeeds.
            return SavePage(CurrentWindow, CachedItem, Query, ObjE, Gd);
        }

        private static WorkCompleted SavePage(UIElement CurrentWinow, string CachedItem, string Query, List<EAL> ObjE, params Grid[] ResetGridLayoutRoot)
        {
            ADO ado = new ADO();

            WorkCompleted ResultEntity = ado.ExecuteNonQuery(ObjE, Query, QueryFormat.None);

            // The form is reset only on success, so after a failed save the values the user
            // entered stay in place to be corrected and saved again.
            if (ResultEntity.HasError == false)
            {
                eComman.ResetForm(ResetGridLayoutRoot);
            }

            return ResultEntity;
        }
    }
}
