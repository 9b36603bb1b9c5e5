/*
 * Computes MD5 digests of strings, encoded by encoding name or code page, and of whole files,
 * returning each as a lowercase hex string. All three hashing paths pass raw bytes through MD5hash
 * and then build the text with the same loop, two hex digits per byte.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;

namespace AnpLib.Utilities
{
    public class Md5Crypter
    {
        public static string MD5OfStringUTF8(string str)
        {
            // Fixed to UTF-8, so the same text gives the same hash whatever the system's default
            // encoding is.
            return (MD5OfString(str, "UTF-8"));
        }
        
        public static string MD5OfString(string str, string encodingName)
        {
            try
            {

                // Encoding.GetEncoding throws for an unknown name, and the catch below passes that
                // exception on to the caller.
                byte[] hashBytes = MD5hash(Encoding.GetEncoding(encodingName).GetBytes(str));
                string hashString = "";

                for (int i = 0; i < hashBytes.Length; i++)
                {
                    string HexValue = hashBytes[i].ToString("x");
                    // Format "x" drops the leading zero, so 0x0a gives "a" and is padded here to
                    // "0a"; each 16-byte digest therefore yields 32 characters.
                    if (HexValue.Length < 2)
                    {
                        hashString += "0";
                    }
                    hashString += HexValue;
                }
                return hashString;
            }
            catch (Exception e)
            {
                throw (e);
            }

        }
        
        public static string MD5OfFile(string filename)
        {
            string hashString = "";
            byte[] byteData;
            using (FileStream fileStreamer = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                // The whole file is read into one array sized to the stream length before hashing.
                byteData = new byte[fileStreamer.Length];

                new BinaryReader(fileStreamer).Read(byteData, 0, (int)fileStreamer.Length);
            }
            byte[] hashBytes = MD5hash(byteData);
            for (int i = 0; i < hashBytes.Length; i++)
            {
                string HexValue = hashBytes[i].ToString("x");
                if (HexValue.Length < 2)
                {
                    hashString += "0";
                }
                hashString += HexValue;
            }
            return hashString;
        }
        
        public static string MD5OfString(string str, int encodingCodepage)
        {
            
            try
            {

                // Same steps as the name overload, but the encoding is chosen by code page number.
                byte[] hashBytes = MD5hash(Encoding.GetEncoding(encodingCodepage).GetBytes(str));
                string hashString = "";

                for (int i = 0; i < hashBytes.Length; i++)
                {
                    string HexValue = hashBytes[i].ToString("x");
                    if (HexValue.Length < 2)
                    {
                        hashString += "0";
                    }
                    hashString += HexValue;
                }
                return hashString;
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        private static byte[] MD5hash(object data)
        {
            // data must be a byte array, or the cast throws; a new provider is created on every
            // call.
            return new MD5CryptoServiceProvider().ComputeHash((byte[])data);
        }
    }
}
