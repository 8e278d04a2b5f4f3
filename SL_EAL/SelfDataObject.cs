using System.Reflection;

namespace SL_EAL
{
    /// <summary>
    /// Reads and writes a field of any object by name: a field of a query row, or else a public
    /// property or field of the object itself.
    /// </summary>
    public static class SelfDataObject
    {
        private const BindingFlags Member = BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase | BindingFlags.DeclaredOnly;

        /// <summary>The most derived property of that name, so that one hidden by "new" is not met twice.</summary>
        private static PropertyInfo FindProperty(System.Type Type, string Name)
        {
            for (; Type != null; Type = Type.BaseType)
            {
                foreach (PropertyInfo Property in Type.GetProperties(Member))
                    if (string.Equals(Property.Name, Name, System.StringComparison.OrdinalIgnoreCase) && Property.GetIndexParameters().Length == 0)
                        return Property;
            }
            return null;
        }

        private static FieldInfo FindField(System.Type Type, string Name)
        {
            for (; Type != null; Type = Type.BaseType)
            {
                FieldInfo Field = Type.GetField(Name, Member);
                if (Field != null)
                    return Field;
            }
            return null;
        }

        /// <summary>Null when the object has no such field.</summary>
        public static object GetFieldValue(this object Obj, string FieldName)
        {
            if (Obj == null)
                return null;
            MyDataObject Row = Obj as MyDataObject;
            if (Row != null)
                return Row.GetFieldValue(FieldName);
            PropertyInfo Property = FindProperty(Obj.GetType(), FieldName);
            if (Property != null)
                return Property.GetValue(Obj, null);
            FieldInfo Field = FindField(Obj.GetType(), FieldName);
            return Field == null ? null : Field.GetValue(Obj);
        }

        /// <summary>DefaultValue when the object has no such field or the field is empty.</summary>
        public static object GetFieldValue(this object Obj, string FieldName, object DefaultValue)
        {
            object Value = Obj.GetFieldValue(FieldName);
            return Value == null || Value == System.DBNull.Value ? DefaultValue : Value;
        }

        public static void SetFieldValue(this object Obj, string FieldName, object Value)
        {
            if (Obj == null)
                return;
            MyDataObject Row = Obj as MyDataObject;
            if (Row != null)
            {
                Row.SetFieldValue(FieldName, Value);
                return;
            }
            PropertyInfo Property = FindProperty(Obj.GetType(), FieldName);
            if (Property != null && Property.CanWrite)
            {
                Property.SetValue(Obj, Value, null);
                return;
            }
            FieldInfo Field = FindField(Obj.GetType(), FieldName);
            if (Field != null)
                Field.SetValue(Obj, Value);
        }
    }
}
