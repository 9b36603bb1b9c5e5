/*
 * Collects processor, baseboard and BIOS details through WMI into a HardwareInfoList, and wraps
 * the instance Encrypt, Decrypt, EncryptWithKey and DecryptWithKey methods with static helpers
 * that produce hex, Base64 or character output. Each static helper copies its input into a
 * MemoryStream and rewinds it to position zero so the cipher reads from the start. It then calls a
 * fresh LicenseCrypto instance. Dates travel as four bytes: the two halves of the year, then the
 * month and the day.
 */
using System;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.Model.Shapes;
using System.IO;
using System.Management;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
namespace Licensing
{
	#region Header

	internal sealed partial class LicenseCrypto
	{
		#region Methods

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static HardwareInfoList GetHardwareInfo()
		{
			HardwareInfoList sdf = new HardwareInfoList();
			ManagementObjectCollection sdg = null;
			// Each WMI class is queried in its own try block. A failing query drops only that
			// group, and the method carries on with the next one.
			try
			{
				ManagementClass sda = new ManagementClass("Win32_Processor");
				sdg = sda.GetInstances();
				foreach (ManagementObject mo in sdg)
				{
					HardwareInfoItem sds = new HardwareInfoItem("Prozessor 1829");
					// A missing property is stored as an empty string, so every processor item
					// holds the same three keys.
					if (mo["Version"] != null)
					{
						sds.Set("Version", mo["Version"].ToString(), "");
					}
					else
					{
						sds.Set("Version", "", "");
					}
					if (mo["Name"] != null)
					{
						sds.Set("Name", mo["Name"].ToString(), "");
					}
					else
					{
						sds.Set("Name", "", "");
					}
					if (mo["ProcessorId"] != null)
					{ 
						sds.Set("ProcessorId", mo["ProcessorId"].ToString(), "");
					}
					else
					{
						sds.Set("ProcessorId", "", "");
					}
					sdf.Items.Add(sds);
				}
			}
			catch {}
			
			//BaseBoard
			try
			{
				ManagementClass sda = new ManagementClass("Win32_BaseBoard");
				sdg = sda.GetInstances();
				foreach (ManagementObject mo in sdg)
				{
					HardwareInfoItem sds = new HardwareInfoItem("Prozessor 2845");
					if (mo["Version"] != null)
					{
						sds.Set("Version", mo["Version"].ToString(), "");
					}
					else
					{
						sds.Set("Version", "", "");
					}
					sdf.Items.Add(sds);
				}
			}
			catch {}
			 
			//BIOS
			try
			{
				ManagementClass sda = new ManagementClass("WIN32_BIOS");
				sdg = sda.GetInstances();
				foreach (ManagementObject mo in sdg)
				{
					HardwareInfoItem sds = new HardwareInfoItem("Prozessor 9234");
					if (mo["Version"] != null)
					{
						sds.Set("Version", mo["Version"].ToString(), "");
					}
					else
					{
						sds.Set("Version", "", "");
					}
					if (mo["Manufacturer"] != null)
					{
						sds.Set("Manufacturer", mo["Manufacturer"].ToString(), "");
					}
					else
					{
						sds.Set("Manufacturer", "", "");
					}
					if (mo["ReleaseDate"] != null)
					{
						sds.Set("ReleaseDate", mo["ReleaseDate"].ToString(), "");
					}
					else
					{
						sds.Set("ReleaseDate", "", "");
					}
					sdf.Items.Add(sds);
				}
			}
			catch {}
			// If all three queries fail, the returned list is empty but not null.
			return sdf;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetKeyHex()
		{
			byte[] b = GetKeyBytes();
			string str="";
			for(int i = 0; i < b.Length; i++)
			{
				// Format "X" does not pad, so each byte gives one or two digits. For example,
				// bytes 0x0A and 0xFF give "AFF".
				str += b[i].ToString("X");
			}
			return str;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string DateToString(DateTime a)
		{
			byte[] b = new byte[4];
			// The year is split into two decimal halves and needs four digits, or Substring
			// throws. For example, 2024-03-05 gives bytes 20, 24, 3 and 5, which BitConverter
			// writes as "14-18-03-05".
			b[0] = Convert.ToByte((a.Year.ToString()).Substring(0,2));
			b[1] = Convert.ToByte((a.Year.ToString()).Substring(2,2));
			b[2] = Convert.ToByte(a.Month);
			b[3] = Convert.ToByte(a.Day);
			return BitConverter.ToString(b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static DateTime StringToDate(object a)
		{
			// The input is read as groups of three decimal digits, each group one byte. Any
			// characters past the last full group are ignored, so "020024" gives bytes 20 and 24.
			byte[] bytes = new byte[a.ToString().Length / 3];
			int i = 0;
			using (MemoryStream ms = new MemoryStream())
			{
				for(i = 0; i < (a.ToString().Length) / 3; i++)
				{
					bytes[i] = Convert.ToByte((a.ToString()).Substring(i*3, 3));
				}
				ms.Write(bytes, 0, bytes.Length);
				ms.Position = 0;
				LicenseCrypto crypto = new LicenseCrypto();
				// The parsed bytes are replaced by the decrypted bytes, and the date is built from
				// those.
				byte[] DBytes = (byte[])(crypto.Decrypt(ms, true));
				bytes = DBytes;
			}
			// The year is rebuilt by joining the first two bytes as decimal text. For example, 20
			// and 24 give "2024" and the year 2024.
			DateTime dt = new DateTime(Convert.ToInt32(bytes[0].ToString()+bytes[1].ToString()),bytes[2],bytes[3]);
			return dt;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string BytesToHex(object a)
		{
			string s="";
			for (int i = 0; i < ((byte[])a).Length; i++)
			{
				s += ((byte[])a)[i].ToString("X");
			}
			return s;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string EncryptToHex(object a)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				ms.Write((byte[])a, 0, ((byte[])a).Length);
				ms.Position = 0;
				LicenseCrypto crypto = new LicenseCrypto();
				byte[] EBytes = (byte[])(crypto.Encrypt(ms, true));
				return BytesToHex(EBytes);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string EncryptWithKeyToBase64(object a, object b)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				byte[] bytes = new byte[((byte[])a).Length];
				for (int i = 0; i < ((byte[])a).Length; i++)
				{
					// Turning each byte into text and back gives the same value, so this loop
					// makes a plain copy of the input array.
					bytes[i] = Convert.ToByte(((byte[])a)[i].ToString());
				}
				ms.Write(bytes, 0, bytes.Length);
				ms.Position = 0;
				LicenseCrypto crypto = new LicenseCrypto();
				byte[] EBytes = (byte[])(crypto.EncryptWithKey(ms, b, true));
				// The encrypted bytes pass through JoinBytes and then Base64Encode.
				// EncryptWithKeyToString below stops after JoinBytes.
				return Base64Encode(JoinBytes(EBytes));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string EncryptWithKeyToString(object a, object b)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				byte[] bytes = new byte[((byte[])a).Length];
				for (int i = 0; i < ((byte[])a).Length; i++)
				{
					bytes[i] = Convert.ToByte(((byte[])a)[i].ToString());
				}
				ms.Write(bytes, 0, bytes.Length);
				ms.Position = 0;
				LicenseCrypto crypto = new LicenseCrypto();
				byte[] EBytes = (byte[])(crypto.EncryptWithKey(ms, b, true));
				return JoinBytes(EBytes);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string DecryptWithKeyToString(object a, object b)
		{
			// The input must be valid Base64 text, or FromBase64String throws before any
			// decryption.
			byte[] bytes = Convert.FromBase64String((string)a);
			using (MemoryStream ms = new MemoryStream())
			{
				ms.Write(bytes, 0, bytes.Length);
				ms.Position = 0;
				LicenseCrypto crypto = new LicenseCrypto();
				byte[] DBytes = (byte[])(crypto.DecryptWithKey(ms, b, true));
				string s = "";
				for (int i = 0; i < DBytes.Length; i++)
				{
					// Each decrypted byte becomes one char with the same code, from 0 to 255, so
					// multibyte text encodings are not decoded.
					s += (char)DBytes[i];
				}
				return s;
			}
		}
		#endregion
	}

	#endregion
}
