using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace Yaanp {

internal sealed partial class CryptoHelper
  {
    /// <summary>
    /// Primary key text used when the alternate flag is false. EncryptStream, EncryptBytes and
    /// DecryptStream turn each of its characters into one key byte through reNm2wjYugnrYumcECBN, so
    /// a 32-character text gives a 32-byte key.
    /// </summary>
    private string key;

    /// <summary>
    /// Key text used in place of key whenever a caller passes true for useAlternateKey.
    /// </summary>
    private string alternateKey;

    /// <summary>
    /// IV text paired with key. Its character count sets the IV byte length, so it must match a
    /// length the chosen algorithm accepts in CBC mode, or the exception path is taken.
    /// </summary>
    private string iv;

    /// <summary>
    /// IV text paired with alternateKey. EncryptStreamWithKey can also pick it by itself through
    /// its useAlternateIv flag.
    /// </summary>
    private string alternateIv;

    /// <summary>
    /// Sixteen static object and flag pairs follow. Each object starts as null and each flag as
    /// false, and as statics they are shared by every instance rather than held per object.
    /// </summary>
    static object cachedValue1 = null;

    static bool cachedFlag1 = false;

    static object cachedValue2 = null;

    static bool cachedFlag2 = false;

    static object cachedValue3 = null;

    static bool cachedFlag3 = false;

    static object cachedValue4 = null;

    static bool cachedFlag4 = false;

    static object cachedValue5 = null;

    static bool cachedFlag5 = false;

    static object cachedValue6 = null;

    static bool cachedFlag6 = false;

    static object cachedValue7 = null;

    static bool cachedFlag7 = false;

    static object cachedValue8 = null;

    static bool cachedFlag8 = false;

    static object cachedValue9 = null;

    static bool cachedFlag9 = false;

    static object cachedValue10 = null;

    static bool cachedFlag10 = false;

    static object cachedValue11 = null;

    static bool cachedFlag11 = false;

    static object cachedValue12 = null;

    static bool cachedFlag12 = false;

    static object cachedValue13 = null;

    static bool cachedFlag13 = false;

    static object cachedValue14 = null;

    static bool cachedFlag14 = false;

    static object cachedValue15 = null;

    static bool cachedFlag15 = false;

    static object cachedValue16 = null;

    static bool cachedFlag16 = false;

    /// <summary>
    /// Builds a local marker value from scoaYjjaT3yZILRHKJQO(96818). Only when XxwDpuja9HLjTZ9TxB5N
    /// of it returns 12 is it combined with a second fetched value through ctvdXOjaBQsPwJNCeCLf.
    /// The result is neither stored nor returned.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] internal void BuildMarker()
    {
      string marker = (string) scoaYjjaT3yZILRHKJQO(96818);
      if (XxwDpuja9HLjTZ9TxB5N(marker) == 12)
      {
        marker = (string) ctvdXOjaBQsPwJNCeCLf(marker, scoaYjjaT3yZILRHKJQO(96870));
      }
    }

    /// <summary>
    /// Fills the four fields in three stages. JoyIQyjagirVUSG0bYu0 runs first, then every field is
    /// set to an empty string so ARbyF2ja1ubQACyZSvG9 sees non-null values when it gets this
    /// instance. Only after that are the real key and IV texts loaded.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] public CryptoHelper()
    {
      JoyIQyjagirVUSG0bYu0();
      key = "";
      alternateKey = "";
      iv = "";
      alternateIv = "";
      ARbyF2ja1ubQACyZSvG9(this);
      key = (string) scoaYjjaT3yZILRHKJQO(96876);
      iv = (string) scoaYjjaT3yZILRHKJQO(96944);
      alternateKey = (string) scoaYjjaT3yZILRHKJQO(96980);
      alternateIv = (string) scoaYjjaT3yZILRHKJQO(97048);
    }

    /// <summary>
    /// Reads the whole file in one call into an array sized from cGA6hVjabIJou8iEHahY of the
    /// stream. It copies the bytes into a MemoryStream and passes the file stream to
    /// yyIYjIjaRsNtIUgDg5lg before encrypting, so the file is no longer in use while EncryptStream
    /// runs.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] public byte[] EncryptFile(string path, bool useAlternateKey)
    {
      FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
      byte[] content = new byte[cGA6hVjabIJou8iEHahY(file)];
      AKGQqtja6qojOKE3v4t0(file, content, 0, content.Length);
      MemoryStream buffer = new MemoryStream();
      NoI3Iqjas4QdCFhp8dRh(buffer, content, 0, content.Length);
      yyIYjIjaRsNtIUgDg5lg(file);
      return EncryptStream(buffer, useAlternateKey);
    }

    /// <summary>
    /// Always encrypts with the alternate key and IV. DecryptFileToText also passes true and uses
    /// the same RklLmTjapTMvR0ylppXf encoding, so it can read the text back.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] public void EncryptTextToFile(string text, string outputPath)
    {
      byte[] content = (byte[]) NGS7oljaSf7rfISeeWRi(RklLmTjapTMvR0ylppXf(), text);
      MemoryStream buffer = new MemoryStream();
      NoI3Iqjas4QdCFhp8dRh(buffer, content, 0, content.Length);
      byte[] encrypted = EncryptStream(buffer, true);
      // Called on a value derived from outputPath before the file is opened. FileMode.Create then
      // makes a new file or truncates an existing one.
      QWWKYTjazeLwxHmZSSjQ(HIblJ4jaf79I8TLfs74S(outputPath));
      FileStream output = new FileStream(outputPath, FileMode.Create, FileAccess.ReadWrite);
      NoI3Iqjas4QdCFhp8dRh(output, encrypted, 0, encrypted.Length);
      yyIYjIjaRsNtIUgDg5lg(output);
    }

    /// <summary>
    /// Reverses EncryptTextToFile: reads every byte, decrypts with the alternate pair and decodes
    /// the result as text. If decryption fails, DecryptStream returns its one-byte fallback, which
    /// is decoded into a string instead of raising an error.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] public string DecryptFileToText(string path)
    {
      FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read);
      byte[] content = new byte[cGA6hVjabIJou8iEHahY(file)];
      AKGQqtja6qojOKE3v4t0(file, content, 0, content.Length);
      yyIYjIjaRsNtIUgDg5lg(file);
      MemoryStream buffer = new MemoryStream();
      NoI3Iqjas4QdCFhp8dRh(buffer, content, 0, content.Length);
      byte[] decrypted = DecryptStream(buffer, true);
      return (string) HbodYojYcUbSoElhg1L1(RklLmTjapTMvR0ylppXf(), decrypted, 0, decrypted.Length);
    }

    /// <summary>
    /// Reads the file fully with FileShare.Read, so other readers may keep it open. It then hands
    /// the bytes and the caller's data to MPF0G8dOR3, whose result is returned unchanged.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] public byte[] TransformFile(string path, byte[] data)
    {
      FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
      byte[] content = new byte[cGA6hVjabIJou8iEHahY(file)];
      AKGQqtja6qojOKE3v4t0(file, content, 0, content.Length);
      yyIYjIjaRsNtIUgDg5lg(file);
      return MPF0G8dOR3(content, data);
    }

    /// <summary>
    /// Chooses the key and IV text pair by the flag and converts each text character by character
    /// into bytes. It builds a CBC encryptor from them and writes the input's bytes through a
    /// CryptoStream into a fresh MemoryStream. The output is read only after SinS8YjYeiINOTyvnerp
    /// has been called on the CryptoStream.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] public byte[] EncryptStream(MemoryStream input, bool useAlternateKey)
    {
      int step = 0;
      try
      {
        string keyText = key;
        string ivText = iv;
        if (useAlternateKey)
        {
          keyText = alternateKey;
          ivText = alternateIv;
        }
        // The length call runs again on every loop test, and the array has the same length as the
        // text, so index i always stays in range.
        byte[] keyBytes = new byte[XxwDpuja9HLjTZ9TxB5N(keyText)];
        for (int i = 0; i < XxwDpuja9HLjTZ9TxB5N(keyText); i++)
        {
          keyBytes[i] = reNm2wjYugnrYumcECBN(IRMevLjYjh9mqnoZh2kS(keyText, i));
        }
        byte[] ivBytes = new byte[XxwDpuja9HLjTZ9TxB5N(ivText)];
        for (int i = 0; i < XxwDpuja9HLjTZ9TxB5N(ivText); i++)
        {
          ivBytes[i] = reNm2wjYugnrYumcECBN(IRMevLjYjh9mqnoZh2kS(ivText, i));
        }
        SymmetricAlgorithm algorithm = (SymmetricAlgorithm) K60yjCjYXdwvk7wgIhwH();
        StO500jYHUH5HFm4uhCQ(algorithm, CipherMode.CBC);
        ICryptoTransform encryptor = (ICryptoTransform) yYrooqjYAQ6fZEXpE7oX(algorithm, keyBytes, ivBytes);
        MemoryStream output = new MemoryStream();
        CryptoStream cryptoStream = new CryptoStream(output, encryptor, CryptoStreamMode.Write);
        byte[] data = (byte[]) xcu8GTjY8cGJDbBE2WPb(input);
        NoI3Iqjas4QdCFhp8dRh(cryptoStream, data, 0, data.Length);
        // This step must come before reading output, since the final block is written only when
        // the CryptoStream is finished.
        SinS8YjYeiINOTyvnerp(cryptoStream);
        byte[] result = (byte[]) xcu8GTjY8cGJDbBE2WPb(output);
        yyIYjIjaRsNtIUgDg5lg(output);
        yyIYjIjaRsNtIUgDg5lg(cryptoStream);
        return result;
      }
      catch (Exception ex)
      {
        try
        {
          // Logs a message built from fetched text, the step counter and the exception. The
          // counter is never changed from 0, so the message always shows 0. The inner catch keeps
          // any failure in logging from escaping.
          f6aKdKjYItcxl5QvhJZP(lmVe2IjYCB2TeW5rpZVa(scoaYjjaT3yZILRHKJQO(97084), step.ToString(), scoaYjjaT3yZILRHKJQO(10398), ex.ToString()));
        }
        catch
        {
        }
        // Failure returns a one-element array rather than throwing, so callers get length 1
        // instead of an exception.
        return new byte[1];
      }
    }

    /// <summary>
    /// Uses caller-supplied key and IV bytes directly. The parameters come as IV first and key
    /// second, while the encryptor call takes key first, so callers must pass them in this order.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] public byte[] EncryptWithKey(byte[] data, byte[] ivBytes, byte[] keyBytes)
    {
      int step = 0;
      try
      {
        SymmetricAlgorithm algorithm = (SymmetricAlgorithm) K60yjCjYXdwvk7wgIhwH();
        StO500jYHUH5HFm4uhCQ(algorithm, CipherMode.CBC);
        ICryptoTransform encryptor = (ICryptoTransform) yYrooqjYAQ6fZEXpE7oX(algorithm, keyBytes, ivBytes);
        MemoryStream output = new MemoryStream();
        CryptoStream cryptoStream = new CryptoStream(output, encryptor, CryptoStreamMode.Write);
        NoI3Iqjas4QdCFhp8dRh(cryptoStream, data, 0, data.Length);
        SinS8YjYeiINOTyvnerp(cryptoStream);
        byte[] result = (byte[]) xcu8GTjY8cGJDbBE2WPb(output);
        yyIYjIjaRsNtIUgDg5lg(output);
        yyIYjIjaRsNtIUgDg5lg(cryptoStream);
        return result;
      }
      catch (Exception ex)
      {
        try
        {
          f6aKdKjYItcxl5QvhJZP(lmVe2IjYCB2TeW5rpZVa(scoaYjjaT3yZILRHKJQO(97084), step.ToString(), scoaYjjaT3yZILRHKJQO(10398), ex.ToString()));
        }
        catch
        {
        }
        return new byte[1];
      }
    }

    /// <summary>
    /// Same path as EncryptStream, but takes a byte array directly instead of reading it out of a
    /// MemoryStream.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] public byte[] EncryptBytes(byte[] data, bool useAlternateKey)
    {
      int step = 0;
      try
      {
        string keyText = key;
        string ivText = iv;
        if (useAlternateKey)
        {
          keyText = alternateKey;
          ivText = alternateIv;
        }
        byte[] keyBytes = new byte[XxwDpuja9HLjTZ9TxB5N(keyText)];
        for (int i = 0; i < XxwDpuja9HLjTZ9TxB5N(keyText); i++)
        {
          keyBytes[i] = reNm2wjYugnrYumcECBN(IRMevLjYjh9mqnoZh2kS(keyText, i));
        }
        byte[] ivBytes = new byte[XxwDpuja9HLjTZ9TxB5N(ivText)];
        for (int i = 0; i < XxwDpuja9HLjTZ9TxB5N(ivText); i++)
        {
          ivBytes[i] = reNm2wjYugnrYumcECBN(IRMevLjYjh9mqnoZh2kS(ivText, i));
        }
        SymmetricAlgorithm algorithm = (SymmetricAlgorithm) K60yjCjYXdwvk7wgIhwH();
        StO500jYHUH5HFm4uhCQ(algorithm, CipherMode.CBC);
        ICryptoTransform encryptor = (ICryptoTransform) yYrooqjYAQ6fZEXpE7oX(algorithm, keyBytes, ivBytes);
        MemoryStream output = new MemoryStream();
        CryptoStream cryptoStream = new CryptoStream(output, encryptor, CryptoStreamMode.Write);
        NoI3Iqjas4QdCFhp8dRh(cryptoStream, data, 0, data.Length);
        SinS8YjYeiINOTyvnerp(cryptoStream);
        byte[] result = (byte[]) xcu8GTjY8cGJDbBE2WPb(output);
        yyIYjIjaRsNtIUgDg5lg(output);
        yyIYjIjaRsNtIUgDg5lg(cryptoStream);
        return result;
      }
      catch (Exception ex)
      {
        try
        {
          f6aKdKjYItcxl5QvhJZP(lmVe2IjYCB2TeW5rpZVa(scoaYjjaT3yZILRHKJQO(97084), step.ToString(), scoaYjjaT3yZILRHKJQO(10398), ex.ToString()));
        }
        catch
        {
        }
        return new byte[1];
      }
    }

    /// <summary>
    /// Mixes a caller-supplied key with one of the stored IV texts, chosen by useAlternateIv. The
    /// key bytes must fit the algorithm, since only the IV is converted here.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] public byte[] EncryptStreamWithKey(MemoryStream input, byte[] keyBytes, bool useAlternateIv)
    {
      int step = 0;
      try
      {
        string ivText = iv;
        if (useAlternateIv)
        {
          ivText = alternateIv;
        }
        byte[] ivBytes = new byte[XxwDpuja9HLjTZ9TxB5N(ivText)];
        for (int i = 0; i < XxwDpuja9HLjTZ9TxB5N(ivText); i++)
        {
          ivBytes[i] = reNm2wjYugnrYumcECBN(IRMevLjYjh9mqnoZh2kS(ivText, i));
        }
        SymmetricAlgorithm algorithm = (SymmetricAlgorithm) K60yjCjYXdwvk7wgIhwH();
        StO500jYHUH5HFm4uhCQ(algorithm, CipherMode.CBC);
        ICryptoTransform encryptor = (ICryptoTransform) yYrooqjYAQ6fZEXpE7oX(algorithm, keyBytes, ivBytes);
        MemoryStream output = new MemoryStream();
        CryptoStream cryptoStream = new CryptoStream(output, encryptor, CryptoStreamMode.Write);
        byte[] data = (byte[]) xcu8GTjY8cGJDbBE2WPb(input);
        NoI3Iqjas4QdCFhp8dRh(cryptoStream, data, 0, data.Length);
        SinS8YjYeiINOTyvnerp(cryptoStream);
        byte[] result = (byte[]) xcu8GTjY8cGJDbBE2WPb(output);
        yyIYjIjaRsNtIUgDg5lg(output);
        yyIYjIjaRsNtIUgDg5lg(cryptoStream);
        return result;
      }
      catch (Exception ex)
      {
        try
        {
          f6aKdKjYItcxl5QvhJZP(lmVe2IjYCB2TeW5rpZVa(scoaYjjaT3yZILRHKJQO(97084), step.ToString(), scoaYjjaT3yZILRHKJQO(10398), ex.ToString()));
        }
        catch
        {
        }
        return new byte[1];
      }
    }

    /// <summary>
    /// Same reading steps as EncryptFile, but the buffered bytes go to DecryptStream. The flag must
    /// match the one used when the data was encrypted, or the catch path in DecryptStream returns
    /// its fallback.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] public byte[] DecryptFile(string path, bool useAlternateKey)
    {
      FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
      byte[] content = new byte[cGA6hVjabIJou8iEHahY(file)];
      AKGQqtja6qojOKE3v4t0(file, content, 0, content.Length);
      MemoryStream buffer = new MemoryStream();
      NoI3Iqjas4QdCFhp8dRh(buffer, content, 0, content.Length);
      yyIYjIjaRsNtIUgDg5lg(file);
      return DecryptStream(buffer, useAlternateKey);
    }

    /// <summary>
    /// Mirrors EncryptStream but builds the transform with Yim8sBjY5rgqZ22YpFER, and still writes
    /// through the CryptoStream in Write mode. Ciphertext made with a different key pair, or bytes
    /// that do not decrypt under this key and IV, can surface as an exception, which this method
    /// absorbs.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] public byte[] DecryptStream(MemoryStream input, bool useAlternateKey)
    {
      try
      {
        string keyText = key;
        string ivText = iv;
        if (useAlternateKey)
        {
          keyText = alternateKey;
          ivText = alternateIv;
        }
        byte[] keyBytes = new byte[XxwDpuja9HLjTZ9TxB5N(keyText)];
        for (int i = 0; i < XxwDpuja9HLjTZ9TxB5N(keyText); i++)
        {
          keyBytes[i] = reNm2wjYugnrYumcECBN(IRMevLjYjh9mqnoZh2kS(keyText, i));
        }
        byte[] ivBytes = new byte[XxwDpuja9HLjTZ9TxB5N(ivText)];
        for (int i = 0; i < XxwDpuja9HLjTZ9TxB5N(ivText); i++)
        {
          ivBytes[i] = reNm2wjYugnrYumcECBN(IRMevLjYjh9mqnoZh2kS(ivText, i));
        }
        SymmetricAlgorithm algorithm = (SymmetricAlgorithm) K60yjCjYXdwvk7wgIhwH();
        StO500jYHUH5HFm4uhCQ(algorithm, CipherMode.CBC);
        ICryptoTransform decryptor = (ICryptoTransform) Yim8sBjY5rgqZ22YpFER(algorithm, keyBytes, ivBytes);
        MemoryStream output = new MemoryStream();
        CryptoStream cryptoStream = new CryptoStream(output, decryptor, CryptoStreamMode.Write);
        byte[] data = (byte[]) xcu8GTjY8cGJDbBE2WPb(input);
        NoI3Iqjas4QdCFhp8dRh(cryptoStream, data, 0, data.Length);
        // The final decrypted block is released only at this step, so output is read afterwards.
        SinS8YjYeiINOTyvnerp(cryptoStream);
        byte[] result = (byte[]) xcu8GTjY8cGJDbBE2WPb(output);
        yyIYjIjaRsNtIUgDg5lg(output);
        yyIYjIjaRsNtIUgDg5lg(cryptoStream);
        return result;
      }
      catch
      {
      }
      // Reached only from the catch. Success returns inside the try, so a one-byte array marks a
      // failed decryption.
      return new byte[1];
    }
  }
}
