/*
 * Runs queries either through a remote data-centre web service or through a local business-layer
 * object, and wraps each outcome in a WorkCompleted. The constructor picks the route once. When
 * ObjB is null, every Execute method encrypts the parameter list and query and calls the service;
 * otherwise it hands them to ObjB directly. Each Execute method first rewrites the query when a
 * format is given. It then turns any output containing an error or warning marker into an
 * exception prefixed "#valid# - ". Dataset replies from the service pass through ToDataSet before
 * being shaped for binding or XML.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MyDataService = SL_EAL;
using eProjectLib;
using System.Linq;
using System.Xml;
using Telerik.Windows.Zip;
using System.Data;
using TalmeRix.Receiver.localhostservices;
using System.Windows.Data;
using System.Collections;
namespace TalmeRix.Receiver
{
    public class ADO
    {
        /// <summary>
        /// Guards Dispose(bool) so its body runs at most once per instance.
        /// </summary>
        private bool _disposed = false;
        /// <summary>
        /// Local business-layer object. Whether it is null alone selects the route: when it is
        /// non-null, every Execute method bypasses the web service.
        /// </summary>
        private eDF_BAL.eBAL ObjB;
        /// <summary>
        /// Web-service proxy, set only by the parameterless constructor in online mode. The Execute
        /// methods use it only when ObjB is null.
        /// </summary>
        private localhostservices.eService Sr = null;
        /// <summary>
        /// Reads the online flag once at construction, so changing Resource.IsOnlineServer later
        /// does not move an existing instance between service and local access.
        /// </summary>
        public ADO()
        {
            if (Resource.IsOnlineServer)
            {
                Sr = new eService();
                // The service address comes from application resources; when the key is absent,
                // FullDataCenter gives an empty string.
                Sr.Url = Resource.FullDataCenter;
            }
            else
            {
                ObjB = new eDF_BAL.eBAL();
            }
        }
        /// <summary>
        /// Always takes the local route with the given connection string, whatever the online flag
        /// says, and leaves Sr null.
        /// </summary>
        public ADO(string CS)
        {
            ObjB = new eDF_BAL.eBAL(CS);
        }
        /// <summary>
        /// Returns the command's output text as Result, with any "#saved#" marker removed and the
        /// rest trimmed; an output of "#saved# 12" gives Result "12".
        /// </summary>
        public WorkCompleted ExecuteNonQuery(List<SL_EAL.EAL> ObjE, string Query, QueryFormat Format)
        {
            // QueryFormat.None leaves the query untouched; any other value has Comman.SetQuery
            // rewrite it before either route sees it.
            if (Format != QueryFormat.None)
                Query = Comman.SetQuery(Query, Format);
            WorkCompleted ObjW = new WorkCompleted();
            string Output = "";
            try
            {
                if (ObjB == null)
                {
                    // A null list is replaced with an empty one, so the service always receives an
                    // encrypted list.
                    if (ObjE == null)
                        ObjE = new List<SL_EAL.EAL>();
                    Output = Sr.GetOutPutResultInt(Encrypting.EncryptObject(ObjE), Encrypting.EncryptObject(Query), Resource.ServerPassword, Encrypting.EncryptObject("<SERVICE_ACCESS_KEY>"));
                }
                else
                    Output = ObjB.SavePageData(ObjE, Query);
            }
            catch (Exception ex)
            {
                // Exceptions from either route are folded into the same marker text, so the check
                // below treats transport failures and server-reported errors alike.
                Output = "#error#" + ex.Message;
            }
            // The text is lower-cased before matching, so "#ERROR#" or "#Warning#" anywhere also
            // counts. The filled WorkCompleted is dropped because the method throws instead of
            // returning it.
            if (Output.ToString().ToLower().Contains("#error#") || Output.ToString().ToLower().Contains("#warning#"))
            {
                ObjW.Result = -1;
                ObjW.ErrorMessage = Output;
                ObjW.HasError = true;
                throw new Exception("#valid# - " + Output);
            }
            ObjW.HasError = false;
            ObjW.Result = Output.Replace("#saved#", "").Trim();
            return ObjW;
        }
        /// <summary>
        /// Same flow as ExecuteNonQuery but for a single value. A null from either route becomes an
        /// empty string, so success returns "" rather than null.
        /// </summary>
        public WorkCompleted ExecuteScalar(List<SL_EAL.EAL> ObjE, string Query, QueryFormat Format)
        {
            if (Format != QueryFormat.None)
                Query = Comman.SetQuery(Query, Format);
            WorkCompleted ObjW = new WorkCompleted();
            object Output = "";
            try
            {
                if (ObjB == null)
                {
                    if (ObjE == null)
                        ObjE = new List<SL_EAL.EAL>();
                    Output = Sr.GetOne(Encrypting.EncryptObject(ObjE), Encrypting.EncryptObject(Query), Resource.ServerPassword, Encrypting.EncryptObject("<SERVICE_ACCESS_KEY>"));
                    if (Output == null)
                        Output = "";
                }
                else
                {
                    Output = ObjB.ExecuteScalar(ObjE, Query);
                    if (Output == null)
                        Output = "";
                }
            }
            catch (Exception ex)
            {
                Output = "#error#" + ex.Message;
            }
            if (Output.ToString().ToLower().Contains("#error#") || Output.ToString().ToLower().Contains("#warning#"))
            {
                ObjW.ErrorMessage = Convert.ToString(Output);
                ObjW.HasError = true;
                ObjW.Result = null;
                throw new Exception("#valid# - " + Output);
            }
            // Result is always a string on success, because the value goes through ToString before
            // the marker is stripped.
            Output = Output.ToString().Replace("#saved#", "").Trim();
            ObjW.Result = Output;
            ObjW.HasError = false;
            return ObjW;
        }
        /// <summary>
        /// Returns rows as a ListCollectionView over dynamically built row objects, with the first
        /// row also exposed through ResultFirstRow.
        /// </summary>
        public WorkCompleted ExecuteDataSet(List<SL_EAL.EAL> ObjE, string Query, QueryFormat Format)
        {
            if (Format != QueryFormat.None)
                Query = Comman.SetQuery(Query, Format);
            WorkCompleted ObjW = new WorkCompleted();
            string Output = "";
            try
            {
                if (ObjB == null)
                {
                    if (ObjE == null)
                        ObjE = new List<SL_EAL.EAL>();
                    ObjW.Result = Sr.ExcuteDataSet(Encrypting.EncryptObject(ObjE), Encrypting.EncryptObject(Query), Resource.ServerPassword, Encrypting.EncryptObject("<SERVICE_ACCESS_KEY>"));
                }
                else
                    ObjW.Result = ObjB.ExcuteDataSet(ObjE, Query);
            }
            catch (Exception ex)
            {
                // Only the exception path sets the marker here; the returned dataset itself is not
                // scanned for error text.
                Output = "#error#" + ex.Message;
            }
            if (Output.ToString().ToLower().Contains("#error#") || Output.ToString().ToLower().Contains("#warning#"))
            {
                ObjW.ErrorMessage = Convert.ToString(ObjW.Result);
                ObjW.HasError = true;
                ObjW.Result = null;
                throw new Exception("#valid# - " + Output);
            }
            ObjW.HasError = false;
            // The service route returns a DataSetData payload that ToDataSet must rebuild, while
            // the local route already yields a DataSet.
            if (ObjB == null)
                ObjW.Result = ToDataSet(ObjW.Result as localhostservices.DataSetData);
            ObjW.DataObject = MyDataService.DataSetData.FromDataSet(ObjW.Result as System.Data.DataSet);
            IEnumerable Dview = MyDataService.DynamicDataBuilder.GetDataList(ObjW.DataObject);
            // The default view is cast with as and then used directly. ResultFirstRow stays unset
            // when there are no rows.
            ListCollectionView View = System.Windows.Data.CollectionViewSource.GetDefaultView(Dview) as ListCollectionView;
            if (View.Count > 0)
                ObjW.ResultFirstRow = View.GetItemAt(0);
            ObjW.Result = View;
            return ObjW;
        }
        /// <summary>
        /// Same fetch as ExecuteDataSet, but Result ends as the DataSet's XML text instead of a
        /// bindable view.
        /// </summary>
        public WorkCompleted ExecuteDataSetXML(List<SL_EAL.EAL> ObjE, string Query, QueryFormat Format)
        {
            if (Format != QueryFormat.None)
                Query = Comman.SetQuery(Query, Format);
            WorkCompleted ObjW = new WorkCompleted();
            string Output = "";
            try
            {
                if (ObjB == null)
                {
                    if (ObjE == null)
                        ObjE = new List<SL_EAL.EAL>();
                    ObjW.Result = Sr.ExcuteDataSet(Encrypting.EncryptObject(ObjE), Encrypting.EncryptObject(Query), Resource.ServerPassword, Encrypting.EncryptObject("<SERVICE_ACCESS_KEY>"));
                }
                else
                    ObjW.Result = ObjB.ExcuteDataSet(ObjE, Query);
            }
            catch (Exception ex)
            {
                Output = "#error#" + ex.Message;
            }
            if (Output.ToString().ToLower().Contains("#error#") || Output.ToString().ToLower().Contains("#warning#"))
            {
                ObjW.ErrorMessage = Convert.ToString(ObjW.Result);
                ObjW.HasError = true;
                ObjW.Result = null;
                throw new Exception("#valid# - " + Output);
            }
            ObjW.HasError = false;
            if (ObjB == null)
                ObjW.Result = ToDataSet(ObjW.Result as localhostservices.DataSetData);
            ObjW.Result = (ObjW.Result as System.Data.DataSet).GetXml();
            return ObjW;
        }
        /// <summary>
        /// Reads the data centre's answer (its XML, compressed unless it is plain "NewDataSet" XML,
        /// and its column types) into a DataSet.
        /// </summary>
        internal static DataSet ToDataSet(localhostservices.DataSetData Dt)
        {
            DataSet Ds = new DataSet();
            // Plain XML is recognised by containing the default dataset root name. Anything else
            // is decoded from Base64 as a zip stream whose content is read as UTF-8 text.
            if (!Dt.DataXML.ToLower().Contains("newdataset"))
            {
                MemoryStream Memoryfile = new MemoryStream(Convert.FromBase64String(Dt.DataXML));
                ZipInputStream zipinputContext = new ZipInputStream(Memoryfile);
                StreamReader sr = new StreamReader(zipinputContext, System.Text.Encoding.UTF8);
                // Rewinds the underlying memory stream to its start before the reader consumes it.
                zipinputContext.BaseStream.Position = 0;
                Dt.DataXML = sr.ReadToEnd();
                sr.Dispose();
            }
            DataTable table = new DataTable();
            // Only the first table's column list is used, and each column's type comes from its
            // DataTypeName string.
            int TCount = Dt.Tables[0].Columns.Count();
            for (int i = 0; i < TCount; i++)
            {
                localhostservices.DataColumnInfo Col = Dt.Tables[0].Columns[i];
                System.Type ColType = typeof(string);
                switch (Col.DataTypeName)
                {
                    case "System.String":
                        ColType = typeof(string);
                        break;
                    case "System.Int32":
                        ColType = typeof(Int32);
                        break;
                    // Doubles are widened to Decimal, so a column reported as System.Double reads
                    // back as Decimal.
                    case "System.Double":
                        ColType = typeof(Decimal);
                        break;
                    case "System.Decimal":
                        ColType = typeof(Decimal);
                        break;
                    case "System.Float":
                        ColType = typeof(float);
                        break;
                    case "System.DateTime":
                        ColType = typeof(DateTime);
                        break;
                    case "System.Boolean":
                        ColType = typeof(Boolean);
                        break;
                    // Any unlisted type name, for instance System.Int64, falls back to string.
                    default:
                        ColType = typeof(string);
                        break;
                }
                table.Columns.Add(Col.ColumnName, ColType);
            }
            // ReadXml maps row elements to this table by name, so the XML rows are expected under
            // the name Table.
            table.TableName = "Table";
            Ds.Tables.Add(table);
            System.IO.StringReader sReder = null;
            XmlTextReader xreader = null;
            sReder = new System.IO.StringReader(Dt.DataXML);
            xreader = new XmlTextReader(sReder);
            // No resolver is set, so external references in the XML are not fetched while reading.
            xreader.XmlResolver = null;
            Ds.Tables[0].ReadXml(xreader);
            return Ds;
        }
        /// <summary>
        /// Only ObjB is cleared, and Sr is left as it is. SuppressFinalize runs on both paths, and
        /// the flag makes repeat calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    ObjB = null;
                }
                GC.SuppressFinalize(this);
                _disposed = true;
            }
        }
        public void Dispose()
        {
            Dispose(true);
        }
        /// <summary>
        /// The finalizer passes false, so ObjB is not cleared on this path.
        /// </summary>
        ~ADO()
        {
            Dispose(false);
        }
    }
}
