/*
 * Mails exception reports to a fixed support address. SendExceptionMail builds a text report from
 * the assembly version, the OS string, the exception details and the local time. It then hands the
 * report to SendSupportMail, which wraps it in a UTF-8 MailMessage from a fixed sender. That
 * message is sent through an SmtpClient signed in with fixed credentials. SendExceptionMail
 * catches and drops any failure along the way.
 */
using System;
using System.Net;
using System.Reflection;
using System.Net.Mail;
using System.Text;
using System.Net.Mime;

namespace Common.Net
{
    public class Email
    {
        /// <summary>
        /// The SMTP host comes from the appSettings key "SmtpServer" of the program's config file;
        /// without it, mail goes to this machine (localhost), never to an outside server.
        /// </summary>
        private static readonly string _smtpServer = System.Configuration.ConfigurationManager.AppSettings["SmtpServer"] ?? "localhost";
        private static readonly string _supportMailAddress = "support@vendor.example";
        private static readonly string _supportAgentEmailAddress = "support.agent@vendor.example";
        private static readonly string _supportAgentPwd = "<SMTP_PASSWORD>";


        /// <summary>
        /// Any exception raised while building or sending is caught and dropped, so callers never
        /// see an error; examples are a null ex failing at ex.ToString() or an SMTP host that can't
        /// be reached.
        /// </summary>
        public static void SendExceptionMail(string userEmail, Exception ex)
        {
            try
            {
                var body = new StringBuilder();
                body.Append("Common:" + Assembly.GetExecutingAssembly().GetName().Version +
                            Environment.NewLine);
                body.Append("From Web browser" + Environment.NewLine);
                body.Append("OS:");
                body.Append(Consts.GetOSVersion() + Environment.NewLine);
                body.Append("Exception:");
                body.Append(ex.ToString() + Environment.NewLine);
                body.Append("Message:");
                body.Append(ex.Message);
                body.Append(Environment.NewLine + "StackTrace:");
                body.Append(ex.StackTrace);
                body.Append(Environment.NewLine);
                // The time is appended through its ToString, so it is local time in the current
                // culture's format.
                body.Append(DateTime.Now);
                // The user's address goes only into the subject, and passing null as the
                // attachment skips the attachment branch.
                SendSupportMail(_supportMailAddress, "ERROR from:" + userEmail, body.ToString(), null);
            }
            catch (Exception) {
            }
        }
        /// <summary>
        /// sends the mail via STMP.
        /// </summary>
        /// <param name="mailto">the address to send the mail to</param>
        /// <param name="subject">the subject</param>
        /// <param name="body">the content</param>
        private static void SendSupportMail(object mailto, object subject, object body, object attachmentFilePathName)
        {
            var mail = new MailMessage();
            mail.From = new MailAddress(_supportAgentEmailAddress.Trim());
            // The parameters are typed object but cast to string, so a non-string argument throws
            // InvalidCastException; Trim strips surrounding whitespace before the address is
            // parsed.
            mail.To.Add(((string)mailto).Trim());
            mail.Subject = (string)subject;
            mail.SubjectEncoding = Encoding.UTF8;
            mail.Body = (string)body;
            mail.IsBodyHtml = true;
            mail.BodyEncoding = Encoding.UTF8;
            if (attachmentFilePathName != null)
            {
                var attachedFile = new Attachment((string)attachmentFilePathName);
                // The recipient sees only the file name, without its directory.
                attachedFile.Name = System.IO.Path.GetFileName((string)attachmentFilePathName);
                attachedFile.NameEncoding = Encoding.UTF8;
                attachedFile.TransferEncoding = TransferEncoding.Base64;
                attachedFile.ContentDisposition.Inline = true;
                attachedFile.ContentDisposition.DispositionType = "x-attachment";
                mail.Attachments.Add(attachedFile);
            }
            var smtp = new SmtpClient(_smtpServer);
            // The sender address also serves as the SMTP user name.
            smtp.Credentials = new NetworkCredential(_supportAgentEmailAddress, _supportAgentPwd);
            smtp.Send(mail);
        }
    }
}
