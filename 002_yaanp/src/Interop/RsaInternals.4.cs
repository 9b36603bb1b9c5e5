/*
 * Two helpers sit inside RsaInternals: a line writer for INI-style text and an ordered dictionary.
 * IniWriter sends every line through WriteTerminated and WriteIndented, so each line is the
 * indent, then the text, then lineSuffix. Its first write moves a shared state field from Start to
 * Content, and ThrowIfClosed stops writes in the Closed state. EntryTable keeps two stores in
 * step: a key lookup object and an ArrayList of DictionaryEntry values in insertion order. Key
 * lookups use the first, and position, counting, copying and enumeration use the second.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.CompilerServices;

namespace Interop;

internal sealed partial class RsaInternals
{
    internal partial class IniWriter : IDisposable
    {
        /// <summary>
        /// Even an empty line gets the indent and lineSuffix, because it goes through
        /// WriteTerminated like any other line.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteEmptyLine()
        {
            ThrowIfClosed();
            if (Cbc2wqIERV == WriterState.Start)
            {
                Cbc2wqIERV = WriterState.Content;
            }
            WriteTerminated("");
        }

        /// <summary>
        /// A null line is written the same way as WriteEmptyLine. Otherwise the output is indent,
        /// linePrefix, a fixed string-table separator, the line, then lineSuffix.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteLine(string line)
        {
            ThrowIfClosed();
            if (Cbc2wqIERV == WriterState.Start)
            {
                Cbc2wqIERV = WriterState.Content;
            }
            if (line != null)
            {
                WriteTerminated(string.Concat(linePrefix, Encoding2.Boxer.ol99ukmDA(9008), line));
            }
            else
            {
                WriteTerminated("");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Both Close calls must return before the flag is set. If either throws, a later Dispose
        /// tries again. SuppressFinalize runs only on the explicit path, where disposing is true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
            if (!Fcs2RTiloR)
            {
                ((TextWriter)writer).Close();
                ((Stream)baseStream).Close();
                Fcs2RTiloR = true;
                if (disposing)
                {
                    GC.SuppressFinalize(this);
                }
            }
        }

        /// <summary>
        /// Quoting happens before RemoveCharacter, so the removal also applies to the added quotes.
        /// With quoteValues true and value abc, RemoveCharacter receives "abc" including its quote
        /// marks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string FormatValue(string value)
        {
            return (!quoteValues) ? RemoveCharacter(value) : RemoveCharacter(string.Concat('"', value, '"'));
        }

        /// <summary>
        /// Calls are allowed only in a state other than Start, Content or Closed. Start and Content
        /// share one message, and Closed uses the same message as ThrowIfClosed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ValidateState()
        {
            ThrowIfClosed();
            switch (Cbc2wqIERV)
            {
                case WriterState.Start:
                case WriterState.Content:
                    throw new InvalidOperationException((string)Encoding2.Boxer.ol99ukmDA(52150));
                case WriterState.Closed:
                    throw new InvalidOperationException((string)Encoding2.Boxer.ol99ukmDA(52212));
            }
        }

        /// <summary>
        /// Every public write calls this first, so a Closed writer never reaches the underlying
        /// TextWriter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ThrowIfClosed()
        {
            if (Cbc2wqIERV == WriterState.Closed)
            {
                throw new InvalidOperationException((string)Encoding2.Boxer.ol99ukmDA(52212));
            }
        }

        /// <summary>
        /// This order differs from WriteLine: the separator comes both before and after linePrefix.
        /// A null line gives an empty string rather than throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string FormatLine(string line)
        {
            return line != null
                ? string.Concat(new object[] { Encoding2.Boxer.ol99ukmDA(9008), linePrefix, Encoding2.Boxer.ol99ukmDA(9008), line })
                : "";
        }

        /// <summary>
        /// No line break is added here. Termination comes only from WriteTerminated appending
        /// lineSuffix.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteIndented(string text)
        {
            ((TextWriter)writer).Write(indent.ToString() + text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteTerminated(string text)
        {
            WriteIndented(text + (string)lineSuffix);
        }

        /// <summary>
        /// Every occurrence of one string-table entry is stripped from the value, not just the
        /// first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string RemoveCharacter(string value)
        {
            return value.Replace((string)Encoding2.Boxer.ol99ukmDA(8826), "");
        }
    }

    internal sealed partial class EntryTable : IDictionary, ICollection, IEnumerable
    {
        /// <summary>
        /// This is the key lookup store, read by the indexer getter and Contains and written by
        /// every mutating method.
        /// </summary>
        private object hashtable;

        /// <summary>
        /// This is an ArrayList of DictionaryEntry in insertion order, and it gives the table its
        /// positions.
        /// </summary>
        private object entries;

        /// <summary>
        /// Count comes from the ordered list, so index checks elsewhere are measured against list
        /// positions.
        /// </summary>
        public int Count
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return aBAc63ZaXjRk14tp92d(entries);
            }
        }

        public bool IsFixedSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return false;
            }
        }

        public bool IsReadOnly
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return false;
            }
        }

        public bool IsSynchronized
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the value at a list position. It does no bounds check of its own.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public object ValueAt(int index)
        {
            return ((DictionaryEntry)kkDQM4Zw15betONC0An(entries, index)).Value;
        }

        /// <summary>
        /// DictionaryEntry is a struct, so unboxing gives a copy. Setting Value on that copy would
        /// not change the stored entry, so a new entry replaces it and the key stays the same. The
        /// lookup store is then updated under that key.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public void SetValueAt(int index, object value)
        {
            if (index < 0 || index >= Count)
            {
                throw new ArgumentOutOfRangeException((string)HOXan0ZCtKJNmxoxLhP(52256));
            }
            object obj = ((DictionaryEntry)kkDQM4Zw15betONC0An(entries, index)).Key;
            GFoO3lZs1dEClkSofqI(entries, index, (object)new DictionaryEntry(obj, value));
            Du5wbXZFNsdsgNOv2LK(hashtable, obj, value);
        }

        /// <summary>
        /// The setter keeps an existing key at its position, found by IndexOfKey's linear scan. A
        /// new key goes through Add and lands at the end.
        /// </summary>
        public object this[object key]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return oyBt4mZ0927S4DPgvpj(hashtable, key);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Bg1SDsZdpLVLN6pwvdh(hashtable, key))
                {
                    Du5wbXZFNsdsgNOv2LK(hashtable, key, value);
                    GFoO3lZs1dEClkSofqI(entries, IndexOfKey(key), (object)new DictionaryEntry(key, value));
                }
                else
                {
                    Add(key, value);
                }
            }
        }

        /// <summary>
        /// Each call builds a new ArrayList snapshot in list order, so later edits to the table do
        /// not show in it.
        /// </summary>
        public ICollection Keys
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                ArrayList arrayList = new ArrayList();
                for (int num = 0; num < aBAc63ZaXjRk14tp92d(entries); num++)
                {
                    yqnqEBZRBGbec4mvfc9(arrayList, ((DictionaryEntry)kkDQM4Zw15betONC0An(entries, num)).Key);
                }
                return arrayList;
            }
        }

        /// <summary>
        /// Like Keys, this returns a new snapshot of values in list order.
        /// </summary>
        public ICollection Values
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                ArrayList arrayList = new ArrayList();
                for (int num = 0; num < aBAc63ZaXjRk14tp92d(entries); num++)
                {
                    yqnqEBZRBGbec4mvfc9(arrayList, ((DictionaryEntry)kkDQM4Zw15betONC0An(entries, num)).Value);
                }
                return arrayList;
            }
        }

        public object SyncRoot
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this;
            }
        }

        /// <summary>
        /// The new pair is appended to the list, so it comes last in enumeration and positional
        /// access.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(object key, object value)
        {
            txIH8ZZ8qR8WmvbxjD3(hashtable, key, value);
            yqnqEBZRBGbec4mvfc9(entries, (object)new DictionaryEntry(key, value));
        }

        /// <summary>
        /// Both stores are emptied together, so Count and key lookups stay in agreement.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear()
        {
            kAbkGiZNUcaPV1CN9MJ(hashtable);
            AaBIKBZMRn95V1ttdwV(entries);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Contains(object key)
        {
            return Bg1SDsZdpLVLN6pwvdh(hashtable, key);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CopyTo(Array array, int index)
        {
            // This copies from the ordered list, so the result follows insertion order.
            ((ArrayList)entries).CopyTo(array, index);
        }

        /// <summary>
        /// Copies the same ordered list as CopyTo, but into a typed DictionaryEntry array.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CopyTo2(DictionaryEntry[] array, int index)
        {
            ((ArrayList)entries).CopyTo(array, index);
        }

        /// <summary>
        /// An index equal to Count appends the entry. With Count 3, index 3 adds after the last
        /// entry, and index 4 throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Insert(int index, object key, object value)
        {
            if (index > Count)
            {
                throw new ArgumentOutOfRangeException((string)HOXan0ZCtKJNmxoxLhP(52256));
            }
            txIH8ZZ8qR8WmvbxjD3(hashtable, key, value);
            MWFoxgZxQioggOQJw08(entries, index, (object)new DictionaryEntry(key, value));
        }

        /// <summary>
        /// A key that is not in the list gives -1 from IndexOfKey, and then the list is left
        /// untouched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Remove(object key)
        {
            GlV5eQZhLfymrrXYMtn(hashtable, key);
            int index = IndexOfKey(key);
            if (index >= 0)
            {
                gcb2aOZuysQtJrZmGv5(entries, index);
            }
        }

        /// <summary>
        /// The key must be read before the entry is removed, because after removal that index holds
        /// the next entry.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveAt(int index)
        {
            if (index < Count)
            {
                GlV5eQZhLfymrrXYMtn(hashtable, ((DictionaryEntry)kkDQM4Zw15betONC0An(entries, index)).Key);
                gcb2aOZuysQtJrZmGv5(entries, index);
                return;
            }
            throw new ArgumentOutOfRangeException((string)HOXan0ZCtKJNmxoxLhP(52256));
        }

        /// <summary>
        /// All three enumerators wrap the same ArrayList, so enumeration follows list order, not
        /// lookup order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerator GetEnumerator2()
        {
            return new DGRuilsS3RZ0PQwTe6((ArrayList)entries);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        IDictionaryEnumerator IDictionary.GetEnumerator()
        {
            return new DGRuilsS3RZ0PQwTe6((ArrayList)entries);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        IEnumerator IEnumerable.GetEnumerator()
        {
            return new DGRuilsS3RZ0PQwTe6((ArrayList)entries);
        }

        /// <summary>
        /// This is a linear scan that returns the first index whose stored key Equals the argument,
        /// or -1. Equals is called on the stored key, not on the argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int IndexOfKey(object key)
        {
            for (int result = 0; result < aBAc63ZaXjRk14tp92d(entries); result++)
            {
                DictionaryEntry dictionaryEntry = (DictionaryEntry)kkDQM4Zw15betONC0An(entries, result);
                if (!dictionaryEntry.Key.Equals(key))
                {
                    continue;
                }
                return result;
            }
            return -1;
        }
    }
}
