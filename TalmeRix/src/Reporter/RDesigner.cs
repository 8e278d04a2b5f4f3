/*
 * Fills a plain-text print template with values and sends the result to a printer port through
 * cmd. DOSPrint is the entry point: it hands the template to GenerateTEXT and FillTextValue, which
 * turn ^n^ codes into characters and expand the table block through FillTablesInText.
 * FillTextValue then swaps <b> for an escape sequence and calls GetValueFromCode until no "@#"
 * marker remains. The overload taking SqlPara first loads expense rows for some voucher ids and
 * resolves "@@#" markers against them with GetValueFromExp. The static Vch_id and Ref fields are
 * overwritten by each DOSPrint call and read later in that same call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SL_EAL;
using System.Data;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Shapes;
using System.Windows;
using System.Windows.Documents;
using System.Xml.Serialization;
using System.IO;
using eDF_BAL;
using Microsoft.Windows.Controls;
using System.Diagnostics;
using System.Windows.Markup;
using MyDataService2 = SL_EAL;
using DynamicDataBuilder2 = SL_EAL.DynamicDataBuilder;

namespace TalmeRix.Reporter
{
    public static class RDesigner
    {
        /// <summary>
        /// Set from the "Vch_id" field of Data at the start of each DOSPrint call. The SqlPara
        /// overload checks it against a fixed list of ids to decide whether expense rows are
        /// loaded.
        /// </summary>
        public static string Vch_id = "0";
        /// <summary>
        /// Set by the SqlPara overload from its "Ref" entry, or "0" when there is none. A value
        /// other than "0" makes that overload filter the expense query by it.
        /// </summary>
        public static string Ref = "0";
        public static ListCollectionView SubDataGridList;

        /// <summary>
        /// A DefaultDrive or PORT value holding any of these characters is refused before it is
        /// built into the cmd command line.
        /// </summary>
        private static readonly char[] CommandMetaCharacters = { '&', '|', '<', '>', '^', '"', '%', '\r', '\n' };

        /// <summary>
        /// Returns true for null or for text without any of CommandMetaCharacters; for example
        /// "LPT1" passes and "LPT1&amp;x" fails.
        /// </summary>
        static bool IsSafeCommandValue(string value)
        {
            if (value == null) return true;
            return value.IndexOfAny(CommandMetaCharacters) < 0;
        }

        /// <summary>
        /// Returns true for null or when every character is a letter, digit or underscore.
        /// Char.IsLetterOrDigit also accepts non-Latin letters. For example "57" passes, while "57
        /// or 1" fails on the spaces.
        /// </summary>
        static bool IsSafeSqlValue(string value)
        {
            if (value == null) return true;
            foreach (Char c in value)
            {
                if (!Char.IsLetterOrDigit(c) && c != '_') return false;
            }
            return true;
        }

        /// <summary>
        /// Expands only the first &lt;table&gt;&lt;tr&gt;…&lt;/table&gt; block into one text line
        /// per sub-grid row. Each &lt;td&gt; cell holds the marker text for one column, and "||NN"
        /// gives the number of lines the table takes. Text without such a block is returned
        /// unchanged.
        /// </summary>
        static string FillTablesInText(string Xaml, object SubDataGrid)
        {
            String TableTextRef = "";
            String RowText = "";
            String FinalValueText = "";

            if (Xaml.ToLower().Contains("<table><tr>"))
            {
                List<EAL> lstCol = new List<EAL>();
                TableTextRef = Xaml.Substring(Xaml.IndexOf("<table><tr>"), Xaml.IndexOf("</table>") - Xaml.IndexOf("<table><tr>")) + "</table>";

                // The page size is the two characters after the first "||"; "||05" gives "05" and
                // then 5. If they do not parse, TryParse leaves 0, so every row prints and no
                // blank lines are added.
                string pageSize = TableTextRef.Substring(TableTextRef.IndexOf("||"), 4).Replace("||", "");
                int dataToDisplay = 0;
                Int32.TryParse(pageSize, out dataToDisplay);
                if (dataToDisplay < 0) throw new Exception("Table Page Size not Set Properly");
                RowText = TableTextRef.Trim();


                String colVal = "";
                while (RowText.Contains("<td>"))
                {
                    // The first remaining cell is taken, and its inner text, stripped of line
                    // breaks, becomes the column's template. All identical cells are then removed
                    // from RowText at once, so a repeated cell yields only one column.
                    colVal = RowText.Substring(RowText.IndexOf("<td>"), RowText.IndexOf("</td>") - RowText.IndexOf("<td>")) + "</td>";

                    EAL oEal = new EAL();
                    oEal.ColumnName = colVal.Replace("\r", "").Replace("\n", "").Replace("<td>", "").Replace("</td>", "").Trim();

                    RowText = RowText.Replace(colVal, "").Replace("\r", "").Replace("\n", "").Replace("\t", "");
                    lstCol.Add(oEal);
                }

                // Now iterate for Sub Grid
                ListCollectionView SubData = SubDataGrid as ListCollectionView;
                int i = 0;
                if (SubData != null)
                {
                    // Each row line starts with two spaces and puts one space before each column
                    // value. Printing stops once dataToDisplay rows are written.
                    foreach (Object oo in SubData)
                    {
                        FinalValueText += "  ";

                        foreach (EAL oEal in lstCol)
                        {
                            // The column text is used as a one-marker template, with the current
                            // row as Data, so the result is that marker's formatted value.
                            FinalValueText += " " + RDesigner.GetValueFromCode(oEal.ColumnName, oo, SubDataGrid);
                        }

                        FinalValueText += "\r\n";


                        i++;
                        if (i == dataToDisplay) break;
                        // End Valuding for Every Row.....                    
                    }
                }

                // Pads the table to a fixed height: a page size of 5 with 3 rows gives 3 value
                // lines plus 2 lines holding a single space.
                while (i < dataToDisplay)
                {
                    FinalValueText += " \r\n";
                    i++;
                }
                // The whole block, tags included, is replaced by the generated lines.
                Xaml = Xaml.Replace(TableTextRef, FinalValueText);
            }
            return Xaml;
        }

        /// <summary>
        /// Resolves the first "@@#…$$#" marker against the expense row list and returns the
        /// template with that marker replaced. It uses the same spacing and width syntax as
        /// GetValueFromCode. A "fn:index" form picks a fixed field from the row at that index,
        /// while plain text reads that field from Data[0]. An empty Data list makes Data[0] throw,
        /// and DOSPrint's catch then shows the error.
        /// </summary>
        public static string GetValueFromExp(string Xaml, List<object> Data)
        {
            int Spacing = 0;
            int MaxString = 0;
            string FinalValue = "";

            string AllValRef = Xaml.Substring(Xaml.IndexOf("@@#"), Xaml.IndexOf("$$#") - Xaml.IndexOf("@@#") + 3);

            string ItemRef = AllValRef.Replace("@@#", "").Trim();
            ItemRef = ItemRef.Replace("$$#", "").Trim();

            // "N<-" at the front sets N leading spaces; "3<-Amount" gives Spacing 3 and ItemRef
            // "Amount".
            if (ItemRef.Contains("<-"))
            {
                String SpaceStr = ItemRef.Substring(0, ItemRef.IndexOf("<-"));
                if (!Int32.TryParse(SpaceStr, out Spacing))
                {
                    throw new Exception("Character Block Not Set Properly near " + ItemRef);
                }
                ItemRef = ItemRef.Replace(SpaceStr + "<-", "");
            }
            bool RightAlign = false;

            // "{}" marks a width held in the last two characters, read after any "~" suffix is cut
            // off and put back later. For example, "{}a:112" becomes "a:112", so the width is 12
            // and ItemRef is "a:1".
            if (ItemRef.Contains("{}"))
            {
                ItemRef = ItemRef.Replace("{}", "");

                String RightAligns = "";
                if (ItemRef.Contains("~"))
                {
                    if (ItemRef.Contains("~right") || ItemRef.Contains("~total")) RightAlign = true;
                    RightAligns = ItemRef.Substring(ItemRef.IndexOf("~"));
                    ItemRef = ItemRef.Replace(RightAligns, "");
                }
                string StrLen = ItemRef.Substring(ItemRef.Length - 2);
                if (!Int32.TryParse(StrLen, out MaxString))
                {
                    throw new Exception("Character Block Not Set Properly near " + ItemRef);
                }
                ItemRef = ItemRef.Replace(StrLen, "") + RightAligns;
            }


            // Check for Changed funs
            List<String> Funs = ItemRef.Split(':').ToArray<String>().ToList<String>();
            if (Funs.Count > 1)
            {
                String Modifier = ItemRef.Substring(ItemRef.IndexOf(":"));
                ItemRef = ItemRef.Remove(ItemRef.IndexOf(":")).Trim();
                FinalValue = "";
                Int32 FIDX = -1;
                Int32.TryParse(Funs[1].ToString(), out FIDX);
                Single Val = 0;
                // The prefix before ":" picks a fixed field: n reads Exp_Name, a reads Amount
                // formatted "#0.00", and p reads Rate with a "%" suffix. Both a and p right-align.
                // With an index past the end of Data, n gives "", a gives "0.00" and p gives "0%".
                // A negative index gives "" for all three.
                switch (Funs[0].ToString().ToLower())
                {
                    case "n":
                        try
                        {
                            ItemRef = "Exp_Name";
                            if (FIDX >= 0)
                            {
                                if (Data.Count > FIDX)
                                {
                                    FinalValue = SelfDataObject.GetFieldValue(Data[FIDX], ItemRef, "").ToString();
                                }
                            }
                        }
                        catch (Exception)
                        {
                            FinalValue = "";
                        }
                        break;
                    case "a":
                        try
                        {
                            ItemRef = "Amount";
                            if (FIDX >= 0)
                            {
                                RightAlign = true;
                                if (Data.Count > FIDX)
                                {
                                    FinalValue = SelfDataObject.GetFieldValue(Data[FIDX], ItemRef, "").ToString();
                                }
                                Single.TryParse(FinalValue, out Val);
                                FinalValue = Val.ToString("#0.00");
                            }
                        }
                        catch (Exception)
                        {
                            FinalValue = "";
                        }
                        break;
                    case "p":
                        try
                        {
                            ItemRef = "Rate";
                            if (FIDX >= 0)
                            {
                                RightAlign = true;
                                if (Data.Count > FIDX)
                                {
                                    FinalValue = SelfDataObject.GetFieldValue(Data[FIDX], ItemRef, "").ToString();
                                }
                                Single.TryParse(FinalValue, out Val);
                                FinalValue = Val.ToString() + "%";
                            }
                        }
                        catch (Exception)
                        {
                            FinalValue = "";
                        }
                        break;
                    default:
                        // Any other prefix is read as a field name on the first row.
                        FinalValue = SelfDataObject.GetFieldValue(Data[0], ItemRef, "").ToString().Trim();
                        break;
                }
                // Done Changed Funs
            }
            else FinalValue = SelfDataObject.GetFieldValue(Data[0], ItemRef.Trim(), "").ToString().Trim();

            FinalValue = FinalValue.Replace("\n", " ");

            String Spacer = "";
            for (int i = 0; i < Spacing; i++) Spacer += " ";

            // Pads to the width, on the left when right-aligned and on the right otherwise. With
            // width 12, an Amount of 250 becomes six spaces plus "250.00". Longer values are cut
            // to the width. Width 0 means there was no "{}", so the value is neither padded nor
            // cut.
            while (MaxString > FinalValue.Length)
            {
                if (RightAlign) FinalValue = " " + FinalValue;
                else FinalValue += " ";
            }
            if (MaxString < FinalValue.Length && MaxString != 0) FinalValue = FinalValue.Substring(0, MaxString);

            FinalValue = Spacer + FinalValue;
            Xaml = Xaml.Replace(AllValRef, FinalValue);
            return Xaml;
        }

        /// <summary>
        /// Resolves the first "@#…$#" marker against Data and returns the template with every
        /// identical copy of that marker replaced. Example: "@#3&lt;-Qty{}08~decimal$#" gives
        /// Spacing 3, width 8 and field Qty with format "~decimal". A Qty of 5 then prints as three
        /// spaces followed by "    5.00".
        /// </summary>
        public static string GetValueFromCode(string Xaml, object Data, object SubDataGrid)
        {
            int Spacing = 0;
            int MaxString = 0;
            string FinalValue = "";

            string AllValRef = Xaml.Substring(Xaml.IndexOf("@#"), Xaml.IndexOf("$#") - Xaml.IndexOf("@#") + 2);


            // Check for <- Char
            // Check for {} and trim Length : SET
            string ItemRef = AllValRef.Replace("@#", "").Trim();
            ItemRef = ItemRef.Replace("$#", "").Trim();

            if (ItemRef.Contains("<-"))
            {
                String SpaceStr = ItemRef.Substring(0, ItemRef.IndexOf("<-"));
                if (!Int32.TryParse(SpaceStr, out Spacing))
                {
                    throw new Exception("Character Block Not Set Properly near " + ItemRef);
                }
                ItemRef = ItemRef.Replace(SpaceStr + "<-", "");
            }
            bool RightAlign = false;

            if (ItemRef.Contains("{}"))
            {
                ItemRef = ItemRef.Replace("{}", "");

                String RightAligns = "";
                if (ItemRef.Contains("~"))
                {
                    if (ItemRef.Contains("~right") || ItemRef.Contains("~total")) RightAlign = true;
                    RightAligns = ItemRef.Substring(ItemRef.IndexOf("~"));
                    ItemRef = ItemRef.Replace(RightAligns, "");
                }
                string StrLen = ItemRef.Substring(ItemRef.Length - 2);
                if (!Int32.TryParse(StrLen, out MaxString))
                {
                    throw new Exception("Character Block Not Set Properly near " + ItemRef);
                }
                // The "~" suffix is appended again so the format switch below can still see it.
                ItemRef = ItemRef.Replace(StrLen, "") + RightAligns;
            }


            if (ItemRef.ToLower().Contains("~"))
            {
                String ColFun = ItemRef.Substring(ItemRef.IndexOf("~"));
                ItemRef = ItemRef.Remove(ItemRef.IndexOf("~")).Trim();
                // Everything from the first "~" picks the format, compared in lower case, so
                // "~Date" also matches. An unknown suffix falls through to a plain field read.
                switch (ColFun.ToLower())
                {
                    case "~date":
                        try
                        {
                            DateTime oDate = Convert.ToDateTime(SelfDataObject.GetFieldValue(Data, ItemRef, "").ToString());
                            // An empty or minimum date prints as blank, and any conversion failure
                            // also gives blank.
                            if (oDate == DateTime.MinValue) FinalValue = "";
                            else FinalValue = oDate.ToString("dd/MM/yyyy");
                        }
                        catch (Exception)
                        {
                            FinalValue = "";
                        }
                        break;

                    case "~decimal":
                        RightAlign = true;
                        decimal ValDecmal = 0;
                        // Text that does not parse as a decimal is printed as it is.
                        if (decimal.TryParse(SelfDataObject.GetFieldValue(Data, ItemRef, "0").ToString(), out ValDecmal))
                            FinalValue = ValDecmal.ToString("#0.00");
                        else FinalValue = SelfDataObject.GetFieldValue(Data, ItemRef, "0").ToString();
                        break;

                    // Sums the field over every sub-grid row, counting values that do not parse as
                    // 0; rows holding 10.5 and 4 give "14.50".
                    case "~total":
                        RightAlign = true;
                        decimal Val = 0;
                        decimal TotalVal = 0;
                        ListCollectionView oList = SubDataGrid as ListCollectionView;
                        foreach (Object FeildObject in oList)
                        {
                            Val = 0;
                            decimal.TryParse(SelfDataObject.GetFieldValue(FeildObject, ItemRef, "0").ToString(), out Val);
                            TotalVal += Val;
                        }
                        FinalValue = TotalVal.ToString("#0.00");
                        break;

                    case "~decimalnonzero":
                        // A zero value prints blank, and others keep one or two decimals: 2.5
                        // gives "2.5", 3 gives "3.0" and 2.456 gives "2.46". Text that is not
                        // numeric throws, and DOSPrint's catch reports it.
                        decimal ValDecmalItem = Convert.ToDecimal(SelfDataObject.GetFieldValue(Data, ItemRef, "0").ToString());
                        if (ValDecmalItem == 0) FinalValue = "";
                        else FinalValue = ValDecmalItem.ToString("#0.0#");
                        break;

                    case "~words":
                        FinalValue = SelfDataObject.GetFieldValue(Data, ItemRef, "").ToString();
                        FinalValue = Functions.changeToWords(FinalValue, true);
                        break;

                    case "~repotsetup":
                        FinalValue = SelfDataObject.GetFieldValue(Application.Current.Resources["ReportSetup"], ItemRef, "").ToString();
                        // For SignPath, the "webpath" resource is put in front of the stored
                        // value.
                        if (ItemRef == "SignPath") FinalValue = Application.Current.Resources["webpath"].ToString() + FinalValue;
                        break;

                    case "~headerdesign":
                        // The final Replace then targets the whole comment-wrapped marker, so the
                        // comment around it is removed with it.
                        AllValRef = "<!--@#~HeaderDesign$#-->";
                        break;

                    case "~dg":
                        if (SubDataGrid != null)
                        {
                            ListCollectionView DG = SubDataGrid as ListCollectionView;
                            // The last character of the name is a one-digit row index and the rest
                            // is the field name; "Rate2~dg" reads Rate from the third row. Only
                            // rows 0 to 9 can be reached, and an index past the end gives blank.
                            Int32 idx = Convert.ToInt32(ItemRef.Substring(ItemRef.Length - 1));
                            if (DG.Count > idx)
                            {
                                object omain = DG.GetItemAt(idx);
                                String vItem = ItemRef.Substring(0, ItemRef.Length - 1);
                                FinalValue = Convert.ToString(SelfDataObject.GetFieldValue(omain, vItem, ""));
                            }
                        }
                        break;
                    case "~dgdate":
                        if (SubDataGrid != null)
                        {
                            ListCollectionView DG = SubDataGrid as ListCollectionView;
                            Int32 idx = Convert.ToInt32(ItemRef.Substring(ItemRef.Length - 1));
                            if (DG.Count > idx)
                            {
                                object omain = DG.GetItemAt(idx);
                                String vItem = ItemRef.Substring(0, ItemRef.Length - 1);
                                FinalValue = Convert.ToString(SelfDataObject.GetFieldValue(omain, vItem, ""));

                                DateTime dt = DateTime.MinValue;
                                // A value that does not parse as a date is printed unchanged.
                                if (DateTime.TryParse(FinalValue, out dt)) FinalValue = dt.ToString("dd/MM/yyyy");
                            }
                        }
                        break;

                    default:
                        FinalValue = SelfDataObject.GetFieldValue(Data, ItemRef, "").ToString().Trim();
                        break;
                }
            }
            else FinalValue = SelfDataObject.GetFieldValue(Data, ItemRef.Trim(), "").ToString().Trim();

            // Line breaks inside a value become spaces so that one value cannot break the fixed
            // line layout.
            FinalValue = FinalValue.Replace("\n", " ");

            String Spacer = "";
            for (int i = 0; i < Spacing; i++) Spacer += " ";

            while (MaxString > FinalValue.Length)
            {
                if (RightAlign) FinalValue = " " + FinalValue;
                else FinalValue += " ";
            }

            if (MaxString < FinalValue.Length && MaxString != 0) FinalValue = FinalValue.Substring(0, MaxString);

            FinalValue = Spacer + FinalValue;

            Xaml = Xaml.Replace(AllValRef, FinalValue);
            return Xaml;
        }

        /// <summary>
        /// The order of steps matters. ^n^ codes and &lt;b&gt; are converted before any value is
        /// inserted, so data containing them stays literal. The table is expanded before the scalar
        /// loop so that its cell markers are read per row rather than from Data.
        /// </summary>
        static string FillTextValue(string Xaml, object Data, object SubDataGrid)
        {
            if (Xaml.Contains("^"))
            {
                // Codes 0 to 99 become the character with that code, so "^12^" becomes a form
                // feed. Codes of 100 or more are left as they are.
                for (int i = 0; i < 100; i++)
                    Xaml = Xaml.Replace(("^" + i.ToString() + "^"), Convert.ToChar(i).ToString());
            }

            Xaml = FillTablesInText(Xaml, SubDataGrid);

            if (Xaml.Contains("<b>"))
            {
                // <b> becomes the three characters 27, 80 and 1.
                Xaml = Xaml.Replace("<b>", Convert.ToChar(27).ToString() + Convert.ToChar(80).ToString() + Convert.ToChar(1).ToString());
            }

            // Each call replaces one marker, so the loop runs until none is left.
            while (Xaml.Contains("@#"))
            {
                Xaml = GetValueFromCode(Xaml, Data, SubDataGrid);
            }

            return Xaml;
        }

        static string GenerateTEXT(string text, object Data, object SubDataGrid)
        {
            text = FillTextValue(text, Data, SubDataGrid);
            return text;
        }

        /// <summary>
        /// Path holds the template text itself. Any failure in filling or sending it, including a
        /// marker syntax error, is shown in a message box and not thrown. A NumberOfCopy of zero or
        /// less still prints one copy. With 3 copies, copies 0 and 1 are waited for and copy 2 is
        /// not.
        /// </summary>
        public static void DOSPrint(String Path, String PORT, object Data, object SubDataGrid, int NumberOfCopy, string DefaultDrive)
        {
            Vch_id = SelfDataObject.GetFieldValue(Data, "Vch_id", "0").ToString();

            try
            {
                string xamlCode = Path;
                xamlCode = GenerateTEXT(xamlCode, Data, SubDataGrid);
                File.WriteAllText(DefaultDrive + "\\Concept.txt", xamlCode, Encoding.UTF8);
                // DefaultDrive and PORT go into the cmd line as they are, so they are checked here
                // first.
                if (!IsSafeCommandValue(DefaultDrive) || !IsSafeCommandValue(PORT)) throw new Exception("Invalid printer port or drive");
                // The filled text goes through a file in DefaultDrive and is copied to the port
                // with cmd's type, once per copy.
                for (int copy = 0; copy < Math.Max(1, NumberOfCopy); copy++)
                {
                    Process TypeToPort = Process.Start("cmd", "/C type " + DefaultDrive + "\\Concept.txt >" + PORT);
                    // Each copy but the last is waited for, so the copies reach the port in turn
                    // and a single copy does not hold up the screen.
                    if (copy < NumberOfCopy - 1) TypeToPort.WaitForExit();
                }
            }
            catch (Exception e)
            {
                Microsoft.Windows.Controls.MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Same as the other overload, except that for some voucher ids the "@@#" markers are first
        /// filled from the T&lt;Fyrid&gt;EXP expense table. SqlPara must hold a "Fyrid" entry. That
        /// lookup runs before the try block, so its failure reaches the caller.
        /// </summary>
        public static void DOSPrint(String Path, String PORT, object Data, object SubDataGrid, int NumberOfCopy, string DefaultDrive, List<EAL> SqlPara)
        {
            Vch_id = SelfDataObject.GetFieldValue(Data, "Vch_id", "0").ToString();

            EAL Param = (from ee in SqlPara where ee.ColumnName == "Ref" select ee).FirstOrDefault<EAL>();
            if (Param != null) Ref = Param.ColumnData.ToString();
            else Ref = "0";

            String DBName = (from ee in SqlPara where ee.ColumnName == "Fyrid" select ee).FirstOrDefault<EAL>().ColumnData.ToString();

            try
            {
                List<object> List = new List<object>();
                // Only these voucher ids use expenses. For 23 and 25, the query matches Ref
                // against the data's BillId and selects Amount as stored. For the other ids, the
                // query runs only when Ref is not "0" and multiplies Amount by Eff_a_d.
                if (Vch_id.In("9", "10", "11", "12", "13", "14", "15", "16", "31", "23","25"))
                {
                    eBAL oBal = new eBAL();
                    // Check all Expences are Not ZERO
                    string qry = "";
                    if ((Vch_id.In("23", "25")) || Ref != "0")
                    {
                        // With Fyrid 5, Vch_id 9 and Ref 57, this builds "select (Amount *
                        // Eff_a_d) as Amount,* from T5EXP where Vch_id=9  and Ref=57".
                        if (Ref != "0") qry = "select (Amount * Eff_a_d) as Amount,* from T" + DBName + "EXP where Vch_id=" + Vch_id + "  and Ref=" + Ref;
                        else qry = "select (Amount * Eff_a_d) as Amount,* from T" + DBName + "EXP where Vch_id=" + Vch_id + " and Ref= 0 ";

                        String BillId = "0";
                        if (Vch_id.In("23", "25"))
                        {
                            BillId = SelfDataObject.GetFieldValue(Data, "BillId", 0).ToString();
                            qry = "select * from T" + DBName + "EXP where Vch_id=" + Vch_id + " and Ref=" + BillId;
                        }
                        // Every value put into the query is checked first. Vch_id is already one
                        // of the fixed ids.
                        if (!IsSafeSqlValue(DBName) || !IsSafeSqlValue(Ref) || !IsSafeSqlValue(BillId)) throw new Exception("Invalid query parameter");
                        DataSet oDS = oBal.ExcuteDataSet(null, "query" + qry);
                        List.Clear();
                        if (oDS != null)
                        {
                            // The DataSet becomes a list of objects in a view, so that
                            // SelfDataObject can read each row's fields by name.
                            MyDataService2.DataSetData data = MyDataService2.DataSetData.FromDataSet(oDS);
                            IEnumerable ColltionData = DynamicDataBuilder2.GetDataList(data);

                            ListCollectionView lstView = CollectionViewSource.GetDefaultView(ColltionData) as ListCollectionView;
                            foreach (Object oDO in lstView)
                            {
                                float ExpAmt = 0;
                                float.TryParse(SelfDataObject.GetFieldValue(oDO, "Amount", "0").ToString(), out ExpAmt);
                                // Only rows with a positive Amount are kept, so marker indexes
                                // count only those rows. With amounts 0, 30 and 15, index 0 is the
                                // 30 row and index 1 is the 15 row.
                                if (ExpAmt > 0) List.Add(oDO);
                            }
                        }

                        while (Path.Contains("@@#"))
                        {
                            Path = GetValueFromExp(Path, List);
                        }
                    }
                }

                string xamlCode = Path;
                xamlCode = GenerateTEXT(xamlCode, Data, SubDataGrid);
                                
                File.WriteAllText(DefaultDrive + "\\Concept.txt", xamlCode, Encoding.UTF8);
                if (!IsSafeCommandValue(DefaultDrive) || !IsSafeCommandValue(PORT)) throw new Exception("Invalid printer port or drive");
                for (int copy = 0; copy < Math.Max(1, NumberOfCopy); copy++)
                {
                    Process TypeToPort = Process.Start("cmd", "/C type " + DefaultDrive + "\\Concept.txt >" + PORT);
                    // Each copy but the last is waited for, so the copies reach the port in turn
                    // and a single copy does not hold up the screen.
                    if (copy < NumberOfCopy - 1) TypeToPort.WaitForExit();
                }
            }
            catch (Exception e)
            {
                Microsoft.Windows.Controls.MessageBox.Show(e.Message);
            }
        }

    }
}
