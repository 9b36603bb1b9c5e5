/*
 * Builds a diagnostic report from an exception and mails it as HTML to a fixed support address
 * through a fixed SMTP server. SendExceptionMail assembles the text (assembly version, OS version,
 * exception text, message, stack trace and local time) and passes it to SendSupportMail.
 * SendSupportMail builds the message, optionally attaches a file, signs in with the static sender
 * credentials and sends. Any failure while building or sending is swallowed, so reporting never
 * throws to the caller.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Text;

namespace Common.Net
{
    /// <summary>
    /// (定义辅助函数:封装发送邮件)
    /// </summary>
    public class Email
    {
        private static readonly string _smtpServer = "smtp.mail.example";
        private static readonly string _supportMailAddress = "support@mail.example";
        private static readonly string _supportAgentEmailAddress = "agent@mail.example";
        private static readonly string _supportAgentPwd = "<password>";

        /// <summary>
        /// 发送异常邮件至开发支持方
        /// </summary>
        /// <param name="userEmail">用户邮箱（异常重现）</param>
        /// <param name="ex">异常信息</param>
        public static void SendExceptionMail(string userEmail, Exception ex)
        {
            string OSVersion = string.Empty;
            try
            {
                // Sections are separated by semicolons, and the verbatim literals add line breaks
                // after the OS version, exception text and message.
                var sb = new StringBuilder();
                sb.Append("Assembly Ver:" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version + ";");
                sb.Append("MachineName:");
                sb.Append(";OSVersion:");
                OSVersion = Consts.GetOSVersion();
                OSVersion = OSVersion + @";
";
                sb.Append(OSVersion);
                sb.Append("Exception:");
                sb.Append(ex.ToString() + @";
");
                sb.Append("Message:");
                sb.Append(ex.Message);
                sb.Append(@";
StackTrace:");
                sb.Append(ex.StackTrace);
                sb.Append(";");
                sb.Append(DateTime.Now);
                // The subject carries the caller's email so the report can be tied to a user, and
                // no attachment is passed.
                SendSupportMail(_supportMailAddress, "【FCE应用异常】来自" + userEmail, sb.ToString(), null);
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// 发送邮件至开发支持方
        /// </summary>
        /// <param name="mailto">接收方</param>
        /// <param name="subject">邮件主题</param>
        /// <param name="body">邮件内容</param>
        /// <param name="attachmentFilePathName">附件完整路径</param>
        private static void SendSupportMail(object mailto, object subject, object body, object attachmentFilePathName)
        {
            // Arguments arrive as object and are cast to string, so a non-string value throws
            // InvalidCastException and a null recipient throws on Trim.
            var mailMessage = new MailMessage();
            mailMessage.Subject = (string)subject;
            mailMessage.SubjectEncoding = Encoding.UTF8;
            mailMessage.IsBodyHtml = true;

            mailMessage.From = new MailAddress(((string)_supportAgentEmailAddress).Trim());
            mailMessage.To.Add(((string)mailto).Trim());
            mailMessage.Body = (string)body;
            mailMessage.BodyEncoding = Encoding.UTF8;

            Attachment attachment = null;
            // Null means no attachment; otherwise the path must name an existing file, which the
            // mail labels by its file name only.
            if (attachmentFilePathName != null)
            {
                attachment = new Attachment((string)attachmentFilePathName);
                attachment.Name = Path.GetFileName((string)attachmentFilePathName);
                attachment.NameEncoding = Encoding.UTF8;
                attachment.TransferEncoding = System.Net.Mime.TransferEncoding.Base64;
                attachment.ContentDisposition.Inline = true;
                attachment.ContentDisposition.DispositionType = "attachment";
                mailMessage.Attachments.Add(attachment);
            }

            // Send blocks until the server accepts the message, and the sender address doubles as
            // the login name.
            var smtp = new SmtpClient();
            smtp.Host = _smtpServer;
            smtp.Credentials = new NetworkCredential(_supportAgentEmailAddress, _supportAgentPwd);
            smtp.Send(mailMessage);
        }
    }
}
