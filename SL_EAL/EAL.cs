using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SL_EAL
{
    /// <summary>
    /// One column of an entity: its name, its value and its type, with the key flags the data
    /// layer reads when it builds a query. It travels serialized (Encrypting, Decrypting), so it
    /// is a data contract like its JSON twin eDF_BAL.AEAL.
    /// </summary>
    [DataContract]
    public class EAL
    {
        public EAL() { }

        public EAL(string ColumnName, object ColumnData)
        {
            this.ColumnName = ColumnName;
            this.ColumnData = ColumnData;
        }

        public EAL(string ColumnName, object ColumnData, EntityDataType DataType)
            : this(ColumnName, ColumnData)
        {
            this.DataType = DataType;
        }

        public EAL(string ColumnName, object ColumnData, EntityDataType DataType, bool IsPrimaryKey)
            : this(ColumnName, ColumnData, DataType)
        {
            this.IsPrimaryKey = IsPrimaryKey;
        }

        /// <summary>
        /// The required flag is checked by the control that gives the value; the entry keeps
        /// only the unique-key rule.
        /// </summary>
        public EAL(string ColumnName, object ColumnData, EntityDataType DataType, bool IsUniqueKey, string UniqueKeyConditions, bool IsRequired)
            : this(ColumnName, ColumnData, DataType)
        {
            this.IsUniqueKey = IsUniqueKey;
            this.UniqueKeyConditions = UniqueKeyConditions;
        }

        [DataMember]
        public string ColumnName { get; set; }
        [DataMember]
        public object ColumnData { get; set; }
        [DataMember]
        public EntityDataType DataType { get; set; }
        [DataMember]
        public bool IsPrimaryKey { get; set; }
        [DataMember]
        public bool IsUniqueKey { get; set; }
        [DataMember]
        public string UniqueKeyConditions { get; set; }
        /// <summary>Further parameters of the unique-key condition.</summary>
        [DataMember]
        public List<EAL> ExtraPara { get; set; }

        public void ModifyColumnValue(string Value)
        {
            ColumnData = Value;
        }
    }

    /// <summary>
    /// The type of a column value. The callers spell one type in several ways; each spelling is
    /// an alias of the value it means. Values that a switch lists side by side stay apart.
    /// The data-layer "stored procedures" pass text under Number.
    /// </summary>
    public enum EntityDataType
    {
        String,
        Text = String,
        varchar = String,
        ts_str = String,
        eString = String,
        Number = String,
        Int,
        INT = Int,
        Integer = Int,
        Numeric = Int,
        NumberType = Int,
        ts_int = Int,
        eInt = Int,
        Bool,
        Boolean = Bool,
        Bit = Bool,
        bit = Bool,
        eBit = Bool,
        eBool = Bool,
        ts_bool = Bool,
        Date,
        ts_date = Date,
        DateTime,
        eDateTime = DateTime,
        DateTimeFull,
        eDateTimeWithTime = DateTimeFull,
        Decimal,
        Deci = Decimal,
        DefaultDecimal = Decimal,
        eDecimal = Decimal,
        Decimal_4,
        Float,
        FloatValues = Float,
        eFloat = Float,
        Double,
        UnitDecimal,
        eUnitDecimal = UnitDecimal,
        Custom
    }
}
