// Stand-in for Telerik Reporting (outside code, a report renderer that can't be had): the report
// items the program builds or loads, holding what the program puts into them. ReportProcessor
// turns them into a plain document of their values.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting
{
    /// <summary>The look of an item. Held only; the plain rendering does not use it.</summary>
    public class Style
    {
        private readonly Font _Font = new Font();
        private readonly Padding _Padding = new Padding();
        private readonly BorderWidth _BorderWidth = new BorderWidth();
        private readonly BorderStyle _BorderStyle = new BorderStyle();

        public Font Font
        {
            get { return _Font; }
        }

        public Padding Padding
        {
            get { return _Padding; }
        }

        public BorderWidth BorderWidth
        {
            get { return _BorderWidth; }
        }

        public BorderStyle BorderStyle
        {
            get { return _BorderStyle; }
        }

        public HorizontalAlign TextAlign { get; set; }
        public VerticalAlign VerticalAlign { get; set; }
    }

    /// <summary>
    /// What every item, section and report has: a name, child items, a style, a visible flag and a
    /// document-map text (which the program's .trdx layouts use as a marker).
    /// </summary>
    public abstract class ReportItemBase
    {
        private readonly ItemCollection _Items;
        private readonly Style _Style = new Style();

        protected ReportItemBase()
        {
            _Items = new ItemCollection(this);
            Name = "";
            DocumentMapText = "";
            Visible = true;
        }

        public string Name { get; set; }
        public string DocumentMapText { get; set; }
        public bool Visible { get; set; }
        public string StyleName { get; set; }

        public ItemCollection Items
        {
            get { return _Items; }
        }

        public Style Style
        {
            get { return _Style; }
        }

        /// <summary>The report this item belongs to (a report is its own).</summary>
        public Report Report
        {
            get
            {
                ReportItemBase Item = this;
                while (Item != null && !(Item is Report))
                    Item = Item.Parent;
                return Item as Report;
            }
        }

        /// <summary>Raised when the item has been filled with data during rendering.</summary>
        public event EventHandler ItemDataBound;

        internal ReportItemBase Parent { get; set; }

        internal void RaiseItemDataBound(object ProcessingItem)
        {
            if (ItemDataBound != null)
                ItemDataBound(ProcessingItem, EventArgs.Empty);
        }
    }

    /// <summary>An item placed in its container at a location, with a size.</summary>
    public abstract class ReportItem : ReportItemBase
    {
        public PointU Location { get; set; }
        public SizeU Size { get; set; }

        public Unit Width
        {
            get { return Size.Width; }
            set { Size = new SizeU(value, Size.Height); }
        }

        public Unit Height
        {
            get { return Size.Height; }
            set { Size = new SizeU(Size.Width, value); }
        }
    }

    /// <summary>The child items of an item, found by name or by type.</summary>
    public class ItemCollection : Collection<ReportItemBase>
    {
        private readonly ReportItemBase _Owner;

        internal ItemCollection(ReportItemBase Owner)
        {
            _Owner = Owner;
        }

        /// <summary>The direct child with this name, or null.</summary>
        public ReportItemBase this[string name]
        {
            get { return this.FirstOrDefault(Item => Item.Name == name); }
        }

        public void AddRange(ReportItemBase[] items)
        {
            foreach (ReportItemBase Item in items)
                Add(Item);
        }

        /// <summary>The items of this type (or derived from it), in document order; with recursive, at any depth.</summary>
        public ReportItemBase[] Find(Type type, bool recursive)
        {
            List<ReportItemBase> Found = new List<ReportItemBase>();
            Collect(this, type, recursive, Found);
            return Found.ToArray();
        }

        /// <summary>The first item of this type at any depth, or null.</summary>
        public ReportItemBase FindItem(Type type)
        {
            return Find(type, true).FirstOrDefault();
        }

        private static void Collect(ItemCollection Items, Type ItemType, bool Recursive, List<ReportItemBase> Found)
        {
            foreach (ReportItemBase Item in Items)
            {
                if (ItemType.IsInstanceOfType(Item))
                    Found.Add(Item);
                if (Recursive)
                    Collect(Item.Items, ItemType, true, Found);
            }
        }

        protected override void InsertItem(int index, ReportItemBase item)
        {
            item.Parent = _Owner;
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, ReportItemBase item)
        {
            item.Parent = _Owner;
            base.SetItem(index, item);
        }
    }

    public class TextBox : ReportItem
    {
        public TextBox()
        {
            Value = "";
            Format = "";
        }

        /// <summary>Text, or an expression when it starts with "=" (e.g. "=Fields.Amount").</summary>
        public string Value { get; set; }

        /// <summary>A composite format for the value, e.g. "{0:N2}".</summary>
        public string Format { get; set; }
    }

    public class HtmlTextBox : ReportItem
    {
        public HtmlTextBox()
        {
            Value = "";
        }

        public string Value { get; set; }
    }

    public class PictureBox : ReportItem
    {
        /// <summary>The image: here always a file path (or null).</summary>
        public object Value { get; set; }
        public ImageSizeMode Sizing { get; set; }
    }

    public class Panel : ReportItem
    {
    }

    public class Shape : ReportItem
    {
    }

    /// <summary>A band of the report: its items and its height.</summary>
    public abstract class ReportSectionBase : ReportItemBase
    {
        public Unit Height { get; set; }
    }

    public class PageHeaderSection : ReportSectionBase
    {
    }

    public class ReportHeaderSection : ReportSectionBase
    {
    }

    public class DetailSection : ReportSectionBase
    {
    }

    public class ReportFooterSection : ReportSectionBase
    {
    }

    public class PageFooterSection : ReportSectionBase
    {
    }
}
