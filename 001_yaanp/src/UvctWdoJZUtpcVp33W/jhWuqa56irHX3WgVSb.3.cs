/*
 * Builds an identifier string by hashing up to four id values and keeping selected bytes, and
 * reads WMI instances of one class to pick the first whose id property passes a set of filters.
 * S0BODBZeLh walks four fixed slots in order: each slot either hashes an id from a getter or, when
 * its flag is off, hashes the string built so far, so every slot always adds text. veSOAMGHuf and
 * SeQO9FcHdk share the same enumerate-filter-trim path, differ only in one extra filter, and each
 * caches its result behind its own flag so WMI is queried at most once per process.
 */
namespace UvctWdoJZUtpcVp33W
{
    using System.Management;
    using System.Windows;
    using System.Runtime.CompilerServices;
    
    
    internal sealed partial class jhWuqa56irHX3WgVSb
    {
        /// <summary>
        /// Combines up to four id sources into one string. Because disabled slots hash the current
        /// s, the output depends on the whole flag pattern and on slot order, so reordering or
        /// removing a slot changes every later character. The final step hashes the finished s and
        /// appends two more bytes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string S0BODBZeLh(bool useFirstId, bool useSecondId, bool useThirdId, bool useFourthId)
        {
            string s = "";
            // Runs before any hashing; the call is kept as the method's first step.
            K7OF9YjYDIiD4LcCSeKm(true);

            // Slot one: when enabled, the id from YtJvt7jYddmfEdGewdqv is hashed and bytes 3 and
            // 11 are formatted with the shared format string and added to s through the two- and
            // three-argument helpers, the latter also taking a fixed constant.
            if (useFirstId)
            {
                byte[] firstHash = (byte[])fD5arnjYE17gO5RPqiyd(NGS7oljaSf7rfISeeWRi(RklLmTjapTMvR0ylppXf(), YtJvt7jYddmfEdGewdqv()));
                s = (string)ctvdXOjaBQsPwJNCeCLf(s, firstHash[3].ToString((string)scoaYjjaT3yZILRHKJQO(97366)));
                s = (string)DZ3W7ejYxOoGcVrxUE9d(s, firstHash[11].ToString((string)scoaYjjaT3yZILRHKJQO(97366)), scoaYjjaT3yZILRHKJQO(20106));
            }
            else
            {
                // With the first id off, s starts from a fixed constant instead of being empty, so
                // the later fallback hashes have non-empty input.
                s = (string)scoaYjjaT3yZILRHKJQO(97374);
            }

            if (useSecondId)
            {
                byte[] secondHash = (byte[])fD5arnjYE17gO5RPqiyd(NGS7oljaSf7rfISeeWRi(RklLmTjapTMvR0ylppXf(), yUJWxBjYQ2nU3DCYJcBI()));
                s = (string)ctvdXOjaBQsPwJNCeCLf(s, secondHash[3].ToString((string)scoaYjjaT3yZILRHKJQO(97366)));
                s = (string)DZ3W7ejYxOoGcVrxUE9d(s, secondHash[11].ToString((string)scoaYjjaT3yZILRHKJQO(97366)), scoaYjjaT3yZILRHKJQO(20106));
            }
            else
            {
                // Fallback for slot two hashes the accumulated s and reads bytes 15 and 7; the
                // hash result must therefore hold at least 16 bytes.
                byte[] secondFallback = (byte[])fD5arnjYE17gO5RPqiyd(NGS7oljaSf7rfISeeWRi(RklLmTjapTMvR0ylppXf(), s));
                s = (string)ctvdXOjaBQsPwJNCeCLf(s, secondFallback[15].ToString((string)scoaYjjaT3yZILRHKJQO(97366)));
                s = (string)DZ3W7ejYxOoGcVrxUE9d(s, secondFallback[7].ToString((string)scoaYjjaT3yZILRHKJQO(97366)), scoaYjjaT3yZILRHKJQO(20106));
            }

            if (useThirdId)
            {
                byte[] thirdHash = (byte[])fD5arnjYE17gO5RPqiyd(NGS7oljaSf7rfISeeWRi(RklLmTjapTMvR0ylppXf(), r3fHZ2jYh4VD3Jq2wshN()));
                s = (string)ctvdXOjaBQsPwJNCeCLf(s, thirdHash[3].ToString((string)scoaYjjaT3yZILRHKJQO(97366)));
                s = (string)DZ3W7ejYxOoGcVrxUE9d(s, thirdHash[11].ToString((string)scoaYjjaT3yZILRHKJQO(97366)), scoaYjjaT3yZILRHKJQO(20106));
            }
            else
            {
                // Slot three's fallback reads bytes 2 and 14, a different pair from slot two, so
                // the same s hashed again still contributes different bytes.
                byte[] thirdFallback = (byte[])fD5arnjYE17gO5RPqiyd(NGS7oljaSf7rfISeeWRi(RklLmTjapTMvR0ylppXf(), s));
                s = (string)ctvdXOjaBQsPwJNCeCLf(s, thirdFallback[2].ToString((string)scoaYjjaT3yZILRHKJQO(97366)));
                s = (string)DZ3W7ejYxOoGcVrxUE9d(s, thirdFallback[14].ToString((string)scoaYjjaT3yZILRHKJQO(97366)), scoaYjjaT3yZILRHKJQO(20106));
            }

            if (useFourthId)
            {
                byte[] fourthHash = (byte[])fD5arnjYE17gO5RPqiyd(NGS7oljaSf7rfISeeWRi(RklLmTjapTMvR0ylppXf(), lVMVWdjYZSVHucuVYYom()));
                s = (string)ctvdXOjaBQsPwJNCeCLf(s, fourthHash[3].ToString((string)scoaYjjaT3yZILRHKJQO(97366)));
                s = (string)DZ3W7ejYxOoGcVrxUE9d(s, fourthHash[11].ToString((string)scoaYjjaT3yZILRHKJQO(97366)), scoaYjjaT3yZILRHKJQO(20106));
            }
            else
            {
                // Slot four's fallback reads bytes 1 and 9 of the hash of s.
                byte[] fourthFallback = (byte[])fD5arnjYE17gO5RPqiyd(NGS7oljaSf7rfISeeWRi(RklLmTjapTMvR0ylppXf(), s));
                s = (string)ctvdXOjaBQsPwJNCeCLf(s, fourthFallback[1].ToString((string)scoaYjjaT3yZILRHKJQO(97366)));
                s = (string)DZ3W7ejYxOoGcVrxUE9d(s, fourthFallback[9].ToString((string)scoaYjjaT3yZILRHKJQO(97366)), scoaYjjaT3yZILRHKJQO(20106));
            }

            // Closing step: hashes everything built so far and appends bytes 1 and 9 with the
            // two-argument helper only, unlike the slots, which use the three-argument helper for
            // their second byte.
            byte[] checkHash = (byte[])fD5arnjYE17gO5RPqiyd(NGS7oljaSf7rfISeeWRi(RklLmTjapTMvR0ylppXf(), s));
            s = (string)ctvdXOjaBQsPwJNCeCLf(s, checkHash[1].ToString((string)scoaYjjaT3yZILRHKJQO(97366)));
            s = (string)ctvdXOjaBQsPwJNCeCLf(s, checkHash[9].ToString((string)scoaYjjaT3yZILRHKJQO(97366)));
            return s;
        }

        /// <summary>
        /// Returns the cached filtered WMI id, or an empty string if none qualifies or any error
        /// occurs outside the per-instance handler. The cache flag is set before the query runs, so
        /// a failed first attempt is not retried; later calls return the stored value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string veSOAMGHuf()
        {
            if (GOKOINfBvY)
            {
                return (string)vLyOvdCbHv;
            }
            GOKOINfBvY = true;

            try
            {
                string name = string.Empty;

                // The WMI class name comes from the string table; the same entry is used by
                // SeQO9FcHdk, so both methods enumerate the same instances.
                ManagementClass managementClass = new ManagementClass((string)scoaYjjaT3yZILRHKJQO(97388));

                ManagementObjectCollection instances = (ManagementObjectCollection)yMwoWejYVjePwxLQgOyv(managementClass);

                ManagementObjectCollection.ManagementObjectEnumerator enumerator = (ManagementObjectCollection.ManagementObjectEnumerator)y5egBljY4TiYKxlVwP2M(instances);
                try
                {
                    // Stops at the first instance whose id survives all filters; break leaves name
                    // non-empty.
                    while (kTgAwAjYOYYWP6ljSyB7(enumerator))
                    {
                        ManagementObject instance = (ManagementObject)zcOSdVjYPBcBXHE561Tn(enumerator);
                        try
                        {
                            // Skips every remaining instance once name has been set.
                            if (!JEyNwOjYM2V8pGHbYsVx(name, string.Empty))
                            {
                                continue;
                            }

                            var properties = yqGcYLjYGIYuHj9VOJXc(instance);
                            var idProperty = mjteO2jYrupinHQVVqX3(properties, scoaYjjaT3yZILRHKJQO(97422));
                            // Instances without the id property, or with a null value, are skipped
                            // without touching name.
                            if (idProperty == null || PG3fPhjYoyQRhnCmYUUm(idProperty) == null)
                            {
                                continue;
                            }

                            name = PG3fPhjYoyQRhnCmYUUm(idProperty).ToString();
                            // Clears the candidate when the id contains a fixed substring, found
                            // by the index-of style helper returning 0 or more.
                            if (XxwDpuja9HLjTZ9TxB5N(name) > 0 && vkEhYAjYNBJreR1L5nMf(name, scoaYjjaT3yZILRHKJQO(97448)) >= 0)
                            {
                                name = "";
                            }

                            var detailProperty = mjteO2jYrupinHQVVqX3(properties, scoaYjjaT3yZILRHKJQO(97466));
                            // Extra filter not present in SeQO9FcHdk: the detail property's text
                            // is transformed by uqjZ4NjYFKlkPlh5VFCP before the substring test, so
                            // the match is made on the transformed text.
                            if (detailProperty != null && PG3fPhjYoyQRhnCmYUUm(detailProperty) != null
                                && vkEhYAjYNBJreR1L5nMf(uqjZ4NjYFKlkPlh5VFCP(PG3fPhjYoyQRhnCmYUUm(detailProperty).ToString()), scoaYjjaT3yZILRHKJQO(97488)) >= 0)
                            {
                                name = "";
                            }

                            var typeProperty = mjteO2jYrupinHQVVqX3(properties, scoaYjjaT3yZILRHKJQO(97510));
                            if (typeProperty != null && PG3fPhjYoyQRhnCmYUUm(typeProperty) != null)
                            {
                                // Two exact type values each disqualify the instance; either one
                                // clears name.
                                if (JEyNwOjYM2V8pGHbYsVx(PG3fPhjYoyQRhnCmYUUm(typeProperty).ToString(), scoaYjjaT3yZILRHKJQO(97540)))
                                {
                                    name = "";
                                }
                                if (JEyNwOjYM2V8pGHbYsVx(PG3fPhjYoyQRhnCmYUUm(typeProperty).ToString(), scoaYjjaT3yZILRHKJQO(97550)))
                                {
                                    name = "";
                                }
                            }

                            // Any surviving non-empty id ends the search; otherwise name is reset
                            // so the guard at the top lets the next instance be examined.
                            if (XxwDpuja9HLjTZ9TxB5N(name) != 0)
                            {
                                break;
                            }
                            name = string.Empty;
                        }
                        catch
                        {
                        }
                    }
                }
                finally
                {
                    // Disposes the enumerator even when the loop breaks early or an exception
                    // escapes, releasing the WMI enumeration.
                    if (enumerator != null)
                    {
                        WfojC6jYLuLkFvjsELZ3(enumerator);
                    }
                }

                if (JEyNwOjYM2V8pGHbYsVx(name, string.Empty))
                {
                    name = "";
                }
                vLyOvdCbHv = name;
                if (XxwDpuja9HLjTZ9TxB5N(vLyOvdCbHv) > 0)
                {
                    // Keeps only the text after the last backslash, e.g. "A\B\C" becomes "C"; an
                    // id with no backslash is kept whole.
                    string[] parts = (string[])w6MlQLjYl4TphXh24lRn(vLyOvdCbHv, new char[] { '\\' });
                    vLyOvdCbHv = parts[parts.Length - 1];
                }
            }
            catch
            {
                // Any failure creating the class, getting instances or splitting leaves the cached
                // value as an empty string.
                vLyOvdCbHv = "";
            }
            return (string)vLyOvdCbHv;
        }
        
        /// <summary>
        /// Same search as veSOAMGHuf with its own cache flag and field, but without the
        /// detail-property filter, so it can accept an instance that veSOAMGHuf rejects.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string SeQO9FcHdk()
        {
            if (gIjOJ5unCy)
            {
                return (string)ADoOVkRtQu;
            }
            gIjOJ5unCy = true;

            try
            {
                string name = string.Empty;

                ManagementClass managementClass = new ManagementClass((string)scoaYjjaT3yZILRHKJQO(97388));

                ManagementObjectCollection instances = (ManagementObjectCollection)yMwoWejYVjePwxLQgOyv(managementClass);

                ManagementObjectCollection.ManagementObjectEnumerator enumerator = (ManagementObjectCollection.ManagementObjectEnumerator)y5egBljY4TiYKxlVwP2M(instances);
                try
                {
                    while (kTgAwAjYOYYWP6ljSyB7(enumerator))
                    {
                        ManagementObject instance = (ManagementObject)zcOSdVjYPBcBXHE561Tn(enumerator);
                        try
                        {
                            if (!JEyNwOjYM2V8pGHbYsVx(name, string.Empty))
                            {
                                continue;
                            }

                            var properties = yqGcYLjYGIYuHj9VOJXc(instance);
                            var idProperty = mjteO2jYrupinHQVVqX3(properties, scoaYjjaT3yZILRHKJQO(97422));
                            if (idProperty == null || PG3fPhjYoyQRhnCmYUUm(idProperty) == null)
                            {
                                continue;
                            }

                            name = PG3fPhjYoyQRhnCmYUUm(idProperty).ToString();
                            if (XxwDpuja9HLjTZ9TxB5N(name) > 0 && vkEhYAjYNBJreR1L5nMf(name, scoaYjjaT3yZILRHKJQO(97448)) >= 0)
                            {
                                name = "";
                            }

                            // Only the id-substring and type checks apply here; an id passing them
                            // is accepted regardless of the detail property.
                            var typeProperty = mjteO2jYrupinHQVVqX3(properties, scoaYjjaT3yZILRHKJQO(97510));
                            if (typeProperty != null && PG3fPhjYoyQRhnCmYUUm(typeProperty) != null)
                            {
                                if (JEyNwOjYM2V8pGHbYsVx(PG3fPhjYoyQRhnCmYUUm(typeProperty).ToString(), scoaYjjaT3yZILRHKJQO(97540)))
                                {
                                    name = "";
                                }
                                if (JEyNwOjYM2V8pGHbYsVx(PG3fPhjYoyQRhnCmYUUm(typeProperty).ToString(), scoaYjjaT3yZILRHKJQO(97550)))
                                {
                                    name = "";
                                }
                            }

                            if (XxwDpuja9HLjTZ9TxB5N(name) != 0)
                            {
                                break;
                            }
                            name = string.Empty;
                        }
                        catch
                        {
                        }
                    }
                }
                finally
                {
                    if (enumerator != null)
                    {
                        WfojC6jYLuLkFvjsELZ3(enumerator);
                    }
                }

                // After the loop name is either the accepted id or empty; an empty result is
                // stored and returned as-is.
                if (JEyNwOjYM2V8pGHbYsVx(name, string.Empty))
                {
                    name = "";
                }
                ADoOVkRtQu = name;
                if (XxwDpuja9HLjTZ9TxB5N(ADoOVkRtQu) > 0)
                {
                    // Trims to the final backslash-separated segment, matching the trimming in
                    // veSOAMGHuf.
                    string[] parts = (string[])w6MlQLjYl4TphXh24lRn(ADoOVkRtQu, new char[] { '\\' });
                    ADoOVkRtQu = parts[parts.Length - 1];
                }
            }
            catch
            {
                // Errors outside the per-instance handler cache an empty string, and the flag
                // stays set so the query is not repeated.
                ADoOVkRtQu = "";
            }
            return (string)ADoOVkRtQu;
        }
    }
}
