// Stand-in for Telerik Reporting (outside code, a report renderer that can't be had): the reader
// of report definitions (.trdx files). It reads no report files: every definition gives a new,
// empty report.
using System.Xml;

namespace Telerik.Reporting.XmlSerialization
{
    public class ReportXmlSerializer
    {
        /// <summary>A new report with no items; the reader is left unread.</summary>
        public object Deserialize(XmlReader reader)
        {
            return new Report();
        }
    }
}
