/*
 * Four cached lookups of system management data, each guarded by its own static flag and result
 * field, so only the first call does the work and later calls return the stored field. veSOAMGHuf
 * and SeQO9FcHdk walk every instance of one management class and keep the first property value
 * that passes a set of rejection tests, then cut it down to its last backslash-separated piece.
 * dWUOud5qkM runs a query and returns a usable property straight away if it finds one; otherwise
 * it collects keys from the objects that passed its filters and looks them up in a second query.
 * tZFOx8fBx1 stores the result of gO2VVbfInIEwHVtUhq7, or a fixed fallback string if that call
 * throws.
 */
using System;
using System.Collections;
using System.Management;
using System.Runtime.CompilerServices;
namespace UvctWdoJZUtpcVp33W
{
    sealed partial class jhWuqa56irHX3WgVSb
    {

        /// <summary>
        /// Returns the first value of one instance property that survives the rejection tests
        /// below, reduced to its last backslash-separated piece, or an empty string when nothing
        /// qualifies or the query fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		private static String veSOAMGHuf()
		{
            if (GOKOINfBvY)
            {
                return (String)vLyOvdCbHv;
            }
            // The flag is set before the query runs, so a call that fails still counts as done and
            // later calls return whatever was stored in the catch.
            GOKOINfBvY = true;
            try
            {
                String text = String.Empty;
                // The class path comes from ylEKf1rG6IXm0YetS4I(49884); the same argument is used
                // in SeQO9FcHdk, so both methods scan the same instances.
                ManagementClass mo = new ManagementClass((string)ylEKf1rG6IXm0YetS4I(49884));
                ManagementObjectCollection instances = (ManagementObjectCollection)w6oRt0flNowNSq8Gk1m(mo);
                // The using block disposes the enumerator even when the loop exits early through
                // the break.
                using (ManagementObjectCollection.ManagementObjectEnumerator enumerator = (ManagementObjectCollection.ManagementObjectEnumerator)NBuXKxf9IBy3ktNUdIV(instances))
                {
                    while (D2eMAqfiKmfny3gooBE(enumerator))
                    {
                        ManagementObject managementObject = (ManagementObject)RKj0JUfDUx6QBdNJaQJ(enumerator);
                        // The empty catch means an exception while reading one object only skips
                        // that object, and the scan goes on with the next one.
                        try
                        {
                            // Each new object is examined only while no candidate has been kept.
                            // If an exception hits after text was assigned, text keeps that
                            // unfiltered value, every later object fails this check, and that
                            // value becomes the result.
                            if (OgcxB8fx8qkwo6miboX(text, String.Empty))
                            {
                                // Objects that lack the property, or whose property has a null
                                // value, are skipped before anything is assigned.
                                if (kPmIpIf1Ae3O0lnmsSj(xr2MNefVIRTmIV44Ute(managementObject), ylEKf1rG6IXm0YetS4I(49918)) == null)
                                {
                                    continue;
                                }
                                if (NvMJoVfpRpN1NKHA8vA(kPmIpIf1Ae3O0lnmsSj(xr2MNefVIRTmIV44Ute(managementObject), ylEKf1rG6IXm0YetS4I(49918))) == null)
                                {
                                    continue;
                                }
                                text = NvMJoVfpRpN1NKHA8vA(kPmIpIf1Ae3O0lnmsSj(xr2MNefVIRTmIV44Ute(managementObject), ylEKf1rG6IXm0YetS4I(49918))).ToString();
                                // The first rejection test clears the candidate when
                                // RyL5P7fh9gZLCQb0nXw, applied to the value and the string from
                                // 49944, gives a non-negative result.
                                if (RkTdXoreoqRNPZc7rH7(text) > 0 && RyL5P7fh9gZLCQb0nXw(text, ylEKf1rG6IXm0YetS4I(49944)) >= 0)
                                {
                                    text = String.Empty;
                                }
                                // The second test looks at another property, passed through
                                // dfKdFEfuIO5Rni6Q0k9 first, and clears the candidate on a
                                // non-negative RyL5P7fh9gZLCQb0nXw result against the string from
                                // 49984.
                                if (kPmIpIf1Ae3O0lnmsSj(xr2MNefVIRTmIV44Ute(managementObject), ylEKf1rG6IXm0YetS4I(49962)) != null
                                    && NvMJoVfpRpN1NKHA8vA(kPmIpIf1Ae3O0lnmsSj(xr2MNefVIRTmIV44Ute(managementObject), ylEKf1rG6IXm0YetS4I(49962))) != null
                                    && RyL5P7fh9gZLCQb0nXw(dfKdFEfuIO5Rni6Q0k9(NvMJoVfpRpN1NKHA8vA(kPmIpIf1Ae3O0lnmsSj(xr2MNefVIRTmIV44Ute(managementObject), ylEKf1rG6IXm0YetS4I(49962))).ToString()), ylEKf1rG6IXm0YetS4I(49984)) >= 0)
                                {
                                    text = String.Empty;
                                }
                                // The third test clears the candidate when the 50006 property
                                // matches either the 50036 string or the 50046 string under
                                // OgcxB8fx8qkwo6miboX.
                                if (kPmIpIf1Ae3O0lnmsSj(xr2MNefVIRTmIV44Ute(managementObject), ylEKf1rG6IXm0YetS4I(50006)) != null
                                    && NvMJoVfpRpN1NKHA8vA(kPmIpIf1Ae3O0lnmsSj(xr2MNefVIRTmIV44Ute(managementObject), ylEKf1rG6IXm0YetS4I(50006))) != null)
                                {
                                    if (OgcxB8fx8qkwo6miboX(NvMJoVfpRpN1NKHA8vA(kPmIpIf1Ae3O0lnmsSj(xr2MNefVIRTmIV44Ute(managementObject), ylEKf1rG6IXm0YetS4I(50006))).ToString(), ylEKf1rG6IXm0YetS4I(50036)))
                                    {
                                        text = String.Empty;
                                    }
                                    if (OgcxB8fx8qkwo6miboX(NvMJoVfpRpN1NKHA8vA(kPmIpIf1Ae3O0lnmsSj(xr2MNefVIRTmIV44Ute(managementObject), ylEKf1rG6IXm0YetS4I(50006))).ToString(), ylEKf1rG6IXm0YetS4I(50046)))
                                    {
                                        text = String.Empty;
                                    }
                                }
                                // A candidate that is still non-empty after every test wins, and
                                // the loop stops at the first such object.
                                if (RkTdXoreoqRNPZc7rH7(text) != 0)
                                {
                                    break;
                                }
                                // A rejected candidate is reset so that the next object starts
                                // from an empty string.
                                text = String.Empty;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                if (OgcxB8fx8qkwo6miboX(text, String.Empty))
                {
                    text = String.Empty;
                }
                vLyOvdCbHv = text;
                // An empty result is stored as it is; only a non-empty one is reduced.
                if (RkTdXoreoqRNPZc7rH7(vLyOvdCbHv) > 0)
                {
                    string[] array = (String[])YHOuj3fXyxLkdY5muAL(vLyOvdCbHv, new char[]
                    {
                        '\\'
                    });
                    // The last element of the array returned for the backslash separator becomes
                    // the cached value.
                    vLyOvdCbHv = array[array.Length - 1];
                }
            }
            catch
            {
                // A failure outside the per-object catch, such as an error creating the class or
                // enumerating it, caches an empty string.
                vLyOvdCbHv = String.Empty;
            }
            return (String)vLyOvdCbHv;
        }
        /// <summary>
        /// Same scan as veSOAMGHuf, but without the test on the 49962 property. It has its own flag
        /// and field, so its result is cached separately.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		private static String SeQO9FcHdk()
		{
            if (gIjOJ5unCy)
            {
                return (String)ADoOVkRtQu;
            }
            // As in veSOAMGHuf, the flag is set before the work, so the method runs its query at
            // most once.
            gIjOJ5unCy = true;
            try
            {
                String text = String.Empty;
                ManagementClass mo = new ManagementClass((string)ylEKf1rG6IXm0YetS4I(49884));
                ManagementObjectCollection instances = (ManagementObjectCollection)w6oRt0flNowNSq8Gk1m(mo);
                using (ManagementObjectCollection.ManagementObjectEnumerator enumerator = (ManagementObjectCollection.ManagementObjectEnumerator)NBuXKxf9IBy3ktNUdIV(instances))
                {
                    while (D2eMAqfiKmfny3gooBE(enumerator))
                    {
                        ManagementObject managementObject = (ManagementObject)RKj0JUfDUx6QBdNJaQJ(enumerator);
                        try
                        {
                            if (OgcxB8fx8qkwo6miboX(text, String.Empty))
                            {
                                if (kPmIpIf1Ae3O0lnmsSj(xr2MNefVIRTmIV44Ute(managementObject), ylEKf1rG6IXm0YetS4I(49918)) == null)
                                {
                                    continue;
                                }
                                if (NvMJoVfpRpN1NKHA8vA(kPmIpIf1Ae3O0lnmsSj(xr2MNefVIRTmIV44Ute(managementObject), ylEKf1rG6IXm0YetS4I(49918))) == null)
                                {
                                    continue;
                                }
                                text = NvMJoVfpRpN1NKHA8vA(kPmIpIf1Ae3O0lnmsSj(xr2MNefVIRTmIV44Ute(managementObject), ylEKf1rG6IXm0YetS4I(49918))).ToString();
                                if (RkTdXoreoqRNPZc7rH7(text) > 0 && RyL5P7fh9gZLCQb0nXw(text, ylEKf1rG6IXm0YetS4I(49944)) >= 0)
                                {
                                    text = String.Empty;
                                }
                                // This is the only rejection test on another property here. A
                                // value rejected by veSOAMGHuf's 49962 test can therefore still be
                                // returned by this method.
                                if (kPmIpIf1Ae3O0lnmsSj(xr2MNefVIRTmIV44Ute(managementObject), ylEKf1rG6IXm0YetS4I(50006)) != null
                                    && NvMJoVfpRpN1NKHA8vA(kPmIpIf1Ae3O0lnmsSj(xr2MNefVIRTmIV44Ute(managementObject), ylEKf1rG6IXm0YetS4I(50006))) != null)
                                {
                                    if (OgcxB8fx8qkwo6miboX(NvMJoVfpRpN1NKHA8vA(kPmIpIf1Ae3O0lnmsSj(xr2MNefVIRTmIV44Ute(managementObject), ylEKf1rG6IXm0YetS4I(50006))).ToString(), ylEKf1rG6IXm0YetS4I(50036)))
                                    {
                                        text = String.Empty;
                                    }
                                    if (OgcxB8fx8qkwo6miboX(NvMJoVfpRpN1NKHA8vA(kPmIpIf1Ae3O0lnmsSj(xr2MNefVIRTmIV44Ute(managementObject), ylEKf1rG6IXm0YetS4I(50006))).ToString(), ylEKf1rG6IXm0YetS4I(50046)))
                                    {
                                        text = String.Empty;
                                    }
                                }
                                // The first surviving candidate ends the scan, and a rejected one
                                // is cleared before the next object.
                                if (RkTdXoreoqRNPZc7rH7(text) != 0)
                                {
                                    break;
                                }
                                text = String.Empty;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                if (OgcxB8fx8qkwo6miboX(text, String.Empty))
                {
                    text = String.Empty;
                }
                ADoOVkRtQu = text;
                if (RkTdXoreoqRNPZc7rH7(ADoOVkRtQu) > 0)
                {
                    string[] array = (String[])YHOuj3fXyxLkdY5muAL(ADoOVkRtQu, new char[]
                    {
                        '\\'
                    });
                    // The result is reduced to its last backslash-separated piece, as in
                    // veSOAMGHuf.
                    ADoOVkRtQu = array[array.Length - 1];
                }
            }
            catch
            {
                // Any failure in the query or in the enumeration caches an empty string.
                ADoOVkRtQu = String.Empty;
            }
            return (String)ADoOVkRtQu;
        }
        /// <summary>
        /// Two-stage lookup. The first query either yields a usable 50174 value directly or records
        /// the 50120 keys of the objects that passed its filters. The second query is then searched
        /// for an object whose 50272 property equals one of those keys.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		private static String dWUOud5qkM()
		{
            if (bGROqPPEi3)
            {
                return (String)pkpOHTuy50;
            }
            bGROqPPEi3 = true;
            try
            {
                // Holds the 50120 value of each filtered object that had no usable 50174 value, in
                // query order, for the second stage.
                ArrayList arrayList = new ArrayList();
                ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher((string)ylEKf1rG6IXm0YetS4I(50058));
                using (ManagementObjectCollection.ManagementObjectEnumerator enumerator = (ManagementObjectCollection.ManagementObjectEnumerator)NBuXKxf9IBy3ktNUdIV(qd6F72fQpmpRx6GgKYE(managementObjectSearcher)))
                {
                    while (D2eMAqfiKmfny3gooBE(enumerator))
                    {
                        ManagementObject managementObject = (ManagementObject)RKj0JUfDUx6QBdNJaQJ(enumerator);
                        // Objects missing the 50120 key or the 50006 property are skipped.
                        if (PvEb7xfGqaLHuYte9KB(managementObject, ylEKf1rG6IXm0YetS4I(50120)) == null)
                        {
                            continue;
                        }
                        if (PvEb7xfGqaLHuYte9KB(managementObject, ylEKf1rG6IXm0YetS4I(50006)) == null)
                        {
                            continue;
                        }
                        // Both TAnXlUfeayFqJ50DZQT checks on the 50006 property must succeed. This
                        // uses the same property and strings that act as rejection tests in the
                        // first two methods.
                        if (!TAnXlUfeayFqJ50DZQT(PvEb7xfGqaLHuYte9KB(managementObject, ylEKf1rG6IXm0YetS4I(50006)).ToString(), ylEKf1rG6IXm0YetS4I(50036)))
                        {
                            continue;
                        }
                        if (!TAnXlUfeayFqJ50DZQT(PvEb7xfGqaLHuYte9KB(managementObject, ylEKf1rG6IXm0YetS4I(50006)).ToString(), ylEKf1rG6IXm0YetS4I(50046)))
                        {
                            continue;
                        }
                        bool flag = true;
                        // An object whose 49962 property matches the 50140 string is excluded;
                        // flag exists only to carry this decision.
                        if (PvEb7xfGqaLHuYte9KB(managementObject, ylEKf1rG6IXm0YetS4I(49962)) != null
                            && OgcxB8fx8qkwo6miboX(PvEb7xfGqaLHuYte9KB(managementObject, ylEKf1rG6IXm0YetS4I(49962)).ToString(), ylEKf1rG6IXm0YetS4I(50140)))
                        {
                            flag = false;
                        }
                        if (!flag)
                        {
                            continue;
                        }
                        if (PvEb7xfGqaLHuYte9KB(managementObject, ylEKf1rG6IXm0YetS4I(50174)) != null)
                        {
                            object value = PvEb7xfGqaLHuYte9KB(managementObject, ylEKf1rG6IXm0YetS4I(50174));
                            // The value is usable only if YnBB0LftSBdHC9mLOq6 does not turn it
                            // into an empty string and its character at index 0 differs from the
                            // character returned by PDbwjifq8Tr2iIPDIko(31).
                            if (value != null
                                && !OgcxB8fx8qkwo6miboX(YnBB0LftSBdHC9mLOq6(value.ToString()), String.Empty)
                                && pq04fTrORF9QsOqUYVx(value.ToString(), 0) != PDbwjifq8Tr2iIPDIko(31))
                            {
                                // The value returned here is the YnBB0LftSBdHC9mLOq6 form. It is
                                // cached and ends the whole method without running the second
                                // query.
                                pkpOHTuy50 = YnBB0LftSBdHC9mLOq6(value.ToString());
                                return (String)pkpOHTuy50;
                            }
                        }
                        // Objects that pass the filters without a usable value contribute their
                        // key for the second stage.
                        aU5m4ffmXAi86jX1mlk(arrayList, PvEb7xfGqaLHuYte9KB(managementObject, ylEKf1rG6IXm0YetS4I(50120)).ToString());
                    }
                }
                managementObjectSearcher = new ManagementObjectSearcher((string)ylEKf1rG6IXm0YetS4I(50202));
                // The second query's result is obtained once and enumerated again for each key,
                // starting a fresh enumerator each time.
                ManagementObjectCollection instances = (ManagementObjectCollection)qd6F72fQpmpRx6GgKYE(managementObjectSearcher);
                IEnumerator enumerator2 = (IEnumerator)t85sSHfrpOLQtHx8niU(arrayList);
                try
                {
                    while (alJihkfg2y6p0ZcJXM4(enumerator2))
                    {
                        string text2 = (string)kX6jKGffsILW2OUjQ66(enumerator2);
                        using (ManagementObjectCollection.ManagementObjectEnumerator enumerator3 = (ManagementObjectCollection.ManagementObjectEnumerator)NBuXKxf9IBy3ktNUdIV(instances))
                        {
                            while (D2eMAqfiKmfny3gooBE(enumerator3))
                            {
                                ManagementObject managementObject2 = (ManagementObject)RKj0JUfDUx6QBdNJaQJ(enumerator3);
                                if (PvEb7xfGqaLHuYte9KB(managementObject2, ylEKf1rG6IXm0YetS4I(50272)) == null)
                                {
                                    continue;
                                }
                                String text = PvEb7xfGqaLHuYte9KB(managementObject2, ylEKf1rG6IXm0YetS4I(50272)).ToString();
                                // Only objects whose 50272 property equals the current key are
                                // considered.
                                if (!OgcxB8fx8qkwo6miboX(text, text2))
                                {
                                    continue;
                                }
                                if (PvEb7xfGqaLHuYte9KB(managementObject2, ylEKf1rG6IXm0YetS4I(50174)) == null)
                                {
                                    continue;
                                }
                                object obj = PvEb7xfGqaLHuYte9KB(managementObject2, ylEKf1rG6IXm0YetS4I(50174));
                                // An unusable value for a matching object stops the search for
                                // this key with break, so the method moves on to the next key and
                                // does not try other objects.
                                if (obj == null
                                    || OgcxB8fx8qkwo6miboX(obj.ToString(), String.Empty)
                                    || pq04fTrORF9QsOqUYVx(obj.ToString(), 0) == PDbwjifq8Tr2iIPDIko(31))
                                {
                                    break;
                                }
                                // Unlike the first stage, this value is also passed to
                                // k32LXofJR4iU8hVEgfu with the 9008 string and an empty string,
                                // and that result is cached and returned.
                                pkpOHTuy50 = k32LXofJR4iU8hVEgfu(YnBB0LftSBdHC9mLOq6(obj.ToString()), ylEKf1rG6IXm0YetS4I(9008), "");
                                return (String)pkpOHTuy50;
                            }
                        }
                    }
                }
                finally
                {
                    // The finally block disposes the ArrayList enumerator only if it implements
                    // IDisposable, whether the loop ends normally, returns or throws.
                    IDisposable disposable = enumerator2 as IDisposable;
                    if (disposable != null)
                    {
                        FE19MGfK67SQOaMlWha(disposable);
                    }
                }
            }
            catch
            {
                // On an exception the field is set to an empty string before falling through to
                // the return below.
                pkpOHTuy50 = "";
            }
            // An empty string is returned whenever neither stage returned a value, including after
            // an exception.
            return "";
        }
        /// <summary>
        /// Caches the result of gO2VVbfInIEwHVtUhq7 behind its own flag, so that call is made at
        /// most once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		private static String tZFOx8fBx1()
		{
            if (V91OK7PPer)
            {
                return (String)ejROQsWVmA;
            }
            V91OK7PPer = true;
            try
            {
                // A successful call is stored and returned at once.
                ejROQsWVmA = gO2VVbfInIEwHVtUhq7();
                return (String)ejROQsWVmA;
            }
            catch
            {
                // If gO2VVbfInIEwHVtUhq7 throws, the string from ylEKf1rG6IXm0YetS4I(50282) is
                // cached instead and returned on this call and on every later one.
                ejROQsWVmA = ylEKf1rG6IXm0YetS4I(50282);
            }
            return (String)ejROQsWVmA;
        }
	}
}
