/*
 * Four static methods each build one key string from up to four values chosen by boolean flags,
 * and each starts from an empty key. The two raw methods join the chosen values themselves. The
 * two hashed methods instead take two bytes from a byte array derived from each value, formatting
 * each byte and adding it to the key. Each pair differs only in the call that supplies the fourth
 * value. The hashed methods share one sequence: a call to K7OF9YjYDIiD4LcCSeKm(true), then four
 * flag steps in a fixed order, then a closing step.
 */
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using UvctWdoJZUtpcVp33W;
namespace UvctWdoJZUtpcVp33W
{
    internal sealed partial class jhWuqa56irHX3WgVSb
    {
        /// <summary>
        /// NoInlining stops the JIT from inlining this method into its callers, so it always runs
        /// as its own call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetRawKey(bool includeFirst, bool includeSecond, bool includeThird, bool includeFourth)
        {
            // If all four flags are false, no branch runs and this starting value is returned
            // unchanged.
            string key = "";
            if (includeFirst)
            {
                key = (string)YtJvt7jYddmfEdGewdqv();
            }
            if (includeSecond)
            {
                // The value from scoaYjjaT3yZILRHKJQO(20106) goes in only when
                // XxwDpuja9HLjTZ9TxB5N reports more than zero for the key so far. That keeps it
                // out of the front of the key when an earlier part is missing, for example when
                // only includeSecond is true.
                if (XxwDpuja9HLjTZ9TxB5N(key) > 0)
                    key = (string)ctvdXOjaBQsPwJNCeCLf(key, scoaYjjaT3yZILRHKJQO(20106));
                key = (string)ctvdXOjaBQsPwJNCeCLf(key, yUJWxBjYQ2nU3DCYJcBI());
            }
            if (includeThird)
            {
                if (XxwDpuja9HLjTZ9TxB5N(key) > 0)
                    key = (string)ctvdXOjaBQsPwJNCeCLf(key, scoaYjjaT3yZILRHKJQO(20106));
                key = (string)ctvdXOjaBQsPwJNCeCLf(key, r3fHZ2jYh4VD3Jq2wshN());
            }
            if (includeFourth)
            {
                if (XxwDpuja9HLjTZ9TxB5N(key) > 0)
                    key = (string)ctvdXOjaBQsPwJNCeCLf(key, scoaYjjaT3yZILRHKJQO(20106));
                key = (string)ctvdXOjaBQsPwJNCeCLf(key, CfHHPqjYqviTr7bvegUT());
            }
            return key;
        }

        /// <summary>
        /// This matches GetRawKey step for step, except that the fourth part comes from
        /// DnRtnGjYv5APPaXNWhyE instead of CfHHPqjYqviTr7bvegUT. Keys from the two methods agree
        /// whenever includeFourth is false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetRawKeyAlternate(bool includeFirst, bool includeSecond, bool includeThird, bool includeFourth)
        {
            string key = "";
            if (includeFirst)
            {
                key = (string)YtJvt7jYddmfEdGewdqv();
            }
            if (includeSecond)
            {
                if (XxwDpuja9HLjTZ9TxB5N(key) > 0)
                    key = (string)ctvdXOjaBQsPwJNCeCLf(key, scoaYjjaT3yZILRHKJQO(20106));
                key = (string)ctvdXOjaBQsPwJNCeCLf(key, yUJWxBjYQ2nU3DCYJcBI());
            }
            if (includeThird)
            {
                if (XxwDpuja9HLjTZ9TxB5N(key) > 0)
                    key = (string)ctvdXOjaBQsPwJNCeCLf(key, scoaYjjaT3yZILRHKJQO(20106));
                key = (string)ctvdXOjaBQsPwJNCeCLf(key, r3fHZ2jYh4VD3Jq2wshN());
            }
            if (includeFourth)
            {
                if (XxwDpuja9HLjTZ9TxB5N(key) > 0)
                    key = (string)ctvdXOjaBQsPwJNCeCLf(key, scoaYjjaT3yZILRHKJQO(20106));
                key = (string)ctvdXOjaBQsPwJNCeCLf(key, DnRtnGjYv5APPaXNWhyE());
            }
            return key;
        }

        /// <summary>
        /// Each step adds two formatted bytes, except a false includeFirst, which sets a fixed
        /// value. With every flag true the key holds 8 formatted bytes plus 2 from the closing
        /// step. With every flag false it holds the fixed value plus 6 formatted bytes and the 2
        /// closing ones.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetHashedKey(bool includeFirst, bool includeSecond, bool includeThird, bool includeFourth)
        {
            string key = "";
            // This call comes before any hashing, so it runs on every call, whatever the flags
            // are.
            K7OF9YjYDIiD4LcCSeKm(true);
            if (includeFirst)
            {
                // The input value and the result of RklLmTjapTMvR0ylppXf() are passed together to
                // NGS7oljaSf7rfISeeWRi, and fD5arnjYE17gO5RPqiyd turns that into a byte array.
                // Indexes up to 15 are read in this method, so the array needs at least 16
                // elements, or an IndexOutOfRangeException is thrown.
                byte[] firstHash = (byte[])fD5arnjYE17gO5RPqiyd(NGS7oljaSf7rfISeeWRi(RklLmTjapTMvR0ylppXf(), YtJvt7jYddmfEdGewdqv()));
                // Bytes 3 and 11 are rendered with the format string from
                // scoaYjjaT3yZILRHKJQO(97366). The first is combined with ctvdXOjaBQsPwJNCeCLf.
                // The second goes through the three-argument DZ3W7ejYxOoGcVrxUE9d together with
                // the value for 20106.
                key = (string)ctvdXOjaBQsPwJNCeCLf(key, firstHash[3].ToString((string)scoaYjjaT3yZILRHKJQO(97366)));
                key = (string)DZ3W7ejYxOoGcVrxUE9d(key, firstHash[11].ToString((string)scoaYjjaT3yZILRHKJQO(97366)), scoaYjjaT3yZILRHKJQO(20106));
            }
            else
            {
                // When includeFirst is false, the key starts from a fixed value and not from a
                // hash. The later fallback steps therefore still have a non-empty key to hash.
                key = (string)scoaYjjaT3yZILRHKJQO(97374);
            }
            if (includeSecond)
            {
                byte[] secondHash = (byte[])fD5arnjYE17gO5RPqiyd(NGS7oljaSf7rfISeeWRi(RklLmTjapTMvR0ylppXf(), yUJWxBjYQ2nU3DCYJcBI()));
                key = (string)ctvdXOjaBQsPwJNCeCLf(key, secondHash[3].ToString((string)scoaYjjaT3yZILRHKJQO(97366)));
                key = (string)DZ3W7ejYxOoGcVrxUE9d(key, secondHash[11].ToString((string)scoaYjjaT3yZILRHKJQO(97366)), scoaYjjaT3yZILRHKJQO(20106));
            }
            else
            {
                // When a flag is false, the step hashes the key built so far instead of an outside
                // value. The bytes added here then depend on every earlier step, so changing an
                // earlier step changes this part too. The fallback steps read different byte
                // pairs: 15 and 7 here, 2 and 14 for the third, 1 and 9 for the fourth.
                byte[] secondFallbackHash = (byte[])fD5arnjYE17gO5RPqiyd(NGS7oljaSf7rfISeeWRi(RklLmTjapTMvR0ylppXf(), key));
                key = (string)ctvdXOjaBQsPwJNCeCLf(key, secondFallbackHash[15].ToString((string)scoaYjjaT3yZILRHKJQO(97366)));
                key = (string)DZ3W7ejYxOoGcVrxUE9d(key, secondFallbackHash[7].ToString((string)scoaYjjaT3yZILRHKJQO(97366)), scoaYjjaT3yZILRHKJQO(20106));
            }
            if (includeThird)
            {
                byte[] thirdHash = (byte[])fD5arnjYE17gO5RPqiyd(NGS7oljaSf7rfISeeWRi(RklLmTjapTMvR0ylppXf(), r3fHZ2jYh4VD3Jq2wshN()));
                key = (string)ctvdXOjaBQsPwJNCeCLf(key, thirdHash[3].ToString((string)scoaYjjaT3yZILRHKJQO(97366)));
                key = (string)DZ3W7ejYxOoGcVrxUE9d(key, thirdHash[11].ToString((string)scoaYjjaT3yZILRHKJQO(97366)), scoaYjjaT3yZILRHKJQO(20106));
            }
            else
            {
                byte[] thirdFallbackHash = (byte[])fD5arnjYE17gO5RPqiyd(NGS7oljaSf7rfISeeWRi(RklLmTjapTMvR0ylppXf(), key));
                key = (string)ctvdXOjaBQsPwJNCeCLf(key, thirdFallbackHash[2].ToString((string)scoaYjjaT3yZILRHKJQO(97366)));
                key = (string)DZ3W7ejYxOoGcVrxUE9d(key, thirdFallbackHash[14].ToString((string)scoaYjjaT3yZILRHKJQO(97366)), scoaYjjaT3yZILRHKJQO(20106));
            }
            if (includeFourth)
            {
                // GetHashedKeyAlternate reads this value from eiTxjojYWlaOoMj5yot7 instead of
                // WTH5oZjY0ZdvHSVpMvfS. This is the only difference between the two hashed
                // methods.
                byte[] fourthHash = (byte[])fD5arnjYE17gO5RPqiyd(NGS7oljaSf7rfISeeWRi(RklLmTjapTMvR0ylppXf(), WTH5oZjY0ZdvHSVpMvfS()));
                key = (string)ctvdXOjaBQsPwJNCeCLf(key, fourthHash[3].ToString((string)scoaYjjaT3yZILRHKJQO(97366)));
                key = (string)DZ3W7ejYxOoGcVrxUE9d(key, fourthHash[11].ToString((string)scoaYjjaT3yZILRHKJQO(97366)), scoaYjjaT3yZILRHKJQO(20106));
            }
            else
            {
                byte[] fourthFallbackHash = (byte[])fD5arnjYE17gO5RPqiyd(NGS7oljaSf7rfISeeWRi(RklLmTjapTMvR0ylppXf(), key));
                key = (string)ctvdXOjaBQsPwJNCeCLf(key, fourthFallbackHash[1].ToString((string)scoaYjjaT3yZILRHKJQO(97366)));
                key = (string)DZ3W7ejYxOoGcVrxUE9d(key, fourthFallbackHash[9].ToString((string)scoaYjjaT3yZILRHKJQO(97366)), scoaYjjaT3yZILRHKJQO(20106));
            }
            // The closing step hashes the whole key once more and adds bytes 1 and 9 using only
            // the two-argument combine. Every key therefore ends with two bytes that depend on all
            // of its earlier content.
            byte[] finalHash = (byte[])fD5arnjYE17gO5RPqiyd(NGS7oljaSf7rfISeeWRi(RklLmTjapTMvR0ylppXf(), key));
            key = (string)ctvdXOjaBQsPwJNCeCLf(key, finalHash[1].ToString((string)scoaYjjaT3yZILRHKJQO(97366)));
            key = (string)ctvdXOjaBQsPwJNCeCLf(key, finalHash[9].ToString((string)scoaYjjaT3yZILRHKJQO(97366)));
            return key;
        }

        /// <summary>
        /// This follows GetHashedKey line for line, including the K7OF9YjYDIiD4LcCSeKm(true) call,
        /// the fallback byte indexes and the closing step. A change to the shared steps must be
        /// made in both methods, or their results will differ in more than the fourth part.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetHashedKeyAlternate(bool includeFirst, bool includeSecond, bool includeThird, bool includeFourth)
        {
            string key = "";
            K7OF9YjYDIiD4LcCSeKm(true);
            if (includeFirst)
            {
                byte[] firstHash = (byte[])fD5arnjYE17gO5RPqiyd(NGS7oljaSf7rfISeeWRi(RklLmTjapTMvR0ylppXf(), YtJvt7jYddmfEdGewdqv()));
                key = (string)ctvdXOjaBQsPwJNCeCLf(key, firstHash[3].ToString((string)scoaYjjaT3yZILRHKJQO(97366)));
                key = (string)DZ3W7ejYxOoGcVrxUE9d(key, firstHash[11].ToString((string)scoaYjjaT3yZILRHKJQO(97366)), scoaYjjaT3yZILRHKJQO(20106));
            }
            else
            {
                key = (string)scoaYjjaT3yZILRHKJQO(97374);
            }
            if (includeSecond)
            {
                byte[] secondHash = (byte[])fD5arnjYE17gO5RPqiyd(NGS7oljaSf7rfISeeWRi(RklLmTjapTMvR0ylppXf(), yUJWxBjYQ2nU3DCYJcBI()));
                key = (string)ctvdXOjaBQsPwJNCeCLf(key, secondHash[3].ToString((string)scoaYjjaT3yZILRHKJQO(97366)));
                key = (string)DZ3W7ejYxOoGcVrxUE9d(key, secondHash[11].ToString((string)scoaYjjaT3yZILRHKJQO(97366)), scoaYjjaT3yZILRHKJQO(20106));
            }
            else
            {
                byte[] secondFallbackHash = (byte[])fD5arnjYE17gO5RPqiyd(NGS7oljaSf7rfISeeWRi(RklLmTjapTMvR0ylppXf(), key));
                key = (string)ctvdXOjaBQsPwJNCeCLf(key, secondFallbackHash[15].ToString((string)scoaYjjaT3yZILRHKJQO(97366)));
                key = (string)DZ3W7ejYxOoGcVrxUE9d(key, secondFallbackHash[7].ToString((string)scoaYjjaT3yZILRHKJQO(97366)), scoaYjjaT3yZILRHKJQO(20106));
            }
            if (includeThird)
            {
                byte[] thirdHash = (byte[])fD5arnjYE17gO5RPqiyd(NGS7oljaSf7rfISeeWRi(RklLmTjapTMvR0ylppXf(), r3fHZ2jYh4VD3Jq2wshN()));
                key = (string)ctvdXOjaBQsPwJNCeCLf(key, thirdHash[3].ToString((string)scoaYjjaT3yZILRHKJQO(97366)));
                key = (string)DZ3W7ejYxOoGcVrxUE9d(key, thirdHash[11].ToString((string)scoaYjjaT3yZILRHKJQO(97366)), scoaYjjaT3yZILRHKJQO(20106));
            }
            else
            {
                byte[] thirdFallbackHash = (byte[])fD5arnjYE17gO5RPqiyd(NGS7oljaSf7rfISeeWRi(RklLmTjapTMvR0ylppXf(), key));
                key = (string)ctvdXOjaBQsPwJNCeCLf(key, thirdFallbackHash[2].ToString((string)scoaYjjaT3yZILRHKJQO(97366)));
                key = (string)DZ3W7ejYxOoGcVrxUE9d(key, thirdFallbackHash[14].ToString((string)scoaYjjaT3yZILRHKJQO(97366)), scoaYjjaT3yZILRHKJQO(20106));
            }
            if (includeFourth)
            {
                // This fourth value comes from eiTxjojYWlaOoMj5yot7. It is the one input that
                // GetHashedKey does not use.
                byte[] fourthHash = (byte[])fD5arnjYE17gO5RPqiyd(NGS7oljaSf7rfISeeWRi(RklLmTjapTMvR0ylppXf(), eiTxjojYWlaOoMj5yot7()));
                key = (string)ctvdXOjaBQsPwJNCeCLf(key, fourthHash[3].ToString((string)scoaYjjaT3yZILRHKJQO(97366)));
                key = (string)DZ3W7ejYxOoGcVrxUE9d(key, fourthHash[11].ToString((string)scoaYjjaT3yZILRHKJQO(97366)), scoaYjjaT3yZILRHKJQO(20106));
            }
            else
            {
                byte[] fourthFallbackHash = (byte[])fD5arnjYE17gO5RPqiyd(NGS7oljaSf7rfISeeWRi(RklLmTjapTMvR0ylppXf(), key));
                key = (string)ctvdXOjaBQsPwJNCeCLf(key, fourthFallbackHash[1].ToString((string)scoaYjjaT3yZILRHKJQO(97366)));
                key = (string)DZ3W7ejYxOoGcVrxUE9d(key, fourthFallbackHash[9].ToString((string)scoaYjjaT3yZILRHKJQO(97366)), scoaYjjaT3yZILRHKJQO(20106));
            }
            byte[] finalHash = (byte[])fD5arnjYE17gO5RPqiyd(NGS7oljaSf7rfISeeWRi(RklLmTjapTMvR0ylppXf(), key));
            key = (string)ctvdXOjaBQsPwJNCeCLf(key, finalHash[1].ToString((string)scoaYjjaT3yZILRHKJQO(97366)));
            key = (string)ctvdXOjaBQsPwJNCeCLf(key, finalHash[9].ToString((string)scoaYjjaT3yZILRHKJQO(97366)));
            return key;
        }
    }
}
