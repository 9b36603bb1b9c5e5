/*
 * Two nested helpers are defined here. ColorConverter is a set of static one-line wrappers: each
 * takes loosely typed object arguments, casts them to a concrete type, and makes a single
 * framework or sibling call, so callers can stay typed as object throughout. RsaCipher is an RSA
 * subclass that does raw modular exponentiation with BigNumber and keeps a fixed block size in
 * bytes. On top of the public-key operation it checks a type-1 padded signature block. NoInlining
 * on every member keeps each wrapper as its own call frame.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Management;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;

namespace Interop
{
    internal sealed partial class RsaInternals
    {
        internal partial class ColorConverter
        {
            /// <summary>
            /// Runs Shell.BjEpauRafu with no arguments and discards any result.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void RunDeferred()
            {
                Shell.BjEpauRafu();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ForwardObject(object value)
            {
                return Shell.VXTpCVUoXC(value);
            }

            /// <summary>
            /// Both arguments must be strings or null, because the casts throw InvalidCastException
            /// for any other type. A null operand concatenates as empty, so "ab" plus null gives
            /// "ab".
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ConcatStrings(object first, object second)
            {
                return (string)((string)first + (string)second);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object SubstringOf(object text, int start, int length)
            {
                // Follows string.Substring rules: start plus length past the end throws
                // ArgumentOutOfRangeException. For example, "hello" with 1 and 3 gives "ell".
                return (string)((string)text).Substring(start, length);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ConcatArray(object parts)
            {
                // parts must be a string[]; null elements are treated as empty strings by
                // string.Concat.
                return (string)string.Concat((string[])parts);
            }

            /// <summary>
            /// The bool casts here and in ReturnFalse do nothing; the values are constants.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ReturnTrue()
            {
                return (bool)true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ReturnFalse()
            {
                return (bool)false;
            }

            /// <summary>
            /// ForwardFlagsA to ForwardFlagsE pass the same four flags, in the same order, to five
            /// different RsaInternals methods and return each result untouched.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ForwardFlagsA(bool first, bool second, bool third, bool fourth)
            {
                return RsaInternals.BuildSummary(first, second, third, fourth);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ForwardFlagsB(bool first, bool second, bool third, bool fourth)
            {
                return RsaInternals.SgeOdrxPUu(first, second, third, fourth);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ForwardFlagsC(bool first, bool second, bool third, bool fourth)
            {
                return RsaInternals.xd9O8JewZA(first, second, third, fourth);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ForwardFlagsD(bool first, bool second, bool third, bool fourth)
            {
                return RsaInternals.u4PO43p4NX(first, second, third, fourth);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ForwardFlagsE(bool first, bool second, bool third, bool fourth)
            {
                return RsaInternals.S0BODBZeLh(first, second, third, fourth);
            }

            /// <summary>
            /// Delegates entirely to Bootstrap.Flusher.lKc5mA4zcSGue.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void RunLifecycle()
            {
                Bootstrap.Flusher.lKc5mA4zcSGue();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ConcatThree(object first, object second, object third)
            {
                return (string)string.Concat((string)first, (string)second, (string)third);
            }

            /// <summary>
            /// Parses a decimal string: "200" gives 200, while "256" throws OverflowException and
            /// "x" throws FormatException.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static byte ToByte(object text)
            {
                return (byte)System.Convert.ToByte((string)text);
            }

            /// <summary>
            /// Alpha is set to 255 (opaque); each channel outside 0 to 255 throws
            /// ArgumentException.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Color ColorFromRgb(int red, int green, int blue)
            {
                return (Color)Color.FromArgb(red, green, blue);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void DrawIconAt(object graphics, object icon, int x, int y)
            {
                ((Graphics)graphics).DrawIcon((Icon)icon, x, y);
            }

            /// <summary>
            /// Uses the current culture's casing rules, so results can differ between machine
            /// locales.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ToUpperText(object text)
            {
                return (string)((string)text).ToUpper();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ReplaceText(object text, object oldValue, object newValue)
            {
                return (string)((string)text).Replace((string)oldValue, (string)newValue);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object TrimText(object text)
            {
                return (string)((string)text).Trim();
            }

            /// <summary>
            /// Throws NullReferenceException for a null string rather than returning zero.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static int TextLength(object text)
            {
                return (int)((string)text).Length;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void RunBwniwOdfWt()
            {
                bWniwOdfWt();
            }

            /// <summary>
            /// Uses the ordinal string operator, so a case difference counts as unequal; two nulls
            /// compare equal.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool NotEqualText(object first, object second)
            {
                return (bool)((string)first != (string)second);
            }

            /// <summary>
            /// ArrayList.Contains compares with Equals, so a boxed value matches an equal boxed
            /// value, not only the same reference.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ListContains(object list, object item)
            {
                return (bool)((ArrayList)list).Contains(item);
            }

            /// <summary>
            /// Encoding.Unicode is UTF-16 little-endian, so GetBytesOf with it turns "ab" into four
            /// bytes.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object UnicodeEncoding()
            {
                return (Encoding)Encoding.Unicode;
            }

            /// <summary>
            /// Despite its name, returns whatever RsaInternals.GetSystemUuid produces.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetShell()
            {
                return RsaInternals.GetSystemUuid();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetBytesOf(object encoding, object text)
            {
                return (byte[])((Encoding)encoding).GetBytes((string)text);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object DecodeBase64(object value)
            {
                return Encoding2.Boxer.L4h818p6n(value);
            }

            /// <summary>
            /// Returns the result of RsaInternals.GetCompositeFingerprint.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetEnvironment()
            {
                return RsaInternals.GetCompositeFingerprint();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetEnvironmentName()
            {
                return Environment2.xLo7QZqL0W();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static int ListAdd(object list, object item)
            {
                return (int)((ArrayList)list).Add(item);
            }

            /// <summary>
            /// QueryInstances, GetCollectionEnumerator, MoveNextItem, CurrentItem and
            /// GetPropertyValue form one walk over WMI results. MoveNextItem must return true
            /// before CurrentItem is read, and the collection and enumerator should then go through
            /// DisposeObject.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object QueryInstances(object managementClass)
            {
                return (ManagementObjectCollection)((ManagementClass)managementClass).GetInstances();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetCollectionEnumerator(object collection)
            {
                return (ManagementObjectCollection.ManagementObjectEnumerator)((ManagementObjectCollection)collection).GetEnumerator();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object CurrentItem(object enumerator)
            {
                return (ManagementObject)((ManagementObjectCollection.ManagementObjectEnumerator)enumerator).Current;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetPropertyValue(object managementObject, object propertyName)
            {
                // Reading a property name that the class does not define throws
                // ManagementException.
                return (object)((ManagementBaseObject)managementObject)[(string)propertyName];
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool MoveNextItem(object enumerator)
            {
                return (bool)((ManagementObjectCollection.ManagementObjectEnumerator)enumerator).MoveNext();
            }

            /// <summary>
            /// Throws InvalidCastException if the value does not implement IDisposable.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void DisposeObject(object value)
            {
                ((IDisposable)value).Dispose();
            }

            /// <summary>
            /// Returns the result of RsaInternals.GetMacAddress.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetSearchScope()
            {
                return RsaInternals.GetMacAddress();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetSearchRoot()
            {
                return RsaInternals.SeQO9FcHdk();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetSearchContext()
            {
                return RsaInternals.dWUOud5qkM();
            }

            /// <summary>
            /// Runs the searcher's query and returns its result set, which is walked with the same
            /// enumerator helpers.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object RunSearchQuery(object searcher)
            {
                return (ManagementObjectCollection)((ManagementObjectSearcher)searcher).Get();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool StringEquals(object first, object second)
            {
                return (bool)((string)first == (string)second);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static char CharAt(object text, int index)
            {
                // The index must lie within the string, or IndexOutOfRangeException is thrown.
                return (char)((string)text)[index];
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static char ToChar(int value)
            {
                // Accepts 0 to 65535: 65 gives 'A', and negative or larger values throw
                // OverflowException.
                return (char)System.Convert.ToChar(value);
            }
        }

        internal partial class RsaCipher : RSA
        {
            /// <summary>
            /// Shared prefix that VerifyHashPadding compares with the first 18 bytes of the digest
            /// block; it is read as a byte[].
            /// </summary>
            private static object paddingKey;

            /// <summary>
            /// The block length in bytes. Every input to the exponent methods must be exactly this
            /// long, and every output is padded to it.
            /// </summary>
            private int keySizeBytes;

            /// <summary>
            /// The key components are stored as BigNumber held in object fields. Each stays null
            /// until ImportParameters sets it.
            /// </summary>
            private object modulus;

            private object publicExponent;

            private object primeP;

            private object primeQ;

            private object exponentP;

            private object exponentQ;

            private object coefficient;

            private object privateExponent;

            /// <summary>
            /// Defaults to a 128-byte block, which reports a 1024-bit KeySize.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public RsaCipher()
            {
                Warmup();
                // Warmup and oR1nKuJzGaXWk2XYrDU run before the block size is stored.
                oR1nKuJzGaXWk2XYrDU(this);
                keySizeBytes = 128;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public RsaCipher(int keySize)
            {
                Warmup();
                oR1nKuJzGaXWk2XYrDU(this);
                // Integer division drops any remainder: a keySize of 2048 gives 256 bytes, and
                // 1030 gives 128.
                keySizeBytes = keySize / 8;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override void ImportParameters(RSAParameters parameters)
            {
                // Modulus and Exponent are wrapped unconditionally. The private parts are kept
                // null when absent, so a public-only import leaves privateExponent null and
                // UnpadAfterDecryption refuses to run.
                modulus = (object)new BigNumber(parameters.Modulus);
                publicExponent = (object)new BigNumber(parameters.Exponent);
                primeP = (object)((AreSameReference(parameters.P, null)) ? ((object)(BigNumber)null) : ((object)new BigNumber(parameters.P)));
                primeQ = (object)((AreSameReference(parameters.Q, null)) ? ((object)(BigNumber)null) : ((object)new BigNumber(parameters.Q)));
                exponentP = (object)((AreSameReference(parameters.DP, null)) ? ((object)(BigNumber)null) : ((object)new BigNumber(parameters.DP)));
                exponentQ = (object)((AreSameReference(parameters.DQ, null)) ? ((object)(BigNumber)null) : ((object)new BigNumber(parameters.DQ)));
                coefficient = (object)((AreSameReference(parameters.InverseQ, null)) ? ((object)(BigNumber)null) : ((object)new BigNumber(parameters.InverseQ)));
                privateExponent = (object)((AreSameReference(parameters.D, null)) ? ((object)(BigNumber)null) : ((object)new BigNumber(parameters.D)));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override RSAParameters ExportParameters(bool includePrivateParameters)
            {
                RSAParameters result = default(RSAParameters);
                result.Modulus = (byte[])UnboxBigNumber(modulus);
                result.Exponent = (byte[])UnboxBigNumber(publicExponent);
                // Modulus and exponent are always exported; the six private fields are added only
                // on request.
                if (includePrivateParameters)
                {
                    result.P = (byte[])UnboxBigNumber(primeP);
                    result.Q = (byte[])UnboxBigNumber(primeQ);
                    result.DP = (byte[])UnboxBigNumber(exponentP);
                    result.DQ = (byte[])UnboxBigNumber(exponentQ);
                    result.InverseQ = (byte[])UnboxBigNumber(coefficient);
                    result.D = (byte[])UnboxBigNumber(privateExponent);
                }
                return result;
            }

            /// <summary>
            /// Despite its name, performs the raw public-key operation value^e mod n without adding
            /// any padding.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public byte[] PadForEncryption(byte[] data)
            {
                // The length check comes first, so a 127-byte input to a 128-byte key is rejected
                // before anything else is looked at.
                if (data.Length != keySizeBytes)
                {
                    throw new ArgumentException((string)BoxInt(50742));
                }
                if (AreSameReference(modulus, null))
                {
                    throw new ArgumentException((string)BoxInt(50814));
                }
                // The bytes are read as one integer, which must be smaller than the modulus or
                // exponentiation would wrap.
                BigNumber value = new BigNumber(data);
                if (IsGreaterOrEqual(value, modulus))
                {
                    throw new ArgumentException((string)BoxInt(50840));
                }
                value = (BigNumber)ModularExponent(value, publicExponent, modulus);
                byte[] bytes = (byte[])UnboxBigNumber(value);
                // The result can have leading zero bytes dropped, so it is padded back to the full
                // block length.
                return LeftPad(bytes, keySizeBytes);
            }

            /// <summary>
            /// Raw private operation value^d mod n using only D and the modulus; the P, Q and CRT
            /// fields are not used here.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public byte[] UnpadAfterDecryption(byte[] data)
            {
                if (data.Length != keySizeBytes)
                {
                    throw new ArgumentException((string)BoxInt(50742));
                }
                if (AreSameReference(privateExponent, null))
                {
                    throw new ArgumentException((string)BoxInt(50886));
                }
                BigNumber value = new BigNumber(data);
                if (IsGreaterOrEqual(value, modulus))
                {
                    throw new ArgumentException((string)BoxInt(50840));
                }
                value = (BigNumber)ModularExponent(value, privateExponent, modulus);
                byte[] bytes = (byte[])UnboxBigNumber(value);
                return LeftPad(bytes, keySizeBytes);
            }

            /// <summary>
            /// Recovers the block with the public exponent and accepts only the layout 00 01, a run
            /// of FF bytes, a 00 separator, then exactly 34 bytes. Those 34 bytes are an 18-byte
            /// prefix followed by a 16-byte hash.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool VerifyHashPadding(byte[] hash, byte[] signature)
            {
                if (signature.Length != keySizeBytes)
                {
                    return false;
                }
                byte[] block = PadForEncryption(signature);
                // A block that does not start with 00 01 is rejected without scanning.
                if (block[0] != 0 || block[1] != 1)
                {
                    return false;
                }
                int length = block.Length;
                // Scanning starts after the two header bytes and skips FF bytes until the first
                // other byte, which must be the 00 separator.
                for (int index = 2; index < length - 1; ++index)
                {
                    byte current = block[index];
                    if (current == 255)
                    {
                        continue;
                    }
                    if (current != 0)
                    {
                        return false;
                    }
                    // Moves past the separator. With a 128-byte block and the separator at 93,
                    // index becomes 94, and 128 minus 94 gives the required 34.
                    ++index;
                    // The byte 13 positions into the digest block must be 5.
                    if (length - index != 34 || block[index + 13] != 5)
                    {
                        return false;
                    }
                    // That byte is zeroed before comparison, so the stored prefix is expected to
                    // hold zero at that position. This writes into the block array itself.
                    block[index + 13] = 0;
                    return SegmentsEqual(block, index, (byte[])paddingKey, 0, 18) && SegmentsEqual(block, index + 18, hash, 0, 16);
                }
                // Reached when no 00 separator appears before the last byte.
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool VerifyHash(byte[] data, byte[] signature)
            {
                // The hash is whatever UnboxValue produces from the data; it must be at least 16
                // bytes for the comparison.
                byte[] hash = (byte[])UnboxValue(data);
                return VerifyHashPadding(hash, signature);
            }

            /// <summary>
            /// EncryptValue and DecryptValue map straight onto the two raw exponent methods, with
            /// the same length and range checks.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override byte[] EncryptValue(byte[] rgb)
            {
                return PadForEncryption(rgb);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override byte[] DecryptValue(byte[] rgb)
            {
                return UnpadAfterDecryption(rgb);
            }

            public override string KeyExchangeAlgorithm
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    // Both algorithm names come from BoxInt lookups.
                    return (string)BoxInt(50928);
                }
            }

            public override string SignatureAlgorithm
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return (string)BoxInt(50962);
                }
            }

            public override int KeySize
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    // Reports bits from the stored byte count, so a 256-byte block gives 2048.
                    return keySizeBytes * 8;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    // The size is fixed by the constructor, and any attempt to change it throws.
                    throw new ArgumentException();
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected override void Dispose(bool disposing)
            {
                // Clears every key component, so after disposal the exponent methods throw their
                // missing-key ArgumentException.
                privateExponent = (object)((BigNumber)null);
                // The chained assignment sets all seven remaining fields to null in one statement.
                coefficient = (object)((BigNumber)(exponentQ = (object)((BigNumber)(exponentP = (object)((BigNumber)(primeQ = (object)((BigNumber)(primeP = (object)((BigNumber)(publicExponent = (object)((BigNumber)(modulus = (object)((BigNumber)null)))))))))))));
            }
        }
    }
}
