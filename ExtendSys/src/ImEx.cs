/*
 * Exports a query's result to one file per table and imports a folder of such files back into
 * object lists. Export runs the query, writes the result text through a zip stream, stores the
 * zipped bytes as base64 in an ImEx record and saves that record with DataContractSerializer.
 * Import reverses each step for every file: it deserializes the record, unzips and decodes the
 * payload, parses it as XML into a DataSet and hands it to DynamicDataBuilder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SL_EAL;
using TalmeRix;

using System.Xml;
using System.Data;
using System.Runtime.Serialization;
using System.IO;
using Telerik.Windows.Zip;

using TalmeRix.Receiver;
namespace ExtendSys
{

      public  class ImEx
        {
          /// <summary>
          /// TableName also gives the exported file its name: FilePath + "/" + TableName + ".xml".
          /// </summary>
          public string TableName { get; set; }

          /// <summary>
          /// On export this holds base64 of the zipped result text; after import it holds the
          /// unzipped text.
          /// </summary>
          public string DataX { get; set; }
          public int OrderNo { get; set; }
          public List<object> ObjE { get; set; }
        }
        public class ImportExport
        {
            public bool Export(string TableName, string FilePath, string Query)
            {
                // The empty list is passed on to ExecuteDataSetXML as its first argument.
                List<EAL> ObjE1 = new List<EAL>();

                return Export(TableName, FilePath, Query ,ObjE1);
                
            }
            public bool Export(string TableName, string FilePath, string Query, List<EAL> ObjE)
            {
                // Any exception from the query, the zip or the file is caught, and the method
                // returns false instead of throwing.
                try
                {
                    TalmeRix.Receiver.ADO ado = new TalmeRix.Receiver.ADO();
                    TalmeRix.Receiver.WorkCompleted work = ado.ExecuteDataSetXML(ObjE, Query, TalmeRix.QueryFormat.User);

                    ImEx ImExObj = new ImEx();
                    ImExObj.TableName = TableName;

                    MemoryStream mss = new MemoryStream();
                    ZipCompression ccc = ZipCompression.Default;
                    ZipOutputStream zipStream = new ZipOutputStream(mss, ccc);
                    StreamWriter w = new StreamWriter(zipStream);
                   
                    w.Write(System.Convert.ToString(work.Result));
                    // Closing the writer closes the zip stream with it, so all compressed bytes
                    // reach mss before ToArray; ToArray still works on a closed MemoryStream.
                    w.Close();

                    ImExObj.DataX = Convert.ToBase64String(mss.ToArray());

                    // FileMode.Create replaces an existing file of the same name.
                    using (System.IO.FileStream writer1 = System.IO.File.Open(FilePath + "/" + TableName + ".xml", System.IO.FileMode.Create))
                    {
                        DataContractSerializer d = new DataContractSerializer(typeof(ImEx));
                        d.WriteObject(writer1, ImExObj);
                        writer1.Close();
                    }

                 
                    return true;
                }
                catch (Exception ex)
                {
                    return false;
                }
            }
            /// <summary>
            /// Import has no catch, so an unreadable or malformed file throws and ends the whole
            /// import.
            /// </summary>
            public List<ImEx> Import(string FilePath)
            {
                List<ImEx> imexs = new List<ImEx>();
             

                // A missing folder gives an empty list.
                if (System.IO.Directory.Exists(FilePath))
                {
                    // Every file in the folder is read, whatever its extension.
                    string[] fileEntries = System.IO.Directory.GetFiles(FilePath);
                    for (int i = 0; i < fileEntries.Length; i++)
                    {
                        string s = fileEntries[i];
                        ImEx ImExObj = new ImEx();

                        using (System.IO.FileStream writer1 = System.IO.File.OpenRead(s))
                        {
                            DataContractSerializer d = new DataContractSerializer(typeof(ImEx));
                            ImExObj = (ImEx)d.ReadObject(writer1);
                            writer1.Close();

                            MemoryStream ms = new MemoryStream(Convert.FromBase64String(ImExObj.DataX));

                            ZipInputStream fsInput = new ZipInputStream(ms);
                            StreamReader str = new StreamReader(fsInput, Encoding.UTF8);
                            // Sets the memory stream back to its start before the zip payload is
                            // read.
                            fsInput.BaseStream.Position = 0;
                            ImExObj.DataX = str.ReadToEnd();
                            str.Dispose();

                            StringReader sr = null;
                            DataSet act = new DataSet();
                            sr = new StringReader(ImExObj.DataX);

                            XmlTextReader xr = new XmlTextReader(sr);
                            // With no resolver and DTDs ignored, the XML is parsed without loading
                            // external entities.
                            xr.XmlResolver = null;
                            xr.DtdProcessing = DtdProcessing.Ignore;
                            act.ReadXml(xr);
                            List<DataColumn> dcInt = new List<DataColumn>();
                            DataSet tb = act;

                            if (tb.Tables.Count > 0)
                            {
                                for (int i1 = 0; i1 < tb.Tables[0].Columns.Count; i1++)
                                {
                                    DataColumn datacolumn = tb.Tables[0].Columns[i1];

                                    // The match is case-insensitive and on a substring.
                                    // "CustomerId" and "Width" both contain "id", so they gain int
                                    // columns "TesezCustomerId" and "TesezWidth". "InvType"
                                    // matches only by full name.
                                    if (datacolumn.ColumnName.ToString().ToLower().Contains("id") || datacolumn.ColumnName.ToString().ToLower() == "invtype")
                                        dcInt.Add(new DataColumn("Tesez" + datacolumn.ColumnName, typeof(int)));

                                }
                                // The new columns go only on the first table and get no values
                                // here.
                                tb.Tables[0].Columns.AddRange(dcInt.ToArray());


                            }
                            var im = DataSetData.FromDataSet(tb);

                            IEnumerable en = DynamicDataBuilder.GetDataList(im);
                            if (en != null)
                            {
                                var Objecttypel = from o in en.Cast<object>() select o;
                                ImExObj.ObjE = Objecttypel.ToList();
                            }
                            else
                            {
                                // A file whose data list comes back null is skipped and is not
                                // added to the result.
                                continue;
                            }

                        }
                        imexs.Add(ImExObj);
                    }
                }


                return imexs;
            }
        }
   

}
