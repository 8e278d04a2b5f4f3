using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.Serialization;

namespace SL_EAL
{
    /// <summary>
    /// A query result in a form that travels and keeps: the rows as the DataSet's XML and the
    /// columns' types as its schema.
    /// </summary>
    [DataContract]
    public class DataSetData
    {
        [DataMember]
        public string DataXML { get; set; }

        [DataMember]
        public string SchemaXML { get; set; }

        public static DataSetData FromDataSet(DataSet Ds)
        {
            DataSetData Data = new DataSetData();
            if (Ds != null)
            {
                Data.DataXML = Ds.GetXml();
                Data.SchemaXML = Ds.GetXmlSchema();
            }
            return Data;
        }

        /// <summary>The DataSet again, with its columns' types.</summary>
        public DataSet ToDataSet()
        {
            DataSet Ds = new DataSet();
            if (SchemaXML != null)
                Ds.ReadXmlSchema(new StringReader(SchemaXML));
            if (DataXML != null)
                Ds.ReadXml(new StringReader(DataXML), XmlReadMode.IgnoreSchema);
            return Ds;
        }
    }

    /// <summary>Turns a query result into rows whose fields are its columns.</summary>
    public static class DynamicDataBuilder
    {
        /// <summary>The rows of the result's first table, as MyDataObjects.</summary>
        public static IEnumerable GetDataList(DataSetData Data)
        {
            return GetDataList(Data, false);
        }

        /// <summary>With WithCheck, each row starts with an unticked "chk" field for choosing it.</summary>
        public static IEnumerable GetDataList(DataSetData Data, bool WithCheck)
        {
            MyDataObject Blank = new MyDataObject();
            MyDataList Rows = new MyDataList(Blank);
            DataSet Ds = Data == null ? new DataSet() : Data.ToDataSet();
            if (Ds.Tables.Count == 0)
                return Rows;
            DataTable Table = Ds.Tables[0];
            if (WithCheck)
                Blank.AddField("chk", typeof(bool), false);
            foreach (DataColumn Column in Table.Columns)
                Blank.AddField(Column.ColumnName, Column.DataType, null);
            foreach (DataRow Dr in Table.Rows)
            {
                MyDataObject Row = new MyDataObject();
                if (WithCheck)
                    Row.AddField("chk", typeof(bool), false);
                foreach (DataColumn Column in Table.Columns)
                    Row.AddField(Column.ColumnName, Column.DataType, Dr[Column] == DBNull.Value ? null : Dr[Column]);
                Rows.Add(Row);
            }
            return Rows;
        }
    }

    /// <summary>
    /// The rows of one result. A row added without fields, as a list view's AddNew makes one,
    /// gets the result's columns, so what is typed into it is kept.
    /// </summary>
    public class MyDataList : List<MyDataObject>, IList
    {
        private readonly MyDataObject Blank;

        public MyDataList(MyDataObject Blank)
        {
            this.Blank = Blank;
        }

        int IList.Add(object Value)
        {
            MyDataObject Row = (MyDataObject)Value;
            Row.AddBlankFieldsOf(Blank);
            Add(Row);
            return Count - 1;
        }
    }
}
