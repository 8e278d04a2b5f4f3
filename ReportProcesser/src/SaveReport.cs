/*
 * Renders a Telerik report to an in-memory PDF and can mail it. Names containing ".trdx" go
 * through ReportProcess.GenerateReport with lists decoded from named entries of the parameter
 * list, and other names are treated as type names, instantiated and given the parameters directly.
 * StreamOfReport returns null on failure, and EmailReport then returns false without sending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SL_EAL;
using System.IO;
using Telerik.Reporting.Processing;
using Telerik.Reporting;
using System.Drawing.Printing;
using ReportProcesser.Emailer;

namespace ReportProcesser
{
  public   class SaveReport
    {
      public bool EmailReport(List<string> ObjTo, List<string> ObjCc, List<string> ObjBcc, string Subject, string Message, string reportName, string Title, bool IsSsl,List<EAL> Para)
      {
          Stream file = StreamOfReport(reportName, Para);
          // The PDF is attached as Title plus ".pdf", so a Title of "Sales" gives "Sales.pdf".
          if (file != null)
              return EmailSender.SendEmail(ObjTo, ObjCc, ObjBcc, Subject, Message, file, Title + ".pdf", IsSsl);
          else
              return false;
      }

      public Stream StreamOfReport(string reportName, List<EAL> Para)
      {
          try 
	        {
                InstanceReportSource instanceReportSource = new InstanceReportSource();
                 PrintController pc = new StandardPrintController();
                 if (reportName.Contains(".trdx"))
                 {
                     ReportProcessor reportProcessor = new ReportProcessor();
                     reportProcessor.PrintController = pc;
                     PrinterSettings ps = new PrinterSettings();

                     IReportDocument iReportDoc = null;
                     ReportProcess process = new ReportProcess();
                     List<EAL> ListofObject = new List<EAL>();
                     List<EAL> rptHeader = new List<EAL>();
                     List<EAL> sqlpara = new List<EAL>();
                     List<EAL> extrapara = new List<EAL>();
                     List<REAL> relationParameter = new List<REAL>();
                     string Query = "";

                     // Para must hold entries named OP, rptHeader, SQLPara, Extra and Query, and a
                     // missing one makes FirstOrDefault return null, which throws and ends in a
                     // null result. Extra's data goes through Convert.ToString, so a null value
                     // there is decoded from an empty string instead of throwing.
                     ListofObject = eDF_BAL.Decrypting.DeserializeObject(Para.GetType(), Para.Where(p => p.ColumnName == "OP").FirstOrDefault().ColumnData.ToString()) as List<EAL>;
                     rptHeader = eDF_BAL.Decrypting.DeserializeObject(Para.GetType(), Para.Where(p => p.ColumnName == "rptHeader").FirstOrDefault().ColumnData.ToString()) as List<EAL>;
                     sqlpara = eDF_BAL.Decrypting.DeserializeObject(Para.GetType(), Para.Where(p => p.ColumnName == "SQLPara").FirstOrDefault().ColumnData.ToString()) as List<EAL>;
                     extrapara = eDF_BAL.Decrypting.DeserializeObject(Para.GetType(), Convert.ToString(Para.Where(p => p.ColumnName == "Extra").FirstOrDefault().ColumnData)) as List<EAL>;
                     Query = eDF_BAL.Decrypting.DeserializeObject(Para.Where(p => p.ColumnName == "Query").FirstOrDefault().ColumnData.ToString()) as string;
                     // FirstCopy comes from the decoded OP list, may be null and is passed on as
                     // is.
                     EAL IsFirst = ListofObject.Where(rp => rp.ColumnName == "FirstCopy").FirstOrDefault();
                     iReportDoc = process.GenerateReport(reportName, Query, ListofObject, rptHeader, sqlpara, extrapara, relationParameter, IsFirst);


                     instanceReportSource.ReportDocument = iReportDoc;
                     RenderingResult result = reportProcessor.RenderReport("PDF", instanceReportSource, null);
                     // The stream wraps the rendered bytes at position 0, so it can be attached
                     // without rewinding.
                     Stream stream = new MemoryStream(result.DocumentBytes, 0, result.DocumentBytes.Length);
                     return stream;
                 }

                 // Type.GetType returns null for an unknown name, and unknown, abstract or
                 // non-IReportDocument types all give a null result.
                 Type type = Type.GetType(reportName);
                 if (type == null || type.IsAbstract || !typeof(IReportDocument).IsAssignableFrom(type))
                     return null;
                 IReportDocument iReportDoc1 = (IReportDocument)Activator.CreateInstance(type);
                 if (iReportDoc1 != null)
                 {
                     ReportProcessor reportProcessor = new ReportProcessor();
                     foreach (EAL AnyParameter in Para)
                     {
                         // Each entry is matched by ColumnName to a parameter of the first report
                         // in the document.
                         iReportDoc1.Reports.ToList()[0].ReportParameters[AnyParameter.ColumnName].Value = AnyParameter.ColumnData;
                     }
                     reportProcessor.PrintController = pc;
                     instanceReportSource.ReportDocument = iReportDoc1;
                     RenderingResult result = reportProcessor.RenderReport("PDF", instanceReportSource, null);
                     Stream stream = new MemoryStream(result.DocumentBytes, 0, result.DocumentBytes.Length);
                     return stream;
                 }
                 else
                     return null;
	        }
	        catch (Exception ex)
	        {
                // Every failure is swallowed here and reported only as a null stream.
                return null;
	        }
      }
    }
}
