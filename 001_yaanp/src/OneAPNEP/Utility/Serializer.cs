/*
 * Builds a text document from a record as three titled sections of label and value entries. Each
 * label comes from a GetString lookup by integer key, and most values are a field's ToString
 * result. Three kinds of values need more work: the raw byte field has a display mode chosen by
 * the two flags, the key and value pairs of Entries are flattened into one string, and dates are
 * assembled from their year, month and day parts. The single section variable is filled, appended
 * to the document's sections and then replaced by a new one, so the sections keep the order in
 * which they are built.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;

namespace OneAPNEP.Utility
{
    internal sealed partial class Serializer
    {
        internal sealed partial class Record
        {
            /// <summary>
            /// Returns a new Document on every call and does not change the record. When asHex is
            /// true, the bytes are written in hex and encoded is ignored; encoded matters only when
            /// asHex is false. With both flags false, the byte field's own ToString result is
            /// written. NoInlining keeps the JIT from inlining this method into its callers.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public Serializer.Document ToDocument(bool asHex, bool encoded)
            {
                // A fresh document per call, so documents returned by earlier calls are never
                // shared or changed here.
                Serializer.Document document = new Serializer.Document();

                // First section; its title is the string under key 102128.
                Serializer.Section section = new Serializer.Section((String)GetString(102128));
                // Each AddValue call passes String.Empty as its last argument, and entries appear
                // within a section in call order.
                AddValue(section, GetString(102164), Value01.ToString(), String.Empty);
                AddValue(section, GetString(102226), Value02.ToString(), String.Empty);
                AddValue(section, GetString(102282), Value03.ToString(), String.Empty);
                AddValue(section, GetString(102332), Value04.ToString(), String.Empty);
                AddValue(section, GetString(102364), Value05.ToString(), String.Empty);
                AddValue(section, GetString(102404), Value06.ToString(), String.Empty);
                AddValue(section, GetString(102440), Value07.ToString(), String.Empty);
                AddValue(section, GetString(102460), Value08.ToString(), String.Empty);
                AddValue(section, GetString(102480), Value09.ToString(), String.Empty);
                // Two labels in a row are added with empty values, so these entries exist in the
                // output but carry no text.
                AddValue(section, GetString(102508), String.Empty, String.Empty);
                AddValue(section, GetString(102576), String.Empty, String.Empty);
                AddValue(section, GetString(102656), Value10.ToString(), String.Empty);
                AddValue(section, GetString(102698), Value11.ToString(), String.Empty);
                AddValue(section, GetString(102738), Value12.ToString(), String.Empty);
                AddValue(section, GetString(102782), Value13.ToString(), String.Empty);
                AddValue(section, GetString(102820), Value14.ToString(), String.Empty);
                AddValue(section, GetString(102894), Value15.ToString(), String.Empty);
                AddValue(section, GetString(102944), Value16.ToString(), String.Empty);
                AddValue(section, GetString(102982), Value17.ToString(), String.Empty);
                AddValue(section, GetString(103028), Value18.ToString(), String.Empty);
                AddValue(section, GetString(103064), Value19.ToString(), String.Empty);
                AddValue(section, GetString(103102), Value20.ToString(), String.Empty);
                AddValue(section, GetString(103148), Value21.ToString(), String.Empty);
                AddValue(section, GetString(103186), Value22.ToString(), String.Empty);
                AddValue(section, GetString(103222), Value23.ToString(), String.Empty);
                AddValue(section, GetString(103264), Value24.ToString(), String.Empty);
                AddValue(section, GetString(103302), Value25.ToString(), String.Empty);
                AddValue(section, GetString(103346), Value26.ToString(), String.Empty);
                AddValue(section, GetString(103378), Value27.ToString(), String.Empty);
                AddValue(section, GetString(103410), Value28.ToString(), String.Empty);
                AddValue(section, GetString(103486), Value29.ToString(), String.Empty);
                AddValue(section, GetString(103550), Value30.ToString(), String.Empty);
                AddValue(section, GetString(103600), Value31.ToString(), String.Empty);
                AddValue(section, GetString(103664), Value32.ToString(), String.Empty);
                AddValue(section, GetString(103728), Value33.ToString(), String.Empty);
                AddValue(section, GetString(103798), Value34.ToString(), String.Empty);
                AddValue(section, GetString(103856), Value35.ToString(), String.Empty);
                AddValue(section, GetString(103902), Value36.ToString(), String.Empty);
                AddValue(section, GetString(103970), Value37.ToString(), String.Empty);
                AddValue(section, GetString(104050), Value38.ToString(), String.Empty);
                AddValue(section, GetString(104146), Value39.ToString(), String.Empty);
                AddValue(section, GetString(104232), Value40.ToString(), String.Empty);
                AddValue(section, GetString(104284), Value41.ToString(), String.Empty);
                AddValue(section, GetString(104336), Value42.ToString(), String.Empty);
                // These two entries take fixed strings from GetString as their values rather than
                // any record field.
                AddValue(section, GetString(104398), GetString(28926), String.Empty);
                AddValue(section, GetString(104460), GetString(28868), String.Empty);
                AddValue(section, GetString(104516), Value43.ToString(), String.Empty);
                AddValue(section, GetString(104608), Value44.ToString(), String.Empty);
                AddValue(section, GetString(104678), Value45.ToString(), String.Empty);
                AddValue(section, GetString(104732), Value46.ToString(), String.Empty);
                AddValue(section, GetString(104758), Value47.ToString(), String.Empty);
                AddValue(section, GetString(104798), Value48.ToString(), String.Empty);
                AddValue(section, GetString(104838), Value49.ToString(), String.Empty);
                AddValue(section, GetString(104906), Value50.ToString(), String.Empty);
                AddValue(section, GetString(104956), Value51.ToString(), String.Empty);
                AddValue(section, GetString(105030), Value52.ToString(), String.Empty);
                AddValue(section, GetString(105090), Value53.ToString(), String.Empty);

                if (asHex)
                {
                    // Starts empty, so an empty byte array yields an entry with an empty value.
                    String hex = String.Empty;
                    // GetBytes(RawBytes) supplies both the length bound and the byte read at index
                    // x.
                    for (int x = 0; x < ((Array)GetBytes(RawBytes)).Length; x++)
                    {
                        // Each byte is formatted with the format string under key 97986, and the
                        // result becomes the new hex text. For three bytes, the value is the three
                        // formatted pieces joined in index order.
                        hex = (String)AppendText(hex, ((byte[])GetBytes(RawBytes))[x].ToString((String)GetString(97986)));
                    }
                    AddValue(section, GetString(105130), hex.ToString(), String.Empty);
                }
                else if (encoded)
                {
                    // Encoded mode hands RawBytes to EncodeBytes and writes its result without
                    // further changes.
                    AddValue(section, GetString(105130), EncodeBytes(RawBytes), String.Empty);
                }
                else
                {
                    AddValue(section, GetString(105130), RawBytes.ToString(), String.Empty);
                }

                AddValue(section, GetString(105152), Value54.ToString(), String.Empty);
                AddValue(section, GetString(105194), Value55.ToString(), String.Empty);
                AddValue(section, GetString(105222), Value56.ToString(), String.Empty);
                AddValue(section, GetString(105256), Value57.ToString(), String.Empty);

                // Accumulates every dictionary entry into one string and stays empty when Entries
                // has no items.
                String entries = String.Empty;
                IDictionaryEnumerator enumerator = (IDictionaryEnumerator)GetEntries(Entries);
                // Entries are read in whatever order the enumerator yields them, and the flattened
                // string follows that order.
                while (MoveNextEntry(enumerator))
                {
                    // parts[0] carries the text built so far, so each pass of JoinParts appends
                    // one key, a separator, one value and another separator. For two entries the
                    // result is k1 S v1 S k2 S v2 S, where S is the string under key 16800.
                    String[] parts = new String[5];
                    parts[0] = entries;
                    // The key goes through two ReplaceText calls, first with the strings under
                    // keys 18402 and 105294, then with 16800 and 105310. The second call targets
                    // the same string that is used as the separator below.
                    parts[1] = (String)ReplaceText(ReplaceText(GetEntryKey(enumerator).ToString(), GetString(18402), GetString(105294)), GetString(16800), GetString(105310));
                    parts[2] = (String)GetString(16800);
                    // The value gets the same two replacements, in the same order as the key.
                    parts[3] = (String)ReplaceText(ReplaceText(GetEntryValue(enumerator).ToString(), GetString(18402), GetString(105294)), GetString(16800), GetString(105310));
                    parts[4] = (String)GetString(16800);
                    entries = (String)JoinParts(parts);
                }
                // One last replacement runs over the whole joined string, after every entry has
                // been added.
                entries = (String)ReplaceText(entries, GetString(21376), GetString(105326));
                AddValue(section, GetString(105332), entries, String.Empty);
                AddValue(section, GetString(105390), Value58.ToString(), String.Empty);
                // The first section must be added here, because the next line reassigns section.
                AddSection(GetSections(document), section);

                // Second section, titled by the string under key 105454.
                section = new Serializer.Section((String)GetString(105454));
                AddValue(section, GetString(105484), Value59.ToString(), String.Empty);
                AddValue(section, GetString(105534), Value60.ToString(), String.Empty);
                AddValue(section, GetString(105584), Value61.ToString(), String.Empty);
                AddValue(section, GetString(105636), Value62.ToString(), String.Empty);
                AddValue(section, GetString(105688), Value63.ToString(), String.Empty);
                AddValue(section, GetString(105750), Value64.ToString(), String.Empty);
                AddValue(section, GetString(105818), Value65.ToString(), String.Empty);
                AddValue(section, GetString(105882), Value66.ToString(), String.Empty);
                AddValue(section, GetString(105948), Value67.ToString(), String.Empty);
                AddValue(section, GetString(106034), Value68.ToString(), String.Empty);
                // The value is always the constant false, so this entry is always bool's ToString
                // text, "False", whatever the record holds.
                bool flag = false;
                AddValue(section, GetString(106092), flag.ToString(), String.Empty);
                AddValue(section, GetString(106136), Value69.ToString(), String.Empty);
                AddValue(section, GetString(106174), Value70.ToString(), String.Empty);
                AddValue(section, GetString(106212), Value71.ToString(), String.Empty);
                AddValue(section, GetString(106254), Value72.ToString(), String.Empty);
                // Value68 is written again here under a different label, so both entries show the
                // same text.
                AddValue(section, GetString(106292), Value68.ToString(), String.Empty);
                // The date is built from FirstDate's year, formatted with the string under key
                // 97994, and its month and day, each formatted with the string under key 22158,
                // then combined by JoinDate.
                AddValue(section, GetString(106334), JoinDate(FirstDate.Year.ToString((String)GetString(97994)), FirstDate.Month.ToString((String)GetString(22158)), FirstDate.Day.ToString((String)GetString(22158))), String.Empty);
                AddValue(section, GetString(106394), Value73.ToString(), String.Empty);
                AddValue(section, GetString(106442), Value74.ToString(), String.Empty);
                AddValue(section, GetString(106498), Value75.ToString(), String.Empty);
                AddValue(section, GetString(106572), Value76.ToString(), String.Empty);
                AddValue(section, GetString(106616), Value77.ToString(), String.Empty);
                AddValue(section, GetString(106660), Value78.ToString(), String.Empty);
                AddValue(section, GetString(106702), Value79.ToString(), String.Empty);
                AddValue(section, GetString(106754), Value80.ToString(), String.Empty);
                AddValue(section, GetString(106822), Value81.ToString(), String.Empty);
                AddValue(section, GetString(106870), Value82.ToString(), String.Empty);
                // FirstDate appears a second time under another label, formatted the same way as
                // above.
                AddValue(section, GetString(106928), JoinDate(FirstDate.Year.ToString((String)GetString(97994)), FirstDate.Month.ToString((String)GetString(22158)), FirstDate.Day.ToString((String)GetString(22158))), String.Empty);
                AddValue(section, GetString(106972), Value83.ToString(), String.Empty);
                AddValue(section, GetString(107046), Value84.ToString(), String.Empty);
                AddValue(section, GetString(107132), Value85.ToString(), String.Empty);
                AddValue(section, GetString(107194), Value86.ToString(), String.Empty);
                AddValue(section, GetString(107266), Value87.ToString(), String.Empty);
                AddValue(section, GetString(107346), Value88.ToString(), String.Empty);
                AddValue(section, GetString(107396), Value89.ToString(), String.Empty);
                AddValue(section, GetString(107450), Value90.ToString(), String.Empty);
                AddValue(section, GetString(107500), Value91.ToString(), String.Empty);
                AddValue(section, GetString(107550), Value92.ToString(), String.Empty);
                // The same date layout is applied to SecondDate.
                AddValue(section, GetString(107614), JoinDate(SecondDate.Year.ToString((String)GetString(97994)), SecondDate.Month.ToString((String)GetString(22158)), SecondDate.Day.ToString((String)GetString(22158))), String.Empty);
                AddSection(GetSections(document), section);

                // Third section, titled by the string under key 107664.
                section = new Serializer.Section((String)GetString(107664));
                AddValue(section, GetString(107682), Value93.ToString(), String.Empty);
                AddValue(section, GetString(107716), Value94.ToString(), String.Empty);
                AddValue(section, GetString(107758), Value95.ToString(), String.Empty);
                AddValue(section, GetString(107808), Value96.ToString(), String.Empty);
                AddValue(section, GetString(107848), Value97.ToString(), String.Empty);
                // Another label that always has an empty value.
                AddValue(section, GetString(107898), String.Empty, String.Empty);
                AddValue(section, GetString(107970), Value98.ToString(), String.Empty);
                AddValue(section, GetString(108022), Value99.ToString(), String.Empty);
                AddValue(section, GetString(108070), Value100.ToString(), String.Empty);
                // These two fields go through FormatValue instead of ToString.
                AddValue(section, GetString(108134), FormatValue(Value101), String.Empty);
                AddValue(section, GetString(108194), FormatValue(Value102), String.Empty);
                AddValue(section, GetString(108250), Value103.ToString(), String.Empty);
                AddSection(GetSections(document), section);

                // The document holds three sections, in the order they were added.
                return document;
            }
        }
    }
}
