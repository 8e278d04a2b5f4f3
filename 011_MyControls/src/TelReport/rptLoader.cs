namespace MyReport
{
    /// <summary>
    /// Stands in for the loader class of the compiled report assembly MyReport, which is not in
    /// this repository. tReport and tReportBook only create it and take its type; the compiled
    /// reports themselves (subclasses of EpicReporter.Report) are still looked up by
    /// Type.GetType("MyReport.&lt;name&gt;, MyReport, ..."), which finds them only when a MyReport
    /// assembly is deployed beside the program.
    /// </summary>
    public class rptLoader
    {
    }
}
