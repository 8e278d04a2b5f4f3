namespace MyReport
{
    /// <summary>
    /// An empty class in the place of the loader class of the compiled report assembly MyReport:
    /// tReport and tReportBook only create it and take its type. It loads nothing; the compiled
    /// reports (subclasses of EpicReporter.Report) are looked up by
    /// Type.GetType("MyReport.&lt;name&gt;, MyReport, ..."), which finds them only when a MyReport
    /// assembly is deployed beside the program.
    /// </summary>
    public class rptLoader
    {
    }
}
