/*
 * Builds and sends one HTML, high-priority mail with one attachment, taking server, port, sender
 * and an extra hidden copy address from a new EmailCredentials lookup. The To, Cc and Bcc lists
 * are each filtered by the same shape test before addresses are added. Any exception from address
 * parsing, the settings lookup or the send is logged and turned into false, so callers see only
 * success or failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.IO;
using SL_EAL;
using eDF_BAL;

namespace ReportProcesser.Emailer
{
    public static class EmailSender
    {
        public static bool SendEmail(List<string> ObjTo, List<string> ObjCc, List<string> ObjBcc, string Subject, string Message, Stream AttachmentFile, string FileName, bool IsSsl)
        {
            try
            {
                MailMessage mail = new MailMessage();
                if (ObjTo != null)
                {
                    foreach (string s in ObjTo)
                    {
                        if (s.Trim().Contains("@") && s.Length > 5 && !s.Contains(";"))
                        {
                            mail.To.Add(s);
                        }
                    }
                }
                if (ObjCc != null)
                {
                    foreach (string s in ObjCc)
                    {
                        if(s.Trim().Contains("@") && s.Length >5 && !s.Contains(";"))
                        {
                            mail.CC.Add(s);
                        }
                    }
                }
                if (ObjBcc != null)
                {
                    foreach (string s in ObjBcc)
                    {
                        if(s.Trim().Contains("@") &&s.Length>5 && !s.Contains(";"))
                        {
                            mail.Bcc.Add(s);
                        }
                    }
                }
                mail.Subject = Subject;
                mail.Body = Message;
                mail.IsBodyHtml = true;
                mail.Priority = MailPriority.High;
                mail.Attachments.Add(new System.Net.Mail.Attachment(AttachmentFile, FileName));
                SmtpClient smtp = new SmtpClient();
                EmailCredentials ec = new EmailCredentials();

                // The sender address doubles as the SMTP user name and as the From address.
                smtp.Credentials = new System.Net.NetworkCredential(ec.Sender, ec.Password);
                mail.From = new MailAddress(ec.Sender);
               
                // The configured hidden copy is added on top of the caller's Bcc entries whenever
                // it is not blank.
                if(ec.HiddenBCC.Trim()!="")
                mail.Bcc.Add(ec.HiddenBCC);
                smtp.Host =ec.SMTP;
                smtp.Port = ec.Port;
                smtp.EnableSsl = IsSsl;
                smtp.Send(mail);

                return true;
            }
            catch (Exception ex)
            {
                eDF_BAL.ErrorHandler.LogHandler.SaveLog("Sending Email", ex.Message, ex);
                return false;
            }
        }        
    }
}
