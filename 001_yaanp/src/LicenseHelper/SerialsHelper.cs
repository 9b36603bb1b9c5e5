/*
 * Handles the client side of licensing: activation builds an MD5 token from a salt plus the
 * serial, hardware id and user name, sends it with those values as a GET query to a timed or
 * permanent URL, and saves the reply as the license file when it is at least 512 bytes long. A
 * license file can also be copied into the same path, a renewal code checked, text saved as UTF-8,
 * and a license request mailed over SMTP through the support account in LicenseConsts. CopyStream
 * buffers the server reply for activation.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using System.Windows;
using System.Net.Mail;
using System.Reflection;
using System.Runtime.CompilerServices;

using AnpLib.Utilities;

namespace LicenseHelper
{
	/// <summary>
	/// 项目序列号Helper
	/// 用于激活等操作
	/// </summary>
	public class SerialsHelper
	{
		private const string ExtraValue = "";
		private const string TokenSuffix = "";
		private const string RentTokenSuffix = "";
		private const string ExtraParam = "";
		private const string ExtraParam2 = "";
		private const string LicenseRequestMailTo = "license@vendor.example";

		/// <summary>
		/// 激活项目序列号
		/// </summary>
		/// <param name="serial"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ActiveSerialNumber(bool? isRent, string serial, string hid, string username)
		{
			// Only isRent == false takes the short token form; true and null both take the longer
			// form with two extra fields.
			string orig;
			if (isRent == false)
				orig = LicenseConsts.salt + serial + "," + hid + "," + username + TokenSuffix;
			else
				orig = LicenseConsts.salt + serial + "," + hid + "," + username + "," + ExtraValue + "," + ExtraValue + RentTokenSuffix;
			string md5 = Md5Crypter.MD5OfStringUTF8(orig);
			string actURIStr;
			// Only true picks the timed URL, so a null isRent pairs the longer token with the
			// permanent URL.
			if (isRent == true)
				actURIStr = LicenseConsts.TimelySerialUrl;
			else
				actURIStr = LicenseConsts.PermanentSerialUrl;
			// The query carries the token together with the same serial, hid and username it was
			// computed from, appended as given.
			var sb = new StringBuilder();
			sb.Append(actURIStr);
			sb.Append("?token=");
			sb.Append(md5);
			sb.Append("&serial=");
			sb.Append(serial);
			sb.Append("&hid=");
			sb.Append(hid);
			sb.Append("&username=");
			sb.Append(username);
			sb.Append(ExtraParam);
			sb.Append(ExtraValue);
			sb.Append(ExtraParam2);
			sb.Append(ExtraValue);

			Stream responseStream;
			// Any failure creating the request or getting the response, including an HTTP error
			// status that GetResponse throws as WebException, becomes one generic connection error
			// and the inner exception is dropped.
			try
			{
				var req = WebRequest.Create(new Uri(sb.ToString()));
				responseStream = ((HttpWebResponse)req.GetResponse()).GetResponseStream();
			}
			catch (Exception)
			{
				throw new Exception("连接授权服务器失败");
			}
			MemoryStream mems = new MemoryStream();
			CopyStream(responseStream, mems);

			// A reply under 512 bytes is taken as a server message and thrown as UTF-8 text; for
			// example a 40-byte reply throws, while a 600-byte one is written to disk.
			if (mems.Length < 512)
				throw new Exception(Encoding.UTF8.GetString(mems.ToArray()));

			var buf = mems.ToArray();
			// FileMode.Create replaces any existing license file with the reply bytes.
			FileStream sfile = new FileStream(LicenseConsts.LicenseFilePathname, FileMode.Create);
			sfile.Write(buf, 0, buf.Length);
			sfile.Flush();
			sfile.Close();
		}

		/// <summary>
		/// 导入授权文件
		/// </summary>
		/// <param name="filename"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ImportLicenseFile(string filename)
		{
			try
			{
				// The true argument overwrites an existing license file; any failure, such as a
				// missing source file, is reported as one generic import error.
				File.Copy(filename, LicenseConsts.LicenseFilePathname, true);
			}
			catch (Exception)
			{
				throw new Exception("导入授权文件失败");
			}
		}

		/// <summary>
		/// 续费项目序列号
		/// </summary>
		/// <param name="code"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Reactive(string code)
		{
			//判断注册码是否可用

			bool ok = License.Status.ReactivationCheck(code);
			// A rejected code surfaces as an exception, not as a return value.
			if (!ok)
				throw new Exception("续费代码错误");
		}

		/// <summary>
		/// write txt file
		/// </summary>
		/// <param name="filepathname"></param>
		/// <param name="content"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool SaveTxtFile(string filepathname, string content)
		{
			try
			{
				// Passing false leaves out the UTF-8 byte order mark; WriteLine then adds a line
				// terminator after the content.
				UTF8Encoding c = new UTF8Encoding(false);
				if (true)
				{
					StreamWriter s = new StreamWriter(filepathname, false, c);
					s.WriteLine(content);
					s.Close();
				}
				return true;
			}
			catch (Exception)
			{
				// Failures are shown to the user in a message box and reported as false instead of
				// being thrown.
				MessageBox.Show("保存文件失败!", "保存文件失败!", MessageBoxButton.OK, MessageBoxImage.Hand);
				return false;
			}

		}

		/// <summary>
		/// 发送授权申请邮件
		/// </summary>
		/// <param name="hid"></param>
		/// <param name="computerName"></param>
		/// <param name="email"></param>
		/// <param name="username"></param>
		/// <param name="orgname"></param>
		/// <param name="tel"></param>
		/// <param name="orderNo"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SendLicReq(string hid, string computerName, string email, string username, string orgname, string tel, string orderNo)
		{
			// The body is "v" plus the executing assembly version, then the fields joined by
			// single spaces; string.Concat turns a null version or field into an empty string.
			string content = string.Concat(new string[]
			{
				"v",
				Assembly.GetExecutingAssembly().GetName().Version?.ToString(),
				"申请授权 ",
				hid,
				" ",
				computerName,
				" ",
				email,
				" ",
				username,
				" ",
				orgname,
				" ",
				tel,
				" ",
				orderNo
			});
			// The support address serves as sender and as SMTP login, and no attachment is passed.
			SerialsHelper.SendMail(LicenseRequestMailTo, LicenseConsts.SupportAgentEmailAddress, username, string.Concat("申请界面授权码,", username, " ", email), content, null, LicenseConsts.SupportAgentEmailAddress, LicenseConsts.SupportAgentPwd);
		}

		/// <summary>
		/// Send mail 
		/// </summary>
		/// <param name="mailto"></param>
		/// <param name="mailfrom"></param>
		/// <param name="name"></param>
		/// <param name="subject"></param>
		/// <param name="body"></param>
		/// <param name="attachmentFilePathName"></param>
		/// <param name="loginname"></param>
		/// <param name="pwd"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void SendMail(object mailto, object mailfrom, object name, object subject, object body, object attachmentFilePathName, object loginname, object pwd)
		{
			MailMessage mailMessage = new MailMessage();
			// Parameters arrive as object and are cast to string, so a non-string argument throws
			// InvalidCastException and a null mailfrom, mailto, loginname or pwd fails on Trim.
			mailMessage.From = new MailAddress(((string)mailfrom).Trim());//发送人邮箱   
			mailMessage.Subject = (string)subject;
			mailMessage.SubjectEncoding = Encoding.UTF8;
			mailMessage.Body = (string)body;
			mailMessage.IsBodyHtml = true;
			//收件方信息   
			mailMessage.To.Add(((string)mailto).Trim());
			mailMessage.BodyEncoding = Encoding.UTF8;
			//附件信息，按需使用
			if (attachmentFilePathName != null)
			{
				Attachment item = new Attachment((string)attachmentFilePathName);
				item.ContentDisposition.Inline = true;
				item.ContentDisposition.DispositionType = "attachment";
				item.TransferEncoding = System.Net.Mime.TransferEncoding.Base64;
				item.NameEncoding = Encoding.UTF8;
				// The attachment is labelled with the file name only, not the full path.
				item.Name = Path.GetFileName((string)attachmentFilePathName);
				mailMessage.Attachments.Add(item);
			}
			//发送者邮箱的基础信息，如服务器，账户密码等
			SmtpClient smtpClient = new SmtpClient();
			// Only the host and credentials are set; Send blocks until the server accepts the
			// message or throws.
			smtpClient.Host = LicenseConsts.SMTPServer;
			smtpClient.Credentials = new NetworkCredential(((string)loginname).Trim(), ((string)pwd).Trim());//这里填发送人邮箱的账户和密码   
			smtpClient.Send(mailMessage);
		}

		/// <summary>
		/// copy stream
		/// </summary>
		/// <param name="instream"></param>
		/// <param name="outstream"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void CopyStream(Stream instream, Stream outstream)
		{
			byte[] buffer = new byte[4096];
			int num;
			// Read returns 0 only at end of stream, so the loop copies chunks of up to 4096 bytes
			// and writes just the count actually read.
			while ((num = instream.Read(buffer, 0, 4096)) > 0)
			{
				outstream.Write(buffer, 0, num);
			}
		}
	}
}
