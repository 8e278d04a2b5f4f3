/*
 * Builds a reporting Table at run time from a list of column descriptors, sizing each column in
 * proportion to the page width. The public GenerateTable overloads first normalise the list: they
 * strip backtick markers, default the widths and make repeated headers unique. They then pick one
 * of four layouts from the TotalRequired and IsGroupColumn flags: plain, with a grand-total row,
 * grouped with per-group and final totals, or grouped without totals, which is delegated to
 * GenerateWithOnlyGroup. The builders store the list and page width in static fields before
 * GetWidth is called, because GetWidth reads them to scale every column, group cell and total
 * cell.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using Telerik.Reporting;
namespace EpicReporter
{
    /// <summary>
    /// Holds no per-instance state, so every layout built here shares the two static fields below
    /// with the width helper.
    /// </summary>
    public static class DynamicTable
    {
        /// <summary>
        /// Columns of the most recent build. GenerateTable and GenerateWithOnlyGroup overwrite this
        /// list before any GetWidth call, and GetWidth sums its widths to find the scaling
        /// denominator.
        /// </summary>
        private static List<SL_EAL.REAL> entColumnList = new List<SL_EAL.REAL>();
        /// <summary>
        /// Width available to the table, in the same units passed to Table.CreateTable. Each
        /// builder overwrites it with its pageSize argument, so the 197 here only applies if
        /// GetWidth runs before any build.
        /// </summary>
        private static float PageSize = 197;
        /// <summary>
        /// Scales a column's relative width to a share of PageSize. For example, with widths 20, 30
        /// and 50 (total 100) and PageSize 197, a width of 30 becomes 197 * 30 / 100 = 59.1. The
        /// group column's width counts in the total even though it is laid out separately, so all
        /// the scaled widths together add up to PageSize.
        /// </summary>
        private static double GetWidth(double CureentWidth)
        {
            double TotalColumnWidth = 0;
            double retunrWidth = 0;
            try
            {
                // Writes progress markers to the shared log before and after the calculation, so a
                // failure can be placed between them.
                eDF_BAL.ErrorHandler.LogHandler.Write("Dynamictable", "13");
                // The sum runs over the whole stored list on every call, including columns that
                // are never added as body columns.
                TotalColumnWidth = entColumnList.Sum(et => et.Width);
                retunrWidth = CureentWidth;
                // Guards the division. An empty stored list, or widths that sum to zero, returns
                // the input width unscaled instead of dividing by zero.
                if (TotalColumnWidth != 0)
                    retunrWidth = PageSize * CureentWidth / TotalColumnWidth;
                eDF_BAL.ErrorHandler.LogHandler.Write("Dynamictable", "14");
            }
            catch (Exception ex)
            {
                eDF_BAL.ErrorHandler.LogHandler.SaveLog("DynamicTable.cs-Get Width", "Setting width of column", ex);
                // Logs with a context label and then rethrows, so callers still see the failure
                // and no width is returned.
                throw ex;
            }
            return retunrWidth;
        }
        /// <summary>
        /// Convenience entry point that normalises the list, then forwards with WithLine false and,
        /// through the next overload, the 4.9 row height. It changes the caller's REAL objects in
        /// place (names, flags, widths and headers), so the caller's list shows these edits
        /// afterwards.
        /// </summary>
        public static Table  GenerateTable(List<SL_EAL.REAL> ColumnList,float _pageSize)
        {
            // Stored here as well, though the forwarded call stores it again before any width is
            // computed.
            PageSize = _pageSize;
            if (ColumnList.Count > 0)
            {
                foreach (var item in ColumnList)
                {
                    // A backtick anywhere in ColumnName marks a currency-total column. For
                    // example, "`Amount" becomes "Amount" with IsCurrencyTotal set, which later
                    // switches its total cells to the currency format and font.
                    if (item.ColumnName.Contains("`"))
                    {
                        item.ColumnName = item.ColumnName.Replace("`", "");
                        item.IsCurrencyTotal = true;
                    }
                    // Any zero or negative width becomes 10, so every column takes part in the
                    // proportional sizing in GetWidth and a non-empty list never sums to zero.
                    if (item.Width <= 0)
                        item.Width = 10;
                }
                ////This foor year columns with the same header names.Adding index number in colmn names
                for (int i = 0; i < ColumnList.Count; i++)
                {
                    var item = ColumnList[i];
                    int Count = 1;
                    for (int j = i + 1; j < ColumnList.Count; j++)
                    {
                        // Later headers that match an earlier one, ignoring case and surrounding
                        // spaces on the later side only, get a running number appended. For
                        // example, "Amount", "Qty", "amount", "Amount " become "Amount", "Qty",
                        // "amount1", "Amount 2", and the trailing space is kept before the suffix.
                        if (item.ColumnHeader.ToString().ToLower() == ColumnList[j].ColumnHeader.ToString().ToLower().Trim())
                        {
                            ColumnList[j].ColumnHeader = ColumnList[j].ColumnHeader + Count++.ToString();
                        }
                    }
                    if (item.ColumnName.Contains("`"))
                    {
                        item.ColumnName = item.ColumnName.Replace("`", "");
                        item.IsCurrencyTotal = true;
                    }
                }
            }
            // Forwards the normalised list. The called overload reruns the same normalisation on
            // the list.
            return GenerateTable(ColumnList, PageSize,false);
        }
        /// <summary>
        /// Uses a default row height of 4.9 for tables built without an explicit height.
        /// </summary>
        public static Table  GenerateTable(List<SL_EAL.REAL> ColumnList,float pageSize,bool WithLine)
        {
            // The 4.9 is passed as rowHeight to Table.CreateTable in the full overload.
            return GenerateTable(ColumnList, pageSize, WithLine, 4.9f);
        }
        /// <summary>
        /// Main builder. It normalises the columns, decides the layout from the flags and either
        /// delegates to GenerateWithOnlyGroup or builds columns and total rows itself, adding a
        /// grouping hierarchy when a group column exists. Any exception after the routing decision
        /// is logged and rethrown.
        /// </summary>
        public static Table GenerateTable(List<SL_EAL.REAL> ColumnList, float pageSize, bool WithLine,float rowHeight)
        {
            bool ISTotalRequired = false;
            bool _ISHasGroups = false;
            // Stored before any GetWidth call, because GetWidth scales against this list rather
            // than the parameter.
            entColumnList = ColumnList;
            PageSize = pageSize;
            // Repeats the normalisation from the first overload, so callers of this overload or
            // the three-argument one get backtick stripping, width defaults and header numbering
            // too.
            if (ColumnList.Count > 0)
            {
                foreach (var item in ColumnList)
                {
                    if (item.ColumnName.Contains("`"))
                    {
                        item.ColumnName = item.ColumnName.Replace("`", "");
                        item.IsCurrencyTotal = true;
                    }
                    if (item.Width <= 0)
                        item.Width = 10;
                }
                ////This foor year columns with the same header names.Adding index number in colmn names
                for (int i = 0; i < ColumnList.Count; i++)
                {
                    var item = ColumnList[i];
                    int Count = 1;
                    for (int j = i + 1; j < ColumnList.Count; j++)
                    {
                        // The left side is lower-cased but not trimmed, so an earlier header with
                        // trailing spaces never matches a later one without them.
                        if (item.ColumnHeader.ToString().ToLower() == ColumnList[j].ColumnHeader.ToString().ToLower().Trim())
                        {
                            ColumnList[j].ColumnHeader = ColumnList[j].ColumnHeader + Count++.ToString();
                        }
                    }
                    if (item.ColumnName.Contains("`"))
                    {
                        item.ColumnName = item.ColumnName.Replace("`", "");
                        item.IsCurrencyTotal = true;
                    }
                }
            }
            // A single column with TotalRequired or IsGroupColumn is enough to set the table-wide
            // flag.
            if (entColumnList.Where(ent => ent.TotalRequired).Count() > 0)
                ISTotalRequired = true;
            if (entColumnList.Where(ent => ent.IsGroupColumn).Count() > 0)
                _ISHasGroups = true;
            // Group columns without any totals use the simpler grouped layout. Every other
            // combination continues below: grouped with totals, totals only, or neither.
            if (_ISHasGroups && !ISTotalRequired)
                return GenerateWithOnlyGroup(ColumnList, pageSize);
            eDF_BAL.ErrorHandler.LogHandler.Write("Dynamictable", "15");
            string currentPhase = "0";
            try
            {
                TextBox textBox1 = new TextBox();
                TextBox textBox2 = new TextBox();
                TextBox textBox3 = new TextBox();
                eDF_BAL.ErrorHandler.LogHandler.Write("Dynamictable", "16");
                // Creates the base table with the page width as its width and the given row
                // height. WithColumn and WithColumnFormula calls below add one body column per
                // data column.
                Table table1 = Table.CreateTable("tbl",
                    Telerik.Reporting.Drawing.UnitType.Mm, 0, 0, pageSize, 6.08, rowHeight, null);
                eDF_BAL.ErrorHandler.LogHandler.Write("Dynamictable", "17");
                // Body column index. It only advances when a column is actually added, so it stays
                // aligned with the table's column positions when group columns are skipped.
                int i = 0;
                foreach (var item in entColumnList)
                {
                    eDF_BAL.ErrorHandler.LogHandler.Write("Dynamictable", "19");
                    currentPhase = "columnadd";
                    // The format stays empty for types that match no branch below, so those totals
                    // get no explicit Format.
                    string formatIng = "";
                    Telerik.Reporting.Drawing.HorizontalAlign hAlig = Telerik.Reporting.Drawing.HorizontalAlign.Left;
                    // Numeric types are right-aligned by default. Integer keeps an empty format,
                    // and the decimal types start from two decimal places.
                    if (item.DataType == SL_EAL.EntityDataType.Integer | item.DataType == SL_EAL.EntityDataType.UnitDecimal |
                        item.DataType == SL_EAL.EntityDataType.Decimal_4 || item.DataType == SL_EAL.EntityDataType.Decimal)
                    {
                        hAlig = Telerik.Reporting.Drawing.HorizontalAlign.Right;
                        if (item.DataType != SL_EAL.EntityDataType.Integer)
                        {
                            // Covers Decimal, and also UnitDecimal and Decimal_4 when their
                            // configured precision is outside 1 to 5.
                            formatIng = "{0:N2}";
                            if (item.DataType == SL_EAL.EntityDataType.UnitDecimal)
                            {
                                // UnitDecimal takes its decimal places from
                                // ResourceEntity.UnitDecimalPostion. For example, a value of 3
                                // gives "{0:N3}", so 1234.5 renders as 1,234.500.
                                if (ResourceEntity.UnitDecimalPostion == 1)
                                    formatIng = "{0:N1}";
                                else if (ResourceEntity.UnitDecimalPostion == 2)
                                    formatIng = "{0:N2}";
                                else if (ResourceEntity.UnitDecimalPostion == 3)
                                    formatIng = "{0:N3}";
                                else if (ResourceEntity.UnitDecimalPostion == 4)
                                    formatIng = "{0:N4}";
                                else if (ResourceEntity.UnitDecimalPostion == 5)
                                    formatIng = "{0:N5}";
                            }
                            // Decimal_4 uses the separate ResourceEntity.DecimalPostion setting,
                            // with the same 1 to 5 mapping.
                            if (item.DataType == SL_EAL.EntityDataType.Decimal_4)
                            {
                                if (ResourceEntity.DecimalPostion == 1)
                                    formatIng = "{0:N1}";
                                else if (ResourceEntity.DecimalPostion == 2)
                                    formatIng = "{0:N2}";
                                else if (ResourceEntity.DecimalPostion == 3)
                                    formatIng = "{0:N3}";
                                else if (ResourceEntity.DecimalPostion == 4)
                                    formatIng = "{0:N4}";
                                else if (ResourceEntity.DecimalPostion == 5)
                                    formatIng = "{0:N5}";
                            }
                        }
                        // A non-zero ColumnAlignment overrides the right default. This is only
                        // checked for numeric columns, and the resulting hAlig is used only for
                        // the total cells, since WithColumn receives item.ColumnAlignment
                        // directly.
                        if (item.ColumnAlignment != 0)
                        {
                            if (item.ColumnAlignment == SL_EAL.REAL.CustomAlignMent.Center)
                            {
                                hAlig = Telerik.Reporting.Drawing.HorizontalAlign.Center;
                            }
                            else if (item.ColumnAlignment == SL_EAL.REAL.CustomAlignMent.Left)
                            {
                                hAlig = Telerik.Reporting.Drawing.HorizontalAlign.Left;
                            }
                            // textBox1 and textBox2 are the group value and corner header boxes
                            // configured after this loop. A numeric column whose explicit
                            // alignment stays right therefore changes their padding and alignment
                            // for the whole table.
                            if (hAlig == Telerik.Reporting.Drawing.HorizontalAlign.Right )
                            {
                                textBox2.Style.Padding.Right = new Telerik.Reporting.Drawing.Unit(3);
                                textBox2.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
                                textBox1.Style.Padding.Right = new Telerik.Reporting.Drawing.Unit(10);
                            }
                        }
                    }
                    else if (item.DataType == SL_EAL.EntityDataType.DateTime)
                        formatIng = "{0:dd/MM/yyyy}";
                    else if (item.DataType == SL_EAL.EntityDataType.DateTimeFull)
                        formatIng = "{0:dd/MM/yyyy hh:mm tt}";
                    // In grouped mode the group column is not a body column. It becomes the
                    // row-header column built after this loop, so it is skipped here and i does
                    // not advance for it.
                    if (_ISHasGroups)
                    {
                        if (!item.IsGroupColumn)
                        {
                            // A column with HasColumnFormula gets its cell from ColumnFormula, and
                            // ColumnName is passed alongside it; other columns bind directly to
                            // ColumnName.
                            if (!item.HasColumnFormula)
                                table1.WithColumn(item.ColumnHeader, item.ColumnName,
                                    GetWidth(item.Width), item.DataType, WithLine, item.ColumnAlignment);
                            else
                                table1.WithColumnFormula(item.ColumnHeader, item.ColumnFormula,
                                    GetWidth(item.Width), item.DataType, item.ColumnName, WithLine,item.ColumnAlignment);
                            if (ISTotalRequired)
                            {
                                // On the first data column only, two extra body rows are added
                                // below the detail row. Row 1 holds the per-group totals and row 2
                                // the final totals, each 5.08 mm high.
                                if (i == 0)
                                {
                                    table1.Body.Rows.Add(new TableBodyRow(Telerik.Reporting.Drawing.Unit.Mm(5.08)));
                                    table1.Body.Rows.Add(new TableBodyRow(Telerik.Reporting.Drawing.Unit.Mm(5.08)));
                                }
                                // Cell for body row 1, which sits inside the grouping, so its
                                // expression is evaluated per group and gives a subtotal.
                                Telerik.Reporting.TextBox txtGCformula = new Telerik.Reporting.TextBox();
                                txtGCformula.Name = "txtTotal" + item.ColumnName;
                                // Width uses the same scaling as the body column, and the zero
                                // height leaves the row height to the body row added above.
                                txtGCformula.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm((GetWidth(item.Width))),
Telerik.Reporting.Drawing.Unit.Mm(0));
                                txtGCformula.StyleName = "";
                                Telerik.Reporting.TextBox txtFinaltotal = new Telerik.Reporting.TextBox();
                                // Cell for body row 2, which sits outside the grouping, so the
                                // same expression there covers all rows.
                                txtFinaltotal.Name = "txtFinalTotal" + item.ColumnName;
                                txtFinaltotal.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm((GetWidth(item.Width))),
Telerik.Reporting.Drawing.Unit.Mm(0));
                                // Columns without TotalRequired still get both cells, with blank
                                // values and only the borders. This keeps the separator lines
                                // running across the full width of the total rows.
                                if (item.TotalRequired)
                                {
                                    // A column's own Formula takes priority over the generated
                                    // sum.
                                    if (item.HasFormula)
                                    {
                                        txtGCformula.Value = item.Formula;
                                        txtFinaltotal.Value = item.Formula;
                                    }
                                    else if (ISTotalRequired)
                                    {
                                        // For ColumnName "Amount" this produces
                                        // "=SUM(Fields.Amount)". The same text yields a group
                                        // subtotal in row 1 and a grand total in row 2 because of
                                        // where each cell sits.
                                        txtGCformula.Value = "=SUM(Fields." + item.ColumnName + ")";
                                        txtFinaltotal.Value = "=SUM(Fields." + item.ColumnName + ")";
                                    }
                                    // An empty format leaves both totals on the report's default
                                    // formatting, which is the case for Integer columns.
                                    if (formatIng != "")
                                    {
                                        txtGCformula.Format = formatIng;
                                        txtFinaltotal.Format = formatIng;
                                    }
                                    txtFinaltotal.Style.Font.Bold = true;
                                    txtFinaltotal.Style.TextAlign = hAlig;
                                    txtFinaltotal.Style.Padding.Left = new Telerik.Reporting.Drawing.Unit(3);
                                    txtFinaltotal.Style.Padding.Right = new Telerik.Reporting.Drawing.Unit(3);

                                    txtFinaltotal.Style.Padding.Top = new Telerik.Reporting.Drawing.Unit(1);
                                    txtFinaltotal.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(1);
                                    txtFinaltotal.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;

                                    // The grand total is set off by a double top border and the
                                    // subtotal by a dashed one, both 0.1 mm wide.
                                    txtFinaltotal.Style.BorderWidth.Top = new Telerik.Reporting.Drawing.Unit(0.1, Telerik.Reporting.Drawing.UnitType.Mm);
                                    txtFinaltotal.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Double;
                                    txtGCformula.Style.Font.Bold = true;
                                    txtGCformula.Style.BorderWidth.Top = new Telerik.Reporting.Drawing.Unit(0.1, Telerik.Reporting.Drawing.UnitType.Mm);
                                    txtGCformula.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Dashed;
                                    txtGCformula.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
                                    txtGCformula.Style.TextAlign = hAlig;
                                    txtGCformula.Style.Padding.Left = new Telerik.Reporting.Drawing.Unit(3);
                                    txtGCformula.Style.Padding.Right = new Telerik.Reporting.Drawing.Unit(3);
                                    txtGCformula.Style.Padding.Top = new Telerik.Reporting.Drawing.Unit(1);
                                    txtGCformula.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(1);
                                }
                                else
                                {
                                    // Blank values with the same borders as the summed cells.
                                    txtGCformula.Value = "";
                                    txtFinaltotal.Value = "";
                                    txtGCformula.Style.BorderWidth.Top = new Telerik.Reporting.Drawing.Unit(0.1, Telerik.Reporting.Drawing.UnitType.Mm);
                                    txtGCformula.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Dashed;
                                    txtFinaltotal.Style.BorderWidth.Top = new Telerik.Reporting.Drawing.Unit(0.1, Telerik.Reporting.Drawing.UnitType.Mm);
                                    txtFinaltotal.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Double;
                                }
                                // Set after the data-type format, so currency columns always use
                                // this fixed two-decimal pattern and font in both total rows,
                                // whatever their precision setting.
                                if (item.IsCurrencyTotal)
                                {
                                    txtFinaltotal.Format = "{0:` 0.00}";
                                    txtFinaltotal.Style.Font.Name = "Rupee Foradian";
                                    txtGCformula.Format = "{0:` 0.00}";
                                    txtGCformula.Style.Font.Name = "Rupee Foradian";
                                }
                                // Row indexes 1 and 2 match the two rows added when i was 0, and i
                                // is this column's body position.
                                table1.Body.SetCellContent(1, i, txtGCformula);
                                table1.Body.SetCellContent(2, i, txtFinaltotal);
                                table1.Items.Add(txtGCformula);
                                table1.Items.Add(txtFinaltotal);
                            }
                            // Only non-group columns advance the index, which keeps SetCellContent
                            // in line with the columns WithColumn added.
                            i++;
                        }
                    }
                    else
                    {
                        // Without groups every column becomes a body column. This path always uses
                        // WithColumn, so ColumnFormula is not applied here.
                        table1.WithColumn(item.ColumnHeader, item.ColumnName,
                                   GetWidth(item.Width), item.DataType, WithLine, item.ColumnAlignment);
                        if (ISTotalRequired)
                        {
                            // A single extra row is added on the first column to hold the grand
                            // totals. Its height is 0 mm, so it takes its size from the cells
                            // placed in it.
                            if (i == 0)
                                table1.Body.Rows.Add(new TableBodyRow(Telerik.Reporting.Drawing.Unit.Mm(0)));
                      
                            Telerik.Reporting.TextBox txtFinaltotal = new Telerik.Reporting.TextBox();
                            txtFinaltotal.Name = "txtFinalTotal" + item.ColumnName;
                            // Columns without TotalRequired get an empty cell with only the double
                            // top border, so the total line spans every column.
                            if (item.TotalRequired)
                            {
                                if (item.HasFormula)
                                {
                                    txtFinaltotal.Value = item.Formula;
                                }
                                else
                                {
                                    // Sums the column over all rows, because in this layout there
                                    // is no grouping around row 1.
                                    txtFinaltotal.Value = "=SUM(Fields." + item.ColumnName + ")";
                                }
                                if (formatIng != "")
                                {
                                    txtFinaltotal.Format = formatIng;
                                }
                                txtFinaltotal.Style.Font.Bold = true;
                                txtFinaltotal.Style.TextAlign = hAlig;
                                txtFinaltotal.Style.Padding.Left = new Telerik.Reporting.Drawing.Unit(3);
                                txtFinaltotal.Style.Padding.Right = new Telerik.Reporting.Drawing.Unit(3);

                                txtFinaltotal.Style.Padding.Top = new Telerik.Reporting.Drawing.Unit(1);
                                txtFinaltotal.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(1);
                                txtFinaltotal.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
                                // This summed cell's border width uses the unit constructor
                                // without a unit type, unlike the 0.1 mm used for the non-summed
                                // cells below.
                                txtFinaltotal.Style.BorderWidth.Top = new Telerik.Reporting.Drawing.Unit(0.5);
                                txtFinaltotal.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Double;
                            }
                            else
                            {
                                txtFinaltotal.Style.BorderWidth.Top = new Telerik.Reporting.Drawing.Unit(0.1, Telerik.Reporting.Drawing.UnitType.Mm);
                                txtFinaltotal.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Double;
                            }
                            // Applied last, so currency columns use the fixed currency pattern and
                            // font regardless of their data-type format.
                            if (item.IsCurrencyTotal)
                            {
                                txtFinaltotal.Format = "{0:` 0.00}";
                                txtFinaltotal.Style.Font.Name = "Rupee Foradian";
                            }
                            table1.Items.Add(txtFinaltotal);
                            // Row 1 is the total row added when i was 0.
                            table1.Body.SetCellContent(1, i, txtFinaltotal);
                        }

                        // Every column advances the index in this mode, because none are skipped.
                        i++;
                    }
                }
                currentPhase = "final row add";

                // Only the first column flagged IsGroupColumn drives the grouping. Any other
                // flagged columns were already left out of the body and do not appear at all.
                var coulmnGroup = entColumnList.Where(coo => coo.IsGroupColumn == true).FirstOrDefault();
                if (coulmnGroup != null)
                {
                    Telerik.Reporting.Drawing.HorizontalAlign hAlig = Telerik.Reporting.Drawing.HorizontalAlign.Left;
                    string formatIng = "";
                    // Unlike the column loop there is no N2 default here. A Decimal group value,
                    // or a UnitDecimal or Decimal_4 value whose precision setting is outside 1 to
                    // 5, keeps an empty format.
                    if (coulmnGroup.DataType == SL_EAL.EntityDataType.Integer || coulmnGroup.DataType == SL_EAL.EntityDataType.UnitDecimal
                        || coulmnGroup.DataType == SL_EAL.EntityDataType.Decimal_4 || coulmnGroup.DataType == SL_EAL.EntityDataType.Decimal)
                    {
                        if (coulmnGroup.DataType != SL_EAL.EntityDataType.Integer)
                        {
                            if (coulmnGroup.DataType == SL_EAL.EntityDataType.UnitDecimal)
                            {
                                if (ResourceEntity.UnitDecimalPostion == 1)
                                    formatIng = "{0:N1}";
                                else if (ResourceEntity.UnitDecimalPostion == 2)
                                    formatIng = "{0:N2}";
                                else if (ResourceEntity.UnitDecimalPostion == 3)
                                    formatIng = "{0:N3}";
                                else if (ResourceEntity.UnitDecimalPostion == 4)
                                    formatIng = "{0:N4}";
                                else if (ResourceEntity.UnitDecimalPostion == 5)
                                    formatIng = "{0:N5}";
                            }
                            if (coulmnGroup.DataType == SL_EAL.EntityDataType.Decimal_4)
                            {
                                if (ResourceEntity.DecimalPostion == 1)
                                    formatIng = "{0:N1}";
                                else if (ResourceEntity.DecimalPostion == 2)
                                    formatIng = "{0:N2}";
                                else if (ResourceEntity.DecimalPostion == 3)
                                    formatIng = "{0:N3}";
                                else if (ResourceEntity.DecimalPostion == 4)
                                    formatIng = "{0:N4}";
                                else if (ResourceEntity.DecimalPostion == 5)
                                    formatIng = "{0:N5}";
                            }
                        }
                        // Set for numeric group columns, but hAlig is not applied to the group
                        // boxes below.
                        hAlig = Telerik.Reporting.Drawing.HorizontalAlign.Right;
                    }
                    else if (coulmnGroup.DataType == SL_EAL.EntityDataType.DateTime)
                        formatIng = "{0:dd/MM/yyyy}";                
                    else if (coulmnGroup.DataType == SL_EAL.EntityDataType.DateTimeFull)
                        formatIng = "{0:dd/MM/yyyy hh:mm tt}";
                    // Row-header cell showing the group key. It is attached to the grouping group
                    // further down, so it shows once per group value.
                    textBox1.Name = "txtIdField";
                    textBox1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(GetWidth(coulmnGroup.Width)),
Telerik.Reporting.Drawing.Unit.Mm(5.08));
                    // For ColumnName "Region" the cell shows "=Fields.Region". This is the same
                    // expression used for the grouping, so the header matches the key that forms
                    // the group.
                    textBox1.Value = "=Fields." + coulmnGroup.ColumnName;
                    textBox1.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Top;
                    textBox1.Style.Padding.Top = new Telerik.Reporting.Drawing.Unit(3);
                    textBox1.Style.Padding.Left = new Telerik.Reporting.Drawing.Unit(3);
                    textBox1.Style.Font.Bold = true;
                    textBox1.Format = formatIng;
                    // Header for the group column. It goes in the table corner, above the
                    // row-header column and level with the column headers.
                    textBox2.Name = "txtIdHeader";
                    textBox2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(GetWidth(coulmnGroup.Width)),
Telerik.Reporting.Drawing.Unit.Mm(5.08));
                    // Uses the header text after the duplicate numbering above, so a repeated
                    // group header may carry a suffix.
                    textBox2.Value = coulmnGroup.ColumnHeader;
                    textBox2.Style.Padding.Left = new Telerik.Reporting.Drawing.Unit(3);
                    textBox2.Style.Padding.Right = new Telerik.Reporting.Drawing.Unit(3);
                    textBox2.Style.Font.Bold = true;
                    textBox2.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Double;
                    textBox2.Style.BorderWidth.Bottom = Telerik.Reporting.Drawing.Unit.Mm(0.1);
                    textBox2.Style.BorderWidth.Top = Telerik.Reporting.Drawing.Unit.Mm(0.1);
                    textBox2.Style.BorderWidth.Left = Telerik.Reporting.Drawing.Unit.Mm(0.1);
                    textBox2.Style.BorderWidth.Right = new Telerik.Reporting.Drawing.Unit(0);
                    textBox2.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
                    textBox2.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(11);
                    // Empty row-header cell for the final-total row, so the group column stays
                    // blank beside the grand totals.
                    textBox3.Name = "txtFinalCol0";
                    textBox3.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm((GetWidth(coulmnGroup.Width))),
Telerik.Reporting.Drawing.Unit.Mm(5.08));
                    textBox3.StyleName = "";
                    // The boxes are added to the table's items as well as being placed in cells or
                    // groups below.
                    table1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] { textBox1, textBox2, textBox3 });
                    // The corner holds only the group column's header.
                    table1.Corner.SetCellContent(0, 0, textBox2);
                    // Rebuilds the row groups into this tree: a grouping group on the key field
                    // whose children are the original detail group and Group1 (rows 0 and 1),
                    // followed by a separate Group2 with child Group3 (row 2). This places the
                    // subtotal row inside each group and the final total row once after all
                    // groups.
                    Telerik.Reporting.TableGroup tableGroup1 = new Telerik.Reporting.TableGroup();
                    Telerik.Reporting.TableGroup tableGroup2 = new Telerik.Reporting.TableGroup();
                    Telerik.Reporting.TableGroup tableGroup3 = new Telerik.Reporting.TableGroup();
                    Telerik.Reporting.TableGroup tableGroup4 = new Telerik.Reporting.TableGroup();
                    Telerik.Reporting.TableGroup tableGroup5 = new Telerik.Reporting.TableGroup();
                    tableGroup5.Name = "Group3";
                    tableGroup4.ChildGroups.Add(tableGroup5);
                    tableGroup4.Name = "Group2";
                    tableGroup4.ReportItem = textBox3;
                    tableGroup3.Name = "Group1";
                    // Takes the detail group the table already has. This requires at least one row
                    // group to exist before RowGroups is cleared and rebuilt.
                    tableGroup2 = table1.RowGroups[0];
                    table1.RowGroups.Clear();
                    tableGroup1.ChildGroups.Add(tableGroup2);
                    tableGroup1.ChildGroups.Add(tableGroup3);
                    // Rows are grouped on the same field expression that textBox1 displays.
                    tableGroup1.Groupings.AddRange(new Telerik.Reporting.Grouping[] { new Telerik.Reporting.Grouping("=Fields." + coulmnGroup.ColumnName) });
                    tableGroup1.Name = coulmnGroup.ColumnName;
                    // ReportItem places textBox1 in the row-header column for the grouped rows.
                    tableGroup1.ReportItem = textBox1;
                    table1.RowGroups.Add(tableGroup1);
                    // Added after the grouping group so the final total row comes after every
                    // group.
                    table1.RowGroups.Add(tableGroup4);
                }
                eDF_BAL.ErrorHandler.LogHandler.Write("Dynamictable", "20");
                // With totals but no groups, the body has a detail row plus the total row added on
                // the first column. This extra Group1 gives that second row its own row group.
                if (!_ISHasGroups & ISTotalRequired)
                {
                    eDF_BAL.ErrorHandler.LogHandler.Write("Dynamictable", "False");
                    currentPhase = "group add";
                    Telerik.Reporting.TableGroup group = new Telerik.Reporting.TableGroup();
                    group.Name = "Group1";
                    table1.RowGroups.Add(group);
                }
                // In the plain layout, with neither groups nor totals, the table returns with only
                // the columns added in the loop.
                return table1;
            }
            catch (Exception ex)
            {
                // Logs and rethrows, so a partly built table is never returned.
                eDF_BAL.ErrorHandler.LogHandler.SaveLog("DynamicTable-Generate Table", "Generating Table", ex);
                throw ex;
            }
        }
        /// <summary>
        /// Builds a grouped table with no total rows: the first IsGroupColumn column becomes a row
        /// header and every other column a body column. It sets the shared static fields itself,
        /// but unlike GenerateTable it does not default widths or strip backticks, so when it is
        /// called directly the widths are scaled as given.
        /// </summary>
        public static Table GenerateWithOnlyGroup(List<SL_EAL.REAL> ColumnList,float pageSize)
        {
            eDF_BAL.ErrorHandler.LogHandler.Write("Dynamictable", "15");
            // Both statics must be set before GetWidth runs in the loop below.
            PageSize = pageSize;
            entColumnList = ColumnList;
            string currentPhase = "0";
            try
            {
                TextBox textBox1 = new TextBox();
                TextBox textBox2 = new TextBox();
                // Uses a fixed 5.08 where GenerateTable passes 6.08 and rowHeight, so callers' row
                // heights do not apply here.
                Table table1 = Table.CreateTable("tbl",
                    Telerik.Reporting.Drawing.UnitType.Mm, 0, 0, pageSize, 5.08, 5.08, null);
                foreach (var item in entColumnList)
                {
                    Telerik.Reporting.Drawing.HorizontalAlign hAlig = Telerik.Reporting.Drawing.HorizontalAlign.Left;
                    string formatIng = "";
                    // Same type-to-format mapping as GenerateTable, including the N2 default for
                    // decimal types, but the format is not used afterwards in this loop because no
                    // total cells are built.
                    if (item.DataType == SL_EAL.EntityDataType.Integer | item.DataType == SL_EAL.EntityDataType.UnitDecimal |
                        item.DataType == SL_EAL.EntityDataType.Decimal_4 || item.DataType == SL_EAL.EntityDataType.Decimal)
                    {
                        if (item.DataType != SL_EAL.EntityDataType.Integer)
                        {
                            formatIng = "{0:N2}";
                            if (item.DataType == SL_EAL.EntityDataType.UnitDecimal)
                            {
                                if (ResourceEntity.UnitDecimalPostion == 1)
                                    formatIng = "{0:N1}";
                                else if (ResourceEntity.UnitDecimalPostion == 2)
                                    formatIng = "{0:N2}";
                                else if (ResourceEntity.UnitDecimalPostion == 3)
                                    formatIng = "{0:N3}";
                                else if (ResourceEntity.UnitDecimalPostion == 4)
                                    formatIng = "{0:N4}";
                                else if (ResourceEntity.UnitDecimalPostion == 5)
                                    formatIng = "{0:N5}";
                            }
                            if (item.DataType == SL_EAL.EntityDataType.Decimal_4)
                            {
                                if (ResourceEntity.DecimalPostion == 1)
                                    formatIng = "{0:N1}";
                                else if (ResourceEntity.DecimalPostion == 2)
                                    formatIng = "{0:N2}";
                                else if (ResourceEntity.DecimalPostion == 3)
                                    formatIng = "{0:N3}";
                                else if (ResourceEntity.DecimalPostion == 4)
                                    formatIng = "{0:N4}";
                                else if (ResourceEntity.DecimalPostion == 5)
                                    formatIng = "{0:N5}";
                            }
                        }
                        // Unlike GenerateTable, right alignment is set here after the decimal
                        // branch, and it still only affects the shared group boxes below.
                        hAlig = Telerik.Reporting.Drawing.HorizontalAlign.Right;
                        if (item.ColumnAlignment != 0)
                        {
                            if (item.ColumnAlignment == SL_EAL.REAL.CustomAlignMent.Center)
                            {
                                hAlig = Telerik.Reporting.Drawing.HorizontalAlign.Center;
                            }
                            else if (item.ColumnAlignment == SL_EAL.REAL.CustomAlignMent.Left)
                            {
                                hAlig = Telerik.Reporting.Drawing.HorizontalAlign.Left;
                            }
                            // Right-aligned numeric columns pad the group header and value boxes
                            // by 3. GenerateTable uses 10 for textBox1.
                            if (hAlig == Telerik.Reporting.Drawing.HorizontalAlign.Right)
                            {
                                textBox2.Style.Padding.Right = new Telerik.Reporting.Drawing.Unit(3);
                                textBox2.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
                                textBox1.Style.Padding.Right = new Telerik.Reporting.Drawing.Unit(3);
                            }
                        }
                    }
                    else if (item.DataType == SL_EAL.EntityDataType.DateTime)
                        formatIng = "{0:dd/MM/yyyy}";
                    else if (item.DataType == SL_EAL.EntityDataType.DateTimeFull)
                        formatIng = "{0:dd/MM/yyyy hh:mm tt}";
                    // Group columns are left out of the body and appear only as the row header
                    // built below. Columns are added without lines, because WithLine is always
                    // false here.
                    if (!item.IsGroupColumn)
                    {
                        if (!item.HasColumnFormula)
                            table1.WithColumn(item.ColumnHeader, item.ColumnName,
                                GetWidth(item.Width), item.DataType, false, item.ColumnAlignment);
                        else
                            table1.WithColumnFormula(item.ColumnHeader, item.ColumnFormula,
                                GetWidth(item.Width), item.DataType, item.ColumnName, false, item.ColumnAlignment);
                    }
                }
                // As in GenerateTable, only the first flagged group column forms the grouping.
                var coulmnGroup = entColumnList.Where(coo => coo.IsGroupColumn == true).FirstOrDefault();
                if (coulmnGroup != null)
                {
                    Telerik.Reporting.Drawing.HorizontalAlign hAlig = Telerik.Reporting.Drawing.HorizontalAlign.Left;
                    string formatIng = "";
                    // Same group-key format selection as GenerateTable, with no N2 fallback.
                    if (coulmnGroup.DataType == SL_EAL.EntityDataType.Integer || coulmnGroup.DataType == SL_EAL.EntityDataType.UnitDecimal
                        || coulmnGroup.DataType == SL_EAL.EntityDataType.Decimal_4 || coulmnGroup.DataType == SL_EAL.EntityDataType.Decimal)
                    {
                        if (coulmnGroup.DataType != SL_EAL.EntityDataType.Integer)
                        {
                            if (coulmnGroup.DataType == SL_EAL.EntityDataType.UnitDecimal)
                            {
                                if (ResourceEntity.UnitDecimalPostion == 1)
                                    formatIng = "{0:N1}";
                                else if (ResourceEntity.UnitDecimalPostion == 2)
                                    formatIng = "{0:N2}";
                                else if (ResourceEntity.UnitDecimalPostion == 3)
                                    formatIng = "{0:N3}";
                                else if (ResourceEntity.UnitDecimalPostion == 4)
                                    formatIng = "{0:N4}";
                                else if (ResourceEntity.UnitDecimalPostion == 5)
                                    formatIng = "{0:N5}";
                            }
                            if (coulmnGroup.DataType == SL_EAL.EntityDataType.Decimal_4)
                            {
                                if (ResourceEntity.DecimalPostion == 1)
                                    formatIng = "{0:N1}";
                                else if (ResourceEntity.DecimalPostion == 2)
                                    formatIng = "{0:N2}";
                                else if (ResourceEntity.DecimalPostion == 3)
                                    formatIng = "{0:N3}";
                                else if (ResourceEntity.DecimalPostion == 4)
                                    formatIng = "{0:N4}";
                                else if (ResourceEntity.DecimalPostion == 5)
                                    formatIng = "{0:N5}";
                            }
                        }
                        hAlig = Telerik.Reporting.Drawing.HorizontalAlign.Right;
                    }
                    else if (coulmnGroup.DataType == SL_EAL.EntityDataType.DateTime)
                        formatIng = "{0:dd/MM/yyyy}";
                    else if (coulmnGroup.DataType == SL_EAL.EntityDataType.DateTimeFull)
                        formatIng = "{0:dd/MM/yyyy hh:mm tt}";
                    // Group value cell, shown once per group in the row-header column.
                    textBox1.Name = "txtIdField";
                    textBox1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(GetWidth(coulmnGroup.Width)),
Telerik.Reporting.Drawing.Unit.Mm(5.08));
                    textBox1.Value = "=Fields." + coulmnGroup.ColumnName;
                    textBox1.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Top;
                    textBox1.Style.Padding.Top = new Telerik.Reporting.Drawing.Unit(3);
                    textBox1.Style.Padding.Left = new Telerik.Reporting.Drawing.Unit(3);
                    textBox1.Style.Font.Bold = true;
                    textBox1.Format = formatIng;
                    textBox2.Name = "txtIdHeader";
                    textBox2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(GetWidth(coulmnGroup.Width)),
Telerik.Reporting.Drawing.Unit.Mm(5.08));
                    textBox2.Value = coulmnGroup.ColumnHeader;
                    textBox2.Style.Padding.Left = new Telerik.Reporting.Drawing.Unit(3);
                    textBox2.Style.Font.Bold = true;
                    // The header border widths use the unit constructor, with 1 on top and bottom
                    // and 0 on the sides, where GenerateTable uses 0.1 mm and a left border.
                    textBox2.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Double;
                    textBox2.Style.BorderWidth.Bottom = new Telerik.Reporting.Drawing.Unit(1);
                    textBox2.Style.BorderWidth.Top = new Telerik.Reporting.Drawing.Unit(1);
                    textBox2.Style.BorderWidth.Left = new Telerik.Reporting.Drawing.Unit(0);
                    textBox2.Style.BorderWidth.Right = new Telerik.Reporting.Drawing.Unit(0);
                    textBox2.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
                    textBox2.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(11);
                    // There is no textBox3 here, because this layout has no final-total row
                    // needing a blank row header.
                    table1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] { textBox1, textBox2 });
                    // The group header sits in the corner, above the row-header column.
                    table1.Corner.SetCellContent(0, 0, textBox2);
                    Telerik.Reporting.TableGroup tableGroup1 = new Telerik.Reporting.TableGroup();
                    Telerik.Reporting.TableGroup tableGroup2 = new Telerik.Reporting.TableGroup();                   
                    // Reuses the table's existing detail group, which must exist, before clearing
                    // and nesting it under the grouping group.
                    tableGroup2 = table1.RowGroups[0];
                    table1.RowGroups.Clear();
                    tableGroup1.ChildGroups.Add(tableGroup2);
                    // A single grouping level on the group column's field, with the detail rows as
                    // its only child.
                    tableGroup1.Groupings.AddRange(new Telerik.Reporting.Grouping[] { new Telerik.Reporting.Grouping("=Fields." + coulmnGroup.ColumnName) });
                    tableGroup1.Name = coulmnGroup.ColumnName;
                    tableGroup1.ReportItem = textBox1;
                    table1.RowGroups.Add(tableGroup1);                    
                }
                // The returned table has the detail rows grouped by the key field and no total
                // rows.
                return table1;
            }
            catch (Exception ex)
            {
                // Logged under the same labels as GenerateTable, so log entries from the two
                // builders look alike. The exception is rethrown to the caller.
                eDF_BAL.ErrorHandler.LogHandler.SaveLog("DynamicTable-Generate Table", "Generating Table", ex);
                throw ex;
            }
        }
    }
}
