// Stand-in for Microsoft.Office.Interop.Excel: Excel is a host program, not rebuilt here. The
// program's reader of Excel sheets (ExcelWorkFun) is called by nothing; this gives its calls
// a plain workbook with no sheets.
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Application()
        {
            Workbooks = new Workbooks();
        }

        public Workbooks Workbooks { get; private set; }

        public void Quit()
        {
        }
    }

    public class Workbooks
    {
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password, object WriteResPassword,
            object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable, object Notify, object Converter,
            object AddToMru, object Local, object CorruptLoad)
        {
            return new Workbook();
        }
    }

    public class Workbook
    {
        public Workbook()
        {
            Sheets = new Sheets();
        }

        public Sheets Sheets { get; private set; }

        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
        }
    }

    public class Sheets
    {
        private readonly List<Worksheet> List = new List<Worksheet>();

        public int Count
        {
            get { return List.Count; }
        }

        /// <summary>A sheet by its 1-based position or its name.</summary>
        public object this[object Index]
        {
            get { return Index is int ? List[(int)Index - 1] : List.Find(s => s.Name == (string)Index); }
        }
    }

    public class Worksheet
    {
        public string Name { get; set; }
        public Range UsedRange { get; set; }
    }

    public class Range
    {
        public object Value { get; set; }

        public Range Cells
        {
            get { return this; }
        }

        public Range this[int Row, int Column]
        {
            get { return new Range(); }
        }
    }
}
