/*
 * Fills the settings fields of the enclosing object from two kinds of input. nbd2GE7nNH takes a
 * reader, pulls a keyed set of entries from it, and copies each entry into a field. Each field is
 * converted as a flag, an integer, a date, an enum, a nested reader built from digit triples, or a
 * list of string pairs. Nearly every field sits in its own try/catch, so a bad or missing entry
 * falls back to that field's default and does not stop the others. Vis2zAnBxA turns raw bytes into
 * a reader through a jhWuqa56irHX3WgVSb instance and passes that reader to qQ52sLqGxN.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using ObrWqpCtaLbu6XFcHg;

namespace UvctWdoJZUtpcVp33W
{
    internal sealed partial class jhWuqa56irHX3WgVSb
    {
        internal sealed partial class QgeoUjG7FXPoMfGGkj
        {
            /// <summary>
            /// Reads the entries once, then makes repeated keyed lookups on them. Later steps read
            /// fields set by earlier ones, so the order of these blocks matters.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void nbd2GE7nNH(b3o82sI3xO4N4RHOHn c)
            {
                // This line is outside any try. If the lookup or the cast to sqdQKCkX48PiOv9LrC
                // throws, the method exits before any field is assigned.
                sqdQKCkX48PiOv9LrC entries = (sqdQKCkX48PiOv9LrC)QXDsw2jnQjRvMl0iMJG6(bx6gjWjnPlBdLBub9y2E(c), KlYTv2jJpbTHxvgbUZlw(108294));

                try
                {
                    // EPDEJ8O8Xi is assigned only when the value exists and gm9MLJjnwW67oQxwaBVm
                    // of it is above zero. With no else branch, a missing or zero-length value
                    // leaves the previous setting, unlike the flags below.
                    if (NADVIqjnhdqnp4GM9Wgi(entries, KlYTv2jJpbTHxvgbUZlw(106292)) != null && gm9MLJjnwW67oQxwaBVm(NADVIqjnhdqnp4GM9Wgi(entries, KlYTv2jJpbTHxvgbUZlw(106292))) > 0)
                    {
                        EPDEJ8O8Xi = Ps8SG7jnv6nma8MVj9rk(NADVIqjnhdqnp4GM9Wgi(entries, KlYTv2jJpbTHxvgbUZlw(106292)));
                    }
                }
                catch
                {
                    EPDEJ8O8Xi = false;
                }
                try
                {
                    if (NADVIqjnhdqnp4GM9Wgi(entries, KlYTv2jJpbTHxvgbUZlw(106334)) != null)
                    {
                        // Slices the value at fixed positions: characters 0–3 are the year, 4–5
                        // the month and 6–7 the day. A value shorter than eight characters, or an
                        // impossible date, throws into the empty catch, and NisEHOUdEh keeps its
                        // earlier value.
                        string year = (string)yONmCHjnFJL4xdc3XAPZ(NADVIqjnhdqnp4GM9Wgi(entries, KlYTv2jJpbTHxvgbUZlw(106334)), 0, 4);
                        string month = (string)yONmCHjnFJL4xdc3XAPZ(NADVIqjnhdqnp4GM9Wgi(entries, KlYTv2jJpbTHxvgbUZlw(106334)), 4, 2);
                        string day = (string)yONmCHjnFJL4xdc3XAPZ(NADVIqjnhdqnp4GM9Wgi(entries, KlYTv2jJpbTHxvgbUZlw(106334)), 6, 2);
                        NisEHOUdEh = new DateTime(mPLp1RjnDdXJ85EVpUYa(year), mPLp1RjnDdXJ85EVpUYa(month), mPLp1RjnDdXJ85EVpUYa(day));
                    }
                }
                catch
                {
                }
                // Unlike its neighbours this call is not guarded. If it throws, every later field
                // is skipped.
                OpdZuYjnEpvpWkjWeCER(kHwdUBkgpW, NADVIqjnhdqnp4GM9Wgi(entries, KlYTv2jJpbTHxvgbUZlw(105130)));
                try
                {
                    // The usual pattern: a present value is converted, a missing key gives an
                    // explicit default, and a conversion failure gives that same default. For
                    // eMHEv3qmjF the default is false.
                    if (NADVIqjnhdqnp4GM9Wgi(entries, KlYTv2jJpbTHxvgbUZlw(107346)) != null)
                    {
                        eMHEv3qmjF = Ps8SG7jnv6nma8MVj9rk(NADVIqjnhdqnp4GM9Wgi(entries, KlYTv2jJpbTHxvgbUZlw(107346)));
                    }
                    else
                    {
                        eMHEv3qmjF = false;
                    }
                }
                catch
                {
                    eMHEv3qmjF = false;
                }
                try
                {
                    if (NADVIqjnhdqnp4GM9Wgi(entries, KlYTv2jJpbTHxvgbUZlw(106136)) != null)
                    {
                        T2iEAAmtMb = Ps8SG7jnv6nma8MVj9rk(NADVIqjnhdqnp4GM9Wgi(entries, KlYTv2jJpbTHxvgbUZlw(106136)));
                    }
                    else
                    {
                        T2iEAAmtMb = false;
                    }
                }
                catch
                {
                    T2iEAAmtMb = false;
                }
                try
                {
                    // WcCE9JyQw3, ij4Eu6U0Iq and oDUExj162f default to true, not false, both when
                    // the key is missing and when conversion fails.
                    if (NADVIqjnhdqnp4GM9Wgi(entries, KlYTv2jJpbTHxvgbUZlw(106174)) != null)
                    {
                        WcCE9JyQw3 = Ps8SG7jnv6nma8MVj9rk(NADVIqjnhdqnp4GM9Wgi(entries, KlYTv2jJpbTHxvgbUZlw(106174)));
                    }
                    else
                    {
                        WcCE9JyQw3 = true;
                    }
                }
                catch
                {
                    WcCE9JyQw3 = true;
                }
                try
                {
                    if (NADVIqjnhdqnp4GM9Wgi(entries, KlYTv2jJpbTHxvgbUZlw(106212)) != null)
                    {
                        ij4Eu6U0Iq = Ps8SG7jnv6nma8MVj9rk(NADVIqjnhdqnp4GM9Wgi(entries, KlYTv2jJpbTHxvgbUZlw(106212)));
                    }
                    else
                    {
                        ij4Eu6U0Iq = true;
                    }
                }
                catch
                {
                    ij4Eu6U0Iq = true;
                }
                try
                {
                    if (NADVIqjnhdqnp4GM9Wgi(entries, KlYTv2jJpbTHxvgbUZlw(106254)) != null)
                    {
                        oDUExj162f = Ps8SG7jnv6nma8MVj9rk(NADVIqjnhdqnp4GM9Wgi(entries, KlYTv2jJpbTHxvgbUZlw(106254)));
                    }
                    else
                    {
                        oDUExj162f = true;
                    }
                }
                catch
                {
                    oDUExj162f = true;
                }
                try
                {
                    if (NADVIqjnhdqnp4GM9Wgi(entries, KlYTv2jJpbTHxvgbUZlw(107396)) != null)
                    {
                        CIuEqZB5T6 = Ps8SG7jnv6nma8MVj9rk(NADVIqjnhdqnp4GM9Wgi(entries, KlYTv2jJpbTHxvgbUZlw(107396)));
                    }
                    else
                    {
                        CIuEqZB5T6 = false;
                    }
                }
                catch
                {
                    CIuEqZB5T6 = false;
                }
                try
                {
                    if (NADVIqjnhdqnp4GM9Wgi(entries, KlYTv2jJpbTHxvgbUZlw(107450)) != null)
                    {
                        // Converts the value to h0KJau4BNXBWQc1a86 using the enum's runtime type.
                        // If the key is missing or conversion throws, NHYEQuFvVS falls back to
                        // Trial_Days.
                        NHYEQuFvVS = (h0KJau4BNXBWQc1a86)KKPkk0jnMGo7Zv0dBcla(S6RTSbjnZFnh4Rjfx5tt(typeof(h0KJau4BNXBWQc1a86)), NADVIqjnhdqnp4GM9Wgi(entries, KlYTv2jJpbTHxvgbUZlw(107450)));
                    }
                    else
                    {
                        NHYEQuFvVS = h0KJau4BNXBWQc1a86.Trial_Days;
                    }
                }
                catch
                {
                    NHYEQuFvVS = h0KJau4BNXBWQc1a86.Trial_Days;
                }
                try
                {
                    if (NADVIqjnhdqnp4GM9Wgi(entries, KlYTv2jJpbTHxvgbUZlw(107500)) != null)
                    {
                        // Integer entry. A missing or unparsable value gives 1.
                        QtuEKSYeFl = mPLp1RjnDdXJ85EVpUYa(NADVIqjnhdqnp4GM9Wgi(entries, KlYTv2jJpbTHxvgbUZlw(107500)));
                    }
                    else
                    {
                        QtuEKSYeFl = 1;
                    }
                }
                catch
                {
                    QtuEKSYeFl = 1;
                }
                try
                {
                    if (NADVIqjnhdqnp4GM9Wgi(entries, KlYTv2jJpbTHxvgbUZlw(107132)) != null)
                    {
                        c7jEbQ3UMC = Ps8SG7jnv6nma8MVj9rk(NADVIqjnhdqnp4GM9Wgi(entries, KlYTv2jJpbTHxvgbUZlw(107132)));
                    }
                    else
                    {
                        c7jEbQ3UMC = false;
                    }
                }
                catch
                {
                    c7jEbQ3UMC = false;
                }
                try
                {
                    if (NADVIqjnhdqnp4GM9Wgi(entries, KlYTv2jJpbTHxvgbUZlw(107194)) != null)
                    {
                        Ko9EaZvWbN = Ps8SG7jnv6nma8MVj9rk(NADVIqjnhdqnp4GM9Wgi(entries, KlYTv2jJpbTHxvgbUZlw(107194)));
                    }
                    else
                    {
                        Ko9EaZvWbN = true;
                    }
                }
                catch
                {
                    Ko9EaZvWbN = true;
                }
                // Ko9EaZvWbN must be set by the block just above before this test. When it is
                // true, the value comes from a new M9NDhEax6DmdIyx38T and the entry is ignored.
                // This branch has no catch, so a failure here ends the method.
                if (Ko9EaZvWbN)
                {
                    KFYEj6aByB = new M9NDhEax6DmdIyx38T().tmapPgbym2();
                }
                else
                {
                    KFYEj6aByB = tCfthdjnyy0AJfLOLxcu(NADVIqjnhdqnp4GM9Wgi(entries, KlYTv2jJpbTHxvgbUZlw(108330)));
                }
                try
                {
                    if (NADVIqjnhdqnp4GM9Wgi(entries, KlYTv2jJpbTHxvgbUZlw(107266)) != null)
                    {
                        JKNEC4SXyS = Ps8SG7jnv6nma8MVj9rk(NADVIqjnhdqnp4GM9Wgi(entries, KlYTv2jJpbTHxvgbUZlw(107266)));
                    }
                    else
                    {
                        JKNEC4SXyS = false;
                    }
                }
                catch
                {
                    JKNEC4SXyS = false;
                }
                try
                {
                    if (NADVIqjnhdqnp4GM9Wgi(entries, KlYTv2jJpbTHxvgbUZlw(106822)) != null)
                    {
                        // nsgEofrxRd defaults to 1 and opEEPW5mQX, below, to 5.
                        nsgEofrxRd = mPLp1RjnDdXJ85EVpUYa(NADVIqjnhdqnp4GM9Wgi(entries, KlYTv2jJpbTHxvgbUZlw(106822)));
                    }
                    else
                    {
                        nsgEofrxRd = 1;
                    }
                }
                catch
                {
                    nsgEofrxRd = 1;
                }
                try
                {
                    if (NADVIqjnhdqnp4GM9Wgi(entries, KlYTv2jJpbTHxvgbUZlw(106870)) != null)
                    {
                        opEEPW5mQX = mPLp1RjnDdXJ85EVpUYa(NADVIqjnhdqnp4GM9Wgi(entries, KlYTv2jJpbTHxvgbUZlw(106870)));
                    }
                    else
                    {
                        opEEPW5mQX = 5;
                    }
                }
                catch
                {
                    opEEPW5mQX = 5;
                }
                try
                {
                    // A missing key stores whatever the lookup returns for it. The empty string is
                    // used only when the lookup throws.
                    lMgEVq8fb3 = NADVIqjnhdqnp4GM9Wgi(entries, KlYTv2jJpbTHxvgbUZlw(108250));
                }
                catch
                {
                    lMgEVq8fb3 = "";
                }
                try
                {
                    // Reset first, so that a missing key or a failed conversion leaves null rather
                    // than a reader from an earlier call.
                    WOjEIsYYhp = null;
                    if (NADVIqjnhdqnp4GM9Wgi(entries, KlYTv2jJpbTHxvgbUZlw(108378)) != null)
                    {
                        string digits = (string)NADVIqjnhdqnp4GM9Wgi(entries, KlYTv2jJpbTHxvgbUZlw(108378));
                        // Every three characters become one byte, and integer division drops any
                        // remainder. For example, ten characters give three bytes and the last
                        // character is ignored.
                        byte[] data = new byte[gm9MLJjnwW67oQxwaBVm(digits) / 3];
                        for (int index = 0; index < data.Length; index++)
                        {
                            string chunk = (string)yONmCHjnFJL4xdc3XAPZ(digits, index * 3, 3);
                            // If converting a chunk throws, the catch runs and WOjEIsYYhp stays
                            // null.
                            data[index] = rYlu1ejnT65x7nsDKrHR(chunk);
                        }
                        MemoryStream memoryStream = new MemoryStream();
                        lJXbl2jnax1BOFVNuW0O(memoryStream, data, 0, data.Length);
                        // Rewinds the stream after writing, so the new reader starts at the first
                        // byte.
                        q1WOppjn9AVWChkCSHDe(memoryStream, 0L);
                        WOjEIsYYhp = new b3o82sI3xO4N4RHOHn((Stream)memoryStream);
                    }
                }
                catch
                {
                }
                try
                {
                    // QbZEksNKBk is passed to zUNJ4HjnBYWL9xkfymcv before any new pairs are added.
                    // If the lookup or split below then throws, no pairs are added.
                    zUNJ4HjnBYWL9xkfymcv(QbZEksNKBk);
                    string pairs = (string)NADVIqjnhdqnp4GM9Wgi(entries, KlYTv2jJpbTHxvgbUZlw(105332));
                    // Splitting on '|' gives keys and values in turn. With an odd count the last
                    // item has no partner and is dropped. For example, "a|b|c" yields the single
                    // pair a, b.
                    string[] parts = (string[])CT6nG2jnxKsp8l8W0lLS(pairs, new char[1] { '|' });
                    for (int index = 0; index < parts.Length / 2; index++)
                    {
                        // Key and value each get the same two substitutions before being added. A
                        // failure part way through leaves the pairs already added in place.
                        WwRSDdjn0vnO4WdISkMN(QbZEksNKBk, c5A4dTjnILO5tFHX2dYr(c5A4dTjnILO5tFHX2dYr(parts[index * 2], KlYTv2jJpbTHxvgbUZlw(105294), KlYTv2jJpbTHxvgbUZlw(18402)), KlYTv2jJpbTHxvgbUZlw(105310), KlYTv2jJpbTHxvgbUZlw(16800)), c5A4dTjnILO5tFHX2dYr(c5A4dTjnILO5tFHX2dYr(parts[index * 2 + 1], KlYTv2jJpbTHxvgbUZlw(105294), KlYTv2jJpbTHxvgbUZlw(18402)), KlYTv2jJpbTHxvgbUZlw(105310), KlYTv2jJpbTHxvgbUZlw(16800)));
                    }
                }
                catch
                {
                }
            }

            /// <summary>
            /// Copies the bytes into a stream and has a new jhWuqa56irHX3WgVSb produce decoded
            /// bytes from it. It then wraps those bytes in a reader for qQ52sLqGxN.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Vis2zAnBxA(byte[] c)
            {
                MemoryStream memoryStream = new MemoryStream();
                lJXbl2jnax1BOFVNuW0O(memoryStream, c, 0, c.Length);
                // A fresh instance of the outer class is used only for this transform; true is
                // passed to it with the stream.
                jhWuqa56irHX3WgVSb decoder = new jhWuqa56irHX3WgVSb();
                byte[] decoded = (byte[])BN8n9GjngmlZ30UQUx8d(decoder, memoryStream, true);
                // The capacity matches the decoded length. The stream is rewound before writing
                // and again after, so the reader reads from the start.
                MemoryStream output = new MemoryStream(decoded.Length);
                q1WOppjn9AVWChkCSHDe(output, 0L);
                lJXbl2jnax1BOFVNuW0O(output, decoded, 0, decoded.Length);
                q1WOppjn9AVWChkCSHDe(output, 0L);
                b3o82sI3xO4N4RHOHn reader = new b3o82sI3xO4N4RHOHn((Stream)output);
                mucIGcjnLecwAPlGq4Ku(output);
                // The reader built from the decoded bytes is handed on as the last step.
                qQ52sLqGxN(reader);
            }
        }
    }
}
