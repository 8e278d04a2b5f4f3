using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using EpicReporter;
using SL_EAL;
using Telerik.Reporting;
using Xunit;

namespace Concept.Tests
{
    /// <summary>
    /// A code-built report: EpicReporter.DynamicTable lays rows into a table with the columns of a
    /// List&lt;REAL&gt;, a total row where TotalRequired, and a formula column computed. The table
    /// is put in a report's detail section and rendered (the stand-in renders plain text: one
    /// line per table row, cells separated by tabs). TableReport itself is not used: its data
    /// comes through eBAL, which needs Application.Current.
    /// </summary>
    public class ReportTests
    {
        private static List<REAL> Columns(bool Grouped)
        {
            List<REAL> List = new List<REAL>();
            if (Grouped)
                List.Add(new REAL("Class", "Class", 20, EntityDataType.String, false) { IsGroupColumn = true });
            List.Add(new REAL("Name", "Student", 40, EntityDataType.String, false));
            List.Add(new REAL("Qty", "Qty", 20, EntityDataType.Integer, true));
            List.Add(new REAL("Rate", "Rate", 20, EntityDataType.Decimal, false));
            // A computed column: each cell is Qty * Rate; its total is the sum of that product.
            if (Grouped)
                List.Add(new REAL("Amount", "Amount", 20, EntityDataType.Decimal, true, "=SUM(Fields.Qty * Fields.Rate)") { ColumnFormula = "=Fields.Qty * Fields.Rate" });
            return List;
        }

        private static DataTable Rows()
        {
            DataTable Dt = new DataTable();
            Dt.Columns.Add("Class", typeof(string));
            Dt.Columns.Add("Name", typeof(string));
            Dt.Columns.Add("Qty", typeof(int));
            Dt.Columns.Add("Rate", typeof(decimal));
            Dt.Rows.Add("A", "Asha", 2, 10.5m);
            Dt.Rows.Add("A", "Ravi", 3, 4.25m);
            Dt.Rows.Add("B", "Mina", 1, 7m);
            return Dt;
        }

        /// <summary>Renders the table alone in a report and returns the lines of the document.</summary>
        private static string[] Render(Table Tab)
        {
            Telerik.Reporting.Report Rpt = new Telerik.Reporting.Report();
            DetailSection Detail = new DetailSection();
            Detail.Items.Add(Tab);
            Rpt.Items.Add(Detail);
            InstanceReportSource Source = new InstanceReportSource { ReportDocument = Rpt };
            Telerik.Reporting.Processing.RenderingResult Result = new Telerik.Reporting.Processing.ReportProcessor().RenderReport("PDF", Source, null);
            return Encoding.UTF8.GetString(Result.DocumentBytes).Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        }

        [Fact]
        public void DynamicTableListsTheRowsWithATotalRow()
        {
            CultureInfo Before = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                Table Tab = DynamicTable.GenerateTable(Columns(false), 197f);
                Tab.DataSource = Rows();

                string[] Lines = Render(Tab);

                Assert.Equal(new[]
                {
                    "Student\tQty\tRate",
                    "Asha\t2\t10.50",
                    "Ravi\t3\t4.25",
                    "Mina\t1\t7.00",
                    "\t6\t"
                }, Lines);
                // The column widths share the 197 mm page in the ratio of the given widths.
                Assert.Equal(197f * 40 / 80, Tab.Body.Columns[0].Width.Value, 3);
            }
            finally
            {
                CultureInfo.CurrentCulture = Before;
            }
        }

        [Fact]
        public void DynamicTableGroupsRowsWithAFormulaColumnSubtotalsAndAGrandTotal()
        {
            CultureInfo Before = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                Table Tab = DynamicTable.GenerateTable(Columns(true), 197f);
                Tab.DataSource = Rows();

                string[] Lines = Render(Tab);

                Assert.Equal(new[]
                {
                    "Class\tStudent\tQty\tRate\tAmount",
                    "A\tAsha\t2\t10.50\t21.00",
                    "\tRavi\t3\t4.25\t12.75",
                    "\t\t5\t\t33.75",
                    "B\tMina\t1\t7.00\t7.00",
                    "\t\t1\t\t7.00",
                    "\t\t6\t\t40.75"
                }, Lines);
            }
            finally
            {
                CultureInfo.CurrentCulture = Before;
            }
        }
    }
}
