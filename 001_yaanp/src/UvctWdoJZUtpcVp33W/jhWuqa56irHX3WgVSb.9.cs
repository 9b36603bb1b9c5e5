/*
 * Pairs a Hashtable with an ArrayList of DictionaryEntry values behind an IDictionary class, and
 * adds an enumerator that walks an ArrayList by index, and a large record of settings whose
 * constructor fills in its defaults. The dictionary's constructor creates both stores, and its
 * static helpers cast those untyped fields back to ArrayList or Hashtable for each operation.
 * IndexOfKey scans the list in order, so the list gives the positions. The enumerator holds a
 * reference to the ArrayList it is given, not a copy, so it sees later changes to it. The settings
 * record starts from empty strings, many true flags and fixed numbers, and ReleaseHolder acts on
 * what its Holder object yields.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.CompilerServices;
using btFy13pd5uf4WC4h18;
using cJxwT5Abi5ieaPFhYb;
using ObrWqpCtaLbu6XFcHg;

namespace UvctWdoJZUtpcVp33W
{
    internal sealed partial class jhWuqa56irHX3WgVSb
    {
        internal sealed partial class wF8dORY3RgL5XdooIB : IDictionary, ICollection, IEnumerable
        {
            /// <summary>
            /// Linear search over the list: each item is cast to DictionaryEntry and its key
            /// compared, so the first match wins and the cost grows with the count. For keys A, B,
            /// C, looking up C checks indexes 0, 1 and 2 and returns 2. An item that isn't a
            /// DictionaryEntry throws InvalidCastException.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private int IndexOfKey(object key)
            {
                for (int index = 0; index < ListCount(xlZ2clehhb); index++)
                {
                    DictionaryEntry entry = (DictionaryEntry)ListItem(xlZ2clehhb, index);
                    // Equals is called on the stored key, so the stored key's type decides what
                    // counts as a match.
                    if (entry.Key.Equals(key))
                    {
                        return index;
                    }
                }
                // -1 means the key is absent; an empty list reaches here at once.
                return -1;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public wF8dORY3RgL5XdooIB()
            {
                // Runs before either store is created.
                EnsureInitialized();
                // Both stores start empty, and the helpers below cast these fields back, so they
                // must remain a Hashtable and an ArrayList.
                XU12tpSDoD = new Hashtable();
                xlZ2clehhb = new ArrayList();
                // The instance is passed on only after both stores exist.
                e0f9vCjJybMYfUya4VZg(this);
            }

            /// <summary>
            /// The cast throws InvalidCastException for anything that isn't an ArrayList, as in
            /// every list helper here.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static int ListCount(object list)
            {
                return ((ArrayList)list).Count;
            }

            /// <summary>
            /// An index below 0, or at or past Count, throws ArgumentOutOfRangeException.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ListItem(object list, int index)
            {
                return ((ArrayList)list)[index];
            }

            /// <summary>
            /// Forwards the id unchanged and returns whatever that call gives.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object Resolve(int id)
            {
                return kgbOBx7BanbFa22Hp9.ol99ukmDA(id);
            }

            /// <summary>
            /// Replaces an existing slot and can't extend the list, so index must be below Count.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void SetListItem(object list, int index, object value)
            {
                ((ArrayList)list)[index] = value;
            }

            /// <summary>
            /// The Hashtable indexer adds the key or overwrites its value, so a duplicate key is
            /// not an error here, unlike AddToTable.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void SetTableItem(object table, object key, object value)
            {
                ((Hashtable)table)[key] = value;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object TableItem(object table, object key)
            {
                // A missing key gives null instead of throwing, so a stored null and an absent key
                // look alike; TableContains tells them apart.
                return ((Hashtable)table)[key];
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool TableContains(object table, object key)
            {
                return ((Hashtable)table).Contains(key);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static int AddToList(object list, object value)
            {
                // Returns the index the value landed at, which equals Count before the add.
                return ((ArrayList)list).Add(value);
            }

            /// <summary>
            /// Hashtable.Add throws ArgumentException on a duplicate key and ArgumentNullException
            /// on a null key.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void AddToTable(object table, object key, object value)
            {
                ((Hashtable)table).Add(key, value);
            }

            /// <summary>
            /// Empties only the Hashtable; the ArrayList is cleared separately through ClearList.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ClearTable(object table)
            {
                ((Hashtable)table).Clear();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ClearList(object list)
            {
                ((ArrayList)list).Clear();
            }

            /// <summary>
            /// Hashtable.CopyTo writes DictionaryEntry items in the table's own order, not list
            /// order, starting at index in the target array.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void CopyTable(object table, object array, int index)
            {
                ((Hashtable)table).CopyTo((Array)array, index);
            }

            /// <summary>
            /// Insert accepts an index equal to Count, which appends, and shifts later items up by
            /// one.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void InsertIntoList(object list, int index, object value)
            {
                ((ArrayList)list).Insert(index, value);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void RemoveFromTable(object table, object key)
            {
                ((Hashtable)table).Remove(key);
            }

            /// <summary>
            /// RemoveAt shifts later items down, so an index taken earlier from IndexOfKey for a
            /// later entry is one too high afterwards.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void RemoveFromList(object list, int index)
            {
                ((ArrayList)list).RemoveAt(index);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void EnsureInitialized()
            {
                VGBw0HDkD6ecRxNgrT.C0akbd1zJPLBN();
            }
        }

        internal sealed partial class DGRuilsS3RZ0PQwTe6 : IDictionaryEnumerator, IEnumerator
        {
            /// <summary>
            /// -1 means before the first entry; Count or more means past the end.
            /// </summary>
            private int position;

            /// <summary>
            /// The ArrayList passed to the constructor, held by reference.
            /// </summary>
            private object entries;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal DGRuilsS3RZ0PQwTe6(ArrayList list)
            {
                EnsureInitialized();
                // Sets the before-first state ahead of the other setup calls.
                position = -1;
                LDo8vUjJgCGYLgXxTHy9(this);
                entries = list;
            }

            object IEnumerator.Current
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    // Reading before the first MoveNext, or after MoveNext has returned false,
                    // throws InvalidOperationException.
                    if (position < 0 || position >= ListCount(entries))
                    {
                        throw new InvalidOperationException();
                    }
                    // Returns the raw item without the DictionaryEntry cast that Entry applies.
                    return ListItem(entries, position);
                }
            }

            public DictionaryEntry Entry
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    if (position < 0 || position >= ListCount(entries))
                    {
                        throw new InvalidOperationException();
                    }
                    // Same bounds check as Current; this cast throws InvalidCastException if the
                    // item isn't a DictionaryEntry.
                    return (DictionaryEntry)ListItem(entries, position);
                }
            }

            public object Key
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    // Goes through Entry, so it throws in the same out-of-range cases; Value does
                    // likewise.
                    return Entry.Key;
                }
            }

            public object Value
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return Entry.Value;
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool MoveNext()
            {
                // Advances first and tests afterwards. With 2 entries, successive calls see
                // positions 0 and 1 and return true, then see 2 and return false; further calls
                // keep incrementing and keep returning false.
                position++;
                if (position >= ListCount(entries))
                {
                    return false;
                }
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Reset()
            {
                // Restores the before-first state. The list reference is unchanged, so a new pass
                // sees the list's current contents.
                position = -1;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void EnsureInitialized()
            {
                VGBw0HDkD6ecRxNgrT.C0akbd1zJPLBN();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static int ListCount(object list)
            {
                return ((ArrayList)list).Count;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ListItem(object list, int index)
            {
                return ((ArrayList)list)[index];
            }
        }

        internal sealed partial class QgeoUjG7FXPoMfGGkj
        {
            /// <summary>
            /// Fields that the constructor doesn't set keep the language defaults: false, 0, null,
            /// DateTime.MinValue, or Color.Empty for a Color.
            /// </summary>
            public bool Flag1;

            public bool Flag2;

            public bool Flag3;

            public bool Flag4;

            public bool Flag5;

            public object Text1;

            public object Text2;

            public object Text3;

            public object Text4;

            public bool Flag6;

            public object Text5;

            public bool Flag7;

            public bool Flag8;

            public bool Flag9;

            public bool Flag10;

            public bool Flag11;

            public bool Flag12;

            public bool Flag13;

            public bool Flag14;

            public bool Flag15;

            public bool Flag16;

            public bool Flag17;

            public bool Flag18;

            public bool Flag19;

            public bool Flag20;

            public bool Flag21;

            public bool Flag22;

            public bool Flag23;

            public bool Flag24;

            public bool Flag25;

            public bool Flag26;

            public bool Flag27;

            public bool Flag28;

            public bool Flag29;

            public bool Flag30;

            public int Number1;

            public bool Flag31;

            public bool Flag32;

            public object Text6;

            public object Text7;

            public object Text8;

            public bool Flag33;

            public bool Flag34;

            public bool Flag35;

            public bool Flag36;

            public bool Flag37;

            public bool Flag38;

            public bool Flag39;

            public bool Flag40;

            internal object Holder;

            public object Text9;

            public object Text10;

            public object Text11;

            public object Text12;

            public object Text13;

            public object Text14;

            public object Text15;

            public object Text16;

            public bool Flag41;

            public bool Flag42;

            public bool Flag43;

            public bool Flag44;

            public bool Flag45;

            public bool Flag46;

            public bool Flag47;

            public DateTime Date1;

            public object Text17;

            public bool Flag48;

            public bool Flag49;

            public bool Flag50;

            public bool Flag51;

            public bool Flag52;

            public bool Flag53;

            public bool Flag54;

            public int Number2;

            public int Number3;

            public bool Flag55;

            public h0KJau4BNXBWQc1a86 Mode1;

            public int Number4;

            public int Number5;

            public int Number6;

            public int Number7;

            public bool Flag56;

            public object Text18;

            public object Text19;

            public bool Flag57;

            public bool Flag58;

            public bool Flag59;

            public object Text20;

            public object Text21;

            public object Text22;

            public object Text23;

            public object Text24;

            public object Text25;

            public Color Color1;

            public Color Color2;

            public bool Flag60;

            public bool Flag61;

            public object Data1;

            public bool Flag62;

            public bool Flag63;

            public object Helper;

            public object Text26;

            public bool Flag64;

            public DateTime Date2;

            public bool Flag65;

            public h0KJau4BNXBWQc1a86 Mode2;

            public int Number8;

            public object Table;

            public bool Flag66;

            internal object Data2;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public QgeoUjG7FXPoMfGGkj()
            {
                // Runs before any default is assigned.
                acZjVIjJRXtMQDGgTgJP();
                Flag2 = true;
                Flag4 = true;
                // Text fields start as empty strings rather than null, though they are typed as
                // object.
                Text1 = "";
                Text2 = "";
                Text3 = "";
                Text4 = "";
                Flag6 = true;
                Text5 = "";
                Flag10 = true;
                Flag12 = true;
                Flag14 = true;
                Flag22 = true;
                Flag23 = true;
                Flag29 = true;
                Number1 = 9;
                Flag32 = true;
                Text6 = "";
                Text7 = "";
                // Some text defaults come from a call with a numeric argument instead of a
                // literal.
                Text8 = KlYTv2jJpbTHxvgbUZlw(99744);
                Flag38 = true;
                Flag39 = true;
                Flag40 = true;
                // Holder starts non-null, so ReleaseHolder's first check passes on a new instance
                // unless Holder is later set to null.
                Holder = new jhWuqa56irHX3WgVSb.M9NDhEax6DmdIyx38T();
                Text9 = "";
                Text10 = "";
                Text11 = "";
                Text12 = "";
                Text13 = "";
                Text14 = "";
                Text15 = KlYTv2jJpbTHxvgbUZlw(99866);
                Text16 = KlYTv2jJpbTHxvgbUZlw(99970);
                Flag41 = true;
                Flag42 = true;
                Flag44 = true;
                Flag45 = true;
                Flag46 = true;
                // Date1 and Date2 are each filled by a separate call to the same method.
                Date1 = JnLJa7jJSQ6EGj3OH8ug();
                Text17 = "";
                Flag50 = true;
                Flag51 = true;
                Flag52 = true;
                Number2 = 5;
                // Number3 is the only negative default.
                Number3 = -1;
                Number4 = 14;
                Number5 = 10;
                Number6 = 10;
                Number7 = 5;
                Flag56 = true;
                Text18 = KlYTv2jJpbTHxvgbUZlw(100040);
                Text19 = "";
                Flag57 = true;
                Flag58 = true;
                Flag59 = true;
                Text20 = KlYTv2jJpbTHxvgbUZlw(100066);
                Text21 = KlYTv2jJpbTHxvgbUZlw(100250);
                Text22 = KlYTv2jJpbTHxvgbUZlw(100894);
                Text23 = KlYTv2jJpbTHxvgbUZlw(101164);
                Text24 = KlYTv2jJpbTHxvgbUZlw(101508);
                Text25 = KlYTv2jJpbTHxvgbUZlw(101902);
                Color1 = MWxT66jJfoV5IbYaXXVQ();
                // Color2 is built from three integer arguments, while Color1 comes from a call
                // with none.
                Color2 = cTTpm8jJzR5YDmmidD97(157, 211, 252);
                Flag61 = true;
                // Data1 and Data2 start as zero-length arrays, not null, so their Length can be
                // read without a null check.
                Data1 = new byte[0];
                Helper = new jhWuqa56irHX3WgVSb.b3o82sI3xO4N4RHOHn();
                Text26 = KlYTv2jJpbTHxvgbUZlw(102076);
                Date2 = JnLJa7jJSQ6EGj3OH8ug();
                Number8 = 1;
                // Each instance gets its own Holder, Helper and Table, so no two instances share
                // them.
                Table = new Hashtable();
                Data2 = new byte[0];
                // The instance is handed on only after every default is set.
                z91UK5jncTvjhtRJiPAW(this);
            }

            /// <summary>
            /// Does nothing when Holder is null or when the call on Holder returns null; otherwise
            /// it passes that call's result to the release step.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void ReleaseHolder()
            {
                if (Holder == null)
                {
                    return;
                }
                // The call on Holder runs twice, once here for the null test and once more below
                // to get the argument.
                if (G1in40jnjDdY6pGN2sRT(Holder) == null)
                {
                    return;
                }
                p2XgrDjnuUd2D0kyHFnl(G1in40jnjDdY6pGN2sRT(Holder));
            }
        }
    }
}
