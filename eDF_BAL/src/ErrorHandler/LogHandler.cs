/*
 * Error reporting helpers. SaveLog formats an exception, a position label and a message as HTML
 * and tries to mail them, falling back to appending them to Error.html if the send fails. Write
 * appends a timestamped line to eLog.html, and Delete removes that file. ErrorEmail sends a given
 * subject and body with its own fixed SMTP host, port and credentials. Write, SaveLog and
 * ErrorEmail catch their own mail and file errors, while Delete does not.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Mail;
using System.Net;
using SL_EAL;

namespace eDF_BAL.ErrorHandler
{
    public static class LogHandler
    {
        const string LogPath = "eLog.html";
        /// <summary>
        /// Shared by Write and SendMailForError; each assigns it inside a using block, so no file
        /// stays open between calls.
        /// </summary>
        private static StreamWriter ErrorFile;
        /// <summary>
        /// The path is relative, so the file is created in the process working directory. Any
        /// failure, such as a locked file, is ignored, and "&lt;br/&gt;" separates entries when the
        /// file is viewed as HTML.
        /// </summary>
        public static void Write(string Message, string Possition)
        {
            try
            {
                using (ErrorFile = System.IO.File.AppendText(LogPath))
                {
                    ErrorFile.Write(System.DateTime.Now.ToString() + "::" + Possition + " : " + Message + "<br/>");
                }
            }
            catch (Exception)
            {
            }
        }
        public static void Delete()
        {
            if (File.Exists(LogPath))
                File.Delete(LogPath);
        }

        /// <summary>
        /// Called by Invoker before rethrowing; the success flag from SendMailForError is dropped.
        /// </summary>
        public static void SaveLog(string Possition, string Message, Exception err)
        {
            SendMailForError(DataDetails(Possition, Message, err));
        }

        /// <summary>
        /// err must be non-null because its message, stack trace and source are read here; the
        /// position label and message follow in bold.
        /// </summary>
        private static string DataDetails(string Possition, string Message, Exception err)
        {
            string strDetails = "<h2>#Error Details @  " + System.DateTime.Now.ToString() + "  </h2><hr> " +
                                "Exception: Message " + Convert.ToString(err.Message) +
                                "=> Trace" + Convert.ToString(err.StackTrace) +
                                "<br>=> Source" + Convert.ToString(err.Source) ?? "";
            strDetails += "<br> <hr /><b>Possition Name: " + Possition + "</b><br>";
            strDetails += "<br> <hr /><b>Possition Message: " + Message + "</b><br>";
            return strDetails;
        }

        /// <summary>
        /// Callers learn of a failed send only through the false return.
        /// </summary>
        public static bool ErrorEmail(string Subject, string Message)
        {
            try
            {
                MailMessage msg = new MailMessage();

                msg.Subject = Subject;
                msg.Body = Message;
                msg.IsBodyHtml = true;
                msg.Priority = MailPriority.High;

                SmtpClient client = new SmtpClient();
                client.Credentials = new NetworkCredential("error@company.example", "<SMTP_PASSWORD>");
                msg.From = new MailAddress("error@company.example");
                msg.To.Add("developer@company.example");
                client.Host = "mail.company.example";
                client.Port = 25;
                client.Send(msg);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static bool SendMailForError(string ErrorDetails)
        {
            // Customer is fixed, so the subject and the footer always show NULL.
            string Customer = "NULL";
            string sBody = "<html><head><style>" +
                            "\t.clsFont" +
                            "\t{FONT-WEIGHT: 500;FONT-SIZE: 10pt;COLOR: black;FONT-FAMILY: Verdana, Arial;TEXT-DECORATION: none}" +
                            "\t.clsBody" +
                            "\t{FONT-WEIGHT: 500;FONT-SIZE: 10pt;COLOR: #333333;FONT-FAMILY: Verdana, Arial;TEXT-DECORATION: none}" +
                            "</style></head><body bgcolor='#ffffff'>";
            sBody += "<table border=0 width='100%' cellspacing=0 cellpadding=0><tr>" +
                        "<td class='clsBody'> <b> Message: </b> <br><br>"+ ErrorDetails +"</td></tr></table><hr>";
            sBody += "<table border=0 width='100%' cellspacing=0 cellpadding=0><tr>" + 
                        "<td align='left' class='clsFont'> This message comes from  " + Customer + " </td><td align='right' class='clsFont'>" + System.DateTime.Now.ToString() + " </td>" +
                        "</tr></table>";
            try
            {
                MailMessage msg = new MailMessage("alerts@company.example", "developer@company.example", "Error @ " + Customer, sBody);
                msg.IsBodyHtml = true;
                // A parameterless SmtpClient takes its host and port from the application's mail
                // settings configuration; without them Send throws and the file fallback runs.
                SmtpClient client = new SmtpClient();
                client.Send(msg);
            }
            catch (Exception)
            {
                // The fallback appends to Error.html with no separator between entries, and the
                // method returns false whether or not this write succeeds.
                try
                {
                    using (ErrorFile = System.IO.File.AppendText("Error.html"))
                    {
                        ErrorFile.Write(System.DateTime.Now.ToString() + "::" + ErrorDetails);
                    }
                }
                catch (Exception)
                {
                    return false;
                }
                return false;
            }
            return true;
        }
    }
}
