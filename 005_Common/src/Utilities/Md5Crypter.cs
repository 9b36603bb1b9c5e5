/*
 * Computes MD5 digests of strings and files and returns each as a string of uppercase hexadecimal
 * digits. The string overloads encode the text with an encoding chosen by name or by code page.
 * The file method reads the whole file into memory. Each of them passes the bytes to MD5hash and
 * formats the digest with the same byte-by-byte loop.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;

namespace Common.Utilities
{
    /// <summary>
    /// MD5工具
    /// </summary>
    public class Md5Crypter
    {
        /// <summary>
        /// UTF8编码的字符来获取他的Md5
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string MD5OfStringUTF8(string str)
        {
            // Delegates to the name-based overload with UTF-8.
            string Charset = "utf-8";
            return Md5Crypter.MD5OfString(str, Charset);
        }

        /// <summary>
        /// 给定一个字符串按照给定的编码返回该编码对该字符串的Md5值
        /// </summary>
        /// <param name="str">字符串</param>
        /// <param name="encodingName">编码，将采用该编码为传入字符串进行编码处理后获取其Md5值</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string MD5OfString(string str, string encodingName)
        {
            try
            {
                // GetEncoding throws for an unknown name, and a null str makes GetBytes throw
                // ArgumentNullException.
                byte[] md = Md5Crypter.MD5hash(System.Text.Encoding.GetEncoding(encodingName).GetBytes(str));
                string result = "";
                string temp;
                for (int i = 0; i < md.Length; i++)
                {
                    // ToString("X") writes a byte as uppercase hex with no fixed width: 0xAB gives
                    // "AB" and 0x0F gives "F".
                    temp = md[i].ToString("X");
                    if (temp.Length < 2)
                        temp = "" + temp;
                    result += temp;
                }
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 给定一个字符串按照给定的编码返回该编码对该字符串的Md5值
        /// </summary>
        /// <param name="str">字符串</param>
        /// <param name="encodingCodepage">编码代码页，将采用该编码为传入字符串进行编码处理后获取其Md5值</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string MD5OfString(string str, int encodingCodepage)
        {
            try
            {
                // Same steps as the name-based overload, except that the encoding is looked up by
                // code page number, for example 65001 for UTF-8.
                byte[] md = Md5Crypter.MD5hash(System.Text.Encoding.GetEncoding(encodingCodepage).GetBytes(str));
                string result = "";
                string temp;
                for (int i = 0; i < md.Length; i++)
                {
                    temp = md[i].ToString("X");
                    if (temp.Length < 2)
                        temp = "" + temp;
                    result += temp;
                }
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 对byte[]进行Md5加密，返回byte[]。
        /// </summary>
        /// <param name="data"></param>
        /// <returns>System.Byte[]</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte[] MD5hash(Object data)
        {
            // The argument is cast to byte[], so any other type throws InvalidCastException; the
            // digest is 16 bytes.
            return new MD5CryptoServiceProvider().ComputeHash((byte[])data);
        }

        /// <summary>
        /// 获取文件的md5值
        /// </summary>
        /// <param name="filename">文件名</param>
        /// <returns>System.String</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string MD5OfFile(string filename)
        {
            byte[] result;
            using (FileStream file = new System.IO.FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                // The buffer is sized to the whole file, so the entire file is held in memory at
                // once.
                result = new byte[file.Length];
                new BinaryReader(file).Read(result, 0, (int)file.Length);
            }
            // The digest is formatted by the same loop as the string overloads.
            byte[] md = (byte[])Md5Crypter.MD5hash(result);

            string res = "";
            string temp;
            for (int i = 0; i < md.Length; i++)
            {
                temp = md[i].ToString("X");
                if (temp.Length < 2)
                    temp = "" + temp;
                res += temp;
            }
            return res;
        }
    }
}
