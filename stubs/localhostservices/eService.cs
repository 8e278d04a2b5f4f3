// Stand-in for the web reference TalmeRix.Receiver.localhostservices: the proxy of the product
// maker's online data centre (registration, licence check, login, school list). That server is
// a licence and sign-in service, which is not rebuilt here: every call is refused, the way a
// server answers a request it will not serve, so the program takes its own refusal paths.
using System;
using System.Collections.Generic;

namespace TalmeRix.Receiver.localhostservices
{
    public class eService
    {
        public string Url { get; set; }

        private Exception Refused()
        {
            return new Exception("The online data centre at " + Url + " refused the request.");
        }

        public string GetOutPutResultInt(string ObjE, string Query, string Password, string Key)
        {
            throw Refused();
        }

        public object GetOne(string ObjE, string Query, string Password, string Key)
        {
            throw Refused();
        }

        public DataSetData ExcuteDataSet(string ObjE, string Query, string Password, string Key)
        {
            throw Refused();
        }

        public string LstOne(string ObjE, string Query, string Password, string Key)
        {
            throw Refused();
        }
    }

    /// <summary>A query result as the data centre sends it: the rows' XML and the columns of each table.</summary>
    public class DataSetData
    {
        public string DataXML { get; set; }
        public List<DataTableInfo> Tables { get; set; }
    }

    public class DataTableInfo
    {
        public List<DataColumnInfo> Columns { get; set; }
    }

    public class DataColumnInfo
    {
        public string ColumnName { get; set; }
        public string DataTypeName { get; set; }
    }
}
