using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using eProjectLib;
using eProjectLib.LIC;
using ExtendSys;
using SL_EAL;
using Telerik.Windows.Zip;
using Xunit;

namespace Concept.Tests
{
    public class ServiceLayerTests
    {
        private static DataSet Standards()
        {
            DataTable Table = new DataTable("Table");
            Table.Columns.Add("StandardId", typeof(int));
            Table.Columns.Add("StandardName", typeof(string));
            Table.Columns.Add("PostDate", typeof(DateTime));
            Table.Rows.Add(8, "Std 8", new DateTime(2026, 6, 1));
            Table.Rows.Add(9, null, new DateTime(2026, 6, 2));
            DataSet Ds = new DataSet();
            Ds.Tables.Add(Table);
            return Ds;
        }

        /// <summary>
        /// The licence file is written where ResourceLIC puts it (Windows' system folder; a file
        /// of that name in the working folder elsewhere); whatever the test finds there is put
        /// back. Writing and reading a client touch nothing else of the licence store.
        /// </summary>
        [Fact]
        public void LicenceStoreReadsBackAClient()
        {
            byte[] Found = File.Exists(ResourceLIC.FullPath) ? File.ReadAllBytes(ResourceLIC.FullPath) : null;
            try
            {
                Client Demo = new Client { ClientCode = "$$$", MB = "Demo Expired", AnsKey = "0", Counter = 3, IntDate = new DateTime(2026, 12, 1) };
                Assert.True(new QNA().ModifyClient(Demo));
                Assert.DoesNotContain(Demo.MB, File.ReadAllText(ResourceLIC.FullPath));

                Client Read = new QNA().GetClient();
                Assert.Equal(new object[] { "$$$", "Demo Expired", "0", 3, Demo.IntDate }, new object[] { Read.ClientCode, Read.MB, Read.AnsKey, Read.Counter, Read.IntDate });
            }
            finally
            {
                if (Found == null)
                    File.Delete(ResourceLIC.FullPath);
                else
                    File.WriteAllBytes(ResourceLIC.FullPath, Found);
            }
        }

        /// <summary>
        /// ImportExport.Export reads its table through TalmeRix.Receiver.ADO, which needs the WPF
        /// application; the file it writes is made here the way Export makes it.
        /// </summary>
        [Fact]
        public void ImportGivesBackTheRowsOfAnExportedTable()
        {
            string Folder = Path.Combine(Path.GetTempPath(), "concept-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            try
            {
                MemoryStream Zipped = new MemoryStream();
                StreamWriter Writer = new StreamWriter(new ZipOutputStream(Zipped, ZipCompression.Default));
                Writer.Write(Standards().GetXml());
                Writer.Flush();
                using (FileStream File = System.IO.File.Open(Path.Combine(Folder, "StandardMaster.xml"), FileMode.Create))
                    new DataContractSerializer(typeof(ImEx)).WriteObject(File, new ImEx { TableName = "StandardMaster", DataX = Convert.ToBase64String(Zipped.ToArray()) });

                ImEx Table = new ImportExport().Import(Folder).Single();
                Assert.Equal("StandardMaster", Table.TableName);
                Assert.Equal(2, Table.ObjE.Count);
                Assert.Equal("8", Table.ObjE[0].GetFieldValue("StandardId"));
                Assert.Equal("Std 8", Table.ObjE[0].GetFieldValue("StandardName"));
                // Each column whose name holds "id" gets an empty int companion "Tesez" + its name.
                Assert.Equal(new[] { "StandardId:String", "StandardName:String", "PostDate:String", "TesezStandardId:Int32" },
                    ((MyDataObject)Table.ObjE[0]).GetProperties().Cast<PropertyDescriptor>().Select(p => p.Name + ":" + p.PropertyType.Name));
                Assert.Null(Table.ObjE[0].GetFieldValue("TesezStandardId"));
            }
            finally
            {
                Directory.Delete(Folder, true);
            }
        }
    }
}
