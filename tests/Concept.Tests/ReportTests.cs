using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EpicReporter;
using SL_EAL;
using Telerik.Reporting;
using Xunit;

namespace Concept.Tests
{
    /// <summary>
    /// A code-built report: EpicReporter.DynamicTable lays out a table with the columns of a
    /// List&lt;REAL&gt;: the field of each column, a total row where TotalRequired, a formula
    /// column, and a group with its subtotals. The stand-in renders the table as it holds it (a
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
        public void DynamicTableListsTheFieldsWithATotalRow()
        {
            Table Tab = DynamicTable.GenerateTable(Columns(false), 197f);

            Assert.Equal(new[]
            {
                "Student\tQty\tRate",
                "=Fields.Name\t=Fields.Qty\t=Fields.Rate",
                "\t=SUM(Fields.Qty)\t"
            }, Render(Tab));
            // The column widths share the 197 mm page in the ratio of the given widths.
            Assert.Equal(197f * 40 / 80, Tab.Body.Columns[0].Width.Value, 3);
        }

        /// <summary>
        /// The subtotal and the grand total hold the same SUM, as in Telerik, where a cell sums
        /// the rows of the group it sits in; the stand-in evaluates no expression, so what tells
        /// them apart is the row group tree: the subtotal row is a static leaf inside the
        /// grouping by Class (once per class, after its detail rows), the total row a static
        /// group after it (once). Their top borders differ as well: dashed and double.
        /// </summary>
        [Fact]
        public void DynamicTableGroupsRowsWithAFormulaColumnSubtotalsAndAGrandTotal()
        {
            Table Tab = DynamicTable.GenerateTable(Columns(true), 197f);

            Assert.Equal(new[]
            {
                "Student\tQty\tRate\tAmount",
                "=Fields.Name\t=Fields.Qty\t=Fields.Rate\t=Fields.Qty * Fields.Rate",
                "\t=SUM(Fields.Qty)\t\t=SUM(Fields.Qty * Fields.Rate)",
                "\t=SUM(Fields.Qty)\t\t=SUM(Fields.Qty * Fields.Rate)"
            }, Render(Tab));
            // Leaf row groups stand for body rows 0 (detail), 1 (subtotal) and 2 (total).
            Assert.Equal(2, Tab.RowGroups.Count);
            TableGroup ByClass = Tab.RowGroups[0], Total = Tab.RowGroups[1];
            Assert.Equal("=Fields.Class", ((TextBox)ByClass.ReportItem).Value);
            Assert.Single(ByClass.Groupings);
            // Under Class: the detail group (a row each), then the static subtotal.
            Assert.Equal(new[] { 1, 0 }, ByClass.ChildGroups.Select(g => g.Groupings.Count));
            Assert.Equal(new[] { 0, 1, 0 }, new[] { Total.Groupings.Count, Total.ChildGroups.Count, Total.ChildGroups[0].Groupings.Count });
            foreach (string Column in new[] { "Qty", "Amount" })
            {
                Assert.Equal(Telerik.Reporting.Drawing.BorderType.Dashed, ((TextBox)Tab.Items["txtTotal" + Column]).Style.BorderStyle.Top);
                Assert.Equal(Telerik.Reporting.Drawing.BorderType.Double, ((TextBox)Tab.Items["txtFinalTotal" + Column]).Style.BorderStyle.Top);
            }
        }

        /// <summary>
        /// A "Blank Header" page header: the default panel takes the height asked for, in
        /// millimetres, and the report's own panel is moved just below it.
        /// </summary>
        [Fact]
        public void BlankHeaderMovesTheReportsPanelBelowTheHeightAskedFor()
        {
            Telerik.Reporting.Report Rpt = new Telerik.Reporting.Report { Width = Telerik.Reporting.Drawing.Unit.Mm(190) };
            PageHeaderSection Header = new PageHeaderSection();
            Panel Default = new Panel { DocumentMapText = "default" };
            Panel Title = new Panel { DocumentMapText = "title", Height = Telerik.Reporting.Drawing.Unit.Mm(10) };
            Header.Items.AddRange(new ReportItemBase[] { Default, Title });
            Rpt.Items.Add(Header);
            List<EAL> Operation = new List<EAL> { new EAL("PrintHeader", "Blank Header"), new EAL("ReportHeaderSize", "25.4") };

            ReportProcesser.Comman.LoadDefaultPageHeader(Default, Header, Operation, new List<EAL>());

            Assert.Equal(25.4f, ReportProcesser.Comman.ToMm(Title.Location.Y), 3);
            Assert.Equal(35.4f, ReportProcesser.Comman.ToMm(Header.Height), 3);
        }
    }
}
