/*
 * Data-contract record for one column: a name, a value, a type tag and key flags.
 * Decrypting.DeserializeString reads a JSON array of these records and copies each one, field by
 * field, into an SL_EAL EAL.
 */
using System.Runtime.Serialization;
namespace eDF_BAL
{
    [DataContractAttribute()]
    public class AEAL
    {
        [DataMemberAttribute()]
        public EntityDataType DataType;
        [DataMemberAttribute()]
        public bool IsUniqueKey;

        public AEAL() { }
        public AEAL(string Name, object Data) {
            this.ColumnName = Name;
            this.ColumnData = Data;
        }
        [DataMemberAttribute()]
        public string UniqueKeyConditions { get; set; }
        [DataMemberAttribute()]
        public bool IsPrimaryKey { get; set; }
        [DataMemberAttribute()]
        public string ColumnName { get; set; }
        [DataMemberAttribute()]
        public object ColumnData { get; set; }

        /// <summary>
        /// DataContractJsonSerializer reads and writes enums as their underlying numbers, so
        /// incoming values bind to members by position; reordering the members changes what a
        /// received number means.
        /// </summary>
        public enum EntityDataType { eString, eInt, eDateTime, eDateTimeWithTime, eDecimal, eUnitDecimal, eFloat, eBool }
    }
}
