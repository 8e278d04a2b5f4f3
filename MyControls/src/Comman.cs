/*
 * Static helpers for report screens: they pack report parameters into a keyed list of encrypted
 * values, check and collect field values read from arbitrary objects, and build CSV text. The CSV
 * text comes from one of three places: a marker-based template filled from a ListCollectionView, a
 * TalmeRix data grid's bound columns, or the public properties of any sequence. Every text cell
 * goes through FormatCSVField before it is joined with commas. The two public export methods then
 * ask the user for a target through a Windows Forms SaveFileDialog and write the finished text
 * only if the dialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Data;
using SL_EAL;
using System.Windows.Controls;
using System.Collections;
using System.Windows;
using TalmeRix;
using eProjectLib;
using System.IO;
using Telerik.Windows.Controls;

namespace MyControls
{
    public static class Comman
    {
        #region For Carry Report Parameters
        /// <summary>
        /// Builds six EAL entries in a fixed order: OP, ColumnList, rptHeader, SQLPara, Extra and
        /// Query. Each value is passed through Encrypting.EncryptObject, so whatever reads this
        /// list must look the entries up by those exact keys and decrypt each one.
        /// </summary>
        public static List<EAL> ZipingReportPara(List<EAL> ReportSetup, List<EAL> OperationPara, List<EAL> SqlQueryPara, string Query, QueryFormat format, List<EAL> ExtraPara, List<REAL> _ColumnList)
        {
            List<EAL> ZipedData = new List<EAL>();
            ZipedData.Add(new EAL("OP", Encrypting.EncryptObject(OperationPara)));
            ZipedData.Add(new EAL("ColumnList", Encrypting.EncryptObject(_ColumnList)));
            ZipedData.Add(new EAL("rptHeader", Encrypting.EncryptObject(ReportSetup)));
            ZipedData.Add(new EAL("SQLPara", Encrypting.EncryptObject(SqlQueryPara)));
            ZipedData.Add(new EAL("Extra", Encrypting.EncryptObject(ExtraPara)));
            ZipedData.Add(new EAL("Query", Encrypting.EncryptObject(Query)));
            return ZipedData;
        }
        #endregion
        /// <summary>
        /// Reads the application-wide resource named "webpath" and returns its string form, or an
        /// empty string when the resource dictionary has no such key.
        /// </summary>
        public static string WebPath
        {
            get
            {
                if (Application.Current.Resources.Contains("webpath"))
                    return Application.Current.Resources["webpath"].ToString();
                else
                    return "";
            }
        }
        /// <summary>
        /// Stops at the first named column whose value fails HasValue and returns false. It returns
        /// true when every column has a value, which includes the case where no column names are
        /// passed.
        /// </summary>
        public static bool CheckAllColumnHasValue(object ObjD, params string[] ColumnNames)
        {
            bool blnResult = true;
            foreach (string ColumnName in ColumnNames)
            {
                if (ObjD.GetFieldValue(ColumnName).HasValue() == false)
                    return false;
            }
            return blnResult;
        }

        /// <summary>
        /// A null object or a null name array gives null rather than an empty list. Otherwise the
        /// result holds one EAL per named field that has a value, in the order of ColumnNames, and
        /// fields without a value are left out.
        /// </summary>
        public static List<EAL> ConvetDataObjectToEntity(object Obj, params string[] ColumnNames)
        {
            List<EAL> LstEntitis = new List<EAL>();
            if (ColumnNames == null || Obj == null)
            {
                return null;
            }
            else
            {
                foreach (string ColumnName in ColumnNames)
                {
                    object ObjValue = Obj.GetFieldValue(ColumnName);
                    if (ObjValue.HasValue())
                    {
                        LstEntitis.Add(new EAL(ColumnName, ObjValue.ToString()));
                    }
                }
                return LstEntitis;
            }
        }

        /// <summary>
        /// Wraps the text in double quotes, doubles any embedded quote and strips CR and LF, so a
        /// cell never breaks a CSV row. For example, He said "hi" becomes "He said ""hi""".
        /// </summary>
        private static string FormatCSVField(string data)
        {
            return string.Format("\"{0}\"", data.Replace("\"", "\"\"").Replace("\n", "").Replace("\r", ""));
        }

        /// <summary>
        /// The template holds two markers of the form @#number$#. The first gives the first row
        /// number and the second gives the last, and the text between them is the row template. For
        /// example, "AB@#5$#,X,#Vch_no#@#9$#END" yields rows numbered 5 through 9, each built as
        /// "5,X,&lt;Vch_no&gt;". The first row uses list item 0, and all the rows are put back in
        /// place of the template, giving "AB5,X,...\r6,X,...END".
        /// </summary>
        public static void ExportVatReportsToCSV(string DataFile, ListCollectionView Lst)
        {
            string strDataFile = DataFile;
            int intTotalCharCount = strDataFile.Length;
            int intReportNameStartIndex = strDataFile.IndexOf("@#");
            int intRepoetNameEndIndex = strDataFile.IndexOf("$#");
            string strReportStartMarker = strDataFile.Substring(0, intReportNameStartIndex);
            string strReportNameStartIndex = strDataFile.Substring(intReportNameStartIndex + 2, intRepoetNameEndIndex - 2 - intReportNameStartIndex);
            // Removes the first marker together with its trailing comma, so the next IndexOf calls
            // find the second marker.
            strDataFile = strDataFile.Replace("@#" + strReportNameStartIndex + "$#,", "");
            int intHeaderStartIndex = strDataFile.IndexOf("@#");
            int intHeaderEndIndex = strDataFile.IndexOf("$#");
            string strHeaderEndIndex = strDataFile.Substring(intHeaderStartIndex + 2, intHeaderEndIndex - 2 - intHeaderStartIndex);
            // Reuses the first marker's end index on the already-shortened string. In the example
            // above, the old index 5 minus 3 is 2, which is where "X,#Vch_no#" now starts, and the
            // length 12 - 5 + 3 = 10 covers the template exactly.
            string strHeaderContent = strDataFile.Substring(intRepoetNameEndIndex - 3, intHeaderStartIndex - intRepoetNameEndIndex + 3);
            string strFooterContent = strDataFile.Substring(intHeaderEndIndex + 2);
            strDataFile = strDataFile.Replace("@#" + strHeaderEndIndex + "$#", "");
            // Both row numbers come from the marker text through ToInt. The row count is last -
            // first + 1, whatever the list holds.
            int intRecordStartIndex = SL_EAL.Extensions.ToInt(strReportNameStartIndex);
            int intRecordEndIndex = SL_EAL.Extensions.ToInt(strHeaderEndIndex);
            object FirstRec = null;
            string StrRSum = "";
            for (int j = intRecordStartIndex; j <= intRecordEndIndex; j++)
            {
                string StrR = strHeaderContent;
                StrR = j + "," + StrR;
                // Row j takes list item j - start. Rows past the end of the list keep their number
                // prefix, but every placeholder in them is cleared.
                if (Lst.Count > j - intRecordStartIndex)
                {
                    // Records that at least one row was matched to a list item. This decides
                    // whether the total placeholders are filled in below.
                    FirstRec = Lst.GetItemAt(0);
                    object CurdData = Lst.GetItemAt(j - intRecordStartIndex);
                    StrR = StrR.Replace("#Vch_no#", CurdData.GetFieldValue("Vch_no", "").ToString());
                    StrR = StrR.Replace("#BVch_no#", CurdData.GetFieldValue("BVch_no", "").ToString());
                    StrR = StrR.Replace("#Vch_date#", CurdData.GetFieldValue("Vch_date", "").ToString());
                    StrR = StrR.Replace("#Docno#", CurdData.GetFieldValue("Docno", "").ToString());
                    StrR = StrR.Replace("#Docdate#", CurdData.GetFieldValue("Docdate", "").ToString());
                    StrR = StrR.Replace("#AccountName#", CurdData.GetFieldValue("AccountName", "").ToString());
                    StrR = StrR.Replace("#TINNO#", CurdData.GetFieldValue("TINNO", "").ToString());
                    StrR = StrR.Replace("#CSTNO#", CurdData.GetFieldValue("CSTNO", "").ToString());
                    StrR = StrR.Replace("#HsnCode#", CurdData.GetFieldValue("HsnCode", "").ToString());
                    StrR = StrR.Replace("#ProductsAmount#", CurdData.GetFieldValue("ProductsAmount", "").ToString());
                    StrR = StrR.Replace("#ProductName#", CurdData.GetFieldValue("ProductName", "").ToString());
                    StrR = StrR.Replace("#TAX#", CurdData.GetFieldValue("TAX", "").ToString());
                    StrR = StrR.Replace("#ATAX#", CurdData.GetFieldValue("ATAX", "").ToString());
                    StrR = StrR.Replace("#TotalAmount#", CurdData.GetFieldValue("TotalAmount", "").ToString());
                    // Quantity placeholders fall back to "0" when the field is missing, whereas
                    // the text fields fall back to an empty string.
                    StrR = StrR.Replace("#In_qty#", CurdData.GetFieldValue("In_qty", "0").ToString());
                    StrR = StrR.Replace("#Op_qty#", CurdData.GetFieldValue("Op_qty", "0").ToString());
                    StrR = StrR.Replace("#Out_qty#", CurdData.GetFieldValue("Out_qty", "0").ToString());
                    StrR = StrR.Replace("#Cl_qty#", CurdData.GetFieldValue("Cl_qty", "0").ToString());
                    StrR = StrR.Replace("#Ap_qty#", CurdData.GetFieldValue("Ap_qty", "0").ToString());
                    StrR = StrR.Replace("#state_name#", CurdData.GetFieldValue("state_name", "").ToString());
                    StrR = StrR.Replace("#HsnCode#", CurdData.GetFieldValue("HsnCode", "").ToString());
                    StrR = StrR.Replace("#FORMNAME#", CurdData.GetFieldValue("FormName", "").ToString());
                    StrR = StrR.Replace("#ItemName#", CurdData.GetFieldValue("ItemName", "").ToString());
                    StrR = StrR.Replace("#OpQty#", CurdData.GetFieldValue("OpQty", "0").ToString());
                    StrR = StrR.Replace("#InQty#", CurdData.GetFieldValue("InQty", "0").ToString());
                    StrR = StrR.Replace("#OutQty#", CurdData.GetFieldValue("OutQty", "0").ToString());
                    StrR = StrR.Replace("#ClQty#", CurdData.GetFieldValue("ClQty", "0").ToString());
                    StrR = StrR.Replace("#Amount#", CurdData.GetFieldValue("Amount", "0").ToString());
                }
                else
                {
                    StrR = StrR.Replace("#BVch_no#", "");
                    StrR = StrR.Replace("#Vch_no#", "");
                    StrR = StrR.Replace("#Vch_date#", "");
                    StrR = StrR.Replace("#Docno#", "");
                    StrR = StrR.Replace("#Docdate#", "");
                    StrR = StrR.Replace("#AccountName#", "");
                    StrR = StrR.Replace("#ProductName#", "");
                    StrR = StrR.Replace("#TINNO#", "");
                    StrR = StrR.Replace("#CSTNO#", "");
                    StrR = StrR.Replace("#HsnCode#", "");
                    StrR = StrR.Replace("#ProductsAmount#", "");
                    StrR = StrR.Replace("#TAX#", "");
                    StrR = StrR.Replace("#ATAX#", "");
                    StrR = StrR.Replace("#TotalAmount#", "");
                    StrR = StrR.Replace("#Op_qty#", "");
                    StrR = StrR.Replace("#In_qty#", "");
                    StrR = StrR.Replace("#Out_qty#", "");
                    StrR = StrR.Replace("#Cl_qty#", "");
                    StrR = StrR.Replace("#Ap_qty#", "");
                    StrR = StrR.Replace("#state_name#", "");
                    StrR = StrR.Replace("#HsnCode#", "");
                    StrR = StrR.Replace("#FORMNAME#", "");
                    StrR = StrR.Replace("#ItemName#", "");
                    StrR = StrR.Replace("#OpQty#", "");
                    StrR = StrR.Replace("#InQty#", "");
                    StrR = StrR.Replace("#OutQty#", "");
                    StrR = StrR.Replace("#ClQty#", "");
                    StrR = StrR.Replace("#Amount#", "");
                }
                // Rows are separated by a lone CR. The Remove call after the loop drops the
                // trailing separator.
                StrRSum = StrRSum + StrR + "\r";
            }
            StrRSum = StrRSum.Remove(StrRSum.Length - 1);
            if (FirstRec != null)
            {
                // Totals are summed over the whole list, not only the rows that were printed. Each
                // total uses the format "##.#0", which always shows two decimals, so 1234.5 gives
                // "1234.50".
                IList<object> Col = TalmeRix.Comman.ConvertItemsSource(Lst);
                if (strDataFile.Contains("#`ProductsAmount#"))
                    strDataFile = strDataFile.Replace("#`ProductsAmount#", Col.Sum(f => TalmeRix.Comman.ToFloat(f.GetFieldValue("ProductsAmount", 0))).ToString("##.#0"));
                if (strDataFile.Contains("#`TAX#"))
                    strDataFile = strDataFile.Replace("#`TAX#", Col.Sum(f => TalmeRix.Comman.ToFloat(f.GetFieldValue("TAX", 0))).ToString("##.#0"));
                if (strDataFile.Contains("#`ATAX#"))
                    strDataFile = strDataFile.Replace("#`ATAX#", Col.Sum(f => TalmeRix.Comman.ToFloat(f.GetFieldValue("ATAX", 0))).ToString("##.#0"));
                if (strDataFile.Contains("#`TotalAmount#"))
                    strDataFile = strDataFile.Replace("#`TotalAmount#", Col.Sum(f => TalmeRix.Comman.ToFloat(f.GetFieldValue("TotalAmount", 0))).ToString("##.#0"));
            }
            // Replaces the template text with the generated rows. This works because the template
            // still appears verbatim in the file once both markers are gone.
            strDataFile = strDataFile.Replace(strHeaderContent, StrRSum);
            var dlg = new System.Windows.Forms.SaveFileDialog
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*",
                FilterIndex = 1
            };
            // If the user cancels the dialog, nothing is written and the built text is discarded.
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                using (Stream sFile = dlg.OpenFile())
                {
                    using (StreamWriter tw = new StreamWriter(sFile))
                    {
                        tw.Write(strDataFile);
                        tw.Close();
                    }
                    sFile.Close();
                }
            }
        }
        /// <summary>
        /// Writes a header row from the headers of the bound columns only. Each item's cell is read
        /// by reflection, using the column binding's Path as a property name on the item's runtime
        /// type. An item with no source gives an empty string.
        /// </summary>
        private static string ExportDataGrid(bool withHeaders, TalmeRix.DataGrid grid)
        {
            string data;
            if (grid.ItemsSource == null) return "";

            var headers = new List<string>();

            grid.Columns.ToList().ForEach(col =>
            { if (col is DataGridBoundColumn) { headers.Add(FormatCSVField(col.Header.ToString())); } });
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(String.Join(",", headers.ToArray())).Append("\r\n");
            foreach (object o in grid.ItemsSource)
            {
                List<string> values = new List<string>();
                foreach (DataGridColumn col in grid.Columns)
                {
                    if (col is DataGridBoundColumn)
                    {
                        var binding = (col as DataGridBoundColumn).Binding as System.Windows.Data.Binding;
                        // Only a property name on the item itself resolves here. A column whose
                        // path matches no property adds no cell for that item.
                        var path = binding != null && binding.Path != null ? binding.Path.Path : "";
                        System.Reflection.PropertyInfo property = o.GetType().GetProperty(path ?? "");
                        if (property != null)
                        {
                            try
                            {
                                // A null property value becomes an empty quoted cell. A getter
                                // that throws yields the text -E- instead of aborting the export.
                                if (property.GetValue(o, null) == null)
                                    values.Add(FormatCSVField(""));
                                else
                                    values.Add(FormatCSVField(property.GetValue(o, null).ToString()));
                            }
                            catch (Exception)
                            {
                                values.Add(FormatCSVField("-E-"));
                            }
                        }
                    }
                }

                stringBuilder.Append(String.Join(",", values.ToArray())).Append("\r\n");
            }
            data = stringBuilder.ToString();
            return data;
        }
        private static object excel = null;

        /// <summary>
        /// Despite the method's name, the output is comma-separated text from ExportFromSource,
        /// saved wherever the user picks in the dialog.
        /// </summary>
        public static void ExportToExcel(IEnumerable source, params string[] SkipColumn)
        {
            string Alldata = ExportFromSource(source, SkipColumn);
            var dlg = new System.Windows.Forms.SaveFileDialog
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*",
                FilterIndex = 1
            };

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                using (Stream sFile = dlg.OpenFile())
                {
                    using (StreamWriter tw = new StreamWriter(sFile))
                    {
                        tw.Write(Alldata);
                        tw.Close();
                    }
                    sFile.Close();
                }
            }
        }
        /// <summary>
        /// The column set is taken once from the first item's public properties, and every later
        /// item is read by those same names through GetFieldValue. A null source gives an empty
        /// string, and an empty source gives no header row at all.
        /// </summary>
        private static string ExportFromSource(IEnumerable source, params string[] SkipColumn)
        {
            StringBuilder stringBuilder = new StringBuilder();
            if (source == null) return "";

            List<string> headers = new List<string>();
            List<string> headerPropertyNames = new List<string>();
            bool blnFirst = true;
            foreach (object o in source)
            {
                List<string> values = new List<string>();
                if (blnFirst)
                {
                    blnFirst = false;
                    System.Reflection.PropertyInfo[] Propertys = o.GetType().GetProperties();
                    for (int i = 0; i < Propertys.Length; i++)
                    {
                        bool blnSkip = false;
                        // The skip names are compared with property names case-insensitively,
                        // through ToLower on both sides. So "Id" also skips a property named ID.
                        foreach (string Skip in SkipColumn)
                        {
                            if (Skip.ToLower() == Propertys[i].Name.ToLower())
                            {
                                blnSkip = true;
                                break;
                            }
                        }
                        if (!blnSkip)
                        {
                            headers.Add(FormatCSVField(Propertys[i].Name.ToString()));
                            headerPropertyNames.Add(Propertys[i].Name.ToString());
                        }
                    }
                    stringBuilder.Append(String.Join(",", headers.ToArray())).Append("\r\n");
                }
                object objData = o;
                foreach (string HPName in headerPropertyNames)
                {
                    // A null item after the first adds no cells and produces an empty line. A null
                    // field value becomes a single space cell, left unquoted.
                    if (objData != null)
                    {
                        object propertyValue = objData.GetFieldValue(HPName);
                        if (propertyValue != null)
                        {
                            propertyValue = FormatCSVField(propertyValue.ToString());
                            values.Add(propertyValue.ToString());
                        }
                        else
                            values.Add(" ");
                    }
                }
                stringBuilder.Append(String.Join(",", values.ToArray())).Append("\r\n");
            }
            return stringBuilder.ToString();
        }
    }
}
