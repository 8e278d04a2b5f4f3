/*
 * Drives Excel through COM interop, using one Application instance shared by every method.
 * GetWorkBook opens a file in it, and the sheet-name methods read names from that workbook's
 * Sheets collection. GetReader returns a worksheet's used range, and GetValueFromReader reads one
 * cell of that range as a string. DisposeExcel ends the sequence: it closes the workbook, quits
 * the shared application and releases both COM objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;
using Range = Microsoft.Office.Interop.Excel.Range;
using System.Reflection;

namespace Concept
{
    public static class ExcelWorkFun
    {
        /// <summary>
        /// Created when the class is first used and held for the life of the process; every
        /// workbook opened here lives in this one Excel instance.
        /// </summary>
        static public Application excelApp = new Application();
        public static Workbook GetWorkBook(string Path)
        {
            var workbook_ = excelApp.Workbooks.Open(Path, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
            return workbook_;
        }
        public static List<string> ExcelConnectionAllSheetName(Workbook workbook_, int SheetNo)
        {
            List<string> retlist = new List<string>();
            int worksheetCount = workbook_.Sheets.Count;
            if (SheetNo == 0)
            {
                // Excel's Sheets collection is 1-based, so the loop runs from 1 to Count
                // inclusive, and a nonzero SheetNo is used directly as that index.
                for (int i = 1; i <= worksheetCount; i++)
                {
                    Worksheet oWSheet = (Worksheet)workbook_.Sheets[i];
                    retlist.Add(oWSheet.Name);
                }
            }
            else
            {
                Worksheet oWSheet = (Worksheet)workbook_.Sheets[SheetNo];
                retlist.Add(oWSheet.Name);
            }
            return retlist;
        }
        public static void DisposeExcel(Workbook workbook_)
        {
            object missingValue = Missing.Value;
            // Close(true, ...) saves changes before closing. Because the application is shared,
            // quitting it affects every workbook opened through this class, so this call belongs
            // after all reading is done.
            workbook_.Close(true, missingValue, missingValue);
            excelApp.Quit();
            releaseObject(excelApp);
            releaseObject(workbook_);
        }
        private static void releaseObject(object obj)
        {
            try
            {
                // ReleaseComObject drops the runtime wrapper's reference to the COM object, and
                // the forced collection in finally runs whether or not that succeeds.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
                obj = null;
            }
            catch (Exception)
            {
                obj = null;
            }
            finally
            {
                GC.Collect();
            }
        }
        /// <summary>
        /// Compares while ignoring case, spaces and quotes, and returns Excel's spelling of the
        /// name: "feelist" matching "Fee List" returns "Fee List".
        /// </summary>
        public static List<string> ExcelConnectionSheetName(Workbook workbook_,string SheetName)
        {
            List<string> retlist = new List<string>();
            int worksheetCount = workbook_.Sheets.Count;
            for (int i = 1; i <= worksheetCount; i++)
            {
                Worksheet oWSheet = (Worksheet)workbook_.Sheets[i];
                var n= oWSheet.Name.ToString().Replace("'", "").Replace(" ", "").Trim().ToLower();
                var n2 = SheetName.Replace(" ", "").Trim().ToLower();
                if (n == n2)
                {
                    retlist.Add(oWSheet.Name);
                    break;
                }
            }
            return retlist;
        }
        public static Range  GetReader(Workbook objCommand,string SheetName)
        {
            // Sheets is indexed by the exact sheet name, so a name from ExcelConnectionSheetName,
            // which returns Excel's own spelling, fits here; an unknown name throws.
            Worksheet oWSheet = (Worksheet)objCommand.Sheets[SheetName]; 
            var DataReader = oWSheet.UsedRange;
            return DataReader;
        }
        public static string GetValueFromReader(Range myreader, int stringValue, int row ,int column)
        {
            try
            {
                // row and column are relative to the top-left cell of the range. An empty cell has
                // a null Value, so ToString throws and the catch returns an empty string. Each #
                // is replaced with @r, as in ExcelFunction.
                object oa = myreader.Cells[row, column].Value.ToString();
                if (oa != DBNull.Value)
                {
                    if (oa.ToString().Contains("#")) return oa.ToString().Replace("#", "@r");
                    else return oa.ToString();
                }
                else return "";
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
