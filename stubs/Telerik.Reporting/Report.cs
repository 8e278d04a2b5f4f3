// Stand-in for Telerik Reporting (outside code, a report renderer that can't be had): the report,
// its parameters and page settings, report books and the report source handed to the
// processor and the viewer. They hold what the program puts in; ReportProcessor renders them.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Printing;
using System.Linq;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting
{
    /// <summary>Something that can be rendered: one report or a book of them.</summary>
    public interface IReportDocument
    {
        IEnumerable<Report> Reports { get; }
        PageSettings PageSettings { get; }
    }

    public enum ReportParameterType
    {
        String
    }

    public class ReportParameter
    {
        public ReportParameter(string name, ReportParameterType type, object value)
        {
            Name = name;
            Type = type;
            Value = value;
        }

        internal string Name { get; set; }
        internal ReportParameterType Type { get; set; }
        public object Value { get; set; }
    }

    public class ReportParameterCollection : Collection<ReportParameter>
    {
        /// <summary>The parameter with this name, or null.</summary>
        public ReportParameter this[string name]
        {
            get { return this.FirstOrDefault(Para => Para.Name == name); }
        }

        public ReportParameter Add(string name, ReportParameterType type, object value)
        {
            ReportParameter Para = new ReportParameter(name, type, value);
            Add(Para);
            return Para;
        }
    }

    /// <summary>
    /// Paper and margins. Setting a paper kind the program uses also sets the paper size; the
    /// defaults are A4 with 10 mm margins.
    /// </summary>
    public class PageSettings
    {
        private PaperKind _PaperKind;

        public PageSettings()
        {
            PaperKind = PaperKind.A4;
            Margins = new MarginsU(Unit.Mm(10));
        }

        public PaperKind PaperKind
        {
            get { return _PaperKind; }
            set
            {
                _PaperKind = value;
                if (value == PaperKind.A4)
                    PaperSize = new SizeU(Unit.Mm(210), Unit.Mm(297));
                else if (value == PaperKind.A5)
                    PaperSize = new SizeU(Unit.Mm(148), Unit.Mm(210));
                else if (value == PaperKind.Letter)
                    PaperSize = new SizeU(Unit.Inch(8.5), Unit.Inch(11));
            }
        }

        public SizeU PaperSize { get; set; }
        public MarginsU Margins { get; set; }
        public bool Landscape { get; set; }
    }

    /// <summary>
    /// A report: parameters, page settings, a data source and its sections (in Items). Before it
    /// is written out, ReportProcessor runs its data phase: OnNeedDataSource with a
    /// Processing.Report that carries the parameter values.
    /// </summary>
    public class Report : ReportItemBase, IReportDocument
    {
        private readonly ReportParameterCollection _ReportParameters = new ReportParameterCollection();
        private readonly PageSettings _PageSettings = new PageSettings();

        public ReportParameterCollection ReportParameters
        {
            get { return _ReportParameters; }
        }

        public PageSettings PageSettings
        {
            get { return _PageSettings; }
        }

        /// <summary>The data of the report, held as the program sets it.</summary>
        public object DataSource { get; set; }

        /// <summary>The width of the report's body.</summary>
        public Unit Width { get; set; }

        IEnumerable<Report> IReportDocument.Reports
        {
            get { return new Report[] { this }; }
        }

        /// <summary>Raised by OnNeedDataSource, when the report is about to be rendered.</summary>
        public event EventHandler NeedDataSource;

        /// <summary>The data phase; sender is the Processing.Report being rendered.</summary>
        protected virtual void OnNeedDataSource(object sender, EventArgs e)
        {
            if (NeedDataSource != null)
                NeedDataSource(sender, e);
        }

        internal void RunDataPhase(Processing.Report ProcessingReport)
        {
            OnNeedDataSource(ProcessingReport, EventArgs.Empty);
        }
    }

    public class ReportCollection : Collection<Report>
    {
    }

    /// <summary>Several reports rendered one after another.</summary>
    public class ReportBook : IReportDocument
    {
        private readonly ReportCollection _Reports = new ReportCollection();

        public ReportCollection Reports
        {
            get { return _Reports; }
        }

        IEnumerable<Report> IReportDocument.Reports
        {
            get { return _Reports; }
        }

        /// <summary>The page settings of the first report.</summary>
        PageSettings IReportDocument.PageSettings
        {
            get { return _Reports.Count > 0 ? _Reports[0].PageSettings : new PageSettings(); }
        }
    }

    /// <summary>Where the processor and the viewer take a document from.</summary>
    public abstract class ReportSource
    {
        internal abstract IReportDocument GetDocument();
    }

    /// <summary>A document given as an object.</summary>
    public class InstanceReportSource : ReportSource
    {
        public IReportDocument ReportDocument { get; set; }

        internal override IReportDocument GetDocument()
        {
            return ReportDocument;
        }
    }
}
