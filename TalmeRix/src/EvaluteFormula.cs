using System.Data;
using System.Globalization;

namespace TalmeRix
{
    /// <summary>Works out an arithmetic formula whose fields have already been replaced by numbers.</summary>
    public class EvaluteFormula
    {
        public object Eval(string Formula)
        {
            using (DataTable Table = new DataTable { Locale = CultureInfo.InvariantCulture })
                return Table.Compute(Formula, "");
        }
    }
}
