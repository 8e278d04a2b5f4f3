/*
 * Reads Excel workbooks through the Jet OLE DB provider, building a fresh connection string from
 * the file path on each call. ExcelConnection and GetReader open a connection and read a worksheet
 * as rows. The two sheet-name methods query the provider's table schema to list or look up
 * worksheet names. GetValueFromReader turns one column of the reader's current row into a string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace Concept
{
    public static class ExcelFunction
    {
        /// <summary>
        /// The connection is opened here and stays open after return. It is reachable only through
        /// the returned command's Connection, so the caller owns closing it. The sheet is wrapped
        /// as [Sheet$], the provider's form for a whole worksheet.
        /// </summary>
        public static OleDbCommand ExcelConnection(string FileName, string Sheet)
        {
            string conStr;
            conStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + FileName.ToString() + ";Extended Properties=Excel 8.0;";
            OleDbConnection objConnection = new OleDbConnection(conStr);
            objConnection.Open();
            OleDbCommand objCommand = new OleDbCommand("SELECT * FROM [" + Sheet + "$]", objConnection);
            return objCommand;
        }
        public static List<string> ExcelConnectionAllSheetName(string FileName, int SheetNo)
        {
            List<string> retlist = new List<string>();
            string conStr;
            conStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + FileName.ToString() + ";Extended Properties=Excel 8.0;";
            DataTable dtSheet;
            using (OleDbConnection objConnection = new OleDbConnection(conStr))
            {
                objConnection.Open();
                dtSheet = objConnection.GetOleDbSchemaTable(
                  OleDbSchemaGuid.Tables, null);
            }
            // An empty schema table throws, so callers get either an exception or at least one
            // name.
            if (dtSheet == null || dtSheet.Rows.Count < 1)
            {
                throw new Exception("Error: Could not determine the name of the first worksheet.");
            }
            // SheetNo 0 returns every name in schema order. Any other value is a 1-based index, so
            // 2 returns the second row's name; an index past the row count throws from the Rows
            // indexer.
            if (SheetNo == 0)
            {
                foreach (DataRow r in dtSheet.Rows)
                {
                    retlist.Add(r["TABLE_NAME"].ToString());
                }
            }
            else
            {
                retlist.Add(dtSheet.Rows[SheetNo - 1]["TABLE_NAME"].ToString());
            }
            return retlist;
        }
        public static List<string> ExcelConnectionSheetName(string FileName, string SheetName)
        {
            List<string> retlist = new List<string>();
            string conStr;
            conStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + FileName.ToString() + ";Extended Properties=Excel 8.0;";
            DataTable dtSheet;
            using (OleDbConnection objConnection = new OleDbConnection(conStr))
            {
                objConnection.Open();
                dtSheet = objConnection.GetOleDbSchemaTable(
                  OleDbSchemaGuid.Tables, null);
            }
            if (dtSheet == null || dtSheet.Rows.Count < 1)
            {
                throw new Exception("Error: Could not determine the name of the first worksheet.");
            }
            // The schema name has quotes stripped, and both sides have spaces removed and are
            // lower-cased, with $ appended to the input. So "Fee List" becomes "feelist$" and
            // matches a schema name of 'Fee List$'. The unmodified schema name is returned, quotes
            // included. The list holds at most one entry and is empty when nothing matches.
            foreach (DataRow r in dtSheet.Rows)
            {
                string sn = r["TABLE_NAME"].ToString().Replace("'", "");
                string sn2 = SheetName.Replace(" ", "").Trim().ToLower() + "$";
                if (sn.Replace(" ", "").Trim().ToLower() == sn2)
                {
                    retlist.Add(r["TABLE_NAME"].ToString());
                    break;
                }
            }
            return retlist;
        }
        public static string GetValueFromReader(OleDbDataReader myreader, int stringValue)
        {
            try
            {
                // DBNull and any failure reading the column, such as an index out of range, both
                // yield an empty string. Each # becomes @r, so "A#1" returns "A@r1".
                var oa = myreader[stringValue];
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
        public static OleDbDataReader GetReader(string Path, string SheetName)
        {
            OleDbCommand objCommand = new OleDbCommand();
            objCommand = ExcelConnection(Path, SheetName);
            // ExecuteReader is called without CommandBehavior options, so the open connection
            // outlives the reader and has to be closed separately.
            OleDbDataReader DataReader = objCommand.ExecuteReader();
            return DataReader;
        }
    }
}
