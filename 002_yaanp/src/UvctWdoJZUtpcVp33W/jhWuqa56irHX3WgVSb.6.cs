/*
 * Holds a 32-byte key together with an asymmetric-algorithm provider and its XML key text, and
 * loads, saves and formats that pair. It also computes table-driven CRC checksums over byte
 * arrays. LoadKey picks how to read the key from the length and shape of its input, and every path
 * fills TBypLj2naY. ToString, ToPublicString and SaveKey emit the key as Base64, then the string
 * from GetString(51320), then XML. The many small static members cast `object` arguments to
 * framework types, so a wrong argument type throws InvalidCastException. The CRC class keeps a
 * single static table, and Initialize must run before ComputeHash or it throws.
 */
using System;
using System.Runtime.CompilerServices;
using System.IO;
using System.Security.Cryptography;

namespace UvctWdoJZUtpcVp33W
{
    #region Helper classes

    internal sealed partial class jhWuqa56irHX3WgVSb
    {
        internal sealed partial class M9NDhEax6DmdIyx38T
        {
            /// <summary>
            /// Reads key material from text, choosing the format by trimmed length. Empty text
            /// makes a random key. 32 characters are taken as raw characters, 96 as three-digit
            /// numbers, and anything else as "Base64|XML". The inner catch falls back to a random
            /// key, and the outer catch swallows the rest, so the method never throws.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void LoadKey(string text)
            {
                try
                {
                    // A null argument fails here, before the inner try, so the outer catch leaves
                    // every field as it was.
                    text = (string)Trim(text);
                    RNGCryptoServiceProvider random;
                    try
                    {
                        // Empty input makes a fresh random 32-byte key and a new provider, and
                        // clears the flag, so no XML is loaded into that provider.
                        if (StringEquals(text, string.Empty))
                        {
                            random = new RNGCryptoServiceProvider();
                            TBypLj2naY = new byte[32];
                            FillRandom(random, TBypLj2naY);
                            wBDpmcY9nJ = new jhWuqa56irHX3WgVSb.sWfUyKWV2hJyWT8Url();
                            YYjptUHf72 = false;
                        }
                        else if (GetStringLength(text) == 32)
                        {
                            // Each character is narrowed to a byte by the cast, which keeps only
                            // its low 8 bits, so 'A' (65) gives 65. In this branch the flag and
                            // the provider are left as they were.
                            TBypLj2naY = new byte[32];
                            for (int i = 0; i < 32; i++)
                                ((byte[])TBypLj2naY)[i] = (byte)((char[])ToCharArray(text))[i];
                        }
                        else if (GetStringLength(text) == 96)
                        {
                            // The text is read as 32 groups of three decimal digits, so
                            // "065066..." gives 65, 66, and so on. A group above 255, or one that
                            // is not a number, makes Convert.ToByte throw and sends control to the
                            // catch.
                            TBypLj2naY = new byte[32];
                            for (int i = 0; i < 32; i++)
                                ((byte[])TBypLj2naY)[i] = ToByte(Substring(text, i * 3, 3));
                            YYjptUHf72 = true;
                        }
                        else
                        {
                            YYjptUHf72 = false;
                            // Part 0 must be Base64 and part 1 XML key text. With no '|' in the
                            // input, parts[1] throws IndexOutOfRangeException and control goes to
                            // the catch.
                            string[] parts = (string[])Split(text, new char[] { '|' });
                            TBypLj2naY = FromBase64(parts[0]);
                            uUXplXBy2M = parts[1];
                            wBDpmcY9nJ = new jhWuqa56irHX3WgVSb.sWfUyKWV2hJyWT8Url();
                            FromXml(GetProvider(), uUXplXBy2M);
                            // If the stored XML is not the same length as the public-only export,
                            // it is replaced by the export that includes private parameters.
                            // Stored XML of the public-only length is kept as given.
                            if (GetStringLength(uUXplXBy2M) != GetStringLength(ToXml(GetProvider(), false)))
                                uUXplXBy2M = ToXml(GetProvider(), true);
                        }
                    }
                    catch
                    {
                        // The fallback key is random, but the current uUXplXBy2M is still loaded
                        // into the new provider. If that XML is invalid, or is the constructor's
                        // empty string, the exception reaches the outer catch and the flag is not
                        // reset.
                        random = new RNGCryptoServiceProvider();
                        TBypLj2naY = new byte[32];
                        FillRandom(random, TBypLj2naY);
                        wBDpmcY9nJ = new jhWuqa56irHX3WgVSb.sWfUyKWV2hJyWT8Url();
                        FromXml(GetProvider(), uUXplXBy2M);
                        YYjptUHf72 = false;
                    }
                }
                catch
                {
                }
            }

            /// <summary>
            /// Overwrites the file at the path with the same text that ToString returns. An I/O or
            /// encoding error is swallowed, so a failed save gives no sign to the caller.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void SaveKey(string path)
            {
                try
                {
                    StreamWriter writer = new StreamWriter(path);
                    try
                    {
                        // The layout is Base64 key, then the string from GetString(51320), then
                        // the stored XML, which can include private parameters.
                        Write(writer, 
                            Concat(ToBase64(TBypLj2naY), 
                            GetString(51320), uUXplXBy2M));
                    }
                    finally
                    {
                        if (writer != null)
                            DisposeObject(writer);
                    }
                }
                catch
                {
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override string ToString()
            {
                // Uses the stored XML text, not a fresh export, so the result reflects whatever
                // LoadKey last kept.
                return (string)Concat(ToBase64(TBypLj2naY), GetString(51320), uUXplXBy2M);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public string ToPublicString()
            {
                try
                {
                    // Exports only public parameters, so the output leaves out the private part
                    // that ToString and SaveKey can include.
                    return (string)Concat(ToBase64(TBypLj2naY), GetString(51320), ToXml(GetProvider(), false));
                }
                catch
                {
                    // If the XML export fails, only the Base64 key is returned, without the
                    // separator.
                    return (string)ToBase64(TBypLj2naY);
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public byte[] GetKeyBytes()
            {
                // Returns the same array instance that is stored, so a change the caller makes to
                // it also changes this key.
                return (byte[])TBypLj2naY;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SetKeyBytes(byte[] value)
            {
                TBypLj2naY = value;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool GetKeyFlag()
            {
                return YYjptUHf72;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SetKeyFlag(bool value)
            {
                YYjptUHf72 = value;
            }

            /// <summary>
            /// Returns the whole file as bytes, with the buffer sized from the stream length. Any
            /// failure to open or read gives an empty array rather than an exception.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private static byte[] ReadAllBytes(object path)
            {
                try
                {
                    byte[] buffer = null;
                    Stream stream = (Stream)OpenFile(path, FileMode.Open, FileAccess.Read, FileShare.Read);
                    try
                    {
                        buffer = new byte[(int)GetLength(stream)];
                        // A single Read call is made, and its return value is not checked.
                        Read(stream, buffer, 0, buffer.Length);
                    }
                    finally
                    {
                        if (stream != null)
                            CloseStream(stream);
                    }
                    return buffer;
                }
                catch
                {
                    return new byte[0];
                }
            }

            /// <summary>
            /// The key starts empty and the XML text starts as an empty string. A null provider
            /// raises ArgumentNullException, but the catch swallows it, so construction succeeds
            /// with no provider and GetProvider creates one later.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public M9NDhEax6DmdIyx38T(jhWuqa56irHX3WgVSb.sWfUyKWV2hJyWT8Url provider)
            {
                InitializeRuntime();
                TBypLj2naY = new byte[0];
                uUXplXBy2M = "";
                X4jpLH6irIRx9nRf313(this);

                try
                {
                    if (provider == null)
                        throw new ArgumentNullException((string)GetString(51326));
                    SetProvider(provider);
                    YYjptUHf72 = false;
                }
                catch
                {
                }
            }

            /// <summary>
            /// Creates the provider on first use when none is set, so the result is not null unless
            /// that creation fails, since the catch swallows the error.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public jhWuqa56irHX3WgVSb.sWfUyKWV2hJyWT8Url GetProvider()
            {
                try
                {
                    if (this.wBDpmcY9nJ == null)
                        this.wBDpmcY9nJ = new jhWuqa56irHX3WgVSb.sWfUyKWV2hJyWT8Url();
                }
                catch
                {
                }
                return (jhWuqa56irHX3WgVSb.sWfUyKWV2hJyWT8Url)this.wBDpmcY9nJ;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SetProvider(jhWuqa56irHX3WgVSb.sWfUyKWV2hJyWT8Url provider)
            {
                this.wBDpmcY9nJ = provider;
            }

            /// <summary>
            /// Any exception raised during verification, such as an invalid cast or a bad signature
            /// format, is reported as false.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool Verify(object provider, object data, object signature)
            {
                try
                {
                    return VerifyData(provider, data, signature);
                }
                catch
                {
                    return false;
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void InitializeRuntime()
            {
                cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.lKc5mA4zcSGue();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void FillRandom(object generator, object buffer)
            {
                ((RandomNumberGenerator)generator).GetBytes((byte[])buffer);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AlwaysTrue()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AlwaysFalse()
            {
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetBaseStream(object reader)
            {
                return ((BinaryReader)reader).BaseStream;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static long GetLength(object stream)
            {
                return ((Stream)stream).Length;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ReadBytes(object reader, int count)
            {
                return ((BinaryReader)reader).ReadBytes(count);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void CloseReader(object reader)
            {
                ((BinaryReader)reader).Close();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void CloseStream(object stream)
            {
                ((Stream)stream).Close();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ReadLine(object reader)
            {
                return ((TextReader)reader).ReadLine();
            }

            /// <summary>
            /// Splits on every separator character and keeps empty entries, so "a||b" gives three
            /// parts.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object Split(object text, object separators)
            {
                return ((string)text).Split((char[])separators);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object FromBase64(object text)
            {
                return Convert.FromBase64String((string)text);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void FromXml(object algorithm, object xml)
            {
                ((AsymmetricAlgorithm)algorithm).FromXmlString((string)xml);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static int GetStringLength(object text)
            {
                return ((string)text).Length;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ToXml(object algorithm, bool includePrivateParameters)
            {
                return ((AsymmetricAlgorithm)algorithm).ToXmlString(includePrivateParameters);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void DisposeObject(object value)
            {
                ((IDisposable)value).Dispose();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object Trim(object text)
            {
                return ((string)text).Trim();
            }

            /// <summary>
            /// Compares string values by ordinal. Two nulls are equal, and null is never equal to
            /// an empty string.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool StringEquals(object first, object second)
            {
                return (string)first == (string)second;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ToCharArray(object text)
            {
                return ((string)text).ToCharArray();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object Substring(object text, int startIndex, int length)
            {
                return ((string)text).Substring(startIndex, length);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static byte ToByte(object text)
            {
                // Parses decimal text into 0 to 255. Values outside that range throw
                // OverflowException, and non-numeric text throws FormatException.
                return Convert.ToByte((string)text);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ToBase64(object bytes)
            {
                return Convert.ToBase64String((byte[])bytes);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetString(int id)
            {
                return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(id);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object Concat(object first, object second, object third)
            {
                return string.Concat((string)first, (string)second, (string)third);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void Write(object writer, object text)
            {
                ((TextWriter)writer).Write((string)text);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object OpenFile(object path, FileMode mode, FileAccess access, FileShare share)
            {
                return File.Open((string)path, mode, access, share);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static int Read(object stream, object buffer, int offset, int count)
            {
                return ((Stream)stream).Read((byte[])buffer, offset, count);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool VerifyData(object provider, object data, object signature)
            {
                return ((jhWuqa56irHX3WgVSb.sWfUyKWV2hJyWT8Url)provider).XRQilg7wnm((byte[])data, (byte[])signature);
            }
        }

        internal sealed partial class a4RaXtjcNqgqhoxjoD
        {
            /// <summary>
            /// The 256 entries stay zero until Initialize fills them. They are shared by every
            /// caller of ComputeHash.
            /// </summary>
            private static object crcTable;
            private static uint polynomial;
            /// <summary>
            /// Set only by Initialize. Once set, later Initialize calls are ignored.
            /// </summary>
            private static bool isInitialized;

            [MethodImpl(MethodImplOptions.NoInlining)]
            private a4RaXtjcNqgqhoxjoD()
            {
                a4RaXtjcNqgqhoxjoD.UtImF06QaTIs07SRptx();
                a4RaXtjcNqgqhoxjoD.Yh6ACV6GhxHJqf4OfOH(this);
            }

            /// <summary>
            /// Allocates the empty table and a default polynomial. isInitialized stays false, so
            /// ComputeHash refuses to run until Initialize is called.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            static a4RaXtjcNqgqhoxjoD()
            {
                a4RaXtjcNqgqhoxjoD.UtImF06QaTIs07SRptx();
                a4RaXtjcNqgqhoxjoD.crcTable = new uint[256];
                a4RaXtjcNqgqhoxjoD.polynomial = 3988292384U;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public static bool GetIsInitialized()
            {
                return a4RaXtjcNqgqhoxjoD.isInitialized;
            }

            [CLSCompliant(false)]
            public static uint Polynomial
            {
                [MethodImpl(MethodImplOptions.NoInlining)] get
                {
                    return polynomial;
                }
            }

            /// <summary>
            /// Builds the lookup table one bit at a time, shifting right and XOR-ing the polynomial
            /// when the low bit is 1. The first call fixes the polynomial, and later calls return
            /// at once, even with a different value.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [CLSCompliant(false)]
            public static void Initialize(uint value)
            {
                if (a4RaXtjcNqgqhoxjoD.isInitialized)
                    return;
                polynomial = value;
                for (uint i = 0U; i < 256U; ++i)
                {
                    // Entry 0 stays 0 after all 8 shifts, because its low bit is never set.
                    uint entry = i;
                    for (uint bit = 8U; bit > 0U; --bit)
                        entry = (entry & 1U) != 0U ? entry >> 1 ^ polynomial : entry >> 1;
                    ((uint[])crcTable)[i] = entry;
                }
                a4RaXtjcNqgqhoxjoD.isInitialized = true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public static void InitializeFrom(int value)
            {
                byte[] bytes = (byte[])a4RaXtjcNqgqhoxjoD.XL82e86e0oP6rySfh6E(value);
                uint seed = a4RaXtjcNqgqhoxjoD.RcCCmI6tjt5Ga0XAB9o(bytes, 0);
                a4RaXtjcNqgqhoxjoD.cvch456qgpA5BRkpbNH(seed);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public static void InitializeFrom(long value)
            {
                // Keeps only the low 32 bits, so 0x1_0000_0005 becomes 5.
                uint seed = (uint)(value & uint.MaxValue);
                a4RaXtjcNqgqhoxjoD.cvch456qgpA5BRkpbNH(seed);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public static void InitializeDefault()
            {
                // Passes the same constant that the static constructor stores as the default
                // polynomial.
                a4RaXtjcNqgqhoxjoD.cvch456qgpA5BRkpbNH(3988292384U);
            }

            /// <summary>
            /// Computes the checksum with the table: the value starts at all ones, each byte XORs
            /// into the low 8 bits to pick a table entry, and the result is XOR-ed with all ones at
            /// the end. Empty input gives 0, because 0xFFFFFFFF XOR 0xFFFFFFFF is 0.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static byte[] ComputeHash(object data)
            {
                if (!a4RaXtjcNqgqhoxjoD.isInitialized)
                    throw new InvalidOperationException((string)a4RaXtjcNqgqhoxjoD.fcX7lD6mw3ho8Mcio8a(51336));
                uint length = (uint)((Array)data).Length;
                uint crc = uint.MaxValue;
                for (uint i = 0U; i < length; ++i)
                    crc = crc >> 8 ^ ((uint[])crcTable)[((byte[])data)[i] ^ crc & 255U];
                // The 32-bit value is turned into the returned byte array by Iba6Gf6rIjI20n5KdMS.
                return (byte[])a4RaXtjcNqgqhoxjoD.Iba6Gf6rIjI20n5KdMS(crc ^ uint.MaxValue);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public static byte[] ComputeKeyedHash(object data)
            {
                // Passes the data and the value from MJaTpQ6fWSpBXPhVhRW to pJtgHE6JSCYH3ccAtJK,
                // and returns the resulting bytes.
                return (byte[])a4RaXtjcNqgqhoxjoD.pJtgHE6JSCYH3ccAtJK(data, a4RaXtjcNqgqhoxjoD.MJaTpQ6fWSpBXPhVhRW());
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public static string ComputeKeyedHashText(object data)
            {
                string result = "";
                byte[] hash = (byte[])a4RaXtjcNqgqhoxjoD.pJtgHE6JSCYH3ccAtJK(data, a4RaXtjcNqgqhoxjoD.MJaTpQ6fWSpBXPhVhRW());
                // Formats each hash byte with the format string from fcX7lD6mw3ho8Mcio8a(49862)
                // and folds it into the result in order through uRaLrJ6gWLpH0bjmd21. An empty hash
                // gives an empty string.
                for (int i = 0; i < hash.Length; ++i)
                    result = (string)a4RaXtjcNqgqhoxjoD.uRaLrJ6gWLpH0bjmd21(result, hash[i].ToString((string)a4RaXtjcNqgqhoxjoD.fcX7lD6mw3ho8Mcio8a(49862)));
                return result;
            }
        }
    }

    #endregion
}
