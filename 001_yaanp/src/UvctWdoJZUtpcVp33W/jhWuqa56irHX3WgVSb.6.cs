/*
 * Provides number-theory helpers for a multiword integer type (greatest common divisor and modular
 * inverse) and reads network adapter hardware addresses through GetAdaptersInfo. The arithmetic
 * methods take and return plain objects and cast them to the integer type inside small wrappers,
 * so a mismatched argument fails with an InvalidCastException at the cast. The adapter methods
 * allocate an unmanaged buffer sized for one record, grow it once if the call reports status 111,
 * read the records out of that buffer and free it. Any exception in the adapter methods is
 * swallowed, leaving an empty or partial result.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace UvctWdoJZUtpcVp33W
{
	internal sealed partial class jhWuqa56irHX3WgVSb
	{
		private sealed partial class xLO6lAXMquDt8ZrX8I
		{
			/// <summary>
			/// Runs the Euclidean algorithm on full values while smaller's omc71mCgWp exceeds 1,
			/// then finishes with binary GCD on the single word wDH70fQLDM[0]. If first is larger
			/// than second, the first pass swaps them because second % first is second. Example
			/// with words 12 and 18: x=12 and y=18%12=6; one shared factor of two gives y=3, x=6,
			/// shift=1; x is halved to 3; y=(3-3)&gt;&gt;1=0; the result is 3&lt;&lt;1=6.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c GreatestCommonDivisor(object first, object second)
			{
				jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c smaller = (jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)first;
				jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c larger = (jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)second;
				jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c previous = larger;
				while (smaller.omc71mCgWp > 1u)
				{
					previous = smaller;
					smaller = (jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)Remainder(larger, smaller);
					larger = previous;
				}
				// A zero remainder means the previous divisor, held in previous, divides exactly
				// and is the result. If second is zero and the loop never runs, second itself is
				// returned.
				if (EqualsWord(smaller, 0u))
				{
					return previous;
				}
				uint x = ((uint[])smaller.wDH70fQLDM)[0];
				uint y = RemainderWord(larger, x);
				int shift = 0;
				// Common factors of two are removed from both words and counted in shift, so they
				// can be restored once at the end.
				while (((y | x) & 1u) == 0u)
				{
					y >>= 1;
					x >>= 1;
					shift++;
				}
				while (y != 0u)
				{
					// After both words are made odd, their difference is even, so halving it loses
					// no common odd factor. Once y reaches 0, x holds the odd part of the result.
					while ((y & 1u) == 0u)
					{
						y >>= 1;
					}
					while ((x & 1u) == 0u)
					{
						x >>= 1;
					}
					if (y < x)
					{
						x = x - y >> 1;
					}
					else
					{
						y = y - x >> 1;
					}
				}
				return (jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)FromUInt(x << shift);
			}

			/// <summary>
			/// Extended Euclid on machine words, swapping the roles of f and o on each half step. s
			/// holds a negated coefficient, which is why the f==1 exit returns modulus - s. A
			/// result of 0 means no inverse exists, either because the value is a multiple of
			/// modulus or because the gcd is above 1. Example: value 3, modulus 7 gives s=2 and
			/// f=1, so the result is 5, and 3*5=15 leaves remainder 1 mod 7.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static uint ModularInverseOfWord(object value, uint modulus)
			{
				uint f = modulus;
				uint o = RemainderWord(value, modulus);
				uint s = 0u;
				uint x = 1u;
				while (true)
				{
					if (o == 0u)
					{
						return 0u;
					}
					if (o == 1u)
					{
						return x;
					}
					s += f / o * x;
					f %= o;
					if (f == 0u)
					{
						return 0u;
					}
					if (f == 1u)
					{
						return modulus - s;
					}
					x += o / f * s;
					o %= f;
				}
			}

			/// <summary>
			/// A single-word modulus is sent to the word routine. Otherwise extended Euclid runs on
			/// full values using two-slot windows for coefficients, quotients and remainders.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c ModularInverse(object value, object modulus)
			{
				jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c mod = (jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)modulus;
				if (mod.omc71mCgWp == 1u)
				{
					return (jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)FromUInt(InverseOfWord(value, ((uint[])mod.wDH70fQLDM)[0]));
				}
				jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c[] coefficients = new jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c[2];
				coefficients[0] = (jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)FromInt(0);
				coefficients[1] = (jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)FromInt(1);
				jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c[] quotients = new jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c[2];
				jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c[] remainders = new jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c[2];
				remainders[0] = (jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)FromInt(0);
				remainders[1] = (jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)FromInt(0);
				int step = 0;
				jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c dividend = mod;
				jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c divisor = (jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)value;
				jhWuqa56irHX3WgVSb.alm5oJykrZoVD2m0UI reducer = new jhWuqa56irHX3WgVSb.alm5oJykrZoVD2m0UI(mod);
				while (NotEqualsWord(divisor, 0u))
				{
					// The coefficient update lags the division by two steps, because it needs the
					// quotient from two iterations back. The final return after the loop performs
					// the step that is still pending.
					if (step > 1)
					{
						jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c next = (jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)ApplyReduction(reducer, coefficients[0], Multiply(coefficients[1], quotients[0]));
						coefficients[0] = coefficients[1];
						coefficients[1] = next;
					}
					jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c[] quotientAndRemainder = (jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c[])DivideWithRemainder(dividend, divisor);
					quotients[0] = quotients[1];
					quotients[1] = quotientAndRemainder[0];
					remainders[0] = remainders[1];
					remainders[1] = quotientAndRemainder[1];
					dividend = divisor;
					divisor = quotientAndRemainder[1];
					step++;
				}
				// After the loop ends, remainders[0] holds the last nonzero remainder, which is
				// the gcd. Anything other than 1 means no inverse exists. A zero value never
				// enters the loop, so it also reaches this throw.
				if (NotEqualsWord(remainders[0], 1u))
				{
					throw new ArithmeticException((string)GetResourceString(98696));
				}
				return (jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)ApplyReduction(reducer, coefficients[0], Multiply(coefficients[1], quotients[0]));
			}

			/// <summary>
			/// InitializeRuntime must run before OXkXjtjww0oPy4AeLoSL receives the new instance.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public xLO6lAXMquDt8ZrX8I()
			{
				InitializeRuntime();
				OXkXjtjww0oPy4AeLoSL(this);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void InvokeNumberRoutine(object number)
			{
				((jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)number).GvHis6JuXn();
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

			/// <summary>
			/// FromUInt and FromInt rely on the integer type's implicit conversions from uint and
			/// int.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object FromUInt(uint value)
			{
				return (jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)value;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static jhWuqa56irHX3WgVSb.VgsL2YN9C9pjmaCPi8 BuildResult(object first, object second)
			{
				return TM27Dh7GLo(first, second);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object FromInt(int value)
			{
				return (jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)value;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object ApplyWord(object number, uint word)
			{
				return zID7xGYsWM(number, word);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object ShiftLeft(object number, int count)
			{
				return (jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)number << count;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object ShiftRight(object number, int count)
			{
				return (jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)number >> count;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object Remainder(object dividend, object divisor)
			{
				return (jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)dividend % (jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)divisor;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool EqualsWord(object number, uint word)
			{
				return (jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)number == word;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static uint RemainderWord(object dividend, uint divisor)
			{
				return (jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)dividend % divisor;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static uint InverseOfWord(object value, uint modulus)
			{
				return ModularInverseOfWord(value, modulus);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object Multiply(object first, object second)
			{
				return (jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)first * (jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)second;
			}

			/// <summary>
			/// Delegates to the reducer's d8i77aXHOs. ModularInverse builds that reducer from the
			/// modulus and uses it for every coefficient update.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object ApplyReduction(object reducer, object first, object second)
			{
				return ((jhWuqa56irHX3WgVSb.alm5oJykrZoVD2m0UI)reducer).d8i77aXHOs((jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)first, (jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)second);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object DivideWithRemainder(object dividend, object divisor)
			{
				return tvh7he8rtG(dividend, divisor);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool NotEqualsWord(object number, uint word)
			{
				return (jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)number != word;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetResourceString(int id)
			{
				return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(id);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void InitializeRuntime()
			{
				cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.C0akbd1zJPLBN();
			}
		}

		internal partial class z2456imrXh1WIKjrtq
		{
			[DllImport("iphlpapi.dll", EntryPoint = "GetAdaptersInfo", CharSet = CharSet.Ansi)]
			public static extern int GetAdaptersInfo(IntPtr adapterInfo, ref long size);

			/// <summary>
			/// Only the first adapter record is read. Its first UQh7XU8mgS bytes of VT17SpPqxa are
			/// each formatted with the string fetched for id 97366 and appended in order.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static string GetFirstAdapterAddress()
			{
				string address = string.Empty;
				try
				{
					long size = GetStructureSize(typeof(jhWuqa56irHX3WgVSb.NtyZLASYS3CVHEvIUW));
					IntPtr buffer = AllocateBuffer(new IntPtr(size));
					int result = GetAdaptersInfo(buffer, ref size);
					// On status 111 the buffer is reallocated to the size the call wrote back into
					// size, and the call is retried once. Any other nonzero status frees the
					// buffer and leaves address empty.
					if (result == 111)
					{
						buffer = ReallocateBuffer(buffer, new IntPtr(size));
						result = GetAdaptersInfo(buffer, ref size);
					}
					if (result != 0)
					{
						KZFYQnjwM07MF8otMghx(buffer);
					}
					else
					{
						jhWuqa56irHX3WgVSb.NtyZLASYS3CVHEvIUW info = (jhWuqa56irHX3WgVSb.NtyZLASYS3CVHEvIUW)qjG1C6jw0JOMGaiNnuEW(buffer, typeof(jhWuqa56irHX3WgVSb.NtyZLASYS3CVHEvIUW));
						for (int i = 0; i < info.UQh7XU8mgS; i++)
						{
							address = (string)iG7P11jwZaXDkdfLMLc2(address, info.VT17SpPqxa[i].ToString((string)mU3HaDjwWbm7WFENEij7(97366)));
						}
						KZFYQnjwM07MF8otMghx(buffer);
					}
				}
				catch
				{
				}
				if (T56pyFjwNAI8dH0Ssa2W(address, string.Empty))
				{
					address = "";
				}
				return address;
			}

			/// <summary>
			/// Works like GetFirstAdapterAddress but walks every record, adding one string per
			/// adapter. An adapter with a zero address length contributes an empty string.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static string[] GetAdapterAddresses()
			{
				List<string> addresses = new List<string>();
				string address = string.Empty;
				try
				{
					long size = GetStructureSize(typeof(jhWuqa56irHX3WgVSb.NtyZLASYS3CVHEvIUW));
					IntPtr buffer = AllocateBuffer(new IntPtr(size));
					int result = GetAdaptersInfo(buffer, ref size);
					if (result == 111)
					{
						buffer = ReallocateBuffer(buffer, new IntPtr(size));
						result = GetAdaptersInfo(buffer, ref size);
					}
					if (result != 0)
					{
						KZFYQnjwM07MF8otMghx(buffer);
					}
					else
					{
						// Records are read in place from the buffer and linked through Hau7W4s11i.
						// The buffer is therefore freed only after the walk ends.
						IntPtr current = buffer;
						do
						{
							address = string.Empty;
							jhWuqa56irHX3WgVSb.NtyZLASYS3CVHEvIUW info = (jhWuqa56irHX3WgVSb.NtyZLASYS3CVHEvIUW)qjG1C6jw0JOMGaiNnuEW(current, typeof(jhWuqa56irHX3WgVSb.NtyZLASYS3CVHEvIUW));
							for (int i = 0; i < info.UQh7XU8mgS; i++)
							{
								address = (string)iG7P11jwZaXDkdfLMLc2(address, info.VT17SpPqxa[i].ToString((string)mU3HaDjwWbm7WFENEij7(97366)));
							}
							addresses.Add(address);
							current = info.Hau7W4s11i;
						}
						while (AmCE1QjwFgVmPdWEUpGV(current, IntPtr.Zero));
						KZFYQnjwM07MF8otMghx(buffer);
					}
				}
				catch
				{
				}
				// If an exception was swallowed mid-walk, the strings collected before it are
				// still returned.
				return (string[])MwiOIIjwlHVYp6SMA2y4(addresses);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public z2456imrXh1WIKjrtq()
			{
				OHSX5sjwy0DKt3jX68Da();
				QttprXjwTpHJyMkGDOiO(this);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static RuntimeTypeHandle ResolveTypeHandle(int token)
			{
				return JIeEb4un8IMKPGyRAi.M3rVYw9C4dON5ByYfI.LyEkbdLXfqc9U(token);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
			{
				return Type.GetTypeFromHandle(handle);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int GetStructureSize(Type type)
			{
				return Marshal.SizeOf(type);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static IntPtr AllocateBuffer(IntPtr size)
			{
				return Marshal.AllocHGlobal(size);
			}

			/// <summary>
			/// ReAllocHGlobal may move the block, so callers must replace their old pointer with
			/// the returned one, as both adapter methods do.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static IntPtr ReallocateBuffer(IntPtr buffer, IntPtr size)
			{
				return Marshal.ReAllocHGlobal(buffer, size);
			}
		}
	}
}
