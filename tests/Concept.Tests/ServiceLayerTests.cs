using System;
using System.Collections.Generic;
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
        /// The licence file is written where the licence code puts it; without Windows' system
        /// folder that is a file of that name in the working folder.
        /// </summary>
        [Fact]
        public void LicenceStoreReadsBackADemoClientAndRefusesADamagedFile()
        {
            try
            {
                Client Demo = new Client { ClientCode = "$$$", MB = "Demo Expired", AnsKey = "0", IsValidate = false, Counter = 3, IntDate = new DateTime(2026, 12, 1) };
                Assert.True(new QNA().ModifyClient(Demo));
                Assert.DoesNotContain(Demo.MB, File.ReadAllText(ResourceLIC.FullPath));

                Client Read = new QNA().GetClient();
                Assert.Equal(Demo.ClientCode, Read.ClientCode);
                Assert.Equal(Demo.MB, Read.MB);
                Assert.Equal(Demo.Counter, Read.Counter);
                Assert.Equal(Demo.IntDate, Read.IntDate);
                Assert.True(Read.IsDemo);

                File.WriteAllText(ResourceLIC.FullPath, "not a licence");
                Client Damaged = null;
                try { Damaged = new QNA().GetClient(); } catch (Exception) { }
                Assert.Null(Damaged);
            }
            finally
            {
                File.Delete(ResourceLIC.FullPath);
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
                Assert.Null(Table.ObjE[0].GetFieldValue("TesezStandardId"));
            }
            finally
            {
                Directory.Delete(Folder, true);
            }
        }
    }
}
