/*
 * Activates, imports and requests license files, and saves text files. ActiveSerialNumber signs
 * its request fields with an MD5 over a string that includes the server password. It sends the
 * sign and fields as a GET query to reg.aspx and writes a long enough reply to
 * LicenseConsts.LicenseFilePathname. ImportLicenseFile fills the same path by copying a file
 * instead. SendLicReq builds an HTML request body and passes it to the private SendMail helper.
 */
using Common.Utilities;
using System;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

namespace LicenseHelper
{
    /// <summary>
    /// 序列号帮助类。
    /// </summary>
    public class SerialsHelper
    {
        /// <summary>
        /// 激活序列号。
        /// </summary>
        /// <param name="isRent">
        /// 是否是租赁许可。如果不是，<paramref name="isRent"/>就为空，否则为true/false。
        /// </param>
        /// <param name="serial">序列号。</param>
        /// <param name="hid">硬件ID。</param>
        /// <param name="username">使用此序列号的用户名称。</param>
        /// <exception cref="Exception">如果异常则抛出<see cref="Exception"/>。</exception>
        public static void ActiveSerialNumber(bool? isRent, string serial, string hid, string username)
        {
            // md5("pwd=password&serial=serial&hid=hid&username=username&isrent=true&yearcount=1")
            string data = "";

            string yc = LicenseConsts.YearCount;

            string lt = LicenseConsts.LicenseType;

            // The test is for false only, so both true and null take the branch that adds
            // isrent=true and yearcount to the signed string.
            if (isRent == false)
            {
                // The password is part of the signed string but never appears in the URL, so the
                // server can only match the sign if it rebuilds this string with the same field
                // order.
                data = "pwd=" + LicenseConsts.ServerPwd +
                    "&serial=" + serial +
                    "&hid=" + hid +
                    "&username=" + username +
                    "&lt=" + lt;
            }
            else
            {
                data = "pwd=" + LicenseConsts.ServerPwd +
                    "&serial=" + serial +
                    "&hid=" + hid +
                    "&username=" + username +
                    "&isrent=true" +
                    "&yearcount=" + yc +
                    "&lt=" + lt;
            }

            // The sign is computed over the UTF-8 bytes of data and replaces pwd in the query
            // string.
            var sign = Md5Crypter.MD5OfStringUTF8(data);

            string u;
            // Only true selects the rent server; false and null both use ServerAddress.
            if (isRent == true)
            {
                u = LicenseConsts.ServerAddressRent;
            }
            else
            {
                u = LicenseConsts.ServerAddress;
            }
            // Yearcount and lt are always sent in the query, even when the non-rent signed string
            // left yearcount out.
            StringBuilder sb = new StringBuilder();
            sb.Append(u);
            sb.Append("/reg.aspx");
            sb.Append("?sign=");
            sb.Append(sign);
            sb.Append("&serial=");
            sb.Append(serial);
            sb.Append("&hid=");
            sb.Append(hid);
            sb.Append("&username=");
            sb.Append(username);
            sb.Append("&yearcount=");
            sb.Append(yc);
            sb.Append("&lt=");
            sb.Append(lt);

            Stream st = null;
            try
            {
                // Any failure here, including DNS, timeout or an HTTP error status, is replaced by
                // one connection message, and the original exception is not kept.
                st = ((HttpWebResponse)((HttpWebRequest)WebRequest.Create(new Uri(sb.ToString()))).GetResponse()).GetResponseStream();
            }
            catch (Exception)
            {
                throw new Exception("无法连接到服务器！请确保您的设备可以连接互联网！");
            }

            MemoryStream ms = new MemoryStream();
            CopyStream(st, ms);
            // A reply under 512 bytes is taken as a server error text and rethrown as the
            // exception message. For example, a 30-byte UTF-8 reply becomes the message, and no
            // license file is written.
            if (ms.Length < 512)
            {
                throw new Exception(Encoding.UTF8.GetString(ms.ToArray()));
            }

            byte[] bs = ms.ToArray();

            // FileMode.Create truncates an existing license file, so the previous license is lost
            // once a valid reply arrives.
            FileStream fs = new FileStream(LicenseConsts.LicenseFilePathname, FileMode.Create);
            fs.Write(bs, 0, bs.Length);
            fs.Flush();
            fs.Close();
        }

        /// <summary>
        /// 导入序列号文件，将其复制为许可证文件。
        /// </summary>
        /// <param name="filename">文件名称。</param>
        /// <exception cref="Exception">如果异常则抛出<see cref="Exception"/>。</exception>
        public static void ImportLicenseFile(string filename)
        {
            try
            {
                // Overwrite is true, so an existing license file is replaced. Any failure, such as
                // a missing source or a denied path, becomes the same permission message.
                File.Copy(filename, LicenseConsts.LicenseFilePathname, true);
            }
            catch (Exception)
            {
                throw new Exception("复制序列文件错误！程序可能没有足够的权限！");
            }
        }

        /// <summary>
        /// 重新激活序列号。
        /// </summary>
        /// <param name="code">激活码。</param>
        /// <exception cref="Exception">如果异常则抛出<see cref="Exception"/>。</exception>
        public static void Reactive(string code)
        {
            // Nothing else happens when the code verifies; the method only throws on an invalid
            // code.
            if (LicenseCheck.VerifyCode(code) == false)
            {
                throw new Exception("无效的管理员激活码！");
            }
        }

        /// <summary>
        /// 保存txt文件。
        /// </summary>
        /// <param name="filepathname">文件路径名称。</param>
        /// <param name="content">文件内容。</param>
        /// <returns>成功返回true，否则为false。</returns>
        public static bool SaveTxtFile(string filepathname, string content)
        {
            try
            {
                // Passing false leaves out the UTF-8 byte order mark.
                UTF8Encoding encoding = new UTF8Encoding(false);
                // Append is false, so any existing file at this path is overwritten.
                StreamWriter streamWriter = new StreamWriter(filepathname, false, encoding);
                // WriteLine adds a line terminator after the content.
                streamWriter.WriteLine(content);
                streamWriter.Close();
            }
            catch (Exception)
            {
                // Errors are reported with a WPF message box and a false return, not an exception,
                // so this method must run where a UI can be shown.
                System.Windows.MessageBox.Show("保存文件失败！程序可能没有足够的权限！", "提示",
                    System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Hand);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 发送许可证申请邮件。
        /// </summary>
        /// <param name="hid">申请人的硬件编号。</param>
        /// <param name="computerName">申请人的计算机名称。</param>
        /// <param name="email">申请人的邮箱。</param>
        /// <param name="username">申请人的姓名。</param>
        /// <param name="orgname">申请人的单位名称.</param>
        /// <param name="tel">申请人的联系电话。</param>
        /// <param name="orderNo">申请人的订单编号。</param>
        public static void SendLicReq(string hid, string computerName,
            string email, string username, string orgname, string tel, string orderNo)
        {
            // Each user field is HTML-encoded because SendMail marks the body as HTML. The pre
            // wrapper keeps the \r\n line breaks visible. The version shown is the one of the
            // assembly containing this class.
            string body = "<pre>程序版本：" + Assembly.GetExecutingAssembly().GetName().Version + "\r\n"
                + "\r\n"
                + "硬件编号：" + WebUtility.HtmlEncode(hid) + "\r\n"
                + "计算机名：" + WebUtility.HtmlEncode(computerName) + "\r\n"
                + "申请人电子邮箱：" + WebUtility.HtmlEncode(email) + "\r\n"
                + "申请人姓名：" + WebUtility.HtmlEncode(username) + "\r\n"
                + "申请人单位：" + WebUtility.HtmlEncode(orgname) + "\r\n"
                + "申请人联系电话：" + WebUtility.HtmlEncode(tel) + "\r\n"
                + "订单编号：" + WebUtility.HtmlEncode(orderNo);

            // The support agent address is both the sender and the SMTP login. The subject carries
            // the username and email unencoded, since the subject is not HTML.
            SendMail("license@support.example", LicenseConsts.SupportAgentEmailAddress,
                username, "许可证申请请求：" + username + "，" + email, body, null, LicenseConsts.SupportAgentEmailAddress, LicenseConsts.SupportAgentPwd);
        }

        #region 工具方法

        /// <summary>
        /// 拷贝文件流。
        /// </summary>
        /// <param name="instream">输入的文件管道。</param>
        /// <param name="outstream">输出的文件管道。</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CopyStream(Stream instream, Stream outstream)
        {

            // The 4 KB buffer is reused for each read. Only readCount bytes are written, because
            // the last read is usually shorter than the buffer.
            byte[] buffer = new byte[1024 * 4];
            int readCount = 0;
            // The loop runs until Read returns 0, meaning the end of the stream. An empty response
            // leaves outstream at length 0.
            while ((readCount = instream.Read(buffer, 0, 1024 * 4)) > 0)
            {
                outstream.Write(buffer, 0, readCount);
            }
        }

        /// <summary>
        /// 发送邮件。
        /// </summary>
        /// <param name="mailto">收件人。</param>
        /// <param name="mailfrom">发件人地址。</param>
        /// <param name="name">发件人名称。</param>
        /// <param name="subject">邮件标题。</param>
        /// <param name="body">邮件正文（是html格式）。</param>
        /// <param name="attachmentFilePathName">附件的绝对路径（可以为空）。</param>
        /// <param name="loginname">smtp服务器的登录邮箱。</param>
        /// <param name="pwd">stmp服务器登录邮箱对应的密码。</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SendMail(object mailto, object mailfrom, object name,
            object subject, object body, object attachmentFilePathName,
            object loginname, object pwd)
        {
            MailMessage message = new MailMessage();
            // The object parameters are cast to string, so a non-string argument throws
            // InvalidCastException. A null argument throws when Trim is called.
            message.From = new MailAddress(((string)mailfrom).Trim());
            message.To.Add(((string)mailto).Trim());

            message.Subject = (string)subject;

            message.SubjectEncoding = Encoding.UTF8;//邮件标题编码
            message.Body = (string)body;
            message.IsBodyHtml = true;//邮件正文是否是HTML格式
            message.BodyEncoding = Encoding.UTF8;//邮件正文编码
            // A null path skips the attachment. Otherwise the file must exist when the Attachment
            // is created.
            if (attachmentFilePathName != null)
            {
                Attachment att = new Attachment((string)attachmentFilePathName);

                // Only the file name, without its directory, is shown to the recipient.
                att.Name = Path.GetFileName((string)attachmentFilePathName);
                att.NameEncoding = Encoding.UTF8;
                att.ContentDisposition.Inline = true;
                att.ContentDisposition.DispositionType = "attachment";
                att.TransferEncoding = System.Net.Mime.TransferEncoding.Base64;
                message.Attachments.Add(att);
            }
            SmtpClient client = new SmtpClient();
            client.Host = LicenseConsts.SMTPServer;

            // The login name and password are trimmed like the addresses, so stray spaces in
            // LicenseConsts values do not break authentication.
            client.Credentials = new System.Net.NetworkCredential(((string)loginname).Trim(), ((string)pwd).Trim());

            // Send is synchronous and lets SMTP exceptions reach the caller, so SendLicReq can
            // throw.
            client.Send(message);
        }
        #endregion
    }
}
