/*
 * Builds identifier strings from up to four helper-supplied values, chosen by the flags e, o, s
 * and x. The two join methods chain the chosen values together with a looked-up separator. The
 * three hash methods instead pass each value through the ceYedJrIHZB6hCQY3oE, XPt3Umr6hKC1MRPpsnA
 * and OHT7AbfRtiuVT6wnGI6 chain and keep two formatted bytes per flag, using AppendHashPair for
 * each step and AppendFinalHash at the end. When a flag is clear, a hash method processes the text
 * built so far, so each step depends on all earlier ones. The variants of each kind differ only in
 * the helper used for the x flag.
 */
using System.Runtime.CompilerServices;

namespace UvctWdoJZUtpcVp33W
{
	internal sealed partial class jhWuqa56irHX3WgVSb
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string JoinIdentifiers(bool e, bool o, bool s, bool x)
		{
			// The result stays at this starting value when all four flags are false, since only
			// flagged branches change it.
			string text = "";
			if (e)
			{
				text = (string)UFIrjbf3xClR8LZjoED();
			}
			if (o)
			{
				// The separator from ylEKf1rG6IXm0YetS4I(14742) is added only when
				// RkTdXoreoqRNPZc7rH7 returns more than zero for the text so far. With e false,
				// this test decides whether o's value opens the result without a leading
				// separator.
				if (RkTdXoreoqRNPZc7rH7(text) > 0)
				{
					text = (string)ctbsXrrtcTBgDG3WnhY(text, ylEKf1rG6IXm0YetS4I(14742));
				}
				text = (string)ctbsXrrtcTBgDG3WnhY(text, F5gPsCfsAFYEtQKRvHa());
			}
			if (s)
			{
				if (RkTdXoreoqRNPZc7rH7(text) > 0)
				{
					text = (string)ctbsXrrtcTBgDG3WnhY(text, ylEKf1rG6IXm0YetS4I(14742));
				}
				text = (string)ctbsXrrtcTBgDG3WnhY(text, Bjf0M0fF9gEBe7ZfBem());
			}
			if (x)
			{
				if (RkTdXoreoqRNPZc7rH7(text) > 0)
				{
					text = (string)ctbsXrrtcTBgDG3WnhY(text, ylEKf1rG6IXm0YetS4I(14742));
				}
				text = (string)ctbsXrrtcTBgDG3WnhY(text, QWBbLjfCg7o2DNJeQJk());
			}
			return text;
		}

		/// <summary>
		/// Runs the same steps as JoinIdentifiers, except that a set x flag adds
		/// GMTmZgf0IGcpN4s3WWp's value instead of QWBbLjfCg7o2DNJeQJk's. The two outputs therefore
		/// match whenever x is false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string JoinIdentifiersAlternate(bool e, bool o, bool s, bool x)
		{
			string text = "";
			if (e)
			{
				text = (string)UFIrjbf3xClR8LZjoED();
			}
			if (o)
			{
				if (RkTdXoreoqRNPZc7rH7(text) > 0)
				{
					text = (string)ctbsXrrtcTBgDG3WnhY(text, ylEKf1rG6IXm0YetS4I(14742));
				}
				text = (string)ctbsXrrtcTBgDG3WnhY(text, F5gPsCfsAFYEtQKRvHa());
			}
			if (s)
			{
				if (RkTdXoreoqRNPZc7rH7(text) > 0)
				{
					text = (string)ctbsXrrtcTBgDG3WnhY(text, ylEKf1rG6IXm0YetS4I(14742));
				}
				text = (string)ctbsXrrtcTBgDG3WnhY(text, Bjf0M0fF9gEBe7ZfBem());
			}
			if (x)
			{
				if (RkTdXoreoqRNPZc7rH7(text) > 0)
				{
					text = (string)ctbsXrrtcTBgDG3WnhY(text, ylEKf1rG6IXm0YetS4I(14742));
				}
				text = (string)ctbsXrrtcTBgDG3WnhY(text, GMTmZgf0IGcpN4s3WWp());
			}
			return text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string HashIdentifiers(bool e, bool o, bool s, bool x)
		{
			string result = "";
			// xx1OD0fdfxRtawNrE2t(true) is called once per call, before any value is read.
			xx1OD0fdfxRtawNrE2t(true);
			if (e)
			{
				// A set flag processes its own helper value through the chain and keeps bytes 3
				// and 11 of the resulting array.
				byte[] first = (byte[])OHT7AbfRtiuVT6wnGI6(XPt3Umr6hKC1MRPpsnA(ceYedJrIHZB6hCQY3oE(), UFIrjbf3xClR8LZjoED()));
				result = AppendHashPair(result, first, 3, 11);
			}
			else
			{
				// With e clear, the result starts from the looked-up string 49870 instead of two
				// bytes taken from e's value.
				result = (string)ylEKf1rG6IXm0YetS4I(49870);
			}
			if (o)
			{
				byte[] second = (byte[])OHT7AbfRtiuVT6wnGI6(XPt3Umr6hKC1MRPpsnA(ceYedJrIHZB6hCQY3oE(), F5gPsCfsAFYEtQKRvHa()));
				result = AppendHashPair(result, second, 3, 11);
			}
			else
			{
				// When o is clear, the array comes from the accumulated result, and bytes 15 and 7
				// are taken. For example, with e set and o clear, bytes 3 and 11 of e's array are
				// processed again, and bytes 15 and 7 of that array are appended. The array must
				// hold at least 16 bytes, or the indexing throws IndexOutOfRangeException.
				byte[] second = (byte[])OHT7AbfRtiuVT6wnGI6(XPt3Umr6hKC1MRPpsnA(ceYedJrIHZB6hCQY3oE(), result));
				result = AppendHashPair(result, second, 15, 7);
			}
			if (s)
			{
				byte[] third = (byte[])OHT7AbfRtiuVT6wnGI6(XPt3Umr6hKC1MRPpsnA(ceYedJrIHZB6hCQY3oE(), Bjf0M0fF9gEBe7ZfBem()));
				result = AppendHashPair(result, third, 3, 11);
			}
			else
			{
				byte[] third = (byte[])OHT7AbfRtiuVT6wnGI6(XPt3Umr6hKC1MRPpsnA(ceYedJrIHZB6hCQY3oE(), result));
				// Each clear flag picks its own positions (15 and 7 for o, 2 and 14 here, 1 and 9
				// for x).
				result = AppendHashPair(result, third, 2, 14);
			}
			if (x)
			{
				byte[] fourth = (byte[])OHT7AbfRtiuVT6wnGI6(XPt3Umr6hKC1MRPpsnA(ceYedJrIHZB6hCQY3oE(), BHxX41fNVHthHdyislp()));
				result = AppendHashPair(result, fourth, 3, 11);
			}
			else
			{
				byte[] fourth = (byte[])OHT7AbfRtiuVT6wnGI6(XPt3Umr6hKC1MRPpsnA(ceYedJrIHZB6hCQY3oE(), result));
				result = AppendHashPair(result, fourth, 1, 9);
			}
			// The last step processes the whole accumulated string, so its two trailing bytes
			// depend on every flag and value before it.
			return AppendFinalHash(result);
		}

		/// <summary>
		/// Identical to HashIdentifiers, except that a set x flag processes K2v2TKfMBultJYjvyLj's
		/// value instead of BHxX41fNVHthHdyislp's.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string HashIdentifiersSecond(bool e, bool o, bool s, bool x)
		{
			string result = "";
			xx1OD0fdfxRtawNrE2t(true);
			if (e)
			{
				byte[] first = (byte[])OHT7AbfRtiuVT6wnGI6(XPt3Umr6hKC1MRPpsnA(ceYedJrIHZB6hCQY3oE(), UFIrjbf3xClR8LZjoED()));
				result = AppendHashPair(result, first, 3, 11);
			}
			else
			{
				result = (string)ylEKf1rG6IXm0YetS4I(49870);
			}
			if (o)
			{
				byte[] second = (byte[])OHT7AbfRtiuVT6wnGI6(XPt3Umr6hKC1MRPpsnA(ceYedJrIHZB6hCQY3oE(), F5gPsCfsAFYEtQKRvHa()));
				result = AppendHashPair(result, second, 3, 11);
			}
			else
			{
				byte[] second = (byte[])OHT7AbfRtiuVT6wnGI6(XPt3Umr6hKC1MRPpsnA(ceYedJrIHZB6hCQY3oE(), result));
				result = AppendHashPair(result, second, 15, 7);
			}
			if (s)
			{
				byte[] third = (byte[])OHT7AbfRtiuVT6wnGI6(XPt3Umr6hKC1MRPpsnA(ceYedJrIHZB6hCQY3oE(), Bjf0M0fF9gEBe7ZfBem()));
				result = AppendHashPair(result, third, 3, 11);
			}
			else
			{
				byte[] third = (byte[])OHT7AbfRtiuVT6wnGI6(XPt3Umr6hKC1MRPpsnA(ceYedJrIHZB6hCQY3oE(), result));
				result = AppendHashPair(result, third, 2, 14);
			}
			if (x)
			{
				byte[] fourth = (byte[])OHT7AbfRtiuVT6wnGI6(XPt3Umr6hKC1MRPpsnA(ceYedJrIHZB6hCQY3oE(), K2v2TKfMBultJYjvyLj()));
				result = AppendHashPair(result, fourth, 3, 11);
			}
			else
			{
				byte[] fourth = (byte[])OHT7AbfRtiuVT6wnGI6(XPt3Umr6hKC1MRPpsnA(ceYedJrIHZB6hCQY3oE(), result));
				result = AppendHashPair(result, fourth, 1, 9);
			}
			return AppendFinalHash(result);
		}

		/// <summary>
		/// Identical to HashIdentifiers, except that a set x flag processes HX9LTJfPHC6oL8EmC0m's
		/// value.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string HashIdentifiersThird(bool e, bool o, bool s, bool x)
		{
			string text = "";
			xx1OD0fdfxRtawNrE2t(true);
			if (e)
			{
				byte[] first = (byte[])OHT7AbfRtiuVT6wnGI6(XPt3Umr6hKC1MRPpsnA(ceYedJrIHZB6hCQY3oE(), UFIrjbf3xClR8LZjoED()));
				text = AppendHashPair(text, first, 3, 11);
			}
			else
			{
				text = (string)ylEKf1rG6IXm0YetS4I(49870);
			}
			if (o)
			{
				byte[] second = (byte[])OHT7AbfRtiuVT6wnGI6(XPt3Umr6hKC1MRPpsnA(ceYedJrIHZB6hCQY3oE(), F5gPsCfsAFYEtQKRvHa()));
				text = AppendHashPair(text, second, 3, 11);
			}
			else
			{
				byte[] second = (byte[])OHT7AbfRtiuVT6wnGI6(XPt3Umr6hKC1MRPpsnA(ceYedJrIHZB6hCQY3oE(), text));
				text = AppendHashPair(text, second, 15, 7);
			}
			if (s)
			{
				byte[] third = (byte[])OHT7AbfRtiuVT6wnGI6(XPt3Umr6hKC1MRPpsnA(ceYedJrIHZB6hCQY3oE(), Bjf0M0fF9gEBe7ZfBem()));
				text = AppendHashPair(text, third, 3, 11);
			}
			else
			{
				byte[] third = (byte[])OHT7AbfRtiuVT6wnGI6(XPt3Umr6hKC1MRPpsnA(ceYedJrIHZB6hCQY3oE(), text));
				text = AppendHashPair(text, third, 2, 14);
			}
			if (x)
			{
				byte[] fourth = (byte[])OHT7AbfRtiuVT6wnGI6(XPt3Umr6hKC1MRPpsnA(ceYedJrIHZB6hCQY3oE(), HX9LTJfPHC6oL8EmC0m()));
				text = AppendHashPair(text, fourth, 3, 11);
			}
			else
			{
				byte[] fourth = (byte[])OHT7AbfRtiuVT6wnGI6(XPt3Umr6hKC1MRPpsnA(ceYedJrIHZB6hCQY3oE(), text));
				text = AppendHashPair(text, fourth, 1, 9);
			}
			return AppendFinalHash(text);
		}

		/// <summary>
		/// Formats hash[firstIndex] and hash[secondIndex] with the looked-up format string 49862.
		/// The first is joined onto text by ctbsXrrtcTBgDG3WnhY. The second goes with the separator
		/// 14742 to xnlTfOf855Cxaq2IDj6, and that call's result is returned. Both indexes must lie
		/// inside the array.
		/// </summary>
		private static string AppendHashPair(string text, byte[] hash, int firstIndex, int secondIndex)
		{
			text = (string)ctbsXrrtcTBgDG3WnhY(text, hash[firstIndex].ToString((string)ylEKf1rG6IXm0YetS4I(49862)));
			return (string)xnlTfOf855Cxaq2IDj6(text, hash[secondIndex].ToString((string)ylEKf1rG6IXm0YetS4I(49862)), ylEKf1rG6IXm0YetS4I(14742));
		}

		private static string AppendFinalHash(string text)
		{
			// Unlike AppendHashPair, this passes no separator, and it always takes bytes 1 and 9.
			byte[] hash = (byte[])OHT7AbfRtiuVT6wnGI6(XPt3Umr6hKC1MRPpsnA(ceYedJrIHZB6hCQY3oE(), text));
			text = (string)ctbsXrrtcTBgDG3WnhY(text, hash[1].ToString((string)ylEKf1rG6IXm0YetS4I(49862)));
			return (string)ctbsXrrtcTBgDG3WnhY(text, hash[9].ToString((string)ylEKf1rG6IXm0YetS4I(49862)));
		}
	}
}
