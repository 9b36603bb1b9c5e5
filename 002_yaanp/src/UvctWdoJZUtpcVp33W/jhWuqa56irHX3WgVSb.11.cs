using System;
using System.Collections;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace UvctWdoJZUtpcVp33W
{
    internal sealed partial class jhWuqa56irHX3WgVSb
    {
        internal sealed partial class QgeoUjG7FXPoMfGGkj
        {
            #region Methods

            [MethodImpl(MethodImplOptions.NoInlining)]
            public b3o82sI3xO4N4RHOHn jxh2I79qIc()
            {
                b3o82sI3xO4N4RHOHn document = new b3o82sI3xO4N4RHOHn();
                sqdQKCkX48PiOv9LrC settings = new sqdQKCkX48PiOv9LrC((string)lE4hlYZIXQeRKoyO9Bn(60820));

                string keyText = "";
                // Each key byte is formatted with the same format string and appended in order, so
                // the text length grows with the byte count; an empty array gives an empty entry.
                for (int i = 0; i < ((Array)OXjRcqZYxdcnWR4bHgo(kHwdUBkgpW)).Length; i++)
                {
                    keyText = (string)k9eAm0Z2S3pI7LxRXkj(keyText, ((byte[])OXjRcqZYxdcnWR4bHgo(kHwdUBkgpW))[i].ToString((string)lE4hlYZIXQeRKoyO9Bn(50492)));
                }
                iKq3CtZ7P6S34TNXAfO(settings, lE4hlYZIXQeRKoyO9Bn(57656), keyText, "");
                iKq3CtZ7P6S34TNXAfO(settings, lE4hlYZIXQeRKoyO9Bn(58818), EPDEJ8O8Xi.ToString(), "");

                // Year is formatted with one format string and month and day with another, so the
                // combined date text keeps a fixed shape from one save to the next.
                string year = NisEHOUdEh.Year.ToString((string)lE4hlYZIXQeRKoyO9Bn(50500));
                string month = NisEHOUdEh.Month.ToString((string)lE4hlYZIXQeRKoyO9Bn(50508));
                string day = NisEHOUdEh.Day.ToString((string)lE4hlYZIXQeRKoyO9Bn(50508));
                iKq3CtZ7P6S34TNXAfO(settings, lE4hlYZIXQeRKoyO9Bn(58860), hfXEa2O1qyqKSL2eQk5(year, month, day), "");

                iKq3CtZ7P6S34TNXAfO(settings, lE4hlYZIXQeRKoyO9Bn(59872), eMHEv3qmjF.ToString(), "");
                iKq3CtZ7P6S34TNXAfO(settings, lE4hlYZIXQeRKoyO9Bn(58662), T2iEAAmtMb.ToString(), "");
                iKq3CtZ7P6S34TNXAfO(settings, lE4hlYZIXQeRKoyO9Bn(58700), WcCE9JyQw3.ToString(), "");
                iKq3CtZ7P6S34TNXAfO(settings, lE4hlYZIXQeRKoyO9Bn(58738), ij4Eu6U0Iq.ToString(), "");
                iKq3CtZ7P6S34TNXAfO(settings, lE4hlYZIXQeRKoyO9Bn(58780), oDUExj162f.ToString(), "");
                iKq3CtZ7P6S34TNXAfO(settings, lE4hlYZIXQeRKoyO9Bn(59922), CIuEqZB5T6.ToString(), "");
                iKq3CtZ7P6S34TNXAfO(settings, lE4hlYZIXQeRKoyO9Bn(59976), NHYEQuFvVS.ToString(), "");
                iKq3CtZ7P6S34TNXAfO(settings, lE4hlYZIXQeRKoyO9Bn(60026), QtuEKSYeFl.ToString(), "");
                iKq3CtZ7P6S34TNXAfO(settings, lE4hlYZIXQeRKoyO9Bn(59658), c7jEbQ3UMC.ToString(), "");

                // The model data is rebuilt on every call, so each record reflects the current
                // state rather than a cached copy.
                KFYEj6aByB = new M9NDhEax6DmdIyx38T().tmapPgbym2();
                iKq3CtZ7P6S34TNXAfO(settings, lE4hlYZIXQeRKoyO9Bn(60856), xgRfvgOn209s92Fkhg6(KFYEj6aByB), "");
                iKq3CtZ7P6S34TNXAfO(settings, lE4hlYZIXQeRKoyO9Bn(59720), Ko9EaZvWbN.ToString(), "");
                iKq3CtZ7P6S34TNXAfO(settings, lE4hlYZIXQeRKoyO9Bn(59792), JKNEC4SXyS.ToString(), "");
                iKq3CtZ7P6S34TNXAfO(settings, lE4hlYZIXQeRKoyO9Bn(59348), nsgEofrxRd.ToString(), "");
                iKq3CtZ7P6S34TNXAfO(settings, lE4hlYZIXQeRKoyO9Bn(59396), opEEPW5mQX.ToString(), "");

                MemoryStream memoryStream = new MemoryStream();
                StreamWriter streamWriter = new StreamWriter(memoryStream);
                ybUHqFOksT8TNjdhlZE(WOjEIsYYhp, streamWriter);
                // The buffer is read before the writer and stream are closed; reading after
                // closing would lose the serialized bytes.
                byte[] data = (byte[])tlS91MOSCgvlXuDsHfU(memoryStream);
                string dataText = "";
                // Same per-byte formatting as the key text, so both entries can be read back with
                // one parser.
                for (int i = 0; i < data.Length; i++)
                {
                    dataText = (string)k9eAm0Z2S3pI7LxRXkj(dataText, data[i].ToString((string)lE4hlYZIXQeRKoyO9Bn(50492)));
                }
                O5eVAlOiwRpQ8vTY6CT(streamWriter);
                ffPxhIOK93aktghCaQI(memoryStream);
                iKq3CtZ7P6S34TNXAfO(settings, lE4hlYZIXQeRKoyO9Bn(60904), dataText, "");
                iKq3CtZ7P6S34TNXAfO(settings, lE4hlYZIXQeRKoyO9Bn(60776), lMgEVq8fb3, "");

                string entries = "";
                // Every dictionary entry adds key, separator, value, separator; both key and value
                // first have two substrings replaced, so the stored text stays unambiguous.
                IDictionaryEnumerator dictionaryEnumerator = (IDictionaryEnumerator)JYldwnZTjZKx8MOtMZ8(QbZEksNKBk);
                while (VhOIMiO9ZnQcpuWOM56(dictionaryEnumerator))
                {
                    string[] parts = new string[5];
                    parts[0] = entries;
                    parts[1] = (string)f29uuGZzyCN7hOqUjgQ(f29uuGZzyCN7hOqUjgQ(zIyqEdZ5atmSrTtiC9l(dictionaryEnumerator).ToString(), lE4hlYZIXQeRKoyO9Bn(35348), lE4hlYZIXQeRKoyO9Bn(57820)), lE4hlYZIXQeRKoyO9Bn(51320), lE4hlYZIXQeRKoyO9Bn(57836));
                    parts[2] = (string)lE4hlYZIXQeRKoyO9Bn(51320);
                    parts[3] = (string)f29uuGZzyCN7hOqUjgQ(f29uuGZzyCN7hOqUjgQ(WXEjCeOoKdPu8qJukpH(dictionaryEnumerator).ToString(), lE4hlYZIXQeRKoyO9Bn(35348), lE4hlYZIXQeRKoyO9Bn(57820)), lE4hlYZIXQeRKoyO9Bn(51320), lE4hlYZIXQeRKoyO9Bn(57836));
                    parts[4] = (string)lE4hlYZIXQeRKoyO9Bn(51320);
                    entries = (string)A91okROlut1bWHcr4cI(parts);
                }
                // A final replacement runs over the whole joined text after the loop; an empty
                // dictionary gives an empty entry.
                entries = (string)f29uuGZzyCN7hOqUjgQ(entries, lE4hlYZIXQeRKoyO9Bn(22304), lE4hlYZIXQeRKoyO9Bn(57852));
                iKq3CtZ7P6S34TNXAfO(settings, lE4hlYZIXQeRKoyO9Bn(57858), entries, "");

                // The settings element is attached to the document only after every value is set.
                VV5EhOOVlQJI4rrVnGf(uE2XMoODIaWZJLnpPj4(document), settings);
                return document;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public byte[] t6R2VM6rsy()
            {
                // The two flags choose the record variant; t6R2VM6rsy, bjJ2JaHf9U and cMe2H8bbRi
                // differ only in the flag pair passed here.
                b3o82sI3xO4N4RHOHn document = tbo2vRehjo(false, false);
                MemoryStream memoryStream = new MemoryStream();
                StreamWriter streamWriter = new StreamWriter(memoryStream);
                ybUHqFOksT8TNjdhlZE(document, streamWriter);
                jhWuqa56irHX3WgVSb owner = new jhWuqa56irHX3WgVSb();
                // The true argument selects the same conversion for every record; only c9T2kiJJDK
                // passes false.
                return (byte[])wIq4KrO455e3MLHZ611(owner, memoryStream, true);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public byte[] bjJ2JaHf9U()
            {
                b3o82sI3xO4N4RHOHn document = tbo2vRehjo(true, false);
                MemoryStream memoryStream = new MemoryStream();
                StreamWriter streamWriter = new StreamWriter(memoryStream);
                ybUHqFOksT8TNjdhlZE(document, streamWriter);
                jhWuqa56irHX3WgVSb owner = new jhWuqa56irHX3WgVSb();
                return (byte[])wIq4KrO455e3MLHZ611(owner, memoryStream, true);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public byte[] cMe2H8bbRi()
            {
                b3o82sI3xO4N4RHOHn document = tbo2vRehjo(false, true);
                MemoryStream memoryStream = new MemoryStream();
                StreamWriter streamWriter = new StreamWriter(memoryStream);
                ybUHqFOksT8TNjdhlZE(document, streamWriter);
                jhWuqa56irHX3WgVSb owner = new jhWuqa56irHX3WgVSb();
                return (byte[])wIq4KrO455e3MLHZ611(owner, memoryStream, true);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public byte[] RkO2qePNnE()
            {
                b3o82sI3xO4N4RHOHn document = jxh2I79qIc();
                MemoryStream memoryStream = new MemoryStream();
                StreamWriter streamWriter = new StreamWriter(memoryStream);
                ybUHqFOksT8TNjdhlZE(document, streamWriter);
                jhWuqa56irHX3WgVSb owner = new jhWuqa56irHX3WgVSb();
                return (byte[])wIq4KrO455e3MLHZ611(owner, memoryStream, true);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public static byte[] NOK2Q6dxwf(object value)
            {
                MemoryStream memoryStream = new MemoryStream();
                StreamWriter streamWriter = new StreamWriter(memoryStream);
                // Serializes any object the same way as the record variants, for callers that hold
                // their own value.
                ybUHqFOksT8TNjdhlZE(value, streamWriter);
                jhWuqa56irHX3WgVSb owner = new jhWuqa56irHX3WgVSb();
                return (byte[])wIq4KrO455e3MLHZ611(owner, memoryStream, true);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void YNH2Kx9IZh(string path)
            {
                byte[] data = RkO2qePNnE();
                // The record bytes are wrapped in an outer document before being written, so the
                // file holds the wrapper rather than the bare record.
                data = c9T2kiJJDK(data);
                // FileMode.Create replaces an existing file at the path.
                FileStream fileStream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
                rCwCfUOLAE6ts2LAtrQ(fileStream, data, 0, data.Length);
                ffPxhIOK93aktghCaQI(fileStream);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public byte[] c9T2kiJJDK(byte[] content)
            {
                b3o82sI3xO4N4RHOHn document = new b3o82sI3xO4N4RHOHn();
                sqdQKCkX48PiOv9LrC settings = new sqdQKCkX48PiOv9LrC((string)lE4hlYZIXQeRKoyO9Bn(60944));
                iKq3CtZ7P6S34TNXAfO(settings, lE4hlYZIXQeRKoyO9Bn(60992), xgRfvgOn209s92Fkhg6(content), "");
                iKq3CtZ7P6S34TNXAfO(settings, lE4hlYZIXQeRKoyO9Bn(61022), xgRfvgOn209s92Fkhg6(VxkEMnLssb), "");
                VV5EhOOVlQJI4rrVnGf(uE2XMoODIaWZJLnpPj4(document), settings);

                MemoryStream memoryStream = new MemoryStream();
                StreamWriter streamWriter = new StreamWriter(memoryStream);
                ybUHqFOksT8TNjdhlZE(document, streamWriter);
                jhWuqa56irHX3WgVSb owner = new jhWuqa56irHX3WgVSb();
                // Uses false, unlike the record methods, so the wrapper is converted differently
                // from the content it carries.
                return (byte[])wIq4KrO455e3MLHZ611(owner, memoryStream, false);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void niF2rXH7RF(string path)
            {
                // Saves the plain variant without the outer wrapper that YNH2Kx9IZh adds.
                byte[] data = t6R2VM6rsy();
                FileStream fileStream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
                rCwCfUOLAE6ts2LAtrQ(fileStream, data, 0, data.Length);
                ffPxhIOK93aktghCaQI(fileStream);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public string PwR2MF4uy0(string basePath, string path)
            {
                string result;
                try
                {
                    // Relative form applies only when the path, with two marker substrings removed
                    // and resolved, starts with the resolved base plus a trailing suffix; any
                    // failure in resolving falls back to the unchanged path, so callers never see
                    // an exception.
                    if (kwluVhObLXK9sqOpfwf(k9eAm0Z2S3pI7LxRXkj(mY4gFEOvVEYn89BBpK1(sSipZ9OE83Gf1fWVcR4(f29uuGZzyCN7hOqUjgQ(f29uuGZzyCN7hOqUjgQ(path, lE4hlYZIXQeRKoyO9Bn(61060), ""), lE4hlYZIXQeRKoyO9Bn(6362), ""))), lE4hlYZIXQeRKoyO9Bn(0)), mY4gFEOvVEYn89BBpK1(k9eAm0Z2S3pI7LxRXkj(sSipZ9OE83Gf1fWVcR4(basePath), lE4hlYZIXQeRKoyO9Bn(0)))) >= 0)
                    {
                        // Cuts off the first base-length characters, then trims leading
                        // backslashes, so "C:\proj" and "C:\proj\data\a.xml" give "data\a.xml".
                        object remainder = hHo6SLOyl9oTqw7Yecr(path, JkXc5oOWNEqtNNvA0Ly(sSipZ9OE83Gf1fWVcR4(basePath)));
                        result = (string)CT2FYDOcMgnduOA8HEK(remainder, new char[] { '\\' });
                    }
                    else
                    {
                        result = path;
                    }
                }
                catch
                {
                    result = path;
                }
                return result;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public string d662U9b1Dw(string basePath, string path)
            {
                string result;
                try
                {
                    // A path beginning with '<' is returned as is, without being joined to the
                    // base.
                    if (path != null && JkXc5oOWNEqtNNvA0Ly(path) > 0 && rHCv4hO3KCZgLkTjfLw(path, 0) == '<')
                    {
                        result = path;
                    }
                    else if (KnYnu3OAU2qs4acOfPh(f29uuGZzyCN7hOqUjgQ(f29uuGZzyCN7hOqUjgQ(path, lE4hlYZIXQeRKoyO9Bn(61060), ""), lE4hlYZIXQeRKoyO9Bn(6362), "")))
                    {
                        result = path;
                    }
                    else
                    {
                        // Joins the base and the path with a backslash; this is the inverse of
                        // PwR2MF4uy0 for paths it made relative.
                        result = (string)QHKXqHOap9iqJ2W37Vu(sSipZ9OE83Gf1fWVcR4(basePath), '\\', path);
                    }
                }
                catch
                {
                    result = path;
                }
                return result;
            }

            #endregion
        }
    }
}
