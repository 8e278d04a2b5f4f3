// Stand-in for Telerik Reporting (outside code, a report renderer that can't be had): the
// measures and style parts of namespace Telerik.Reporting.Drawing that the program's reports
// set. They only hold values; nothing is laid out with them.
namespace Telerik.Reporting.Drawing
{
    /// <summary>
    /// The unit of a measure. Point comes first, so a measure left unset is 0 points (which the
    /// program's own ToMm reads as 0 mm).
    /// </summary>
    public enum UnitType
    {
        Point,
        Pixel,
        Inch,
        Mm,
        Cm
    }

    /// <summary>A length with its unit.</summary>
    public struct Unit
    {
        private readonly float _Value;
        private readonly UnitType _Type;

        /// <summary>A length in points (the program gives font sizes, paddings and border widths so).</summary>
        public Unit(double Value)
            : this(Value, UnitType.Point)
        {
        }

        public Unit(double Value, UnitType Type)
        {
            _Value = (float)Value;
            _Type = Type;
        }

        public float Value
        {
            get { return _Value; }
        }

        public UnitType Type
        {
            get { return _Type; }
        }

        public static Unit Inch(double Value)
        {
            return new Unit(Value, UnitType.Inch);
        }

        public static Unit Mm(double Value)
        {
            return new Unit(Value, UnitType.Mm);
        }

        public static Unit Point(double Value)
        {
            return new Unit(Value, UnitType.Point);
        }
    }

    /// <summary>A width and a height.</summary>
    public struct SizeU
    {
        private readonly Unit _Width;
        private readonly Unit _Height;

        public SizeU(Unit Width, Unit Height)
        {
            _Width = Width;
            _Height = Height;
        }

        public Unit Width
        {
            get { return _Width; }
        }

        public Unit Height
        {
            get { return _Height; }
        }
    }

    /// <summary>A position: X from the left, Y from the top of the container.</summary>
    public struct PointU
    {
        private readonly Unit _X;
        private readonly Unit _Y;

        public PointU(Unit X, Unit Y)
        {
            _X = X;
            _Y = Y;
        }

        public Unit X
        {
            get { return _X; }
        }

        public Unit Y
        {
            get { return _Y; }
        }
    }

    /// <summary>The four page margins. A class, because the program sets one side of the page's margins in place.</summary>
    public class MarginsU
    {
        public MarginsU(Unit All)
        {
            Left = All;
            Right = All;
            Top = All;
            Bottom = All;
        }

        public Unit Left { get; set; }
        public Unit Right { get; internal set; }
        public Unit Top { get; internal set; }
        public Unit Bottom { get; internal set; }
    }

    public enum HorizontalAlign
    {
        Left,
        Center,
        Right
    }

    public enum VerticalAlign
    {
        Top,
        Middle
    }

    /// <summary>The line of a border. None is the unset value; Solid is the plain line of a grid.</summary>
    public enum BorderType
    {
        None,
        Solid,
        Double,
        Dashed
    }

    public enum ImageSizeMode
    {
        AutoSize,
        Stretch
    }

    public class Font
    {
        public Unit Size { get; set; }
        public bool Bold { get; set; }
        public string Name { get; set; }
    }

    public class Padding
    {
        public Unit Left { get; set; }
        public Unit Right { get; set; }
        public Unit Top { get; set; }
        public Unit Bottom { get; set; }
    }

    public class BorderWidth
    {
        public Unit Left { get; set; }
        public Unit Right { get; set; }
        public Unit Top { get; set; }
        public Unit Bottom { get; set; }
    }

    /// <summary>The line type of each side; Default sets all four sides.</summary>
    public class BorderStyle
    {
        private BorderType _Default;

        public BorderType Default
        {
            get { return _Default; }
            set
            {
                _Default = value;
                Left = value;
                Right = value;
                Top = value;
                Bottom = value;
            }
        }

        internal BorderType Left { get; set; }
        internal BorderType Right { get; set; }
        public BorderType Top { get; set; }
        internal BorderType Bottom { get; set; }
    }
}
