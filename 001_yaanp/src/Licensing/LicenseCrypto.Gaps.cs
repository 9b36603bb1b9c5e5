using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Licensing
{
	/// <summary>
	/// The rest of LicenseCrypto that its methods call: the key is this machine's hardware
	/// (GetHardwareInfo), so GetKeyHex is the machine's hardware id; the data is encrypted with AES, the IV in front.
	/// </summary>
	internal sealed partial class LicenseCrypto
	{
		internal byte[] GetKeyBytes()
		{
			var text = new StringBuilder();
			foreach (HardwareInfoItem item in GetHardwareInfo().Items)
			{
				text.Append(item.Name);
				foreach (KeyValuePair<string, string> value in item.Values)
					text.Append('|').Append(value.Key).Append('=').Append(value.Value);
			}
			using (var sha = SHA256.Create())
				return sha.ComputeHash(Encoding.UTF8.GetBytes(text.ToString()));
		}

		internal byte[] Encrypt(Stream data, bool closeStream)
		{
			return Transform(data, GetKeyBytes(), true, closeStream);
		}

		internal byte[] Decrypt(Stream data, bool closeStream)
		{
			return Transform(data, GetKeyBytes(), false, closeStream);
		}

		internal byte[] EncryptWithKey(Stream data, object key, bool closeStream)
		{
			return Transform(data, KeyBytes(key), true, closeStream);
		}

		internal byte[] DecryptWithKey(Stream data, object key, bool closeStream)
		{
			return Transform(data, KeyBytes(key), false, closeStream);
		}

		/// <summary>
		/// Each char carries one byte, as DecryptWithKeyToString reads the bytes back.
		/// </summary>
		internal static string JoinBytes(byte[] bytes)
		{
			var s = new StringBuilder(bytes.Length);
			foreach (byte b in bytes)
				s.Append((char)b);
			return s.ToString();
		}

		internal static string Base64Encode(string text)
		{
			var bytes = new byte[text.Length];
			for (int i = 0; i < text.Length; i++)
				bytes[i] = (byte)text[i];
			return Convert.ToBase64String(bytes);
		}

		private static byte[] KeyBytes(object key)
		{
			byte[] raw = key as byte[] ?? Encoding.UTF8.GetBytes(key.ToString());
			using (var sha = SHA256.Create())
				return sha.ComputeHash(raw);
		}

		private static byte[] Transform(Stream data, byte[] key, bool encrypt, bool closeStream)
		{
			byte[] input;
			using (var buffer = new MemoryStream())
			{
				data.CopyTo(buffer);
				input = buffer.ToArray();
			}
			if (closeStream)
				data.Close();

			using (var aes = Aes.Create())
			{
				aes.Key = key;
				if (encrypt)
				{
					aes.GenerateIV();
					using (var enc = aes.CreateEncryptor())
					{
						byte[] cipher = enc.TransformFinalBlock(input, 0, input.Length);
						byte[] result = new byte[aes.IV.Length + cipher.Length];
						Buffer.BlockCopy(aes.IV, 0, result, 0, aes.IV.Length);
						Buffer.BlockCopy(cipher, 0, result, aes.IV.Length, cipher.Length);
						return result;
					}
				}
				byte[] iv = new byte[aes.BlockSize / 8];
				Buffer.BlockCopy(input, 0, iv, 0, iv.Length);
				aes.IV = iv;
				using (var dec = aes.CreateDecryptor())
					return dec.TransformFinalBlock(input, iv.Length, input.Length - iv.Length);
			}
		}
	}

	/// <summary>
	/// The hardware items GetHardwareInfo collects (processor, base board, BIOS).
	/// </summary>
	internal sealed class HardwareInfoList
	{
		internal List<HardwareInfoItem> Items { get; } = new List<HardwareInfoItem>();
	}

	/// <summary>
	/// One hardware item: its name and its property values, in the order they were set.
	/// </summary>
	internal sealed class HardwareInfoItem
	{
		internal HardwareInfoItem(string name)
		{
			Name = name;
		}

		internal string Name { get; }

		internal List<KeyValuePair<string, string>> Values { get; } = new List<KeyValuePair<string, string>>();

		internal void Set(string key, string value, string unit)
		{
			Values.Add(new KeyValuePair<string, string>(key, value + unit));
		}
	}
}
