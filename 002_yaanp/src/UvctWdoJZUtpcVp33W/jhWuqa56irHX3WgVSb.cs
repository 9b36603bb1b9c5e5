/*
 * Encrypts and decrypts byte data with a symmetric algorithm set to CBC mode, using key and IV
 * text held in four instance fields that the constructor fills. The file and text entry points
 * read a whole file into a buffer and copy it into a MemoryStream. They then hand that stream to
 * EncryptStream or DecryptStream, which turn each key and IV character into one byte, build a
 * transform and push the data through a CryptoStream into an output MemoryStream. Other entry
 * points take raw bytes or a caller-supplied key. On failure the crypto methods return a one-byte
 * array instead of throwing.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace UvctWdoJZUtpcVp33W
{
    internal sealed partial class jhWuqa56irHX3WgVSb
    {
        /// <summary>
        /// The crypto methods cast these four fields to string, so they must hold strings when
        /// used. When useAlternate is false the default key and IV pair is chosen; otherwise the
        /// alternate pair is chosen.
        /// </summary>
        private object defaultKey = "";
        private object alternateKey = "";
        private object defaultIv = "";
        private object alternateIv = "";
        private static object vLyOvdCbHv;
        private static bool GOKOINfBvY;
        private static object ADoOVkRtQu;
        private static bool gIjOJ5unCy;
        private static object pkpOHTuy50;
        private static bool bGROqPPEi3;
        private static object ejROQsWVmA;
        private static bool V91OK7PPer;
        private static object Db0OkUCpw9;
        private static bool eLwOrJqikr;
        private static object kWSOMuPZKS;
        private static bool NYEOUbYss2;
        private static object MjYOYq16vP;
        private static bool sDOOsmiyUI;
        private static object ko5OGn97SO;
        private static bool J2AOzYwnhZ;
        private static object DnWi1ATGNY;
        private static bool RN9i0cTJvc;
        private static object YoviO7e9iI;
        private static bool qTliiAtVpE;
        private static object zXWi76Ap6X;
        private static bool r8HipuDBMB;
        private static object acdiBm5M0Z;
        private static bool ceei3PEO7C;
        private static object AG5i2IykyR;
        private static bool ljKidAGlfX;
        private static object dqqiEprfZP;
        private static bool Tb2i8JEW5H;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void PrepareKeyText()
        {
            // The text comes from a numbered lookup. If the helper that elsewhere sizes the key
            // arrays returns 12 for it, the text is replaced by the result of combining it with a
            // second looked-up value.
            string text = (string)ylEKf1rG6IXm0YetS4I(49314);
            if (RkTdXoreoqRNPZc7rH7(text) == 12)
            {
                text = (string)ctbsXrrtcTBgDG3WnhY(text, ylEKf1rG6IXm0YetS4I(49366));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public jhWuqa56irHX3WgVSb()
        {
            kauQWUrqL4Edj1uhV6w();
            // Each string's length becomes the byte length of the key or IV in the crypto methods,
            // so each must suit the algorithm's accepted sizes or creating the transform throws.
            defaultKey = ylEKf1rG6IXm0YetS4I(49372);
            defaultIv = ylEKf1rG6IXm0YetS4I(49440);
            alternateKey = ylEKf1rG6IXm0YetS4I(49476);
            alternateIv = ylEKf1rG6IXm0YetS4I(49544);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] EncryptFile(string path, bool useAlternate)
        {
            // FileShare.Read lets other readers keep the file open while this method reads it. The
            // helper result sizes the buffer, and the whole content is read in one call.
            FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
            byte[] buffer = new byte[pNuEwyrrXQJHsA51DLr(file)];
            lKDFdXrfA9er1e81KpM(file, buffer, 0, buffer.Length);
            MemoryStream memory = new MemoryStream();
            GHHgnmrJqHjdXqgAv1L(memory, buffer, 0, buffer.Length);
            // The file stream is closed before encryption, so the file is released even if
            // EncryptStream fails and returns its one-byte result.
            QtssvlrgL2DsSUCICnb(file);
            return EncryptStream(memory, useAlternate);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EncryptTextToFile(string text, string outputPath)
        {
            // The text is turned into bytes with the helper pair that DecryptFileToText uses to
            // turn bytes back into text, so the two methods round-trip. Both always use the
            // alternate key and IV.
            byte[] plain = (byte[])XPt3Umr6hKC1MRPpsnA(ceYedJrIHZB6hCQY3oE(), text);
            MemoryStream memory = new MemoryStream();
            GHHgnmrJqHjdXqgAv1L(memory, plain, 0, plain.Length);
            byte[] encrypted = EncryptStream(memory, true);
            // A helper runs on a value derived from outputPath before the file is opened.
            b4DbvKrjMWdWdkOYryx(eQMfA7rUOKFoxHsb8pJ(outputPath));
            // FileMode.Create truncates an existing file. If encryption failed, the one-byte array
            // is what gets written.
            FileStream output = new FileStream(outputPath, FileMode.Create, FileAccess.ReadWrite);
            GHHgnmrJqHjdXqgAv1L(output, encrypted, 0, encrypted.Length);
            QtssvlrgL2DsSUCICnb(output);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string DecryptFileToText(string path)
        {
            FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read);
            byte[] buffer = new byte[pNuEwyrrXQJHsA51DLr(file)];
            lKDFdXrfA9er1e81KpM(file, buffer, 0, buffer.Length);
            QtssvlrgL2DsSUCICnb(file);
            MemoryStream memory = new MemoryStream();
            GHHgnmrJqHjdXqgAv1L(memory, buffer, 0, buffer.Length);
            // Passing true means only data encrypted with the alternate pair decrypts correctly
            // here. On failure DecryptStream yields one byte, which is then decoded as text.
            byte[] decrypted = DecryptStream(memory, true);
            return (string)xIs1DfrZLnpLxmqVOKI(ceYedJrIHZB6hCQY3oE(), decrypted, 0, decrypted.Length);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] ReadFileWithKey(string path, byte[] key)
        {
            FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
            byte[] buffer = new byte[pNuEwyrrXQJHsA51DLr(file)];
            lKDFdXrfA9er1e81KpM(file, buffer, 0, buffer.Length);
            QtssvlrgL2DsSUCICnb(file);
            // Whatever MPF0G8dOR3 produces from the raw file bytes and the caller's key is
            // returned unchanged.
            return MPF0G8dOR3(buffer, key);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] EncryptStream(MemoryStream input, bool useAlternate)
        {
            // position is formatted into the failure report built in the catch block.
            int position = 0;
            try
            {
                string keyText = (string)defaultKey;
                string ivText = (string)defaultIv;
                if (useAlternate)
                {
                    keyText = (string)alternateKey;
                    ivText = (string)alternateIv;
                }
                // Each character is mapped to one byte through niRNlhrBjG6HcKVPlWq, so a key text
                // of n characters gives an n-byte key. For example, 32 characters give a 32-byte
                // key.
                byte[] key = new byte[RkTdXoreoqRNPZc7rH7(keyText)];
                for (int i = 0; i < RkTdXoreoqRNPZc7rH7(keyText); i++)
                {
                    key[i] = niRNlhrBjG6HcKVPlWq(pq04fTrORF9QsOqUYVx(keyText, i));
                }
                byte[] iv = new byte[RkTdXoreoqRNPZc7rH7(ivText)];
                for (int i = 0; i < RkTdXoreoqRNPZc7rH7(ivText); i++)
                {
                    iv[i] = niRNlhrBjG6HcKVPlWq(pq04fTrORF9QsOqUYVx(ivText, i));
                }
                // CBC mode chains every block to the previous one, starting from the IV. Data can
                // therefore only be decrypted with the same key and IV pair that encrypted it.
                SymmetricAlgorithm algorithm = (SymmetricAlgorithm)JeSCIJr7CpUgB6EvuED();
                xHCiLarYqtEfB3Hw8Js(algorithm, CipherMode.CBC);
                // The encryptor is built from the explicit key and IV bytes rather than any values
                // the algorithm generated itself.
                ICryptoTransform transform = (ICryptoTransform)wZAwPcr2U3fvn15Q0cL(algorithm, key, iv);
                MemoryStream output = new MemoryStream();
                CryptoStream crypto = new CryptoStream((Stream)output, transform, CryptoStreamMode.Write);
                byte[] plain = (byte[])zliIibrHnQqZobL442b(input);
                GHHgnmrJqHjdXqgAv1L(crypto, plain, 0, plain.Length);
                // Output is read only after this call on crypto. A CryptoStream in write mode
                // holds back the last block until its final block is flushed, so reading output
                // first would miss that block.
                SxeBs6rTdCF4V5oY7hK(crypto);
                byte[] result = (byte[])zliIibrHnQqZobL442b(output);
                QtssvlrgL2DsSUCICnb(output);
                QtssvlrgL2DsSUCICnb(crypto);
                return result;
            }
            catch (Exception ex)
            {
                try
                {
                    RGKiSJrz02QwoEy0P76(sdeWUAr56MMKaS3XkLf(ylEKf1rG6IXm0YetS4I(49580), position.ToString(), ylEKf1rG6IXm0YetS4I(9008), ex.ToString()));
                }
                catch
                {
                }
            }
            // Any failure ends here, and callers receive a one-byte array rather than an exception
            // or null.
            return new byte[1];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] EncryptWithKeyAndIv(byte[] data, byte[] iv, byte[] key)
        {
            // The parameters arrive as data, iv, key, but the transform helper takes key before
            // iv. Keep that order if the call changes.
            int position = 0;
            try
            {
                // Unlike EncryptStream, no text-to-byte conversion happens. The caller's arrays
                // are used as they are, so wrong sizes surface as the one-byte failure result.
                SymmetricAlgorithm algorithm = (SymmetricAlgorithm)JeSCIJr7CpUgB6EvuED();
                xHCiLarYqtEfB3Hw8Js(algorithm, CipherMode.CBC);
                ICryptoTransform transform = (ICryptoTransform)wZAwPcr2U3fvn15Q0cL(algorithm, key, iv);
                MemoryStream output = new MemoryStream();
                CryptoStream crypto = new CryptoStream((Stream)output, transform, CryptoStreamMode.Write);
                GHHgnmrJqHjdXqgAv1L(crypto, data, 0, data.Length);
                SxeBs6rTdCF4V5oY7hK(crypto);
                byte[] result = (byte[])zliIibrHnQqZobL442b(output);
                QtssvlrgL2DsSUCICnb(output);
                QtssvlrgL2DsSUCICnb(crypto);
                return result;
            }
            catch (Exception ex)
            {
                try
                {
                    RGKiSJrz02QwoEy0P76(sdeWUAr56MMKaS3XkLf(ylEKf1rG6IXm0YetS4I(49580), position.ToString(), ylEKf1rG6IXm0YetS4I(9008), ex.ToString()));
                }
                catch
                {
                }
            }
            return new byte[1];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] EncryptBytes(byte[] data, bool useAlternate)
        {
            // This method matches EncryptStream, except that the plaintext array is taken directly
            // instead of being read out of a MemoryStream.
            int position = 0;
            try
            {
                string keyText = (string)defaultKey;
                string ivText = (string)defaultIv;
                if (useAlternate)
                {
                    keyText = (string)alternateKey;
                    ivText = (string)alternateIv;
                }
                byte[] key = new byte[RkTdXoreoqRNPZc7rH7(keyText)];
                for (int i = 0; i < RkTdXoreoqRNPZc7rH7(keyText); i++)
                {
                    key[i] = niRNlhrBjG6HcKVPlWq(pq04fTrORF9QsOqUYVx(keyText, i));
                }
                byte[] iv = new byte[RkTdXoreoqRNPZc7rH7(ivText)];
                for (int i = 0; i < RkTdXoreoqRNPZc7rH7(ivText); i++)
                {
                    iv[i] = niRNlhrBjG6HcKVPlWq(pq04fTrORF9QsOqUYVx(ivText, i));
                }
                SymmetricAlgorithm algorithm = (SymmetricAlgorithm)JeSCIJr7CpUgB6EvuED();
                xHCiLarYqtEfB3Hw8Js(algorithm, CipherMode.CBC);
                ICryptoTransform transform = (ICryptoTransform)wZAwPcr2U3fvn15Q0cL(algorithm, key, iv);
                MemoryStream output = new MemoryStream();
                CryptoStream crypto = new CryptoStream((Stream)output, transform, CryptoStreamMode.Write);
                GHHgnmrJqHjdXqgAv1L(crypto, data, 0, data.Length);
                SxeBs6rTdCF4V5oY7hK(crypto);
                byte[] result = (byte[])zliIibrHnQqZobL442b(output);
                QtssvlrgL2DsSUCICnb(output);
                QtssvlrgL2DsSUCICnb(crypto);
                return result;
            }
            catch (Exception ex)
            {
                try
                {
                    RGKiSJrz02QwoEy0P76(sdeWUAr56MMKaS3XkLf(ylEKf1rG6IXm0YetS4I(49580), position.ToString(), ylEKf1rG6IXm0YetS4I(9008), ex.ToString()));
                }
                catch
                {
                }
            }
            return new byte[1];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] EncryptStreamWithKey(MemoryStream input, byte[] key, bool useAlternate)
        {
            // The key comes from the caller while the IV still comes from the fields, so
            // useAlternate only switches the IV.
            int position = 0;
            try
            {
                string ivText = (string)defaultIv;
                if (useAlternate)
                {
                    ivText = (string)alternateIv;
                }
                // The IV text is converted one character per byte, exactly as in EncryptStream. A
                // caller-supplied key therefore pairs with the same IV bytes that EncryptStream
                // uses for the same flag.
                byte[] iv = new byte[RkTdXoreoqRNPZc7rH7(ivText)];
                for (int i = 0; i < RkTdXoreoqRNPZc7rH7(ivText); i++)
                {
                    iv[i] = niRNlhrBjG6HcKVPlWq(pq04fTrORF9QsOqUYVx(ivText, i));
                }
                SymmetricAlgorithm algorithm = (SymmetricAlgorithm)JeSCIJr7CpUgB6EvuED();
                xHCiLarYqtEfB3Hw8Js(algorithm, CipherMode.CBC);
                ICryptoTransform transform = (ICryptoTransform)wZAwPcr2U3fvn15Q0cL(algorithm, key, iv);
                MemoryStream output = new MemoryStream();
                CryptoStream crypto = new CryptoStream((Stream)output, transform, CryptoStreamMode.Write);
                byte[] plain = (byte[])zliIibrHnQqZobL442b(input);
                GHHgnmrJqHjdXqgAv1L(crypto, plain, 0, plain.Length);
                SxeBs6rTdCF4V5oY7hK(crypto);
                byte[] result = (byte[])zliIibrHnQqZobL442b(output);
                QtssvlrgL2DsSUCICnb(output);
                QtssvlrgL2DsSUCICnb(crypto);
                return result;
            }
            catch (Exception ex)
            {
                try
                {
                    RGKiSJrz02QwoEy0P76(sdeWUAr56MMKaS3XkLf(ylEKf1rG6IXm0YetS4I(49580), position.ToString(), ylEKf1rG6IXm0YetS4I(9008), ex.ToString()));
                }
                catch
                {
                }
            }
            return new byte[1];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] DecryptFile(string path, bool useAlternate)
        {
            // This mirrors EncryptFile. The whole file is buffered, copied into memory and closed
            // before DecryptStream runs.
            FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
            byte[] buffer = new byte[pNuEwyrrXQJHsA51DLr(file)];
            lKDFdXrfA9er1e81KpM(file, buffer, 0, buffer.Length);
            MemoryStream memory = new MemoryStream();
            GHHgnmrJqHjdXqgAv1L(memory, buffer, 0, buffer.Length);
            QtssvlrgL2DsSUCICnb(file);
            return DecryptStream(memory, useAlternate);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] DecryptStream(MemoryStream input, bool useAlternate)
        {
            // Unlike the encrypt methods, no report is written. A wrong key, a wrong IV flag or
            // damaged input all end silently in the one-byte result.
            try
            {
                string keyText = (string)defaultKey;
                string ivText = (string)defaultIv;
                if (useAlternate)
                {
                    keyText = (string)alternateKey;
                    ivText = (string)alternateIv;
                }
                byte[] key = new byte[RkTdXoreoqRNPZc7rH7(keyText)];
                for (int i = 0; i < RkTdXoreoqRNPZc7rH7(keyText); i++)
                {
                    key[i] = niRNlhrBjG6HcKVPlWq(pq04fTrORF9QsOqUYVx(keyText, i));
                }
                byte[] iv = new byte[RkTdXoreoqRNPZc7rH7(ivText)];
                for (int i = 0; i < RkTdXoreoqRNPZc7rH7(ivText); i++)
                {
                    iv[i] = niRNlhrBjG6HcKVPlWq(pq04fTrORF9QsOqUYVx(ivText, i));
                }
                SymmetricAlgorithm algorithm = (SymmetricAlgorithm)JeSCIJr7CpUgB6EvuED();
                xHCiLarYqtEfB3Hw8Js(algorithm, CipherMode.CBC);
                // The key and IV are selected exactly as in EncryptStream, but a different helper
                // builds the transform. Data encrypted with a given useAlternate value only
                // decrypts when the same value is passed here.
                ICryptoTransform transform = (ICryptoTransform)WidNIKfopcaJoTMyTR8(algorithm, key, iv);
                MemoryStream output = new MemoryStream();
                CryptoStream crypto = new CryptoStream((Stream)output, transform, CryptoStreamMode.Write);
                byte[] encrypted = (byte[])zliIibrHnQqZobL442b(input);
                GHHgnmrJqHjdXqgAv1L(crypto, encrypted, 0, encrypted.Length);
                // As with encryption, the final block is flushed before output is read. Otherwise
                // the last decrypted block would be missing from the result.
                SxeBs6rTdCF4V5oY7hK(crypto);
                byte[] result = (byte[])zliIibrHnQqZobL442b(output);
                QtssvlrgL2DsSUCICnb(output);
                QtssvlrgL2DsSUCICnb(crypto);
                return result;
            }
            catch
            {
            }
            return new byte[1];
        }
    }
}
