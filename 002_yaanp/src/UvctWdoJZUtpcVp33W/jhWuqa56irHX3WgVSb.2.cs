using System.IO;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;
namespace UvctWdoJZUtpcVp33W
{
    internal sealed partial class jhWuqa56irHX3WgVSb
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] TransformStream(MemoryStream input, byte[] key, bool useAlternateIv)
        {
            try
            {
                string ivText = (string)grHOjC5CxS;
                if (useAlternateIv)
                {
                    ivText = (string)ef3OCaTJcF;
                }
                byte[] iv = new byte[RkTdXoreoqRNPZc7rH7(ivText)];
                for (int index = 0; index < RkTdXoreoqRNPZc7rH7(ivText); index++)
                {
                    iv[index] = niRNlhrBjG6HcKVPlWq(pq04fTrORF9QsOqUYVx(ivText, index));
                }
                SymmetricAlgorithm symmetricAlgorithm = (SymmetricAlgorithm)JeSCIJr7CpUgB6EvuED();
                xHCiLarYqtEfB3Hw8Js(symmetricAlgorithm, CipherMode.CBC);
                ICryptoTransform transform = (ICryptoTransform)WidNIKfopcaJoTMyTR8(symmetricAlgorithm, key, iv);
                MemoryStream memoryStream = new MemoryStream();
                CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write);
                byte[] values = (byte[])zliIibrHnQqZobL442b(input);
                GHHgnmrJqHjdXqgAv1L(cryptoStream, values, 0, values.Length);
                SxeBs6rTdCF4V5oY7hK(cryptoStream);
                byte[] result = (byte[])zliIibrHnQqZobL442b(memoryStream);
                QtssvlrgL2DsSUCICnb(memoryStream);
                QtssvlrgL2DsSUCICnb(cryptoStream);
                return result;
            }
            catch
            {
            }
            byte[] result2;
            result2 = new byte[1];
            return result2;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] TransformBytes(byte[] input, byte[] key)
        {
            try
            {
                string text = (string)grHOjC5CxS;
                byte[] bytes = new byte[RkTdXoreoqRNPZc7rH7(text)];
                for (int num = 0; num < RkTdXoreoqRNPZc7rH7(text); num++)
                {
                    bytes[num] = niRNlhrBjG6HcKVPlWq(pq04fTrORF9QsOqUYVx(text, num));
                }
                SymmetricAlgorithm symmetricAlgorithm = (SymmetricAlgorithm)JeSCIJr7CpUgB6EvuED();
                xHCiLarYqtEfB3Hw8Js(symmetricAlgorithm, CipherMode.CBC);
                ICryptoTransform transform = (ICryptoTransform)wZAwPcr2U3fvn15Q0cL(symmetricAlgorithm, key, bytes);
                MemoryStream memoryStream = new MemoryStream();
                CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write);
                byte[] values = input;
                GHHgnmrJqHjdXqgAv1L(cryptoStream, values, 0, values.Length);
                SxeBs6rTdCF4V5oY7hK(cryptoStream);
                byte[] result = (byte[])zliIibrHnQqZobL442b(memoryStream);
                QtssvlrgL2DsSUCICnb(memoryStream);
                QtssvlrgL2DsSUCICnb(cryptoStream);
                return result;
            }
            catch
            {
            }
            byte[] result2;
            result2 = new byte[1];
            return result2;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] TransformStreamWithKey(MemoryStream input, byte[] key)
        {
            try
            {
                string text = (string)grHOjC5CxS;
                byte[] iv = new byte[RkTdXoreoqRNPZc7rH7(text)];
                for (int num = 0; num < RkTdXoreoqRNPZc7rH7(text); num++)
                {
                    iv[num] = niRNlhrBjG6HcKVPlWq(pq04fTrORF9QsOqUYVx(text, num));
                }
                SymmetricAlgorithm symmetricAlgorithm = (SymmetricAlgorithm)JeSCIJr7CpUgB6EvuED();
                xHCiLarYqtEfB3Hw8Js(symmetricAlgorithm, CipherMode.CBC);
                ICryptoTransform transform = (ICryptoTransform)WidNIKfopcaJoTMyTR8(symmetricAlgorithm, key, iv);
                MemoryStream memoryStream = new MemoryStream();
                CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write);
                byte[] values = (byte[])zliIibrHnQqZobL442b(input);
                GHHgnmrJqHjdXqgAv1L(cryptoStream, values, 0, values.Length);
                SxeBs6rTdCF4V5oY7hK(cryptoStream);
                byte[] result = (byte[])zliIibrHnQqZobL442b(memoryStream);
                QtssvlrgL2DsSUCICnb(memoryStream);
                QtssvlrgL2DsSUCICnb(cryptoStream);
                return result;
            }
            catch
            {
            }
            byte[] result2;
            result2 = new byte[1];
            return result2;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MemoryStream TransformToStream(MemoryStream input, bool useAlternateKey)
        {
            try
            {
                string text = (string)KbWObABMOM;
                string text2 = (string)grHOjC5CxS;
                if (useAlternateKey)
                {
                    text = (string)yZcOaSuxrp;
                    text2 = (string)ef3OCaTJcF;
                }
                byte[] key = new byte[RkTdXoreoqRNPZc7rH7(text)];
                for (int num = 0; num < RkTdXoreoqRNPZc7rH7(text); num++)
                {
                    key[num] = niRNlhrBjG6HcKVPlWq(pq04fTrORF9QsOqUYVx(text, num));
                }
                byte[] iv = new byte[RkTdXoreoqRNPZc7rH7(text2)];
                for (int num2 = 0; num2 < RkTdXoreoqRNPZc7rH7(text2); num2++)
                {
                    iv[num2] = niRNlhrBjG6HcKVPlWq(pq04fTrORF9QsOqUYVx(text2, num2));
                }
                SymmetricAlgorithm symmetricAlgorithm = (SymmetricAlgorithm)JeSCIJr7CpUgB6EvuED();
                xHCiLarYqtEfB3Hw8Js(symmetricAlgorithm, CipherMode.CBC);
                ICryptoTransform transform = (ICryptoTransform)WidNIKfopcaJoTMyTR8(symmetricAlgorithm, key, iv);
                MemoryStream memoryStream = new MemoryStream();
                CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write);
                byte[] values = (byte[])zliIibrHnQqZobL442b(input);
                GHHgnmrJqHjdXqgAv1L(cryptoStream, values, 0, values.Length);
                SxeBs6rTdCF4V5oY7hK(cryptoStream);
                QtssvlrgL2DsSUCICnb(memoryStream);
                QtssvlrgL2DsSUCICnb(cryptoStream);
                return memoryStream;
            }
            catch
            {
            }
            return null;
        }
    }
}
