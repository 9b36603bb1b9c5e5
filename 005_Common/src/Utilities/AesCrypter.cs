/*
 * Encrypts and decrypts strings with AES under a key derived from a text password and an IV the
 * caller supplies, exchanging ciphertext as Base64. Setting Key recomputes the 32-byte key array
 * through GetKey, so the text and byte forms stay in step, while KeyIv is stored as given. Encrypt
 * and Decrypt check that both are set, then pass the work to private helpers that run the text
 * through a CryptoStream over a MemoryStream. Both directions use UTF-8, so a round trip with the
 * same key and IV returns the original string.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;

namespace Common.Utilities
{
    public class AesCrypter
    {
        /// <summary>
        /// Derived 256-bit key, written only by the Key setter.
        /// </summary>
        private byte[] _keyBytes;
        private byte[] _keyIv;
        private string _key;

        /// <summary>
        /// KeyIV
        /// </summary>
        public byte[] KeyIv
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _keyIv;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // No length check here; assigning it to Aes.IV later throws unless it is 16 bytes,
                // the AES block size.
                _keyIv = value;
            }
        }

        /// <summary>
        /// 密钥
        /// </summary>
        public string Key
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _key;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _key = value;
                // Re-derived on every assignment, so a new Key takes effect on the next Encrypt or
                // Decrypt.
                _keyBytes = GetKey(_key);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AesCrypter(string key, byte[] keyIv)
        {
            // Set through the property so the byte key is derived at construction; a null key
            // throws NullReferenceException in GetKey when its length is read.
            Key = key;
            KeyIv = keyIv;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Encrypt(string message)
        {
            if (_keyBytes == null)
            {
                throw new Exception("密钥未设定");
            }
            if (_keyIv == null)
            {
                throw new Exception("KeyIv未设定");
            }
            // Padding makes the output longer than the input: a 5-character ASCII message fills
            // one 16-byte block, which becomes 24 Base64 characters.
            return Convert.ToBase64String(EncryptStringToBytes_Aes(message, _keyBytes, _keyIv));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Decrypt(string encryptedString)
        {
            byte[] data;
            if (_keyBytes == null)
            {
                throw new Exception("密钥未设定");
            }
            if (_keyIv == null)
            {
                throw new Exception("KeyIv未设定");
            }
            // Throws FormatException for text that is not valid Base64; an empty string decodes to
            // an empty array, which the helper rejects.
            data = Convert.FromBase64String(encryptedString);
            return DecryptStringFromBytes_Aes(data, _keyBytes, _keyIv);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] GetKey(string key)
        {
            // For "abc" (3 characters), one pass appends the 40-digit string to give 43
            // characters, and Substring keeps "abc" plus the first 29 digits.
            while (key.Length < 32)
            {
                key = key + "1234567890123456789012345678901234567890";
            }
            key = key.Substring(0, 32);
            // Only a 32-byte result is a valid 256-bit key. If a character in the first 32 encodes
            // to several UTF-8 bytes, the encoded key is cut back to its first 32 bytes.
            byte[] keyBytes = Encoding.UTF8.GetBytes(key);
            Array.Resize(ref keyBytes, 32);
            return keyBytes;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] EncryptStringToBytes_Aes(string plainText, byte[] key, byte[] iv)
        {
            byte[] encrypted;
            // An empty string is rejected as well as null, so an empty message cannot be
            // encrypted.
            if (plainText == null || plainText.Length <= 0)
            {
                throw new ArgumentNullException("plainText");
            }
            if (key == null || key.Length <= 0)
            {
                throw new ArgumentNullException("key");
            }
            if (iv == null || iv.Length <= 0)
            {
                throw new ArgumentNullException("iv");
            }
            encrypted = null;
            // A new Aes instance is made on each call, so no cipher state carries over between
            // calls; mode and padding are the Aes defaults.
            using (var aesAlg = Aes.Create())
            {
                aesAlg.Key = key;
                aesAlg.IV = iv;
                ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);
                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                        {
                            swEncrypt.Write(plainText);
                        }
                        // Read only after the writer's using block ends: disposing the writer
                        // closes the CryptoStream, which writes the final padded block. Reading
                        // earlier would lose that block, and ToArray still works on the closed
                        // MemoryStream.
                        encrypted = msEncrypt.ToArray();
                    }
                }
            }
            return encrypted;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string DecryptStringFromBytes_Aes(byte[] cipherText, byte[] key, byte[] iv)
        {
            string plaintext;
            if (cipherText == null || cipherText.Length <= 0)
            {
                throw new ArgumentNullException("cipherText");
            }
            if (key == null || key.Length <= 0)
            {
                throw new ArgumentNullException("key");
            }
            if (iv == null || iv.Length <= 0)
            {
                throw new ArgumentNullException("iv");
            }
            plaintext = null;
            using (var aesAlg = Aes.Create())
            {
                aesAlg.Key = key;
                aesAlg.IV = iv;
                ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);
                using (MemoryStream msDecrypt = new MemoryStream(cipherText))
                {
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        // UTF-8 matches the StreamWriter's default encoding in the encrypt path. A
                        // wrong key or IV usually causes a CryptographicException when the final
                        // block's padding is checked.
                        using (StreamReader srDecrypt = new StreamReader(csDecrypt, Encoding.UTF8))
                        {
                            plaintext = srDecrypt.ReadToEnd();
                        }
                    }
                }
            }
            return plaintext;
        }
    }
}
