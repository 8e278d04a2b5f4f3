/*
 * Loads setup rows from the database through Service and publishes them for the rest of the
 * application. LoadSchoolSetup and the private ResourceSetup walk the returned dataset XML and
 * store each column value in Application.Current.Resources under the column's name.
 * LoadReportSetup stores the first row of the newest report setup in
 * eProjectLib.ResourceEntity.ReportSetup. Results arrive through each Service's Completed event,
 * so values appear only after the matching query finishes.
 */
using TalmeRix.Receiver;
using SL_EAL;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using eProjectLib;
using System.Xml;


namespace Concept
{
    public class eResourceEntity
    {
        SetupEnt St = new SetupEnt();
        public eResourceEntity()
        {
        }
        /// <summary>
        /// Passing true starts both queries at once; the parameterless constructor starts none,
        /// leaving the Load methods to the caller.
        /// </summary>
        public eResourceEntity(bool LoadAllSetup)
        {
            if (LoadAllSetup)
            {
                LoadReportSetup();
                LoadSchoolSetup();
            }
        }

        void ResourceSetup(List<EAL> ObjE, string Query, TalmeRix.QueryFormat Format)
        {
            var s = new Service();
            s.Completed += new CompletedHandler(delegate(object sender, WorkCompleted e)
            {
                if (!e.HasError)
                {
                    XmlReader ReaderDataSet = XmlReader.Create(new StringReader(e.DataObject.DataXML.ToString()));
                    while (ReaderDataSet.Read())
                    {
                        // Table and NewDataSet are the row and dataset wrapper elements, so
                        // skipping them leaves only column elements. For a column such as
                        // <SchoolName>Alpha</SchoolName>, the first Read moves to its text, which
                        // is stored under "SchoolName". The second Read moves onto the end
                        // element.
                        if (ReaderDataSet.Name.ToString() == "Table" || ReaderDataSet.Name.ToString() == "NewDataSet")
                        {
                            continue;
                        }
                        string tblName = ReaderDataSet.Name.ToString();
                        if (tblName != "")
                        {
                            ReaderDataSet.Read();
                            // Removing before adding lets a repeated load overwrite an earlier
                            // value instead of failing on a duplicate key.
                            if (Application.Current.Resources.Contains(tblName))
                                Application.Current.Resources.Remove(tblName);
                            Application.Current.Resources.Add(tblName, ReaderDataSet.Value);
                            ReaderDataSet.Read();
                        }
                    }
                }
            });
            s.ExecuteDataSet( ObjE, Query, TalmeRix.QueryFormat.Raw);
        }

        public void LoadReportSetup()
        {
            Service s = new Service();
            List<EAL> ObjE = new List<EAL>();
            // top 1 with ORDER BY ReportId DESC picks the row with the highest ReportId.
            s.ExecuteDataSet(ObjE, "select top 1 * from ReportSetup Order By ReportId desc", TalmeRix.QueryFormat.Raw);
            s.Completed += new CompletedHandler(Sr_Completed);
        }
        public void LoadSchoolSetup()
        {
            Service s = new Service();
            List<EAL> ObjE = new List<EAL>();
            s.ExecuteDataSet(ObjE, "select top 1 * from SchoolSetup", TalmeRix.QueryFormat.Raw);
            s.Completed += new CompletedHandler(delegate(object sender1, WorkCompleted e1)
            {
                if (!e1.HasError)
                {
                    // Nothing is stored when the query returns no row.
                    if (e1.ResultFirstRow != null)
                    {
                        XmlReader ReaderDataSet = XmlReader.Create(new StringReader(e1.DataObject.DataXML.ToString()));
                        while (ReaderDataSet.Read())
                        {
                            if (ReaderDataSet.Name.ToString() == "Table" || ReaderDataSet.Name.ToString() == "NewDataSet")
                            {
                                continue;
                            }
                            string tblName = ReaderDataSet.Name.ToString();
                            if (tblName != "")
                            {
                                // An empty element such as <Logo/> has no text node. It is stored
                                // as an empty string and the reader is not advanced, since reading
                                // on would skip the next column.
                                bool isEmpty = ReaderDataSet.IsEmptyElement;
                                if (!isEmpty) ReaderDataSet.Read(); 
                                if (Application.Current.Resources.Contains(tblName)) Application.Current.Resources.Remove(tblName);
                                Application.Current.Resources.Add(tblName, isEmpty ? "" : ReaderDataSet.Value);
                                if (!isEmpty) ReaderDataSet.Read();
                            }
                        }
                    }
                }
            });
        }

        void Sr_Completed(object o, WorkCompleted e)
        {
            if (!e.HasError)
            {
                // Only the first row of the result is kept.
                eProjectLib.ResourceEntity.ReportSetup = e.ResultFirstRow;   
            }
        }
    }
}
