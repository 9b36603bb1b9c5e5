/*
 * Provides byte-array helpers and thin wrappers over XmlReader, array, string and Base64 calls,
 * plus part of an unsigned multi-word integer type whose value lives in a uint array with the
 * least significant word first. The RSA-derived nested class reads Base64 text from matching XML
 * elements into that integer type and hands comparison and further integer methods to it. Every
 * integer constructor sets DataLength to 1 and passes the new instance to a helper before
 * assigning Data. All constructors except the uint one then set DataLength to the real word count.
 * The arithmetic operators return early on operands that match 0 and hand the rest to shared
 * static helpers; division and remainder each take one slot of a two-element result.
 */
using System;
using System.Security.Cryptography;
using System.Xml;

namespace UvctWdoJZUtpcVp33W
{
    internal sealed partial class jhWuqa56irHX3WgVSb
    {
        internal partial class sWfUyKWV2hJyWT8Url : RSA
        {
            /// <summary>
            /// Compares count bytes from each offset and returns false at the first mismatch; a
            /// count of zero or less returns true without touching either array, and ranges past an
            /// array's end throw IndexOutOfRangeException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private bool BytesEqual(byte[] left, int leftOffset, byte[] right, int rightOffset, int count)
            {
                for (int i = 0; i < count; i++)
                {
                    if (left[i + leftOffset] != right[i + rightOffset])
                        return false;
                }
                return true;
            }

            /// <summary>
            /// Returns the same instance, neither copied nor truncated, when data is already at
            /// least length bytes long; otherwise it builds a new array with leading zero bytes,
            /// e.g. {0xAB, 0xCD} with length 4 gives padding 2 and {0x00, 0x00, 0xAB, 0xCD}.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private byte[] PadLeft(byte[] data, int length)
            {
                int dataLength = data.Length;
                if (dataLength >= length)
                    return data;

                byte[] padded = new byte[length];
                int padding = length - dataLength;
                for (int i = 0; i < padding; i++)
                    padded[i] = 0;
                // Copying to offset padding keeps the bytes right-aligned, so a big-endian number
                // keeps its value.
                Array.Copy(data, 0, padded, padding, dataLength);
                return padded;
            }

            /// <summary>
            /// The reader is only advanced when the names match; on a mismatch value is left
            /// untouched, so a caller can try several expected names in turn against the same
            /// element.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private bool TryReadValue(XmlReader reader, string elementName, string expectedName, ref jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c value)
            {
                // string.Compare with ignoreCase true uses the current culture, so the match is
                // case-insensitive but culture-sensitive.
                if (string.Compare(elementName, expectedName, true) != 0)
                    return false;

                string text = reader.ReadString();
                // Malformed Base64 throws FormatException here, after ReadString has already
                // consumed the element's text.
                byte[] bytes = Convert.FromBase64String(text);
                // The decoded bytes are read as a big-endian number, as the byte-array constructor
                // below shows.
                value = new jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c(bytes);
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void Initialize()
            {
                cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.C0akbd1zJPLBN();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool ReturnTrue()
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool ReturnFalse()
            {
                return false;
            }

            /// <summary>
            /// These object-typed wrappers cast their arguments on entry, so an argument of the
            /// wrong type throws InvalidCastException inside the wrapper.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static XmlNodeType MoveToContent(object reader)
            {
                return ((XmlReader)reader).MoveToContent();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetName(object reader)
            {
                return ((XmlReader)reader).Name;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetString(int id)
            {
                return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(id);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ReadString(object reader)
            {
                return ((XmlReader)reader).ReadString();
            }

            /// <summary>
            /// XmlReader.ReadEndElement throws XmlException when the current node is not an end
            /// tag.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void ReadEndElement(object reader)
            {
                ((XmlReader)reader).ReadEndElement();
            }

            /// <summary>
            /// Tests reference identity only: two distinct instances holding the same value give
            /// false, and two nulls give true.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool AreSame(object left, object right)
            {
                return object.ReferenceEquals(left, right);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetBytes(object number)
            {
                return ((jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)number).xbYiMYnsfc();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool IsGreaterOrEqual(object left, object right)
            {
                return (jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)left >= (jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)right;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ModPow(object number, object exponent, object modulus)
            {
                return ((jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)number).wrSiz7oyW2((jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)exponent, (jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)modulus);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object Transform(object value)
            {
                return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.L4h818p6n(value);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void CopyArray(object source, int sourceIndex, object destination, int destinationIndex, int length)
            {
                Array.Copy((Array)source, sourceIndex, (Array)destination, destinationIndex, length);
            }

            /// <summary>
            /// The bool overload of string.Compare compares using the current culture; it returns
            /// zero for equal strings and a negative or positive number otherwise.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int CompareStrings(object left, object right, bool ignoreCase)
            {
                return string.Compare((string)left, (string)right, ignoreCase);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object FromBase64(object text)
            {
                // Throws FormatException when the text is not valid Base64.
                return Convert.FromBase64String((string)text);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void InitializeArray(object array, RuntimeFieldHandle field)
            {
                // Fills the array from the static data attached to the field the handle refers to;
                // the field's data must match the array's size and element type.
                System.Runtime.CompilerServices.RuntimeHelpers.InitializeArray((Array)array, field);
            }
        }

        internal partial class jv6oNsRNSNU41c8R2c
        {
            /// <summary>
            /// Number of words in use, counted from index 0; it can be smaller than the array's
            /// length, as with the constructor that allocates length words but keeps the source's
            /// count.
            /// </summary>
            internal uint DataLength;
            /// <summary>
            /// Always holds a uint[] in the shown code; every use casts it back.
            /// </summary>
            internal object Data;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public jv6oNsRNSNU41c8R2c(jhWuqa56irHX3WgVSb.VgsL2YN9C9pjmaCPi8 sign, uint length)
            {
                // This sequence opens every constructor: DataLength is 1 when the helper receives
                // this, and Data is assigned only afterwards.
                YhX6hgj7ilqeIHjpnLF0();
                DataLength = 1;
                aIlvX8j7KGtGfs1VoMOi(this);
                // The new array is all zero words, but DataLength claims all length of them.
                Data = new uint[length];
                DataLength = length;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public jv6oNsRNSNU41c8R2c(jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c other)
            {
                YhX6hgj7ilqeIHjpnLF0();
                DataLength = 1;
                aIlvX8j7KGtGfs1VoMOi(this);
                // The helper's result must be a uint[], or the cast throws InvalidCastException.
                Data = (uint[])RpfjKcj7d41pXhMvsBlr(other.Data);
                DataLength = other.DataLength;
            }

            /// <summary>
            /// Allocates length words and copies only the source's used words; length must be at
            /// least other.DataLength or indexing throws, and any extra words stay zero while
            /// DataLength stays at the source's count.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public jv6oNsRNSNU41c8R2c(jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c other, uint length)
            {
                YhX6hgj7ilqeIHjpnLF0();
                DataLength = 1;
                aIlvX8j7KGtGfs1VoMOi(this);
                uint[] data = new uint[length];
                Data = data;
                uint[] source = (uint[])other.Data;
                for (uint i = 0; i < other.DataLength; i++)
                    data[i] = source[i];
                DataLength = other.DataLength;
            }

            /// <summary>
            /// Turns a big-endian byte array into little-endian words, e.g. {01, 02, 03, 04, 05}: 5
            /// bytes give 1 full word plus leftover 1, so DataLength 2; the loop sets word 0 to
            /// 0x02030405 and the switch sets word 1 to 0x01.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public jv6oNsRNSNU41c8R2c(byte[] bytes)
            {
                YhX6hgj7ilqeIHjpnLF0();
                DataLength = 1;
                aIlvX8j7KGtGfs1VoMOi(this);
                // An empty array gives DataLength 0 and an empty word array; the loop and switch
                // then do nothing.
                DataLength = (uint)(bytes.Length >> 2);
                int leftover = bytes.Length & 3;
                if (leftover != 0)
                    DataLength++;

                uint[] data = new uint[DataLength];
                Data = data;

                int position = bytes.Length - 1;
                // Walks back from the last byte, four bytes per word, and stops once fewer than
                // four bytes remain; those leading bytes are the most significant.
                for (int i = 0; position >= 3; i++)
                {
                    data[i] = (uint)(bytes[position - 3] << 24 | bytes[position - 2] << 16 | bytes[position - 1] << 8 | bytes[position]);
                    position -= 4;
                }

                // The leftover bytes sit at the front of the input, so they fill the top word,
                // read big-endian.
                switch (leftover)
                {
                    case 1:
                        data[DataLength - 1] = bytes[0];
                        break;
                    case 2:
                        data[DataLength - 1] = (uint)(bytes[0] << 8 | bytes[1]);
                        break;
                    case 3:
                        data[DataLength - 1] = (uint)(bytes[0] << 16 | bytes[1] << 8 | bytes[2]);
                        break;
                }

                // This call runs only after every word is filled.
                GvHis6JuXn();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public jv6oNsRNSNU41c8R2c(uint value)
            {
                YhX6hgj7ilqeIHjpnLF0();
                DataLength = 1;
                aIlvX8j7KGtGfs1VoMOi(this);
                // DataLength keeps the 1 set above, matching the one-element array; this
                // constructor makes no closing call.
                Data = new uint[] { value };
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public jv6oNsRNSNU41c8R2c(ulong value)
            {
                YhX6hgj7ilqeIHjpnLF0();
                DataLength = 1;
                aIlvX8j7KGtGfs1VoMOi(this);
                // Low half first, e.g. 0x0000000100000002 gives {2, 1} with DataLength 2, after
                // which the closing call runs as in the byte-array constructor.
                Data = new uint[] { (uint)value, (uint)(value >> 32) };
                DataLength = 2;
                GvHis6JuXn();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static implicit operator jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c(uint value)
            {
                return new jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c(value);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static implicit operator jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c(int value)
            {
                // Negative ints are rejected before the cast to uint, which would otherwise wrap
                // them to large positive values; the exception's argument string comes from a
                // lookup by number.
                if (value < 0)
                    throw new ArgumentOutOfRangeException((string)xTZMtYj7JpdbUTs9s4YQ(98536));
                return new jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c((uint)value);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static implicit operator jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c(ulong value)
            {
                return new jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c(value);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c operator +(jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c left, jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c right)
            {
                // When one operand matches 0 the result is a new instance built from the other
                // one, so the caller never gets back an argument instance.
                if (rej78Vj7nh9GVpYZen8D(left, 0u))
                    return new jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c(right);
                if (rej78Vj7nh9GVpYZen8D(right, 0u))
                    return new jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c(left);
                return (jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)vONejgj7kk4IDrZcehTo(left, right);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c operator -(jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c left, jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c right)
            {
                // A right operand matching 0 returns a new instance of left; a left operand
                // matching 0 with a nonzero right throws before any comparison.
                if (rej78Vj7nh9GVpYZen8D(right, 0u))
                    return new jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c(left);
                if (rej78Vj7nh9GVpYZen8D(left, 0u))
                    throw new ArithmeticException();

                // Each of the three named comparison results maps to one outcome; any other enum
                // value falls out of the switch to the plain Exception at the end.
                jhWuqa56irHX3WgVSb.VgsL2YN9C9pjmaCPi8 comparison = rxYUpJj7qIJXfExTLjCm(left, right);
                switch (comparison)
                {
                    case jhWuqa56irHX3WgVSb.VgsL2YN9C9pjmaCPi8.Zero:
                        return (jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)kcnnm1j7Q2yYifMu2dVJ(0);
                    case jhWuqa56irHX3WgVSb.VgsL2YN9C9pjmaCPi8.Positive:
                        return (jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)ceqbf2j7hDmKRa2fjnvY(left, right);
                    case jhWuqa56irHX3WgVSb.VgsL2YN9C9pjmaCPi8.Negative:
                        throw new ArithmeticException();
                }
                throw new Exception();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static int operator %(jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c left, int right)
            {
                // A zero or negative divisor is negated and so is the result, e.g. right -7 with a
                // helper result of 3 gives -3; int.MinValue negates to itself in unchecked
                // arithmetic, and the cast then passes 2147483648.
                if (right > 0)
                    return (int)GXtoOcj7vb6BcPsswfj9(left, (uint)right);
                return -(int)GXtoOcj7vb6BcPsswfj9(left, (uint)(-right));
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static uint operator %(jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c left, uint right)
            {
                return GXtoOcj7vb6BcPsswfj9(left, right);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c operator %(jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c left, jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c right)
            {
                // The helper returns a two-element array; slot 1 is taken here, and the / operator
                // below takes slot 0, so needing both means calling the helper twice.
                return (jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)((object[])MCFPl5j7D2uPPG1p6Zrj(left, right))[1];
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c operator /(jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c left, int right)
            {
                // Only positive divisors reach the helper; zero and negative divisors throw
                // ArithmeticException.
                if (right > 0)
                    return (jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)oNVpXVj7Eqc1xD9BFjvC(left, (uint)right);
                throw new ArithmeticException();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c operator /(jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c left, jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c right)
            {
                return (jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)((object[])MCFPl5j7D2uPPG1p6Zrj(left, right))[0];
            }
        }
    }
}
