/*
 * Shows a report frame in a maximized child window, and gives the report a reference to this
 * window before adding it to LayoutRoot.
 */
namespace Concept
{
    using System.Windows;
    using System.Windows.Controls;
    using TalmeRix;
    public partial class rptReportWindow : TalmeRix.ChildWindow
    
    {
        public rptReportWindow(Concept.Report.ReportFrame rpt)
        {
            InitializeComponent();
            this.IsMaximized = true;
            rpt.PlatForm = this;
            this.State = TalmeRix.PageOn.Maximum;
            LayoutRoot.Children.Add(rpt);
        }
    }
}
