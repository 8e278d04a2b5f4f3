/*
 * Table-driven checks of two helpers. Comman.SetQuery prefixes a page name with the route for its
 * QueryFormat. TextBoxFilterService.ValidateValue reduces typed text to what a filter type allows.
 */
using TalmeRix;
using TalmeRix.Filter;
using Xunit;
using FilterType = TalmeRix.Filter.TextBoxFilterService.TextBoxFilterType;

namespace Concept.Tests
{
    public class ControlRulesTests
    {
        /// <summary>Each format gives the route that eDF_BAL.eBAL dispatches on, and reads back from it.</summary>
        [Theory]
        [InlineData(QueryFormat.Table, "tableStandardMaster")]
        [InlineData(QueryFormat.StoredProcudre, "storeStandardMaster")]
        [InlineData(QueryFormat.SQL, "queryStandardMaster")]
        [InlineData(QueryFormat.SQLSP, "sqlspStandardMaster")]
        [InlineData(QueryFormat.None, "StandardMaster")]
        public void QueryFormatsRouteToTheDispatcher(QueryFormat Format, string Routed)
        {
            // Routing again from the format that GetQueryType reads back must give the same
            // string, so GetQueryType undoes SetQuery, None included.
            Assert.Equal(Routed, Comman.SetQuery("StandardMaster", Format));
            QueryFormat Read = Comman.GetQueryType(Routed);
            Assert.Equal(Routed, Comman.SetQuery("StandardMaster", Read));
        }

        [Theory]
        [InlineData(FilterType.Integer, "-42", "-42")]
        [InlineData(FilterType.Integer, "4.2", "0")]
        [InlineData(FilterType.PositiveInteger, "-42", "0")]
        [InlineData(FilterType.PositiveDecimal, " 12.50 ", "12.50")]
        [InlineData(FilterType.PositiveDecimal, "-3", "0")]
        [InlineData(FilterType.UnitDecimal, ".125", ".125")]
        [InlineData(FilterType.UnitDecimal, "1.2.3", "0")]
        [InlineData(FilterType.Alpha, "Std 8-A", "Std A")]
        [InlineData(FilterType.None, " as typed ", " as typed ")]
        public void TextIsBroughtToTheFilterRule(FilterType Filter, string Typed, string Kept)
        {
            // Text that breaks a numeric rule becomes "0" rather than being cut down to a valid
            // part. Alpha instead strips what it disallows: "Std 8-A" loses the 8 and the hyphen
            // but keeps its spaces. PositiveDecimal trims " 12.50 " to "12.50".
            Assert.Equal(Kept, TextBoxFilterService.ValidateValue(Filter, Typed, 0d, 0d));
        }
    }
}
