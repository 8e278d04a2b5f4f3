using System.Runtime.Serialization;

namespace SL_EAL
{
    /// <summary>
    /// A column of a code-built report: the field it shows, its header, width and type, and its
    /// total or formula. It travels serialized with the report's parameters.
    /// </summary>
    [DataContract]
    public class REAL
    {
        /// <summary>An alignment set for a numeric column; not set, such a column is right-aligned.</summary>
        public enum CustomAlignMent
        {
            Left = 1,
            Center,
            Right
        }

        public REAL(string ColumnName, string ColumnHeader, double Width, EntityDataType DataType, bool TotalRequired)
        {
            this.ColumnName = ColumnName;
            this.ColumnHeader = ColumnHeader;
            this.Width = Width;
            this.DataType = DataType;
            this.TotalRequired = TotalRequired;
        }

        public REAL(string ColumnName, string ColumnHeader, double Width, EntityDataType DataType, bool TotalRequired, string Formula)
            : this(ColumnName, ColumnHeader, Width, DataType, TotalRequired)
        {
            this.Formula = Formula;
        }

        [DataMember]
        public string ColumnName { get; set; }
        [DataMember]
        public string ColumnHeader { get; set; }
        [DataMember]
        public double Width { get; set; }
        [DataMember]
        public EntityDataType DataType { get; set; }
        [DataMember]
        public bool TotalRequired { get; set; }
        /// <summary>The expression of the column's total, in place of a plain sum.</summary>
        [DataMember]
        public string Formula { get; set; }
        /// <summary>The expression that gives each cell of the column.</summary>
        [DataMember]
        public string ColumnFormula { get; set; }
        [DataMember]
        public CustomAlignMent ColumnAlignment { get; set; }
        [DataMember]
        public bool IsGroupColumn { get; set; }
        [DataMember]
        public bool IsCurrencyTotal { get; set; }

        public bool HasFormula
        {
            get { return !string.IsNullOrEmpty(Formula); }
        }

        public bool HasColumnFormula
        {
            get { return !string.IsNullOrEmpty(ColumnFormula); }
        }
    }
}
