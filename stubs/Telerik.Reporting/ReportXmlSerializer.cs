// Stand-in for Telerik Reporting (outside code, a report renderer that can't be had): the reader
// of report definitions (.trdx files), written from how the program uses a loaded report, not
// from the product's own format. It reads the XML generically by reflection over this
// stand-in's object model:
//   - an element named after a type of Telerik.Reporting (Report, DetailSection, TextBox, Table,
//     TableGroup, ...) makes an object of that type; its attributes set the properties of the same
//     name (case ignored): Name="txtTotal" Value="=Fields.Amount" DocumentMapText="{0:n}"
//     Width="2in" Height="6mm" Location="0in, 0.5in" Size="2in, 0.2in" Visible="False" ...;
//     Left and Top set the Location. Measures are a number with in, mm, cm, pt or px ("12"
//     alone is points); sizes and points are two measures separated by a comma.
//   - a child element named after a property of its parent is a property element: its
//     attributes set the properties of the property's value (<Style TextAlign="Right">,
//     <Font Bold="True"/> inside it, <PageSettings PaperKind="A5" Landscape="True">,
//     <Margins Left="10mm" .../>); its child elements are added when the value is a collection
//     (<Items>, <ReportParameters>, <RowGroups>, <Rows>, <Groupings>, ...), or else set it when
//     they name a type that fits; text content sets the property itself (<Value>=Fields.X</Value>).
//   - a child element named after an item type, straight inside an item, is added to its Items.
//   - inside <Body> or <Corner> of a table, an item element with Row and Column attributes
//     (0-based) becomes the content of that cell.
// XML namespaces are ignored; unknown attributes are skipped, an unknown element is an error.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting.XmlSerialization
{
    public class ReportXmlSerializer
    {
        private const BindingFlags PropertyFlags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase;

        /// <summary>Reads the definition at the reader's root element (a Report) into the object model.</summary>
        public object Deserialize(XmlReader reader)
        {
            reader.MoveToContent();
            return ReadObject(reader, null);
        }

        private static Type FindType(string Name)
        {
            Assembly Own = typeof(ReportXmlSerializer).Assembly;
            string[] Namespaces = { "Telerik.Reporting", "Telerik.Reporting.Drawing" };
            foreach (string Ns in Namespaces)
            {
                Type Found = Own.GetType(Ns + "." + Name, false, true);
                if (Found != null && !Found.IsAbstract && !Found.IsInterface)
                    return Found;
            }
            return null;
        }

        /// <summary>Reads the element at the reader into a new object of the type it names (or of Fallback).</summary>
        private static object ReadObject(XmlReader Reader, Type Fallback)
        {
            Type ObjType = FindType(LocalName(Reader)) ?? Fallback;
            if (ObjType == null || ObjType.IsAbstract)
                throw new XmlException("Unknown element <" + Reader.Name + "> in the report definition.");
            object Obj = Activator.CreateInstance(ObjType, true);
            ApplyAttributes(Reader, Obj);
            ReadContent(Reader, ref Obj, ObjType);
            return Obj;
        }

        /// <summary>The element's name without namespace, and without an "Owner." part (Table.Body is Body).</summary>
        private static string LocalName(XmlReader Reader)
        {
            string Name = Reader.LocalName;
            return Name.Contains(".") ? Name.Substring(Name.LastIndexOf('.') + 1) : Name;
        }

        private static void ApplyAttributes(XmlReader Reader, object Target)
        {
            if (!Reader.MoveToFirstAttribute())
                return;
            do
            {
                if (Reader.Prefix == "xmlns" || Reader.LocalName == "xmlns" || Reader.Prefix == "xml")
                    continue;
                SetProperty(Target, Reader.LocalName, Reader.Value);
            }
            while (Reader.MoveToNextAttribute());
            Reader.MoveToElement();
        }

        private static void SetProperty(object Target, string Name, string Text)
        {
            PropertyInfo Prop = Target.GetType().GetProperty(Name, PropertyFlags);
            if (Prop != null && Prop.GetIndexParameters().Length == 0 && Prop.GetSetMethod(true) != null)
            {
                Prop.SetValue(Target, Convert(Text, Prop.PropertyType));
                return;
            }
            ReportItem Item = Target as ReportItem;
            if (Item != null && string.Equals(Name, "Left", StringComparison.OrdinalIgnoreCase))
                Item.Location = new PointU(ParseUnit(Text), Item.Location.Y);
            else if (Item != null && string.Equals(Name, "Top", StringComparison.OrdinalIgnoreCase))
                Item.Location = new PointU(Item.Location.X, ParseUnit(Text));
        }

        /// <summary>Reads a property element (e.g. &lt;Items&gt;, &lt;Style&gt;, &lt;PageSettings&gt;) of Owner.</summary>
        private static void ReadPropertyElement(XmlReader Reader, object Owner, PropertyInfo Prop)
        {
            Type Declared = Prop.PropertyType;
            object Value = Prop.GetValue(Owner);
            if (Value == null && !Declared.IsAbstract && !Declared.IsInterface && Declared != typeof(object) && Declared != typeof(string))
                Value = Activator.CreateInstance(Declared, true);
            if (Value != null && !(Value is string))
                ApplyAttributes(Reader, Value);
            ReadContent(Reader, ref Value, Declared);
            if (Prop.GetSetMethod(true) != null)
                Prop.SetValue(Owner, Value);
        }

        /// <summary>
        /// Reads the content of the element at the reader into Target (declared as Declared), and
        /// moves past its end. Text content or an element naming a fitting type replaces Target.
        /// </summary>
        private static void ReadContent(XmlReader Reader, ref object Target, Type Declared)
        {
            if (Reader.IsEmptyElement)
            {
                Reader.Read();
                return;
            }
            Reader.Read();
            while (Reader.NodeType != XmlNodeType.EndElement)
            {
                if (Reader.NodeType == XmlNodeType.Text || Reader.NodeType == XmlNodeType.CDATA)
                {
                    Target = Convert(Reader.Value, Declared);
                    Reader.Read();
                    continue;
                }
                if (Reader.NodeType != XmlNodeType.Element)
                {
                    Reader.Read();
                    continue;
                }
                string Name = LocalName(Reader);
                Type Named = FindType(Name);
                bool IsItem = Named != null && typeof(ReportItemBase).IsAssignableFrom(Named);
                PropertyInfo Prop = Target == null || Target is string ? null : Target.GetType().GetProperty(Name, PropertyFlags);
                if (Prop != null && Prop.GetIndexParameters().Length > 0)
                    Prop = null;
                if (Target is TableCells && Reader.GetAttribute("Row") != null)
                {
                    int Row = int.Parse(Reader.GetAttribute("Row"), CultureInfo.InvariantCulture);
                    int Column = int.Parse(Reader.GetAttribute("Column") ?? "0", CultureInfo.InvariantCulture);
                    ((TableCells)Target).SetCellContent(Row, Column, (ReportItem)ReadObject(Reader, null));
                }
                else if (Prop != null && !IsItem)
                    ReadPropertyElement(Reader, Target, Prop);
                else if (IsItem && Target is ReportItemBase)
                    ((ReportItemBase)Target).Items.Add((ReportItemBase)ReadObject(Reader, null));
                else if (Target is IList)
                {
                    Type ItemType = Target.GetType().GetProperty("Item", new Type[] { typeof(int) }).PropertyType;
                    ((IList)Target).Add(ReadObject(Reader, ItemType));
                }
                else if (Named != null && Declared.IsAssignableFrom(Named))
                    Target = ReadObject(Reader, null);
                else
                    throw new XmlException("Unknown element <" + Reader.Name + "> in the report definition.");
            }
            Reader.Read();
        }

        private static object Convert(string Text, Type Target)
        {
            if (Target == typeof(string) || Target == typeof(object))
                return Text;
            if (Target == typeof(bool))
                return bool.Parse(Text.Trim());
            if (Target == typeof(int))
                return int.Parse(Text.Trim(), CultureInfo.InvariantCulture);
            if (Target == typeof(double))
                return double.Parse(Text.Trim(), CultureInfo.InvariantCulture);
            if (Target == typeof(float))
                return float.Parse(Text.Trim(), CultureInfo.InvariantCulture);
            if (Target.IsEnum)
                return Enum.Parse(Target, Text.Trim(), true);
            if (Target == typeof(Unit))
                return ParseUnit(Text);
            if (Target == typeof(SizeU))
            {
                Unit[] Parts = ParseUnits(Text, 2);
                return new SizeU(Parts[0], Parts[1]);
            }
            if (Target == typeof(PointU))
            {
                Unit[] Parts = ParseUnits(Text, 2);
                return new PointU(Parts[0], Parts[1]);
            }
            if (Target == typeof(MarginsU))
                return new MarginsU(ParseUnit(Text));
            throw new XmlException("Can't read \"" + Text + "\" as " + Target.Name + ".");
        }

        private static Unit[] ParseUnits(string Text, int Count)
        {
            Unit[] Parts = Text.Split(',').Select(P => ParseUnit(P)).ToArray();
            if (Parts.Length != Count)
                throw new XmlException("Expected " + Count + " measures in \"" + Text + "\".");
            return Parts;
        }

        /// <summary>"2in", "6.5mm", "1cm", "12pt", "10px"; a bare number is points.</summary>
        private static Unit ParseUnit(string Text)
        {
            string T = Text.Trim().ToLowerInvariant();
            string[] Suffixes = { "in", "mm", "cm", "pt", "px" };
            UnitType[] Types = { UnitType.Inch, UnitType.Mm, UnitType.Cm, UnitType.Point, UnitType.Pixel };
            for (int i = 0; i < Suffixes.Length; i++)
                if (T.EndsWith(Suffixes[i]))
                    return new Unit(double.Parse(T.Substring(0, T.Length - Suffixes[i].Length).Trim(), CultureInfo.InvariantCulture), Types[i]);
            return new Unit(double.Parse(T, CultureInfo.InvariantCulture));
        }
    }
}
