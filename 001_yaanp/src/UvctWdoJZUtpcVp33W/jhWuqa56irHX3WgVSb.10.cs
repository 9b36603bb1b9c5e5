/*
 * Turns encoded bytes from a file path, a byte array or a string into a b3o82sI3xO4N4RHOHn object
 * and hands that object on to the enclosing instance. Every byte path follows the same pipeline:
 * copy the bytes into a MemoryStream, pass it with a fresh jhWuqa56irHX3WgVSb instance to
 * BN8n9GjngmlZ30UQUx8d, copy the returned bytes into a second MemoryStream and construct the
 * object from that stream. KSMdOoeLma adds a signed mode: it unwraps an outer object, checks two
 * of its byte fields against the object held in f's kHwdUBkgpW, and on success re-enters itself in
 * unsigned mode with the inner bytes. Failed checks, and any exception in the two wrapper methods,
 * clear the AsymmetricAlgorithm reached through kHwdUBkgpW and replace that field with a fresh
 * M9NDhEax6DmdIyx38T. The loaders taking a string also rewrite six fields through d662U9b1Dw, and
 * the static members at the end are one-line casts and forwards.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace UvctWdoJZUtpcVp33W
{
    internal sealed partial class jhWuqa56irHX3WgVSb
    {
        internal sealed partial class QgeoUjG7FXPoMfGGkj
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void XT9d1V1VrP(string c)
            {
                // The whole file is read into one array sized by the helper's result, so the file
                // must fit in a single byte array.
                FileStream fileStream = new FileStream(c, FileMode.Open, FileAccess.Read);
                q1WOppjn9AVWChkCSHDe(fileStream, 0L);
                byte[] fileBytes = new byte[XU3Gxtjn1UvquXAgMDEv(fileStream)];
                ydktcUjnbPutNtFjnd4T(fileStream, fileBytes, 0, fileBytes.Length);
                mucIGcjnLecwAPlGq4Ku(fileStream);

                MemoryStream sourceStream = new MemoryStream();
                lJXbl2jnax1BOFVNuW0O(sourceStream, fileBytes, 0, fileBytes.Length);
                jhWuqa56irHX3WgVSb decoder = new jhWuqa56irHX3WgVSb();
                // A fresh decoder instance is made on every call, so no decoder state carries over
                // between loads.
                byte[] decoded = (byte[])BN8n9GjngmlZ30UQUx8d(decoder, sourceStream, true);

                // The second stream's capacity is set to the decoded length. The helper is called
                // with 0 both before and after the write, and the second call comes right before
                // the constructor consumes the stream.
                MemoryStream decodedStream = new MemoryStream(decoded.Length);
                q1WOppjn9AVWChkCSHDe(decodedStream, 0L);
                lJXbl2jnax1BOFVNuW0O(decodedStream, decoded, 0, decoded.Length);
                q1WOppjn9AVWChkCSHDe(decodedStream, 0L);
                jhWuqa56irHX3WgVSb.b3o82sI3xO4N4RHOHn license = new jhWuqa56irHX3WgVSb.b3o82sI3xO4N4RHOHn(decodedStream);
                mucIGcjnLecwAPlGq4Ku(decodedStream);
                // Object-based loading is routed to qQ52sLqGxN here, while KSMdOoeLma's unsigned
                // branch uses nbd2GE7nNH instead.
                qQ52sLqGxN(license);

                // Each of the six fields is rewritten only when the helper returns a positive
                // value for it. The path c is passed as the first argument, so the same file path
                // feeds every rewrite.
                if (gm9MLJjnwW67oQxwaBVm(lSgdzSQUH1) > 0)
                {
                    lSgdzSQUH1 = d662U9b1Dw(c, (string)lSgdzSQUH1);
                }

                if (gm9MLJjnwW67oQxwaBVm(KuddD7mWZu) > 0)
                {
                    KuddD7mWZu = d662U9b1Dw(c, (string)KuddD7mWZu);
                }

                if (gm9MLJjnwW67oQxwaBVm(furdAu8J0I) > 0)
                {
                    furdAu8J0I = d662U9b1Dw(c, (string)furdAu8J0I);
                }

                if (gm9MLJjnwW67oQxwaBVm(IDsd92miWy) > 0)
                {
                    IDsd92miWy = d662U9b1Dw(c, (string)IDsd92miWy);
                }

                if (gm9MLJjnwW67oQxwaBVm(bnAdvlWarg) > 0)
                {
                    bnAdvlWarg = d662U9b1Dw(c, (string)bnAdvlWarg);
                }

                if (gm9MLJjnwW67oQxwaBVm(GUFdVnAO5h) > 0)
                {
                    GUFdVnAO5h = d662U9b1Dw(c, (string)GUFdVnAO5h);
                }
            }

            /// <summary>
            /// Runs the same decode pipeline as XT9d1V1VrP, but from bytes already in memory and
            /// without rewriting the six string fields.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void WtKd0utqa1(byte[] c)
            {
                MemoryStream sourceStream = new MemoryStream();
                lJXbl2jnax1BOFVNuW0O(sourceStream, c, 0, c.Length);
                jhWuqa56irHX3WgVSb decoder = new jhWuqa56irHX3WgVSb();
                byte[] decoded = (byte[])BN8n9GjngmlZ30UQUx8d(decoder, sourceStream, true);

                MemoryStream decodedStream = new MemoryStream(decoded.Length);
                q1WOppjn9AVWChkCSHDe(decodedStream, 0L);
                lJXbl2jnax1BOFVNuW0O(decodedStream, decoded, 0, decoded.Length);
                q1WOppjn9AVWChkCSHDe(decodedStream, 0L);
                jhWuqa56irHX3WgVSb.b3o82sI3xO4N4RHOHn license = new jhWuqa56irHX3WgVSb.b3o82sI3xO4N4RHOHn(decodedStream);
                mucIGcjnLecwAPlGq4Ku(decodedStream);
                qQ52sLqGxN(license);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void KSMdOoeLma(byte[] c, bool e, jhWuqa56irHX3WgVSb.QgeoUjG7FXPoMfGGkj f)
            {
                // When e is true, c is treated as a wrapper whose decoded object carries a payload
                // and a signature. When e is false, c is decoded directly.
                if (e)
                {
                    MemoryStream signedStream = new MemoryStream();
                    lJXbl2jnax1BOFVNuW0O(signedStream, c, 0, c.Length);
                    jhWuqa56irHX3WgVSb decoder = new jhWuqa56irHX3WgVSb();
                    byte[] decoded = (byte[])BN8n9GjngmlZ30UQUx8d(decoder, signedStream, true);

                    MemoryStream decodedStream = new MemoryStream(decoded.Length);
                    q1WOppjn9AVWChkCSHDe(decodedStream, 0L);
                    lJXbl2jnax1BOFVNuW0O(decodedStream, decoded, 0, decoded.Length);
                    q1WOppjn9AVWChkCSHDe(decodedStream, 0L);
                    jhWuqa56irHX3WgVSb.b3o82sI3xO4N4RHOHn envelope = new jhWuqa56irHX3WgVSb.b3o82sI3xO4N4RHOHn(decodedStream);
                    mucIGcjnLecwAPlGq4Ku(decodedStream);

                    // The nested lookup keys come from KlYTv2jJpbTHxvgbUZlw by number. The cast
                    // throws InvalidCastException if the returned object is not an
                    // sqdQKCkX48PiOv9LrC.
                    jhWuqa56irHX3WgVSb.sqdQKCkX48PiOv9LrC signedData = (jhWuqa56irHX3WgVSb.sqdQKCkX48PiOv9LrC)QXDsw2jnQjRvMl0iMJG6(bx6gjWjnPlBdLBub9y2E(envelope), KlYTv2jJpbTHxvgbUZlw(108418));
                    byte[] payload = (byte[])tCfthdjnyy0AJfLOLxcu(NADVIqjnhdqnp4GM9Wgi(signedData, KlYTv2jJpbTHxvgbUZlw(108466)));
                    byte[] signature = (byte[])tCfthdjnyy0AJfLOLxcu(NADVIqjnhdqnp4GM9Wgi(signedData, KlYTv2jJpbTHxvgbUZlw(108496)));

                    // The check uses the object reached through f.kHwdUBkgpW, but the failure
                    // branch below clears and replaces this instance's own kHwdUBkgpW. The two
                    // differ whenever f is not this.
                    if (iXAfCxjn6aYsaRu2lwRI(G1in40jnjDdY6pGN2sRT(f.kHwdUBkgpW), payload, signature))
                    {
                        // The recursive call with e false decodes the payload and sets Ifld8hJ4S4
                        // to false. The outer call then overwrites it with true at the end, so a
                        // successful signed load leaves the flag true.
                        KSMdOoeLma(payload, false, f);
                    }
                    else
                    {
                        // Both null checks are needed: the field may be unset, and
                        // G1in40jnjDdY6pGN2sRT may return null, either of which would make the
                        // Clear call fail.
                        if (kHwdUBkgpW != null && G1in40jnjDdY6pGN2sRT(kHwdUBkgpW) != null)
                        {
                            p2XgrDjnuUd2D0kyHFnl(G1in40jnjDdY6pGN2sRT(kHwdUBkgpW));
                        }

                        // Even on this failure path execution falls through to set Ifld8hJ4S4 to
                        // e, so the flag still becomes true.
                        kHwdUBkgpW = new jhWuqa56irHX3WgVSb.M9NDhEax6DmdIyx38T();
                    }
                }
                else
                {
                    MemoryStream sourceStream = new MemoryStream();
                    lJXbl2jnax1BOFVNuW0O(sourceStream, c, 0, c.Length);
                    jhWuqa56irHX3WgVSb decoder = new jhWuqa56irHX3WgVSb();
                    byte[] decoded = (byte[])BN8n9GjngmlZ30UQUx8d(decoder, sourceStream, true);

                    MemoryStream decodedStream = new MemoryStream(decoded.Length);
                    q1WOppjn9AVWChkCSHDe(decodedStream, 0L);
                    lJXbl2jnax1BOFVNuW0O(decodedStream, decoded, 0, decoded.Length);
                    q1WOppjn9AVWChkCSHDe(decodedStream, 0L);
                    jhWuqa56irHX3WgVSb.b3o82sI3xO4N4RHOHn license = new jhWuqa56irHX3WgVSb.b3o82sI3xO4N4RHOHn(decodedStream);
                    mucIGcjnLecwAPlGq4Ku(decodedStream);
                    nbd2GE7nNH(license);
                }

                // The flag records the mode of the outermost call because it is assigned after any
                // recursion has returned.
                Ifld8hJ4S4 = e;
            }

            /// <summary>
            /// Returns the decoded object instead of passing it on, and does not call the helper
            /// that the other loaders apply to the decoded stream afterwards.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public jhWuqa56irHX3WgVSb.b3o82sI3xO4N4RHOHn U1ydigNU7J(byte[] c)
            {
                MemoryStream sourceStream = new MemoryStream();
                lJXbl2jnax1BOFVNuW0O(sourceStream, c, 0, c.Length);
                jhWuqa56irHX3WgVSb decoder = new jhWuqa56irHX3WgVSb();
                byte[] decoded = (byte[])BN8n9GjngmlZ30UQUx8d(decoder, sourceStream, true);

                MemoryStream decodedStream = new MemoryStream(decoded.Length);
                q1WOppjn9AVWChkCSHDe(decodedStream, 0L);
                lJXbl2jnax1BOFVNuW0O(decodedStream, decoded, 0, decoded.Length);
                q1WOppjn9AVWChkCSHDe(decodedStream, 0L);
                return new jhWuqa56irHX3WgVSb.b3o82sI3xO4N4RHOHn(decodedStream);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void rEAd7Ow40A(string c, bool e, jhWuqa56irHX3WgVSb.QgeoUjG7FXPoMfGGkj f)
            {
                // The catch also covers a missing or unreadable file, so a bad path resets
                // kHwdUBkgpW just as a failed decode or a throwing check does.
                try
                {
                    FileStream fileStream = new FileStream(c, FileMode.Open, FileAccess.Read);
                    q1WOppjn9AVWChkCSHDe(fileStream, 0L);
                    byte[] array = new byte[XU3Gxtjn1UvquXAgMDEv(fileStream)];
                    ydktcUjnbPutNtFjnd4T(fileStream, array, 0, array.Length);
                    mucIGcjnLecwAPlGq4Ku(fileStream);
                    KSMdOoeLma(array, e, f);
                }
                catch
                {
                    if (kHwdUBkgpW != null && G1in40jnjDdY6pGN2sRT(kHwdUBkgpW) != null)
                    {
                        p2XgrDjnuUd2D0kyHFnl(G1in40jnjDdY6pGN2sRT(kHwdUBkgpW));
                    }

                    kHwdUBkgpW = new jhWuqa56irHX3WgVSb.M9NDhEax6DmdIyx38T();
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void pqXdph9WWV(byte[] c, bool e, jhWuqa56irHX3WgVSb.QgeoUjG7FXPoMfGGkj f)
            {
                try
                {
                    // Same reset-on-exception wrapper as rEAd7Ow40A, for bytes already in memory.
                    KSMdOoeLma(c, e, f);
                }
                catch
                {
                    if (kHwdUBkgpW != null && G1in40jnjDdY6pGN2sRT(kHwdUBkgpW) != null)
                    {
                        p2XgrDjnuUd2D0kyHFnl(G1in40jnjDdY6pGN2sRT(kHwdUBkgpW));
                    }

                    kHwdUBkgpW = new jhWuqa56irHX3WgVSb.M9NDhEax6DmdIyx38T();
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public jhWuqa56irHX3WgVSb.b3o82sI3xO4N4RHOHn KkBdBQBRai(string c)
            {
                // Reads the file fully and delegates to U1ydigNU7J, so exceptions from opening or
                // decoding propagate to the caller.
                FileStream fileStream = new FileStream(c, FileMode.Open, FileAccess.Read);
                q1WOppjn9AVWChkCSHDe(fileStream, 0L);
                byte[] array = new byte[XU3Gxtjn1UvquXAgMDEv(fileStream)];
                ydktcUjnbPutNtFjnd4T(fileStream, array, 0, array.Length);
                mucIGcjnLecwAPlGq4Ku(fileStream);
                return U1ydigNU7J(array);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void qZtd3lRJq1(string c)
            {
                // Here c goes straight to the string constructor with no byte decoding, and the
                // same c is then reused as the first argument of each field rewrite.
                qQ52sLqGxN(new jhWuqa56irHX3WgVSb.b3o82sI3xO4N4RHOHn(c));

                if (gm9MLJjnwW67oQxwaBVm(lSgdzSQUH1) > 0)
                {
                    lSgdzSQUH1 = d662U9b1Dw(c, (string)lSgdzSQUH1);
                }

                if (gm9MLJjnwW67oQxwaBVm(KuddD7mWZu) > 0)
                {
                    KuddD7mWZu = d662U9b1Dw(c, (string)KuddD7mWZu);
                }

                if (gm9MLJjnwW67oQxwaBVm(furdAu8J0I) > 0)
                {
                    furdAu8J0I = d662U9b1Dw(c, (string)furdAu8J0I);
                }

                if (gm9MLJjnwW67oQxwaBVm(IDsd92miWy) > 0)
                {
                    IDsd92miWy = d662U9b1Dw(c, (string)IDsd92miWy);
                }

                if (gm9MLJjnwW67oQxwaBVm(bnAdvlWarg) > 0)
                {
                    bnAdvlWarg = d662U9b1Dw(c, (string)bnAdvlWarg);
                }

                if (gm9MLJjnwW67oQxwaBVm(GUFdVnAO5h) > 0)
                {
                    GUFdVnAO5h = d662U9b1Dw(c, (string)GUFdVnAO5h);
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void acZjVIjJRXtMQDGgTgJP()
            {
                cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.C0akbd1zJPLBN();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object KlYTv2jJpbTHxvgbUZlw(int c)
            {
                // Forwards the number unchanged; KSMdOoeLma uses the results as lookup keys on the
                // decoded objects.
                return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(c);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static global::System.DateTime JnLJa7jJSQ6EGj3OH8ug()
            {
                // Returns local time, not UTC.
                return DateTime.Now;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static global::System.Drawing.Color MWxT66jJfoV5IbYaXXVQ()
            {
                return Color.White;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static global::System.Drawing.Color cTTpm8jJzR5YDmmidD97(int c, int e, int f)
            {
                // The three-argument FromArgb overload takes red, green and blue and sets alpha to
                // 255. Each value must lie in 0 to 255, otherwise ArgumentException is thrown.
                return Color.FromArgb(c, e, f);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool eJSaopjJ6mxmS4FIxuTH()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool etaGjojJsfwW1eZHmYQE()
            {
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object G1in40jnjDdY6pGN2sRT(object c)
            {
                // Throws InvalidCastException if c is not an M9NDhEax6DmdIyx38T, and
                // NullReferenceException if c is null. Its result is what p2XgrDjnuUd2D0kyHFnl
                // casts to AsymmetricAlgorithm.
                return ((jhWuqa56irHX3WgVSb.M9NDhEax6DmdIyx38T)c).tNKpSNevYR();
            }

            /// <summary>
            /// Clear releases the algorithm's resources, so the object must not be used afterwards.
            /// This is why callers replace kHwdUBkgpW right after calling it.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void p2XgrDjnuUd2D0kyHFnl(object c)
            {
                ((AsymmetricAlgorithm)c).Clear();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void AGQ6ZijnXVAqwr1NWC1i(object c, object e, object f, object o)
            {
                ((jhWuqa56irHX3WgVSb.sqdQKCkX48PiOv9LrC)c).J0Q3RpuFpd((string)e, (string)f, (string)o);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object XgmanGjnHNgIkje3awch(object c)
            {
                return ((jhWuqa56irHX3WgVSb.M9NDhEax6DmdIyx38T)c).tmapPgbym2();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object iaBpMCjnAGqV8QF6Vk8P(object c, object e)
            {
                // String concatenation treats a null operand as empty, so for example null plus
                // "ab" yields "ab". A non-string operand throws InvalidCastException.
                return (string)c + (string)e;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object X9tWvmjn8ZGMlEUe4rIt(object c)
            {
                return ((jhWuqa56irHX3WgVSb.M9NDhEax6DmdIyx38T)c).iPqpZ4i3Rv();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object mdvsgjjne5MIvD7IGRJj(object c)
            {
                // The enumerator is invalidated if the Hashtable is modified during enumeration.
                return ((Hashtable)c).GetEnumerator();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object EXNvCejnCPDGPk9O6W6a(object c)
            {
                return ((IDictionaryEnumerator)c).Key;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object c5A4dTjnILO5tFHX2dYr(object c, object e, object f)
            {
                // Throws NullReferenceException when c is null, ArgumentNullException when e is
                // null and ArgumentException when e is empty. A null f removes every occurrence of
                // e.
                return ((string)c).Replace((string)e, (string)f);
            }
        }
    }
}
