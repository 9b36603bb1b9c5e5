/*
 * Builds machine identification codes and keeps them in static fields of hTWYV7P7VJXHUvMv3I. The
 * static constructor resets that shared state. bWniwOdfWt then fills two string fields and two
 * ArrayList fields from helper values, network adapters, disk drives and volumes. For each value
 * it hashes the value and keeps only bytes 3 and 11 of the hash as a short code. sfyiZ4Naq9 works
 * on its own path: it hashes the text from GetMachineText in two ways and caches a grouped
 * identifier. GetString and GetMachineText only forward to other classes.
 */
namespace UvctWdoJZUtpcVp33W
{
    using System.Collections;
    using System.Management;
    using System.Runtime.CompilerServices;

    internal sealed partial class jhWuqa56irHX3WgVSb
    {
        internal partial class hTWYV7P7VJXHUvMv3I
        {
            /// <summary>
            /// Runs IuWJbMj3QCB2VfscqOWY first and then sets every shared field to its starting
            /// value, so both public methods begin from empty caches and empty lists.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            static hTWYV7P7VJXHUvMv3I()
            {
                IuWJbMj3QCB2VfscqOWY();
                // An empty FfUi5vpvys tells sfyiZ4Naq9 that no identifier is cached yet, because
                // it returns the cache only when the cached value's length is positive.
                FfUi5vpvys = "";
                G5Miov8yNS = true;
                L6iiPZVe3O = true;
                YtBiWqwA6g = true;
                MRgiNYXTVM = false;
                GGKiRNhlac = "";
                Q9uiy6QLGK = "";
                // Only bWniwOdfWt fills these lists. CiLiXxvhRi gets adapter address codes, and
                // BBEiSLy6vx gets codes from the helper values, drive serials and volume serials.
                CiLiXxvhRi = new ArrayList();
                BBEiSLy6vx = new ArrayList();
                // Starting as false lets the first bWniwOdfWt call do the collection.
                G56iTDr1HZ = false;
            }

            /// <summary>
            /// Collects every code in one pass, gated by G56iTDr1HZ. The two string fields are
            /// filled outside any try, while each hardware source sits in its own try, so a failing
            /// source adds nothing and collection carries on past it.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static void bWniwOdfWt()
            {
                if (G56iTDr1HZ)
                {
                    return;
                }
                // The flag is set before any work. A second call therefore returns at once, even
                // if the first call threw partway and left the fields or lists partly filled.
                G56iTDr1HZ = true;

                // DaxNwRj39GVmTByil1k2 hashes the value with the object from oYuEpPj3yoW5PE5tZuVT,
                // and OK1m6sj3BFZ7PvRyYOIG turns the result into bytes. The hash needs at least 12
                // bytes, because index 11 is read. Byte 3 is formatted with format string 97366,
                // the formatted byte 11 is combined onto it, and gfZYffj30QLjS4aeyJ5g then
                // transforms the result. Two values whose hashes agree in bytes 3 and 11 therefore
                // give the same code.
                byte[] hash = (byte[])OK1m6sj3BFZ7PvRyYOIG(DaxNwRj39GVmTByil1k2(oYuEpPj3yoW5PE5tZuVT(), nyLPO0j3Tlrpk8wrUfnM()));
                GGKiRNhlac = hash[3].ToString((string)GetString(97366));
                GGKiRNhlac = QrGc6lj3w3KrHhKGRRet(GGKiRNhlac, hash[11].ToString((string)GetString(97366)));
                GGKiRNhlac = gfZYffj30QLjS4aeyJ5g(GGKiRNhlac);

                // Same derivation, but applied to nZO5Z0j3go6SMbWxZEcb(), with the result stored
                // in Q9uiy6QLGK. Since this is outside a try, an exception here leaves the method
                // with the flag already set.
                hash = (byte[])OK1m6sj3BFZ7PvRyYOIG(DaxNwRj39GVmTByil1k2(oYuEpPj3yoW5PE5tZuVT(), nZO5Z0j3go6SMbWxZEcb()));
                Q9uiy6QLGK = hash[3].ToString((string)GetString(97366));
                Q9uiy6QLGK = QrGc6lj3w3KrHhKGRRet(Q9uiy6QLGK, hash[11].ToString((string)GetString(97366)));
                Q9uiy6QLGK = gfZYffj30QLjS4aeyJ5g(Q9uiy6QLGK);

                try
                {
                    // The address from yyuoE5j31J7lsH3nCSJY is used only if it is non-null,
                    // RFK9Iej3MkcQ4gsyplxo reports 12 for it, and iVTS2cj3FnBfRA4fc5UM holds for
                    // it with string 98056. Its code enters CiLiXxvhRi before the adapter loop
                    // runs.
                    string address = (string)yyuoE5j31J7lsH3nCSJY();
                    if (address != null && RFK9Iej3MkcQ4gsyplxo(address) == 12 && iVTS2cj3FnBfRA4fc5UM(address, GetString(98056)))
                    {
                        byte[] addressHash = (byte[])OK1m6sj3BFZ7PvRyYOIG(DaxNwRj39GVmTByil1k2(oYuEpPj3yoW5PE5tZuVT(), address));
                        string code = addressHash[3].ToString((string)GetString(97366));
                        code = (string)QrGc6lj3w3KrHhKGRRet(code, addressHash[11].ToString((string)GetString(97366)));
                        code = (string)gfZYffj30QLjS4aeyJ5g(code);
                        // The code is added through cb6A7Ij3b6sT0vtQIXmH unless
                        // EC7EMoj3l9ZTe9hrJemT already finds it in the list. This means an adapter
                        // that reports the same address again adds nothing new.
                        if (!EC7EMoj3l9ZTe9hrJemT(CiLiXxvhRi, code))
                        {
                            cb6A7Ij3b6sT0vtQIXmH(CiLiXxvhRi, code);
                        }
                    }
                }
                catch
                {
                }

                try
                {
                    // J8ZPgJj36ig7JgHa7WbY returns the instances of the management class named by
                    // string 97852, and FNNXDFj3s4Cp750wc9TT gives the enumerator that the loop
                    // walks.
                    ManagementClass adapterClass = new ManagementClass((string)GetString(97852));
                    ManagementObjectCollection adapters = (ManagementObjectCollection)J8ZPgJj36ig7JgHa7WbY(adapterClass);
                    ManagementObjectCollection.ManagementObjectEnumerator enumerator = (ManagementObjectCollection.ManagementObjectEnumerator)FNNXDFj3s4Cp750wc9TT(adapters);
                    try
                    {
                        while (ebnLcgj3Sn1uTXspKUaq(enumerator))
                        {
                            ManagementObject adapter = (ManagementObject)BUucKHj3RcHC5iMHM8C1(enumerator);
                            // Each adapter has its own try, so an adapter that throws is skipped
                            // while the remaining adapters are still read.
                            try
                            {
                                if (Sgos2bj3pOhSGrIZHe3y(adapter, GetString(97944)) != null)
                                {
                                    // Property 97944 is first transformed by gfZYffj30QLjS4aeyJ5g.
                                    // It is then passed to JBNeukj3Wmt8rGO2iyML together with
                                    // string 16776 and an empty string, and only after that is it
                                    // checked against the same 12-length and 98056 tests as the
                                    // first address.
                                    string address = (string)JBNeukj3Wmt8rGO2iyML(gfZYffj30QLjS4aeyJ5g(Sgos2bj3pOhSGrIZHe3y(adapter, GetString(97944)).ToString()), GetString(16776), "");
                                    if (RFK9Iej3MkcQ4gsyplxo(address) == 12 && iVTS2cj3FnBfRA4fc5UM(address, GetString(98056)))
                                    {
                                        byte[] addressHash = (byte[])OK1m6sj3BFZ7PvRyYOIG(DaxNwRj39GVmTByil1k2(oYuEpPj3yoW5PE5tZuVT(), address));
                                        string code = addressHash[3].ToString((string)GetString(97366));
                                        code = (string)QrGc6lj3w3KrHhKGRRet(code, addressHash[11].ToString((string)GetString(97366)));
                                        code = (string)gfZYffj30QLjS4aeyJ5g(code);
                                        if (!EC7EMoj3l9ZTe9hrJemT(CiLiXxvhRi, code))
                                        {
                                            cb6A7Ij3b6sT0vtQIXmH(CiLiXxvhRi, code);
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    finally
                    {
                        // CtAXaxj3f9FuX57r1oSB receives the enumerator here in the finally, so it
                        // is called whether the loop ends normally or throws.
                        if (enumerator != null)
                        {
                            CtAXaxj3f9FuX57r1oSB(enumerator);
                        }
                    }
                }
                catch
                {
                }

                // This outer try covers the three helper values and both disk queries. An
                // exception from any helper hash skips the rest of the helpers and both disk
                // loops.
                try
                {
                    // G6vBCYj3z3xek1NJad4f, rvG1Xbj7coDTdgXvTOr6 and nrajkKj7jNDBe8S1Dh9A each
                    // give one code through the same byte-3 and byte-11 derivation, and these
                    // codes enter BBEiSLy6vx in that order.
                    byte[] firstHash = (byte[])OK1m6sj3BFZ7PvRyYOIG(DaxNwRj39GVmTByil1k2(oYuEpPj3yoW5PE5tZuVT(), G6vBCYj3z3xek1NJad4f()));
                    string firstCode = firstHash[3].ToString((string)GetString(97366));
                    firstCode = (string)QrGc6lj3w3KrHhKGRRet(firstCode, firstHash[11].ToString((string)GetString(97366)));
                    firstCode = (string)gfZYffj30QLjS4aeyJ5g(firstCode);
                    if (!EC7EMoj3l9ZTe9hrJemT(BBEiSLy6vx, firstCode))
                    {
                        cb6A7Ij3b6sT0vtQIXmH(BBEiSLy6vx, firstCode);
                    }

                    byte[] secondHash = (byte[])OK1m6sj3BFZ7PvRyYOIG(DaxNwRj39GVmTByil1k2(oYuEpPj3yoW5PE5tZuVT(), rvG1Xbj7coDTdgXvTOr6()));
                    string secondCode = secondHash[3].ToString((string)GetString(97366));
                    secondCode = (string)QrGc6lj3w3KrHhKGRRet(secondCode, secondHash[11].ToString((string)GetString(97366)));
                    secondCode = (string)gfZYffj30QLjS4aeyJ5g(secondCode);
                    if (!EC7EMoj3l9ZTe9hrJemT(BBEiSLy6vx, secondCode))
                    {
                        cb6A7Ij3b6sT0vtQIXmH(BBEiSLy6vx, secondCode);
                    }

                    byte[] thirdHash = (byte[])OK1m6sj3BFZ7PvRyYOIG(DaxNwRj39GVmTByil1k2(oYuEpPj3yoW5PE5tZuVT(), nrajkKj7jNDBe8S1Dh9A()));
                    string thirdCode = thirdHash[3].ToString((string)GetString(97366));
                    thirdCode = (string)QrGc6lj3w3KrHhKGRRet(thirdCode, thirdHash[11].ToString((string)GetString(97366)));
                    thirdCode = (string)gfZYffj30QLjS4aeyJ5g(thirdCode);
                    if (!EC7EMoj3l9ZTe9hrJemT(BBEiSLy6vx, thirdCode))
                    {
                        cb6A7Ij3b6sT0vtQIXmH(BBEiSLy6vx, thirdCode);
                    }

                    try
                    {
                        // bTANGSj7uttssFwXZZIY runs the query text 97562. Each returned drive must
                        // pass every filter below before its serial gives a code.
                        ManagementObjectSearcher searcher = new ManagementObjectSearcher((string)GetString(97562));
                        ManagementObjectCollection.ManagementObjectEnumerator driveEnumerator = (ManagementObjectCollection.ManagementObjectEnumerator)FNNXDFj3s4Cp750wc9TT(bTANGSj7uttssFwXZZIY(searcher));
                        try
                        {
                            while (ebnLcgj3Sn1uTXspKUaq(driveEnumerator))
                            {
                                ManagementObject drive = (ManagementObject)BUucKHj3RcHC5iMHM8C1(driveEnumerator);
                                // A drive is skipped when property 97624 or 97510 is null. It is
                                // also skipped unless iVTS2cj3FnBfRA4fc5UM holds for property
                                // 97510 with both string 97540 and string 97550.
                                if (Sgos2bj3pOhSGrIZHe3y(drive, GetString(97624)) == null)
                                {
                                    continue;
                                }
                                if (Sgos2bj3pOhSGrIZHe3y(drive, GetString(97510)) == null)
                                {
                                    continue;
                                }
                                if (!iVTS2cj3FnBfRA4fc5UM(Sgos2bj3pOhSGrIZHe3y(drive, GetString(97510)).ToString(), GetString(97540)))
                                {
                                    continue;
                                }
                                if (!iVTS2cj3FnBfRA4fc5UM(Sgos2bj3pOhSGrIZHe3y(drive, GetString(97510)).ToString(), GetString(97550)))
                                {
                                    continue;
                                }

                                bool include = true;
                                // A drive is excluded when property 97466 is present and
                                // p8oHOSj7XaFPmxXOcaI4 matches it against string 97644.
                                if (Sgos2bj3pOhSGrIZHe3y(drive, GetString(97466)) != null && p8oHOSj7XaFPmxXOcaI4(Sgos2bj3pOhSGrIZHe3y(drive, GetString(97466)).ToString(), GetString(97644)))
                                {
                                    include = false;
                                }
                                if (!include)
                                {
                                    continue;
                                }
                                if (Sgos2bj3pOhSGrIZHe3y(drive, GetString(97678)) == null)
                                {
                                    continue;
                                }

                                object serial = Sgos2bj3pOhSGrIZHe3y(drive, GetString(97678));
                                if (serial == null)
                                {
                                    continue;
                                }
                                // The serial is skipped when RBV3m1j3ZI8FsxvvARSw of it matches
                                // the empty string. It is also skipped when its first character,
                                // read by pHd85Uj7HOVhhqlWXOBI at index 0, equals the value
                                // TyqjRRj7AdLURZKjmFry returns for 31.
                                if (p8oHOSj7XaFPmxXOcaI4(RBV3m1j3ZI8FsxvvARSw(serial.ToString()), string.Empty))
                                {
                                    continue;
                                }
                                if (pHd85Uj7HOVhhqlWXOBI(serial.ToString(), 0) == TyqjRRj7AdLURZKjmFry(31))
                                {
                                    continue;
                                }

                                // The RBV3m1j3ZI8FsxvvARSw form of the serial is what gets hashed.
                                // Any serial that is still empty at this point is skipped.
                                string serialText = (string)RBV3m1j3ZI8FsxvvARSw(serial.ToString());
                                if (RFK9Iej3MkcQ4gsyplxo(serialText) <= 0)
                                {
                                    continue;
                                }

                                byte[] serialHash = (byte[])OK1m6sj3BFZ7PvRyYOIG(DaxNwRj39GVmTByil1k2(oYuEpPj3yoW5PE5tZuVT(), serialText));
                                string code = serialHash[3].ToString((string)GetString(97366));
                                code = (string)QrGc6lj3w3KrHhKGRRet(code, serialHash[11].ToString((string)GetString(97366)));
                                code = (string)gfZYffj30QLjS4aeyJ5g(code);
                                if (!EC7EMoj3l9ZTe9hrJemT(BBEiSLy6vx, code))
                                {
                                    cb6A7Ij3b6sT0vtQIXmH(BBEiSLy6vx, code);
                                }
                            }
                        }
                        finally
                        {
                            if (driveEnumerator != null)
                            {
                                CtAXaxj3f9FuX57r1oSB(driveEnumerator);
                            }
                        }

                        // The volume query, text 97706, runs only if the drive loop finished
                        // without throwing. A failure in either query ends this inner try but
                        // keeps the codes already added.
                        searcher = new ManagementObjectSearcher((string)GetString(97706));
                        ManagementObjectCollection volumes = (ManagementObjectCollection)bTANGSj7uttssFwXZZIY(searcher);
                        ManagementObjectCollection.ManagementObjectEnumerator volumeEnumerator = (ManagementObjectCollection.ManagementObjectEnumerator)FNNXDFj3s4Cp750wc9TT(volumes);
                        try
                        {
                            while (ebnLcgj3Sn1uTXspKUaq(volumeEnumerator))
                            {
                                ManagementObject volume = (ManagementObject)BUucKHj3RcHC5iMHM8C1(volumeEnumerator);
                                if (Sgos2bj3pOhSGrIZHe3y(volume, GetString(97678)) == null)
                                {
                                    continue;
                                }

                                object serial = Sgos2bj3pOhSGrIZHe3y(volume, GetString(97678));
                                if (serial == null)
                                {
                                    continue;
                                }
                                // Unlike the drive loop, the emptiness and first-character tests
                                // here use the raw serial text.
                                if (p8oHOSj7XaFPmxXOcaI4(serial.ToString(), string.Empty))
                                {
                                    continue;
                                }
                                if (pHd85Uj7HOVhhqlWXOBI(serial.ToString(), 0) == TyqjRRj7AdLURZKjmFry(31))
                                {
                                    continue;
                                }

                                // The serial goes through RBV3m1j3ZI8FsxvvARSw and then
                                // JBNeukj3Wmt8rGO2iyML with string 10398 and an empty string. A
                                // result that is empty afterward is skipped, and any other result
                                // is hashed into BBEiSLy6vx.
                                string serialText = (string)JBNeukj3Wmt8rGO2iyML(RBV3m1j3ZI8FsxvvARSw(serial.ToString()), GetString(10398), "");
                                if (RFK9Iej3MkcQ4gsyplxo(serialText) <= 0)
                                {
                                    continue;
                                }

                                byte[] serialHash = (byte[])OK1m6sj3BFZ7PvRyYOIG(DaxNwRj39GVmTByil1k2(oYuEpPj3yoW5PE5tZuVT(), serialText));
                                string code = serialHash[3].ToString((string)GetString(97366));
                                code = (string)QrGc6lj3w3KrHhKGRRet(code, serialHash[11].ToString((string)GetString(97366)));
                                code = (string)gfZYffj30QLjS4aeyJ5g(code);
                                if (!EC7EMoj3l9ZTe9hrJemT(BBEiSLy6vx, code))
                                {
                                    cb6A7Ij3b6sT0vtQIXmH(BBEiSLy6vx, code);
                                }
                            }
                        }
                        finally
                        {
                            if (volumeEnumerator != null)
                            {
                                CtAXaxj3f9FuX57r1oSB(volumeEnumerator);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                catch
                {
                }
            }

            /// <summary>
            /// Returns the cached identifier when one exists. Otherwise it builds the identifier
            /// from GetMachineText, stores it in FfUi5vpvys, and returns the stored value.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static string sfyiZ4Naq9()
            {
                if (RFK9Iej3MkcQ4gsyplxo(FfUi5vpvys) > 0)
                {
                    return (string)FfUi5vpvys;
                }
                try
                {
                    // The flags are passed unchanged to hEdO3py3mQ: the first three are true and
                    // the fourth is false.
                    string text = (string)GetMachineText(true, true, true, false);
                    byte[] firstHash = (byte[])jrdUAyj3YSWHanKYHhfS(text);
                    // sg5bQOj33MENc3tuV1p8 is called after jrdUAyj3YSWHanKYHhfS and before
                    // wOkn21j378j0lb4o3mqD. Both hashes work on the same text.
                    sg5bQOj33MENc3tuV1p8();
                    byte[] secondHash = (byte[])wOkn21j378j0lb4o3mqD(text);
                    text = "";
                    // The text is rebuilt from scratch: first the bytes of the second hash, each
                    // formatted with format string 97366, then the bytes of the first hash.
                    for (int index = 0; index < secondHash.Length; index++)
                    {
                        text = (string)QrGc6lj3w3KrHhKGRRet(text, secondHash[index].ToString((string)GetString(97366)));
                    }
                    for (int index = 0; index < firstHash.Length; index++)
                    {
                        text = (string)QrGc6lj3w3KrHhKGRRet(text, firstHash[index].ToString((string)GetString(97366)));
                    }
                    // xZ2YNkj3iFaWoq1lHgpw keeps 20 characters starting at index 0. If they were
                    // ABCDEFGHIJKLMNOPQRST, the slots below would hold ABCD, EFGH, IJKL, MNOP and
                    // QRST, with string 20106 between each pair.
                    text = (string)xZ2YNkj3iFaWoq1lHgpw(text, 0, 20);

                    // The nine slots alternate between four-character blocks and separators.
                    // DCvxX2j3KQqvSVhwwWXJ then combines them into the identifier in slot order.
                    string[] parts = new string[9];
                    parts[0] = (string)xZ2YNkj3iFaWoq1lHgpw(text, 0, 4);
                    parts[1] = (string)GetString(20106);
                    parts[2] = (string)xZ2YNkj3iFaWoq1lHgpw(text, 4, 4);
                    parts[3] = (string)GetString(20106);
                    parts[4] = (string)xZ2YNkj3iFaWoq1lHgpw(text, 8, 4);
                    parts[5] = (string)GetString(20106);
                    parts[6] = (string)xZ2YNkj3iFaWoq1lHgpw(text, 12, 4);
                    parts[7] = (string)GetString(20106);
                    parts[8] = (string)xZ2YNkj3iFaWoq1lHgpw(text, 16, 4);
                    text = (string)DCvxX2j3KQqvSVhwwWXJ(parts);
                    FfUi5vpvys = text;
                }
                catch
                {
                    // On any exception, string 98084 is stored in the same cache field and
                    // returned in place of a computed identifier.
                    FfUi5vpvys = GetString(98084);
                }
                return (string)FfUi5vpvys;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetString(int id)
            {
                // Forwards the numeric id to ol99ukmDA, which supplies every string constant this
                // class uses, including format strings, query texts and property names.
                return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(id);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetMachineText(bool first, bool second, bool third, bool fourth)
            {
                // Forwards all four flags in the same order to jhWuqa56irHX3WgVSb.hEdO3py3mQ,
                // which produces the machine text that sfyiZ4Naq9 hashes.
                return jhWuqa56irHX3WgVSb.hEdO3py3mQ(first, second, third, fourth);
            }
        }
    }
}
