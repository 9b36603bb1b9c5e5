/*
 * Casting wrappers forward object arguments to string, number, Base64 and stream routines, and a
 * nested class formats colors and builds and checks grouped key strings. Each of the three
 * BuildKey methods turns its four flags into a base string and converts that string into two byte
 * arrays, with a parameterless call made between the two conversions. They append every byte as
 * formatted text, keep a 20-character prefix and join five 4-character groups with a separator.
 * ValidateKey removes that separator from its input and compares up to four 4-character groups
 * against the stored segment fields, one group per flag.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;

#pragma warning disable
namespace UvctWdoJZUtpcVp33W
{
	internal sealed partial class jhWuqa56irHX3WgVSb
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object SubstringOf(object text, int start, int length)
		{
			// Substring throws ArgumentOutOfRangeException when start plus length runs past the
			// end of the string.
			return ((string)text).Substring(start, length);
		}
		/// <summary>
		/// Convert.ToByte on a string returns 0 for null and throws FormatException for non-numeric
		/// text and OverflowException for values outside 0 to 255.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static byte ParseByte(object text)
		{
			return Convert.ToByte((string)text);
		}
		/// <summary>
		/// Throws OverflowException for any value outside 0 to 255, so 256 fails while 255 gives
		/// 255.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static byte ToByte(int value)
		{
			return Convert.ToByte(value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPosition(object stream, long position)
		{
			((Stream)stream).Position = position;
		}
		/// <summary>
		/// The cast throws InvalidCastException unless the stream argument is a MemoryStream, and
		/// the same holds for PrepareStream and both TransformStream variants.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ProcessStream(object instance, object stream, bool flag)
		{
			return ((jhWuqa56irHX3WgVSb)instance).uO60YfeqnF((MemoryStream)stream, flag);
		}
		/// <summary>
		/// Convert.ToInt32 returns 0 for a null string rather than throwing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int ParseInt32(object text)
		{
			return Convert.ToInt32((string)text);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object PrepareStream(object instance, object stream, bool flag)
		{
			return ((jhWuqa56irHX3WgVSb)instance).bv90KLrCuv((MemoryStream)stream, flag);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetStreamValue(object value)
		{
			return rj0OghubTb(value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object TransformStream(object instance, object stream, object buffer, bool flag)
		{
			return ((jhWuqa56irHX3WgVSb)instance).cFT0MLKsIT((MemoryStream)stream, (byte[])buffer, flag);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConvertValue(object value)
		{
			return y0fOpUerpV(value);
		}
		/// <summary>
		/// Throws FormatException when the text is not valid Base64.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FromBase64(object text)
		{
			return Convert.FromBase64String((string)text);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object TransformStreamAlt(object instance, object stream, object buffer, bool flag)
		{
			return ((jhWuqa56irHX3WgVSb)instance).oaC0seX56J((MemoryStream)stream, (byte[])buffer, flag);
		}
		/// <summary>
		/// string.Concat treats a null argument as empty, so passing "a" and null gives "a".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConcatValues(object first, object second)
		{
			return string.Concat(first, second);
		}
		/// <summary>
		/// Maps the byte directly to the char with the same code, from 0 to 255.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static char ToChar(byte value)
		{
			return Convert.ToChar(value);
		}

		internal partial class hTWYV7P7VJXHUvMv3I
		{
			internal static object cachedObject;
			internal static bool flagA;
			internal static bool flagB;
			internal static bool flagC;
			internal static bool flagD;
			/// <summary>
			/// The four segment fields are read by ValidateKey, which compares them with the
			/// 4-character groups at offsets 0, 4, 8 and 12.
			/// </summary>
			private static object segment0;
			private static object segment2;
			private static object segment1;
			private static object segment3;
			private static bool stateFlag;

			/// <summary>
			/// Private, so instances can only be created from inside this class. The two calls
			/// below run in order before the constructor returns.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			private hTWYV7P7VJXHUvMv3I()
			{
				IuWJbMj3QCB2VfscqOWY();
				ibPGUkj3hIHkJkLiWunV(this);
			}

			#region Methods

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static string GetResourceName()
			{
				return (string)cfZhfRj3UNFeAAk5aYE1(98002);
			}
			/// <summary>
			/// Formats R, G and B with one shared format string and passes the three results to a
			/// single joining helper, keeping the order red, green, blue.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static string ColorToString(Color c)
			{
				byte R = c.R;
				return (string)WHF8sVj3vXN3XRMvBbo7(R.ToString((string)cfZhfRj3UNFeAAk5aYE1(97986)), c.G.ToString((string)cfZhfRj3UNFeAAk5aYE1(97986)), c.B.ToString((string)cfZhfRj3UNFeAAk5aYE1(97986)));
			}
			/// <summary>
			/// Reads three 3-character slices at offsets 0, 3 and 6, so the input needs at least
			/// nine characters. Each slice becomes one component, again in red, green, blue order.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static Color StringToColor(object c)
			{
				return VurpEaj3ECdFkV7OrIbl(BOegxMj3D2VFHIoKWuBp(xZ2YNkj3iFaWoq1lHgpw(c, 0, 3)), BOegxMj3D2VFHIoKWuBp(xZ2YNkj3iFaWoq1lHgpw(c, 3, 3)), BOegxMj3D2VFHIoKWuBp(xZ2YNkj3iFaWoq1lHgpw(c, 6, 3)));
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static void ApplyColor(object c, object e)
			{
				// The arguments reach the helper in swapped order, e first and then c, followed by
				// two zeros.
				I2JoAKj3x2DljZelaJps(e, c, 0, 0);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static string BuildKey1(bool filter, bool full, bool server, bool formValidate)
			{
				// The bytes of the base string are taken once before and once after the
				// parameterless call. array2, from the later conversion, is appended first and
				// array second.
				string str = (string)msa6nhj3aZPmrDhLakvb(filter, full, server, formValidate);
				byte[] array = (byte[])jrdUAyj3YSWHanKYHhfS(str);
				sg5bQOj33MENc3tuV1p8();
				byte[] array2 = (byte[])wOkn21j378j0lb4o3mqD(str);
				str = "";
				int num = array2.Length - 1;
				for (int i = 0; i <= num; i++)
				{
					// Every byte is formatted with the same lookup format string, so the appended
					// pieces follow that format's width.
					str = (string)QrGc6lj3w3KrHhKGRRet(str, array2[i].ToString((string)cfZhfRj3UNFeAAk5aYE1(97366)));
				}
				int num2 = array.Length - 1;
				for (int i = 0; i <= num2; i++)
				{
					str = (string)QrGc6lj3w3KrHhKGRRet(str, array[i].ToString((string)cfZhfRj3UNFeAAk5aYE1(97366)));
				}
				// Only the first 20 characters are kept. That is exactly enough for the five
				// 4-character groups at offsets 0, 4, 8, 12 and 16 that follow.
				str = (string)xZ2YNkj3iFaWoq1lHgpw(str, 0, 20);
				string[] array4 = new string[9]
				{
					(string)xZ2YNkj3iFaWoq1lHgpw(str, 0, 4),
					(string)cfZhfRj3UNFeAAk5aYE1(20106),
					(string)xZ2YNkj3iFaWoq1lHgpw(str, 4, 4),
					(string)cfZhfRj3UNFeAAk5aYE1(20106),
					(string)xZ2YNkj3iFaWoq1lHgpw(str, 8, 4),
					(string)cfZhfRj3UNFeAAk5aYE1(20106),
					(string)xZ2YNkj3iFaWoq1lHgpw(str, 12, 4),
					(string)cfZhfRj3UNFeAAk5aYE1(20106),
					(string)xZ2YNkj3iFaWoq1lHgpw(str, 16, 4)
				};
				// The nine pieces alternate group and separator, so the result holds five groups
				// and four separators.
				str = (string)DCvxX2j3KQqvSVhwwWXJ(array4);
				return str;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static string BuildKey2(bool filter, bool full, bool server, bool formValidate)
			{
				// Same steps as BuildKey1, but it starts from a different base-string helper and
				// fills the array one index at a time.
				string str = (string)JS3qFtj3doyREnxigPrW(filter, full, server, formValidate);
				byte[] array = (byte[])jrdUAyj3YSWHanKYHhfS(str);
				sg5bQOj33MENc3tuV1p8();
				byte[] array2 = (byte[])wOkn21j378j0lb4o3mqD(str);
				str = "";
				int num = array2.Length - 1;
				for (int i = 0; i <= num; i++)
				{
					str = (string)QrGc6lj3w3KrHhKGRRet(str, array2[i].ToString((string)cfZhfRj3UNFeAAk5aYE1(97366)));
				}
				int num2 = array.Length - 1;
				for (int i = 0; i <= num2; i++)
				{
					str = (string)QrGc6lj3w3KrHhKGRRet(str, array[i].ToString((string)cfZhfRj3UNFeAAk5aYE1(97366)));
				}
				str = (string)xZ2YNkj3iFaWoq1lHgpw(str, 0, 20);
				string[] array4 = new string[9];
				array4[0] = (string)xZ2YNkj3iFaWoq1lHgpw(str, 0, 4);
				array4[1] = (string)cfZhfRj3UNFeAAk5aYE1(20106);
				array4[2] = (string)xZ2YNkj3iFaWoq1lHgpw(str, 4, 4);
				array4[3] = (string)cfZhfRj3UNFeAAk5aYE1(20106);
				array4[4] = (string)xZ2YNkj3iFaWoq1lHgpw(str, 8, 4);
				array4[5] = (string)cfZhfRj3UNFeAAk5aYE1(20106);
				array4[6] = (string)xZ2YNkj3iFaWoq1lHgpw(str, 12, 4);
				array4[7] = (string)cfZhfRj3UNFeAAk5aYE1(20106);
				array4[8] = (string)xZ2YNkj3iFaWoq1lHgpw(str, 16, 4);
				str = (string)DCvxX2j3KQqvSVhwwWXJ(array4);
				return str;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static string BuildKey3(bool filter, bool full, bool server, bool formValidate)
			{
				// Same steps as BuildKey1, starting from a third base-string helper.
				string str = (string)fLo6kij3JdJUwpEm9mtQ(filter, full, server, formValidate);
				byte[] array = (byte[])jrdUAyj3YSWHanKYHhfS(str);
				sg5bQOj33MENc3tuV1p8();
				byte[] array2 = (byte[])wOkn21j378j0lb4o3mqD(str);
				str = "";
				int num = array2.Length - 1;
				for (int i = 0; i <= num; i++)
				{
					str = (string)QrGc6lj3w3KrHhKGRRet(str, array2[i].ToString((string)cfZhfRj3UNFeAAk5aYE1(97366)));
				}
				int num2 = array.Length - 1;
				for (int i = 0; i <= num2; i++)
				{
					str = (string)QrGc6lj3w3KrHhKGRRet(str, array[i].ToString((string)cfZhfRj3UNFeAAk5aYE1(97366)));
				}
				str = (string)xZ2YNkj3iFaWoq1lHgpw(str, 0, 20);
				string[] array4 = new string[9]
				{
					(string)xZ2YNkj3iFaWoq1lHgpw(str, 0, 4),
					(string)cfZhfRj3UNFeAAk5aYE1(20106),
					(string)xZ2YNkj3iFaWoq1lHgpw(str, 4, 4),
					(string)cfZhfRj3UNFeAAk5aYE1(20106),
					(string)xZ2YNkj3iFaWoq1lHgpw(str, 8, 4),
					(string)cfZhfRj3UNFeAAk5aYE1(20106),
					(string)xZ2YNkj3iFaWoq1lHgpw(str, 12, 4),
					(string)cfZhfRj3UNFeAAk5aYE1(20106),
					(string)xZ2YNkj3iFaWoq1lHgpw(str, 16, 4)
				};
				str = (string)DCvxX2j3KQqvSVhwwWXJ(array4);
				return str;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static string GetKey4(bool filter, bool full, bool server, bool formValidate)
			{
				// Unlike BuildKey1 to BuildKey3, GetKey4 to GetKey6 return the helper's string as
				// is, without byte formatting, trimming or grouping.
				return (string)Hud4acj3nVtD1dwQfyn3(filter, full, server, formValidate);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static string GetKey5(bool filter, bool full, bool server, bool formValidate)
			{
				return (string)gFpMtZj3kAynaP61c2QY(filter, full, server, formValidate);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static string GetKey6(bool filter, bool full, bool server, bool formValidate)
			{
				return (string)kDxbomj3qq0O0hfTSV08(filter, full, server, formValidate);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool ValidateKey(object key, bool checkFirst, bool checkSecond, bool checkThird, bool checkFourth)
			{
				// A null key is rejected before any helper or segment field is touched.
				if (key == null)
				{
					return false;
				}
				// Removing the separator turns a five-group key back into its 20 grouping
				// characters. The result then passes through one more helper before its length is
				// checked.
				string text = (string)RBV3m1j3ZI8FsxvvARSw(JBNeukj3Wmt8rGO2iyML(gfZYffj30QLjS4aeyJ5g(key), cfZhfRj3UNFeAAk5aYE1(20106), ""));
				// At least 16 characters are required, so the slices at offsets 0, 4, 8 and 12
				// used below always exist.
				if (RFK9Iej3MkcQ4gsyplxo(text) < 16)
				{
					return false;
				}
				// This call runs after the length check and before any segment field is read.
				zyYxlNj3NFrUBkvoUmMm();
				// The first and third checks reject when their helper returns true, while the
				// second and fourth reject when their helper returns false. A disabled check is
				// skipped, so with all four flags false any non-null key of 16 or more characters
				// passes.
				if (checkFirst && iVTS2cj3FnBfRA4fc5UM(xZ2YNkj3iFaWoq1lHgpw(text, 0, 4), segment0))
				{
					return false;
				}
				if (checkSecond && !EC7EMoj3l9ZTe9hrJemT(segment1, xZ2YNkj3iFaWoq1lHgpw(text, 4, 4)))
				{
					return false;
				}
				if (checkThird && iVTS2cj3FnBfRA4fc5UM(xZ2YNkj3iFaWoq1lHgpw(text, 8, 4), segment2))
				{
					return false;
				}
				if (checkFourth && !EC7EMoj3l9ZTe9hrJemT(segment3, xZ2YNkj3iFaWoq1lHgpw(text, 12, 4)))
				{
					return false;
				}
				return true;
			}
			#endregion
		}
	}
}
