/*
 * Runs data requests on background workers, sending each query either to a remote web service or
 * to a local business-layer object depending on Resource.IsOnlineServer, and reports back through
 * the Completed and Error events. Each call formats the query through Comman.SetQuery, does the
 * request in DoWork, and turns any exception into text starting with the #error# marker. The
 * completion handler looks for #error# or #warning# in the result text, raises Error first when
 * one is found, and then raises Completed with a WorkCompleted that describes the outcome. Image
 * saving and error mail are synchronous helpers beside these.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Data;
using System.Net.Mail;
using System.Windows.Data;
using System.ComponentModel;
using SL_EAL;
using eProjectLib;
using System.IO;
using eDF_BAL;
using eDF_BAL.ErrorHandler;

namespace TalmeRix.Receiver
{
    /// <summary>
    /// Data retrieving service.  This communicates with the local business
    /// layer or with a Web Service.
    /// </summary>
    public class Service : IDisposable
    {
        #region Fields
        /// <summary>
        /// Guards Dispose(bool) so its cleanup and SuppressFinalize run only once.
        /// </summary>
        bool _disposed;
        #endregion

        #region Events

        /// <summary>
        /// Shared by every call on this instance, so with several requests in flight it fires once
        /// per request in completion order, and handlers must tell them apart from the
        /// WorkCompleted contents.
        /// </summary>
        public event CompletedHandler Completed;

        /// <summary> Task has ended, raises Completed </summary>
        void OnWorkEnd(object o, WorkCompleted e)
        {
            if (e.HasError)
            { }
            if (Completed != null)
            {
                Completed(o, e);
            }
        }

        public event ErrorHandler Error;

        /// <summary>
        /// Raises Error with the given sender; the Execute and delete methods call this before
        /// OnWorkEnd, so a failed request is reported on both events.
        /// </summary>
        void ThroughError(object o, ErrorArrguments e)
        {
            if (Error != null)
            {
                Error(o, e);
            }
        }

        #endregion

        #region Data & Properties
        /// <summary>
        /// Only one of these two is created, chosen by the constructor.
        /// </summary>
        eDF_BAL.eBAL ObjB = null;
        localhostservices.eService Sr = null;
        #endregion

        #region Construct
        /// <summary>
        /// The mode is fixed here, but every method checks Resource.IsOnlineServer again, so the
        /// flag must keep the value it had at construction or the path taken uses a null field.
        /// </summary>
        public Service()
        {
            if (Resource.IsOnlineServer)
            {
                Sr = new localhostservices.eService();
                Sr.Url = Resource.FullDataCenter;
            }
            else
            {
                ObjB = new eDF_BAL.eBAL();
            }
        }
        #endregion

        public void ExecuteStatistics(string ModuleName, string Mode)
        {
        }

        public void ExecuteNonQuery(List<EAL> ObjE, string Query, QueryFormat Format)
        {
           

            // A new worker per call; its completion handler runs on the thread that started it
            // when that thread has a synchronization context such as the WPF dispatcher.
            System.ComponentModel.BackgroundWorker w = new System.ComponentModel.BackgroundWorker();
            string Result = "";
            //do Task
            w.DoWork += delegate(object ab, System.ComponentModel.DoWorkEventArgs ee)
            {
                try
                {
                    // A null list is replaced so the encryptor and business layer always receive a
                    // list.
                    if (ObjE == null)
                        ObjE = new List<EAL>();

                    // Script queries are passed through unchanged; other formats are rebuilt by
                    // Comman.SetQuery.
                    if (Format != QueryFormat.QueryScript)
                        Query = Comman.SetQuery(Query, Format);

                    // On the online path the entity list, query and key are each encrypted before
                    // the service call, and the server password is taken from Resource.
                    if (Resource.IsOnlineServer)
                        Result = Sr.GetOutPutResultInt(Encrypting.EncryptObject(ObjE), Encrypting.EncryptObject(Query), Resource.ServerPassword, Encrypting.EncryptObject("YOUR_SERVICE_KEY"));
                    else
                        Result = ObjB.SavePageData(ObjE, Query);
                }
                catch (Exception excp)
                {
                    // Exceptions are not rethrown; the marker lets the completion handler treat
                    // them like server-reported errors.
                    Result = "#error#" + excp.Message;
                }
            };

            //task End
            w.RunWorkerCompleted += delegate(object ab, System.ComponentModel.RunWorkerCompletedEventArgs ee)
            {
                WorkCompleted o = new WorkCompleted();
                // The test is case-insensitive, so "#Warning# duplicate key" counts as an error
                // and that full text becomes ErrorMessage.
                if (Result.ToString().ToLower().Contains("#error#") ||
                    Result.ToString().ToLower().Contains("#warning#"))
                {
                    o.HasError = true; o.ErrorMessage = Result;
                    ErrorArrguments eA = new ErrorArrguments(Result); ThroughError(this,eA);
                }
                else
                {
                    o.HasError = false;
                    // For example "#saved# 3 " becomes "3"; Replace is case-sensitive, so
                    // "#SAVED#" would remain.
                    o.Result = Result.Replace("#saved#", "").Trim();
                }
                OnWorkEnd(this, o);
            };
            w.RunWorkerAsync();
        }

        public void ExecuteScalar(List<EAL> ObjE, string Query, QueryFormat Format)
        {
            System.ComponentModel.BackgroundWorker w = new System.ComponentModel.BackgroundWorker();
            object Result = "";
            //do Task
            w.DoWork += delegate(object ab, System.ComponentModel.DoWorkEventArgs ee)
            {
                if (ObjE == null)
                    ObjE = new List<EAL>();
                if (Format != QueryFormat.QueryScript)
                    Query = Comman.SetQuery(Query, Format);

                
                try
                {
                    if (Resource.IsOnlineServer)
                        Result = Sr.GetOne(Encrypting.EncryptObject(ObjE), Encrypting.EncryptObject(Query), Resource.ServerPassword, Encrypting.EncryptObject("YOUR_SERVICE_KEY"));
                    else
                        Result = ObjB.ExecuteScalar(ObjE, Query);
                }
                catch (Exception excp)
                {
                    Result = "#error#" + excp.Message;
                }

                // A null scalar becomes an empty string so the ToString calls in the completion
                // handler cannot throw; an empty result is reported as success.
                if (Result == null)
                {
                    Result = "";
                }
            };

            //task End
            w.RunWorkerCompleted += delegate(object ab, System.ComponentModel.RunWorkerCompletedEventArgs ee)
            {
                WorkCompleted o = new WorkCompleted();
                if (Result.ToString().ToLower().Contains("#error#") ||
                    Result.ToString().ToLower().Contains("#warning#"))
                {
                    o.HasError = true; o.ErrorMessage = Result.ToString();
                    ErrorArrguments eA = new ErrorArrguments(Result.ToString()); ThroughError(this,eA);
                }
                else
                {
                    o.HasError = false;
                    // Convert.ToString turns the scalar into text, so Completed always gets a
                    // string result here.
                    o.Result = Convert.ToString(Result).Replace("#saved#", "").Trim();
                }
                OnWorkEnd(this, o);
            };
            w.RunWorkerAsync();
        }

        public void ExecuteDataSet(List<EAL> ObjE, string Query, QueryFormat Format)
        {
            object Result = "";
            System.ComponentModel.BackgroundWorker w = new System.ComponentModel.BackgroundWorker();
            w.DoWork += delegate(object ab, System.ComponentModel.DoWorkEventArgs ee)
            {

                try
                {
                    if (Format != QueryFormat.QueryScript)
                        Query = Comman.SetQuery(Query, Format);
                    if (ObjE == null)
                        ObjE = new List<EAL>();

                    if (Resource.IsOnlineServer)
                        ee.Result = Sr.ExcuteDataSet(Encrypting.EncryptObject(ObjE), Encrypting.EncryptObject(Query), Resource.ServerPassword, Encrypting.EncryptObject("YOUR_SERVICE_KEY"));
                    else
                        ee.Result = ObjB.ExcuteDataSet(ObjE, Query);

                    // The completion handler reads this captured variable rather than ee.Result.
                    Result = ee.Result;
                    ee.Cancel = false;
                }
                catch (Exception excp)
                {
                    Result = "#error#" + excp.Message;

                }
            };//work ended

            w.RunWorkerCompleted += delegate(object ab, System.ComponentModel.RunWorkerCompletedEventArgs ee)
            {
                WorkCompleted o = new WorkCompleted();
                // A DataSet result is checked through its ToString text, so it passes as success
                // unless that text contains a marker.
                if (Result.ToString().ToLower().Contains("#error#") ||
                    Result.ToString().ToLower().Contains("#warning#"))
                {
                    o.HasError = true; o.ErrorMessage = Result.ToString();
                    ErrorArrguments eA = new ErrorArrguments(Result.ToString()); ThroughError(this,eA);
                }
                else
                {
                    o.HasError = false;
                    o.Result = Result;
                    // The service returns a DataSetData wrapper, which is converted back to a
                    // DataSet before the shared local path continues.
                    if (Resource.IsOnlineServer)
                        o.Result = ADO.ToDataSet(Result as localhostservices.DataSetData);
                    // DataObject keeps the serializable form; it is also the input for the view
                    // built below.
                    o.DataObject = DataSetData.FromDataSet(o.Result as DataSet);
                    try
                    {
                        IEnumerable en = DynamicDataBuilder.GetDataList(o.DataObject);
                        // If the default view is not a ListCollectionView the cast gives null and
                        // Count throws, which the catch below reports as an error.
                        ListCollectionView coll = CollectionViewSource.GetDefaultView(en) as ListCollectionView;
                        if (coll.Count > 0)
                            o.ResultFirstRow = coll.GetItemAt(0);
                        // On success Result ends up as the collection view, not the DataSet, and
                        // ResultFirstRow is left unset when there are no rows.
                        o.Result = coll;
                    }
                    catch (Exception e)
                    {
                        o.HasError = true;
                        o.ErrorMessage = ("EPIC: Value Set Problem" + e.Message);
                        ErrorArrguments eA = new ErrorArrguments(o.ErrorMessage); ThroughError(this, eA);
                    }
                    
                }      
               
                OnWorkEnd(this, o);
            };
            //work
            w.RunWorkerAsync();
        }

        #region EmptingData
        public void DeleteingRow(List<EAL> ObjE, string Query, QueryFormat Format)
        {
            System.ComponentModel.BackgroundWorker w = new System.ComponentModel.BackgroundWorker();
            string Result = "";
            //do Task
            w.DoWork += delegate(object ab, System.ComponentModel.DoWorkEventArgs ee)
            {
                    // Unlike the other methods, the query is formatted whatever Format is, and
                    // ObjE is passed on without a null check.
                    Query = Comman.SetQuery(Query, Format);

                try
                {

                    if (Resource.IsOnlineServer)
                        Result = Sr.LstOne(Encrypting.EncryptObject(ObjE), Encrypting.EncryptObject(Query), Resource.ServerPassword, Encrypting.EncryptObject("YOUR_SERVICE_KEY"));
                    else
                        Result = ObjB.DeleteR(ObjE, Query);

                    ee.Result = Result;
                }
                catch (Exception excp)
                {
                    Result = "#error#" + excp.Message; ee.Result = Result;
                }
            };

            //task End
            w.RunWorkerCompleted += delegate(object ab, System.ComponentModel.RunWorkerCompletedEventArgs ee)
            {
                WorkCompleted o = new WorkCompleted();
                if (Result.ToString().ToLower().Contains("#error#") ||
                    Result.ToString().ToLower().Contains("#warning#"))
                {
                    o.HasError = true; o.ErrorMessage = Result.ToString();
                    ErrorArrguments eA = new ErrorArrguments(Result.ToString()); ThroughError(this, eA);
                }
                else
                {
                    o.HasError = false;
                    // Neither marker can be present in this branch, so the effect is that the
                    // success text is returned lower-cased.
                    o.Result = Result.ToString().ToLower().Replace("#error#", "").Replace("#warning#", "");
                }
                OnWorkEnd(this, o);
            };
            w.RunWorkerAsync();
        }
        #endregion



        public WebCapture SaveImage(WebCapture myWebCam)
        {
            // Only a finished capture is written; any other state returns the same object
            // untouched.
            if (myWebCam.State == WebCapture.Process.ProcessEnd)
            {
                try
                {
                    //CheckCreateDirectory
                    if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "/Photo"))
                    {
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "/Photo");
                    }
                    // The first four characters of a new GUID are prefixed to keep names apart,
                    // e.g. "3f2a" + "cam.jpg" gives "3f2acam.jpg".
                    string file = Guid.NewGuid().ToString().Remove(4) + myWebCam.FileName;
                    using (FileStream fw = File.Create(AppDomain.CurrentDomain.BaseDirectory + "/Photo/" + file))
                    {
                        fw.Write(myWebCam.FileBytes, 0, myWebCam.FileBytes.Length);
                    }
                    // Stores the path relative to the application folder, not the full disk path.
                    myWebCam.ColumnValue = "/Photo/" + file;
                    return myWebCam;
                }
                catch (Exception Excp)
                {
                    // Failure is shown to the user and signalled by a null return, so callers must
                    // check for null.
                    System.Windows.MessageBox.Show("You Don't Have System Permission to Write Images, :" + Excp.Message, "Image Not Saved", System.Windows.MessageBoxButton.OK);
                    return null;
                }
            }
            else
                return myWebCam;

        }

        public bool SendErrorEmail(string Subject, string Message)
        {
            // Returns whatever LogHandler.ErrorEmail reports.
            return LogHandler.ErrorEmail(Subject, Message);
        }

        public void SendEmailOfReportWithAttachment(string To, string CC, string BCC, string Subject, string Message, string ReportName, List<EAL> reportPara,  string ReportTitle)
        {
            throw new Exception("Moved this function from Receiver,, set to my control ");
	        
        }

        /// <summary>
        /// Standard dispose pattern: managed references are cleared only when called from Dispose,
        /// not from the finalizer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                // Dropping the event subscribers stops callbacks into handlers after disposal.
                if (disposing)
                {
                    Completed = null;
                    ObjB = null;
                    Error = null;
                }
                // Indicates that the instance has been disposed.
                GC.SuppressFinalize(this);
                _disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Runs only if Dispose was never called, and then only marks the instance as disposed.
        /// </summary>
        ~Service()
        {
            Dispose(false);
        }
    }
}
