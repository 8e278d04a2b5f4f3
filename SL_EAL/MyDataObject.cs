using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace SL_EAL
{
    /// <summary>
    /// A row of a query result whose columns are fields known only at run time. Its fields are
    /// read and written by name, and data binding sees each field as a property of the row.
    /// </summary>
    public class MyDataObject : ICustomTypeDescriptor, INotifyPropertyChanged
    {
        private readonly List<string> FieldNames = new List<string>();
        private readonly Dictionary<string, object> Values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Type> Types = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Adds a field of that type, keeping the order in which fields are added.</summary>
        public void AddField(string Name, Type FieldType, object Value)
        {
            if (!Types.ContainsKey(Name))
                FieldNames.Add(Name);
            Types[Name] = FieldType;
            Values[Name] = Value;
        }

        public bool HasField(string Name)
        {
            return Types.ContainsKey(Name);
        }

        /// <summary>Null when the row has no such field.</summary>
        public object GetFieldValue(string Name)
        {
            object Value;
            return Values.TryGetValue(Name, out Value) ? Value : null;
        }

        /// <summary>A field not yet in the row is added with the value's type.</summary>
        public void SetFieldValue(string Name, object Value)
        {
            if (HasField(Name))
                Values[Name] = Value;
            else
                AddField(Name, Value == null ? typeof(object) : Value.GetType(), Value);
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(Name));
        }

        /// <summary>A row with the same fields, each empty.</summary>
        public MyDataObject CopyBlankRow()
        {
            MyDataObject Row = new MyDataObject();
            Row.AddBlankFieldsOf(this);
            return Row;
        }

        /// <summary>Adds, empty, each field of that row that this one lacks.</summary>
        internal void AddBlankFieldsOf(MyDataObject Row)
        {
            foreach (string Name in Row.FieldNames)
                if (!HasField(Name))
                    AddField(Name, Row.Types[Name], null);
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return new PropertyDescriptorCollection(FieldNames.Select(n => (PropertyDescriptor)new FieldDescriptor(n, Types[n])).ToArray());
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes) { return GetProperties(); }
        public object GetPropertyOwner(PropertyDescriptor pd) { return this; }
        public AttributeCollection GetAttributes() { return AttributeCollection.Empty; }
        public string GetClassName() { return GetType().Name; }
        public string GetComponentName() { return null; }
        public TypeConverter GetConverter() { return null; }
        public EventDescriptor GetDefaultEvent() { return null; }
        public PropertyDescriptor GetDefaultProperty() { return null; }
        public object GetEditor(Type editorBaseType) { return null; }
        public EventDescriptorCollection GetEvents() { return EventDescriptorCollection.Empty; }
        public EventDescriptorCollection GetEvents(Attribute[] attributes) { return EventDescriptorCollection.Empty; }

        /// <summary>One field of a row, as data binding sees it.</summary>
        private class FieldDescriptor : PropertyDescriptor
        {
            private readonly Type FieldType;

            public FieldDescriptor(string Name, Type FieldType) : base(Name, null)
            {
                this.FieldType = FieldType;
            }

            public override Type ComponentType { get { return typeof(MyDataObject); } }
            public override bool IsReadOnly { get { return false; } }
            public override Type PropertyType { get { return FieldType; } }
            public override bool CanResetValue(object component) { return false; }
            public override void ResetValue(object component) { }
            public override bool ShouldSerializeValue(object component) { return false; }
            public override object GetValue(object component) { return ((MyDataObject)component).GetFieldValue(Name); }
            public override void SetValue(object component, object value) { ((MyDataObject)component).SetFieldValue(Name, value); }
        }
    }
}
