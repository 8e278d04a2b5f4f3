// Stand-in for Telerik Reporting (outside code, a report renderer that can't be had): the
// processor that renders and prints, and the processing-time objects handed to the program's
// event handlers. Rendering gives a plain UTF-8 text document of the items' values (whatever
// format is asked for); printing renders and stops there, as no printer can be driven here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Text;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting.Processing
{
    public class ParameterValue
    {
        internal ParameterValue(object Value)
        {
            this.Value = Value;
        }

        public object Value { get; private set; }
    }

    /// <summary>The report being rendered, as the data phase sees it: the parameter values.</summary>
    public class Report
    {
        private readonly Dictionary<string, ParameterValue> _Parameters = new Dictionary<string, ParameterValue>();

        internal Report(Telerik.Reporting.Report Definition)
        {
            this.Definition = Definition;
            foreach (ReportParameter Para in Definition.ReportParameters)
                _Parameters[Para.Name] = new ParameterValue(Para.Value);
        }

        internal Telerik.Reporting.Report Definition { get; private set; }

        public IDictionary<string, ParameterValue> Parameters
        {
            get { return _Parameters; }
        }
    }

    /// <summary>A rendered table: its written rows (the header and the body rows), each a list of cell texts.</summary>
    public class Table
    {
        private readonly List<string[]> _Rows = new List<string[]>();

        internal Table(Telerik.Reporting.Table Definition)
        {
            this.Definition = Definition;
        }

        internal Telerik.Reporting.Table Definition { get; private set; }

        public IList<string[]> Rows
        {
            get { return _Rows; }
        }
    }

    /// <summary>A rendered shape; handlers may set its height.</summary>
    public class Shape
    {
        internal Shape(Telerik.Reporting.Shape Definition)
        {
            Height = Definition.Height;
        }

        public Unit Height { get; set; }
    }

    public class RenderingResult
    {
        internal RenderingResult(byte[] DocumentBytes)
        {
            this.DocumentBytes = DocumentBytes;
        }

        public byte[] DocumentBytes { get; private set; }
    }

    public class ReportProcessor
    {
        /// <summary>Held only: no print job is started here.</summary>
        public PrintController PrintController { get; set; }

        /// <summary>
        /// Renders the document: each report's data phase runs, then its items' values are
        /// written out as plain UTF-8 text. The format ("PDF", "XLS", ...) is not honoured.
        /// </summary>
        public RenderingResult RenderReport(string format, ReportSource reportSource, Hashtable deviceInfo)
        {
            string Text = DocumentWriter.Write(reportSource.GetDocument());
            return new RenderingResult(Encoding.UTF8.GetBytes(Text));
        }

        /// <summary>
        /// Renders the document as RenderReport does (so the data phase and its faults run) and
        /// stops there: a printer can't be driven by this stand-in.
        /// </summary>
        public void PrintReport(ReportSource reportSource, PrinterSettings printerSettings)
        {
            DocumentWriter.Write(reportSource.GetDocument());
        }
    }
}
