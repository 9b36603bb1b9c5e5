/*
 * Reads hardware identifiers through System.Management WMI queries and combines some of them into
 * composite machine strings. Every getter pairs a boolean flag with an object cache field, so the
 * first call does the query work and later calls return the stored value. Exceptions inside the
 * queries are swallowed, so a failed lookup yields the empty or prior cached value instead of
 * throwing, except in GetFallbackId. GetMachineKey and GetCompositeFingerprint do not query WMI
 * themselves; they join results of other helpers with the same separator string.
 */
namespace Interop
{
    using System;
    using System.Collections;
    using System.Management;
    using System.Runtime.CompilerServices;

    internal sealed partial class RsaInternals
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetMacAddress()
        {
            if (macAddressCached)
            {
                return (string)macAddressCache;
            }
            // The flag is set before the query runs, so a later call returns macAddressCache
            // without querying again, whether this attempt succeeds, fails or finds nothing.
            macAddressCached = true;

            try
            {
                ArrayList adapterIds = new ArrayList();
                // First pass: keep the identifier of each adapter whose two checked properties are
                // both present. Its kind text must also pass both TAnXlUfeayFqJ50DZQT tests.
                foreach (ManagementObject adapter in new ManagementObjectSearcher((string)ylEKf1rG6IXm0YetS4I(50058)).Get())
                {
                    if (adapter[(string)ylEKf1rG6IXm0YetS4I(50120)] == null || adapter[(string)ylEKf1rG6IXm0YetS4I(50006)] == null)
                    {
                        continue;
                    }
                    string kind = adapter[(string)ylEKf1rG6IXm0YetS4I(50006)].ToString();
                    if (TAnXlUfeayFqJ50DZQT(kind, ylEKf1rG6IXm0YetS4I(50036)) && TAnXlUfeayFqJ50DZQT(kind, ylEKf1rG6IXm0YetS4I(50046)))
                    {
                        adapterIds.Add(adapter[(string)ylEKf1rG6IXm0YetS4I(50120)].ToString());
                    }
                }

                // The configuration collection is fetched once and enumerated again for every kept
                // adapter identifier, matching on the property read with key 50272.
                ManagementObjectCollection configurations = new ManagementObjectSearcher((string)ylEKf1rG6IXm0YetS4I(50202)).Get();
                foreach (string adapterId in adapterIds)
                {
                    foreach (ManagementObject configuration in configurations)
                    {
                        if (configuration[(string)ylEKf1rG6IXm0YetS4I(50272)] == null || configuration[(string)ylEKf1rG6IXm0YetS4I(50272)].ToString() != adapterId)
                        {
                            continue;
                        }
                        object address = configuration[(string)ylEKf1rG6IXm0YetS4I(50174)];
                        if (address == null)
                        {
                            continue;
                        }
                        // An empty address, or one whose first character equals
                        // PDbwjifq8Tr2iIPDIko(31), ends the search for this adapter only. The
                        // outer loop then moves on to the next identifier.
                        if (address.ToString() == string.Empty || pq04fTrORF9QsOqUYVx(address.ToString(), 0) == PDbwjifq8Tr2iIPDIko(31))
                        {
                            break;
                        }
                        // The first usable address, after transformation by YnBB0LftSBdHC9mLOq6,
                        // is both cached and returned. This is the only path that returns a
                        // non-empty result.
                        macAddressCache = YnBB0LftSBdHC9mLOq6(address.ToString());
                        return (string)macAddressCache;
                    }
                }
            }
            catch
            {
                // On any exception the cache becomes empty. The shared return below then gives ""
                // as well.
                macAddressCache = "";
            }

            return "";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetSystemUuid()
        {
            if (!systemUuidCached)
            {
                try
                {
                    string uuid = string.Empty;
                    ManagementClass managementClass = new ManagementClass((string)ylEKf1rG6IXm0YetS4I(49768));
                    // Takes the first instance whose property value converts to a non-empty
                    // string. An instance whose property is missing or throws is skipped by the
                    // inner catch.
                    foreach (ManagementObject managementObject in managementClass.GetInstances())
                    {
                        if (uuid == string.Empty)
                        {
                            try
                            {
                                uuid = managementObject.Properties[(string)ylEKf1rG6IXm0YetS4I(49836)].Value.ToString();
                                if (uuid.Length != 0)
                                {
                                    break;
                                }
                                // An empty value is reset so that the next instance is still tried
                                // rather than the loop treating this one as found.
                                uuid = string.Empty;
                            }
                            catch
                            {
                            }
                        }
                    }
                    systemUuidCache = uuid;
                }
                catch
                {
                }
                // Set outside the try, so even a failed query is cached. If the outer block threw,
                // systemUuidCache keeps whatever it held before.
                systemUuidCached = true;
            }

            return (string)systemUuidCache;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetProcessorId()
        {
            if (!processorIdCached)
            {
                string processorId = string.Empty;
                try
                {
                    if (processorId == string.Empty)
                    {
                        ManagementClass managementClass = new ManagementClass((string)ylEKf1rG6IXm0YetS4I(50316));
                        foreach (ManagementObject managementObject in managementClass.GetInstances())
                        {
                            if (processorId == string.Empty)
                            {
                                try
                                {
                                    // Same first-non-empty rule as GetSystemUuid, reading the
                                    // property keyed 50174 from instances of the class keyed
                                    // 50316.
                                    processorId = managementObject.Properties[(string)ylEKf1rG6IXm0YetS4I(50174)].Value.ToString();
                                    if (processorId.Length != 0)
                                    {
                                        break;
                                    }
                                    processorId = string.Empty;
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
                // The assignment sits after the try, so the cache receives an empty string when
                // the query fails, not a stale value.
                processorIdCache = processorId;
                processorIdCached = true;
            }

            return (string)processorIdCache;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetBaseboardSerial()
        {
            if (!baseboardSerialCached)
            {
                try
                {
                    string text = string.Empty;
                    ManagementClass managementClass = new ManagementClass((string)ylEKf1rG6IXm0YetS4I(50358));
                    foreach (ManagementObject managementObject in managementClass.GetInstances())
                    {
                        // Stops at the first instance that produced a non-empty serial. If
                        // stripping leaves the text empty, later instances are still examined.
                        if (text != string.Empty)
                        {
                            break;
                        }
                        try
                        {
                            // The instance qualifies only when the property keyed 50428 exists and
                            // is true and the property keyed 50450 exists. The cast to bool throws
                            // if that value is of another type, and the inner catch then skips the
                            // instance.
                            if (managementObject[(string)ylEKf1rG6IXm0YetS4I(50428)] != null
                                && (bool)managementObject[(string)ylEKf1rG6IXm0YetS4I(50428)]
                                && managementObject[(string)ylEKf1rG6IXm0YetS4I(50450)] != null)
                            {
                                text = managementObject[(string)ylEKf1rG6IXm0YetS4I(50450)].ToString();
                                // Every occurrence of the string keyed 14736 is removed from the
                                // serial.
                                text = text.Replace((string)ylEKf1rG6IXm0YetS4I(14736), "");
                            }
                        }
                        catch
                        {
                        }
                    }
                    baseboardSerialCache = text;
                }
                catch
                {
                }
                baseboardSerialCached = true;
            }

            return (string)baseboardSerialCache;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetDiskSerial()
        {
            if (!diskSerialCached)
            {
                try
                {
                    // A value from c4vnA7fUA55Zelo8PME is preferred. The WMI scan below runs only
                    // when that value is empty.
                    string serial = (string)c4vnA7fUA55Zelo8PME();
                    if (serial.Length == 0)
                    {
                        serial = string.Empty;
                        ManagementClass managementClass = new ManagementClass((string)ylEKf1rG6IXm0YetS4I(50358));
                        foreach (ManagementObject managementObject in managementClass.GetInstances())
                        {
                            if (serial != string.Empty)
                            {
                                break;
                            }
                            try
                            {
                                // Uses the same class and qualifying properties as
                                // GetBaseboardSerial, but also requires a non-empty raw value.
                                // That value is passed through dfKdFEfuIO5Rni6Q0k9 before the same
                                // string is stripped.
                                if (managementObject[(string)ylEKf1rG6IXm0YetS4I(50428)] != null
                                    && (bool)managementObject[(string)ylEKf1rG6IXm0YetS4I(50428)]
                                    && managementObject[(string)ylEKf1rG6IXm0YetS4I(50450)] != null
                                    && managementObject[(string)ylEKf1rG6IXm0YetS4I(50450)].ToString().Length > 0)
                                {
                                    serial = (string)dfKdFEfuIO5Rni6Q0k9(managementObject[(string)ylEKf1rG6IXm0YetS4I(50450)].ToString());
                                    serial = serial.Replace((string)ylEKf1rG6IXm0YetS4I(14736), "");
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    diskSerialCache = serial;
                }
                catch
                {
                }
                diskSerialCached = true;
            }

            return (string)diskSerialCache;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetMachineKey()
        {
            if (!machineKeyCached)
            {
                try
                {
                    // Joins two helper results around the separator keyed 14742. For example,
                    // results X and Y give X, separator, Y. If either helper throws, the cache
                    // keeps its previous value but is still marked done.
                    machineKeyCache = string.Concat(i9y7pSfjNfDLaP1346W(), ylEKf1rG6IXm0YetS4I(14742), DDX9HOfZ687sTSVchRx());
                }
                catch
                {
                }
                machineKeyCached = true;
            }

            return (string)machineKeyCache;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetCompositeFingerprint()
        {
            if (!r8HipuDBMB)
            {
                try
                {
                    // Extends the GetMachineKey layout with a third helper value: X, separator, Y,
                    // separator, Z. The separator is placed at indices 1 and 3.
                    string[] parts = new string[5];
                    parts[0] = (string)i9y7pSfjNfDLaP1346W();
                    parts[1] = (string)ylEKf1rG6IXm0YetS4I(14742);
                    parts[2] = (string)DDX9HOfZ687sTSVchRx();
                    parts[3] = (string)ylEKf1rG6IXm0YetS4I(14742);
                    parts[4] = (string)cywRh5fOwtZ8Bglbmaq();
                    fingerprintCache = string.Concat(parts);
                }
                catch
                {
                }
                r8HipuDBMB = true;
            }

            return (string)fingerprintCache;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetFallbackId()
        {
            if (!ceei3PEO7C)
            {
                // There is no try here, so an exception from wneX9Tf7sgxRyRonION propagates and
                // leaves the flag false. The next call then tries again.
                acdiBm5M0Z = wneX9Tf7sgxRyRonION();
                ceei3PEO7C = true;
            }
            return (string)acdiBm5M0Z;
        }
    }
}
