/*
 * Wraps single framework calls behind static methods that take `object` arguments and cast them to
 * the real types, covering WMI queries, SHA-256 hashing, Base64, string and `ArrayList` work and
 * stream positioning, or forwards to other members of the class. Because every wrapper casts, an
 * argument of the wrong runtime type throws `InvalidCastException` inside the wrapper, not at the
 * call site. The nested `hTWYV7P7VJXHUvMv3I` holds static fields and two code builders. Each
 * builder gets a string from a four-flag call and derives two byte arrays from it. It formats
 * every byte into a running string, cuts that to twenty characters and lays it out as five
 * four-character groups joined by a separator value.
 */
using System;
using System.IO;
using System.Collections;
using System.Management;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;

namespace UvctWdoJZUtpcVp33W
{
	internal sealed partial class jhWuqa56irHX3WgVSb
	{
		/// <summary>
		/// Casts to `ManagementObjectEnumerator`, so an enumerator of any other kind throws here;
		/// returns false once the last management object has been passed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool ManagementEnumeratorMoveNext(object enumerator)
		{
			return ((ManagementObjectCollection.ManagementObjectEnumerator)enumerator).MoveNext();
		}

		/// <summary>
		/// Calls `Dispose` through the `IDisposable` interface; a null argument throws
		/// `NullReferenceException`, and an object without the interface throws
		/// `InvalidCastException`.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DisposeObject(object disposable)
		{
			((IDisposable)disposable).Dispose();
		}

		/// <summary>
		/// Hands the writer to `IkPpGlsf1G` on a nested `b3o82sI3xO4N4RHOHn` instance, and the
		/// output goes wherever that method writes it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InvokeWriteTo(object source, object writer)
		{
			((jhWuqa56irHX3WgVSb.b3o82sI3xO4N4RHOHn)source).IkPpGlsf1G((TextWriter)writer);
		}

		/// <summary>
		/// Returns a new `SHA256` instance on every call, and the caller owns it and its disposal.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CreateSha256()
		{
			return SHA256.Create();
		}

		/// <summary>
		/// For SHA-256 the result is a new 32-byte array; a null data array throws
		/// `ArgumentNullException`.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ComputeHash(object algorithm, object data)
		{
			return ((HashAlgorithm)algorithm).ComputeHash((byte[])data);
		}

		/// <summary>
		/// Each `CallHelper` method passes its arguments straight to the named member and returns
		/// the result unchanged, with no checks of its own.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CallHelper01(object value)
		{
			return WhyOmKnfTq(value);
		}

		/// <summary>
		/// Reverses the array in place and returns nothing, so the caller sees the change on the
		/// array it passed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ReverseArray(object array)
		{
			Array.Reverse((Array)array);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ToBase64(object data)
		{
			// Output length is 4 * ceil(n / 3) characters, so a 32-byte hash becomes 44
			// characters.
			return Convert.ToBase64String((byte[])data);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CallHelper02()
		{
			return lD4OyFeUI7();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CallHelper03(object value)
		{
			return jhWuqa56irHX3WgVSb.QgeoUjG7FXPoMfGGkj.NOK2Q6dxwf(value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CallHelper04()
		{
			return DBgOfj2y8C();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CallHelper05()
		{
			return BTHOnnPuCG();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CallHelper06()
		{
			return QnXOw88r21();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CallHelper07()
		{
			return J6JO6sHJxs();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CallHelper08()
		{
			return tZFOx8fBx1();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CallHelper09()
		{
			return yNwOFRtbrf();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CallHelper10()
		{
			return Ey7OZHviZ2();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CallHelper11()
		{
			return veSOAMGHuf();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetUseMachineKeyStore(bool useMachineKeyStore)
		{
			// The setting is static and process-wide, so it applies to `RSACryptoServiceProvider`
			// instances created afterwards in any thread that do not pass their own flags.
			RSACryptoServiceProvider.UseMachineKeyStore = useMachineKeyStore;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CallHelper12(object value)
		{
			return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.L4h818p6n(value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConcatThree(object first, object second, object third)
		{
			// A null part counts as an empty string, for example ("A", null, "B") gives "AB".
			return string.Concat((string)first, (string)second, (string)third);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CallHelper13()
		{
			return SeQO9FcHdk();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CallHelper14()
		{
			return fayOhSNBsp();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CallHelper15()
		{
			return dWUOud5qkM();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool StringEquals(object left, object right)
		{
			// Compares by ordinal value, not by reference; two nulls are equal.
			return (string)left == (string)right;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int IndexOfString(object text, object value)
		{
			// Culture-sensitive search that returns -1 when the value is absent and 0 when it is
			// empty.
			return ((string)text).IndexOf((string)value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ToUpperString(object text)
		{
			// Upper-cases with the current culture, so results can differ between machines with
			// different culture settings.
			return ((string)text).ToUpper();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object SplitString(object text, object separators)
		{
			// A null or empty separator array splits on whitespace, and adjacent separators yield
			// empty entries.
			return ((string)text).Split((char[])separators);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSearcherResults(object searcher)
		{
			// `Get` runs the WMI query when called; `QuerySearcher` below makes the same call.
			return ((ManagementObjectSearcher)searcher).Get();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetManagementProperty(object managementObject, object propertyName)
		{
			// An unknown property name throws `ManagementException`, and a property that exists
			// can still hold null.
			return ((ManagementBaseObject)managementObject)[(string)propertyName];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool StringNotEquals(object left, object right)
		{
			return (string)left != (string)right;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object TrimString(object text)
		{
			return ((string)text).Trim();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static char IntToChar(int value)
		{
			// Values outside 0..65535 throw `OverflowException`, for example 65 gives 'A'.
			return Convert.ToChar(value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int ArrayListAdd(object list, object item)
		{
			// Returns the zero-based index at which the item was stored.
			return ((ArrayList)list).Add(item);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ArrayListGetEnumerator(object list)
		{
			return ((ArrayList)list).GetEnumerator();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object EnumeratorCurrent(object enumerator)
		{
			// Reading `Current` before the first successful `MoveNext` or after the end throws
			// `InvalidOperationException`.
			return ((IEnumerator)enumerator).Current;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ReplaceString(object text, object oldValue, object newValue)
		{
			// Replaces every occurrence; an empty `oldValue` throws `ArgumentException`, and a
			// null `newValue` removes the matches.
			return ((string)text).Replace((string)oldValue, (string)newValue);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool EnumeratorMoveNext(object enumerator)
		{
			return ((IEnumerator)enumerator).MoveNext();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CallHelper16()
		{
			return jhWuqa56irHX3WgVSb.tNjHsWbuJSf1GMGFvC.l2sp2GeQSZ();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object QuerySearcher(object searcher)
		{
			return ((ManagementObjectSearcher)searcher).Get();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CallHelper17()
		{
			return jhWuqa56irHX3WgVSb.z2456imrXh1WIKjrtq.xLo7QZqL0W();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CallHelper18()
		{
			return jQRO522xss();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CallHelper19()
		{
			return F8WOPgFf2D();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CallHelper20()
		{
			return XQ9ONmcrQO();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConcatArray(object parts)
		{
			return string.Concat((string[])parts);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CallHelper21()
		{
			return HEHOo9C3CK();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CallHelper22()
		{
			return hIVOWR45mD();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CallHelper23()
		{
			return RuoORGrjAk();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object SubstringOf(object text, int startIndex, int length)
		{
			// For example ("ABCDEFGH", 4, 4) gives "EFGH"; a start plus length past the end throws
			// `ArgumentOutOfRangeException`.
			return ((string)text).Substring(startIndex, length);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static byte ParseByte(object text)
		{
			// "255" gives 255, "256" throws `OverflowException`, non-digits throw
			// `FormatException`, and a null string gives 0.
			return Convert.ToByte((string)text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static byte IntToByte(int value)
		{
			// Only 0..255 converts; 300 throws `OverflowException`.
			return Convert.ToByte(value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetStreamPosition(object stream, long position)
		{
			((Stream)stream).Position = position;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object InvokeStreamHelperA(object instance, object stream, bool flag)
		{
			// The four `InvokeStreamHelper` methods call instance methods on a
			// `jhWuqa56irHX3WgVSb` object, and a stream that is not a `MemoryStream` fails the
			// cast.
			return ((jhWuqa56irHX3WgVSb)instance).uO60YfeqnF((MemoryStream)stream, flag);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int ParseInt32(object text)
		{
			// A null string gives 0; text outside the `int` range throws `OverflowException`.
			return Convert.ToInt32((string)text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object InvokeStreamHelperB(object instance, object stream, bool flag)
		{
			return ((jhWuqa56irHX3WgVSb)instance).bv90KLrCuv((MemoryStream)stream, flag);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CallHelper24(object value)
		{
			return rj0OghubTb(value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object InvokeStreamHelperC(object instance, object stream, object data, bool flag)
		{
			return ((jhWuqa56irHX3WgVSb)instance).cFT0MLKsIT((MemoryStream)stream, (byte[])data, flag);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CallHelper25(object value)
		{
			return y0fOpUerpV(value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FromBase64(object text)
		{
			// Text that is not valid Base64 throws `FormatException`.
			return Convert.FromBase64String((string)text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object InvokeStreamHelperD(object instance, object stream, object data, bool flag)
		{
			return ((jhWuqa56irHX3WgVSb)instance).oaC0seX56J((MemoryStream)stream, (byte[])data, flag);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConcatObjects(object first, object second)
		{
			// Nulls become empty and other values use `ToString`, so ("A", 5) gives "A5".
			return string.Concat(first, second);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static char ByteToChar(byte value)
		{
			// Every byte value fits a char, so 65 gives 'A' and this call cannot overflow.
			return Convert.ToChar(value);
		}

		internal partial class hTWYV7P7VJXHUvMv3I
		{
			internal static object SharedValue;

			internal static bool FirstFlag;

			internal static bool SecondFlag;

			internal static bool ThirdFlag;

			internal static bool FourthFlag;

			private static object firstSlot;

			private static object secondSlot;

			private static object thirdSlot;

			private static object fourthSlot;

			private static bool initialized;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static string GetDefaultText()
			{
				// Casts whatever `hj9SZLJ43rbRrqMrBpQ` returns for 50516 to `string`, so a
				// non-string result throws `InvalidCastException`.
				return (string)hj9SZLJ43rbRrqMrBpQ(50516);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static string BuildPrimaryCode(bool first, bool second, bool third, bool fourth)
			{
				// The four flags go only into this first call. Every later step works on the
				// string it returns.
				string code = (string)am2gGnJLSUZMnkwoZop(first, second, third, fourth);
				byte[] leadingBytes = (byte[])CgrcM3JEam06qVsjDXA(code);
				// This call sits between the two byte derivations, so moving it changes which
				// state each derivation sees.
				w6OdTZJvLp4Ys81oa46();
				byte[] trailingBytes = (byte[])j0U1EeJb9pN9xnMxD7v(code);
				// Resets `code` so the accumulation below starts from an empty string and not from
				// the source text.
				code = "";
				// Bytes from the second derivation go in before those from the first, so swapping
				// the two loops changes the resulting code.
				for (int i = 0; i < trailingBytes.Length; i++)
				{
					code = (string)BjVi1NJWi5ZhhqQGCm0(code, trailingBytes[i].ToString((string)hj9SZLJ43rbRrqMrBpQ(49862)));
				}
				for (int i = 0; i < leadingBytes.Length; i++)
				{
					code = (string)BjVi1NJWi5ZhhqQGCm0(code, leadingBytes[i].ToString((string)hj9SZLJ43rbRrqMrBpQ(49862)));
				}
				// The (code, 0, 20) call matches the twenty characters that the five
				// four-character groups below take up.
				code = (string)E7dvhTJydIUV6ogyCXw(code, 0, 20);
				// Even slots take the groups at offsets 0, 4, 8, 12 and 16. Odd slots repeat the
				// value for 14742, giving five groups with four separators between them.
				string[] parts = new string[9];
				parts[0] = (string)E7dvhTJydIUV6ogyCXw(code, 0, 4);
				parts[1] = (string)hj9SZLJ43rbRrqMrBpQ(14742);
				parts[2] = (string)E7dvhTJydIUV6ogyCXw(code, 4, 4);
				parts[3] = (string)hj9SZLJ43rbRrqMrBpQ(14742);
				parts[4] = (string)E7dvhTJydIUV6ogyCXw(code, 8, 4);
				parts[5] = (string)hj9SZLJ43rbRrqMrBpQ(14742);
				parts[6] = (string)E7dvhTJydIUV6ogyCXw(code, 12, 4);
				parts[7] = (string)hj9SZLJ43rbRrqMrBpQ(14742);
				parts[8] = (string)E7dvhTJydIUV6ogyCXw(code, 16, 4);
				return (string)qjfn7aJcgU4Sd0ZBxp9(parts);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static string BuildSecondaryCode(bool first, bool second, bool third, bool fourth)
			{
				// Apart from calling `nVgnUnJ3yfJmo5triww` here, every step matches
				// `BuildPrimaryCode`, so a change to the layout must be made in both methods.
				string code = (string)nVgnUnJ3yfJmo5triww(first, second, third, fourth);
				byte[] leadingBytes = (byte[])CgrcM3JEam06qVsjDXA(code);
				w6OdTZJvLp4Ys81oa46();
				byte[] trailingBytes = (byte[])j0U1EeJb9pN9xnMxD7v(code);
				code = "";
				for (int i = 0; i < trailingBytes.Length; i++)
				{
					code = (string)BjVi1NJWi5ZhhqQGCm0(code, trailingBytes[i].ToString((string)hj9SZLJ43rbRrqMrBpQ(49862)));
				}
				for (int i = 0; i < leadingBytes.Length; i++)
				{
					code = (string)BjVi1NJWi5ZhhqQGCm0(code, leadingBytes[i].ToString((string)hj9SZLJ43rbRrqMrBpQ(49862)));
				}
				code = (string)E7dvhTJydIUV6ogyCXw(code, 0, 20);
				string[] parts = new string[9];
				parts[0] = (string)E7dvhTJydIUV6ogyCXw(code, 0, 4);
				parts[1] = (string)hj9SZLJ43rbRrqMrBpQ(14742);
				parts[2] = (string)E7dvhTJydIUV6ogyCXw(code, 4, 4);
				parts[3] = (string)hj9SZLJ43rbRrqMrBpQ(14742);
				parts[4] = (string)E7dvhTJydIUV6ogyCXw(code, 8, 4);
				parts[5] = (string)hj9SZLJ43rbRrqMrBpQ(14742);
				parts[6] = (string)E7dvhTJydIUV6ogyCXw(code, 12, 4);
				parts[7] = (string)hj9SZLJ43rbRrqMrBpQ(14742);
				parts[8] = (string)E7dvhTJydIUV6ogyCXw(code, 16, 4);
				return (string)qjfn7aJcgU4Sd0ZBxp9(parts);
			}
		}
	}
}
