/*
 * Keeps key/value pairs in insertion order by pairing a key lookup table with a parallel list of
 * DictionaryEntry items, and writes delimited lines through a text writer. Every dictionary change
 * updates both stores so that key lookups and positional access agree. Reads by key go to the
 * table, while reads by position and enumeration go to the list. The writer checks its state
 * before each write, moves from None to Open on the first one, and sends every line through one
 * path that adds the indent and line terminator. Dispose closes the text writer and then its
 * stream.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace DelimitedText
{
	internal sealed partial class Bridge
	{
		internal sealed partial class OrderedDictionary : IDictionary, ICollection, IEnumerable
		{
			/// <summary>
			/// Held as object and cast to IDictionary at each use; it answers key lookups and must
			/// hold the same pairs as entries.
			/// </summary>
			private object lookup;

			/// <summary>
			/// Cast to an ArrayList of DictionaryEntry at each use; its order is the order of
			/// positions and enumeration, and Count is taken from it.
			/// </summary>
			private object entries;

			public int Count
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return ((ArrayList)entries).Count;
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
			/// Reads by position from entries, so index 0 is the first pair in order; an
			/// out-of-range index is left to ArrayList to reject.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public object GetValueAt(int index)
			{
				return ((DictionaryEntry)((ArrayList)entries)[index]).Value;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public void SetEntryAt(int index, object value)
			{
				// Only existing positions 0..Count-1 may be overwritten; the key at that position
				// is kept and only its value changes, in both stores.
				if (index < 0 || index >= Count)
				{
					throw new ArgumentOutOfRangeException((string)nI0xL6jJqwbS9DIs2JNA(99730));
				}
				DictionaryEntry entry = (DictionaryEntry)((ArrayList)entries)[index];
				object key = entry.Key;
				((ArrayList)entries)[index] = new DictionaryEntry(key, value);
				((IDictionary)lookup)[key] = value;
			}

			public object this[object key]
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return ((IDictionary)lookup)[key];
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					// An existing key is updated in place in both stores and keeps its position,
					// which Bcx2ghAJ9B supplies as the index into entries.
					if (((IDictionary)lookup).Contains(key))
					{
						((IDictionary)lookup)[key] = value;
						((ArrayList)entries)[Bcx2ghAJ9B(key)] = new DictionaryEntry(key, value);
						return;
					}
					// A new key goes through Add, so it is appended after all existing entries.
					Add(key, value);
				}
			}

			public ICollection Keys
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					// Builds a new list on each call, a snapshot in entry order; later changes to
					// the dictionary do not appear in it.
					ArrayList arrayList = new ArrayList();
					for (int i = 0; i < ((ArrayList)entries).Count; i++)
					{
						((ArrayList)arrayList).Add(((DictionaryEntry)((ArrayList)entries)[i]).Key);
					}
					return arrayList;
				}
			}

			public ICollection Values
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					ArrayList arrayList = new ArrayList();
					for (int i = 0; i < ((ArrayList)entries).Count; i++)
					{
						((ArrayList)arrayList).Add(((DictionaryEntry)((ArrayList)entries)[i]).Value);
					}
					return arrayList;
				}
			}

			public object SyncRoot
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					// The dictionary itself serves as the lock object, though IsSynchronized
					// reports false and no member here takes a lock.
					return this;
				}
			}

			/// <summary>
			/// Adds to lookup before entries, so a key that lookup rejects throws before the list
			/// changes, and the two stores stay in step.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void Add(object key, object value)
			{
				((IDictionary)lookup).Add(key, value);
				((ArrayList)entries).Add(new DictionaryEntry(key, value));
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void Clear()
			{
				((IDictionary)lookup).Clear();
				((ArrayList)entries).Clear();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public bool Contains(object key)
			{
				return ((IDictionary)lookup).Contains(key);
			}

			/// <summary>
			/// Copies whole DictionaryEntry items in entry order, not bare keys or values.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void CopyTo(Array array, int index)
			{
				((ArrayList)entries).CopyTo(array, index);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void CopyEntriesTo(DictionaryEntry[] array, int index)
			{
				((ArrayList)entries).CopyTo(array, index);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void InsertAt(int index, object key, object value)
			{
				// Unlike SetEntryAt, index may equal Count: with 3 entries, index 3 appends at the
				// end and index 0 puts the pair first.
				if (index < 0 || index > Count)
				{
					throw new ArgumentOutOfRangeException((string)nI0xL6jJqwbS9DIs2JNA(99730));
				}
				((IDictionary)lookup).Add(key, value);
				((ArrayList)entries).Insert(index, new DictionaryEntry(key, value));
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void Remove(object key)
			{
				((IDictionary)lookup).Remove(key);
				// A negative position means no list entry is removed, so removing an absent key
				// leaves entries unchanged.
				int index = Bcx2ghAJ9B(key);
				if (index >= 0)
				{
					((ArrayList)entries).RemoveAt(index);
				}
			}

			/// <summary>
			/// The key is read from entries before that entry is removed, so lookup can drop the
			/// same key.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void RemoveAt(int index)
			{
				if (index >= Count)
				{
					throw new ArgumentOutOfRangeException((string)nI0xL6jJqwbS9DIs2JNA(99730));
				}
				((IDictionary)lookup).Remove(((DictionaryEntry)((ArrayList)entries)[index]).Key);
				((ArrayList)entries).RemoveAt(index);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public IEnumerator GetEnumerator()
			{
				// Enumeration walks entries, so pairs come out in list order, including positions
				// set by InsertAt; the two explicit interface versions do the same.
				return new EntryEnumerator((ArrayList)entries);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			IDictionaryEnumerator IDictionary.GetEnumerator()
			{
				return new EntryEnumerator((ArrayList)entries);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			IEnumerator IEnumerable.GetEnumerator()
			{
				return new EntryEnumerator((ArrayList)entries);
			}
		}

		internal partial class CsvWriter : IDisposable
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void BeginRecord()
			{
				ThrowIfClosed();
				// The first write of any kind moves the writer from None to Open; a Closed writer
				// has already thrown in ThrowIfClosed.
				if (Cbc2wqIERV == WriterState.None)
				{
					Cbc2wqIERV = WriterState.Open;
				}
				// An empty string passed to WriteLine emits only the indent and the line
				// terminator.
				WriteLine("");
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void WriteField(string value)
			{
				ThrowIfClosed();
				if (Cbc2wqIERV == WriterState.None)
				{
					Cbc2wqIERV = WriterState.Open;
				}
				// A null field gives an empty line; otherwise the separator, looked-up string
				// 10398 and the value are joined into one line.
				if (value != null)
				{
					WriteLine(string.Concat(separator, LookupString(10398), value));
				}
				else
				{
					WriteLine("");
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void Dispose()
			{
				Dispose(true);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			protected virtual void Dispose(bool disposing)
			{
				// Fcs2RTiloR records that closing has been done, so later Dispose calls return
				// without closing the writer and stream again.
				if (Fcs2RTiloR)
				{
					return;
				}
				((TextWriter)writer).Close();
				((Stream)baseStream).Close();
				Fcs2RTiloR = true;
				// Finalization is suppressed only when disposing is true, which is the path taken
				// by the public Dispose().
				if (disposing)
				{
					GC.SuppressFinalize(this);
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private string FormatField(string value)
			{
				string result;
				// With useQuotes the value is wrapped in double quotes before StripCharacters
				// runs, so the removal also sees the added quotes.
				if (useQuotes)
				{
					result = StripCharacters("\"" + value + "\"");
				}
				else
				{
					result = StripCharacters(value);
				}
				return result;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private void ValidateState()
			{
				ThrowIfClosed();
				// Only Complete lets the caller continue; None and Open throw one message, and
				// Closed throws the same message as ThrowIfClosed.
				switch (Cbc2wqIERV)
				{
					case WriterState.None:
					case WriterState.Open:
						throw new InvalidOperationException((string)LookupString(99624));
					case WriterState.Closed:
						throw new InvalidOperationException((string)LookupString(99686));
					case WriterState.Complete:
						return;
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private void ThrowIfClosed()
			{
				if (Cbc2wqIERV == WriterState.Closed)
				{
					throw new InvalidOperationException((string)LookupString(99686));
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private string BuildLine(string value)
			{
				// Null maps to an empty string; otherwise the result is string 10398, the
				// separator, string 10398 again, then the value.
				if (value == null)
				{
					return "";
				}
				object[] parts = new object[4];
				parts[0] = LookupString(10398);
				parts[1] = separator;
				parts[2] = LookupString(10398);
				parts[3] = value;
				return string.Concat(parts);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private void WriteIndented(string value)
			{
				((TextWriter)writer).Write(currentIndent.ToString() + value);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private void WriteLine(string value)
			{
				// Every line passes through here, so each gets currentIndent in front and
				// lineTerminator at the end.
				WriteIndented(value + (string)lineTerminator);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private string StripCharacters(string value)
			{
				// Removes every occurrence of looked-up string 9974; the rest of the value is left
				// as it is.
				return value.Replace((string)LookupString(9974), "");
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object LookupString(int id)
			{
				// Strings are fetched by numeric id from Resources.StringTable.ol99ukmDA, not
				// written inline.
				return Resources.StringTable.ol99ukmDA(id);
			}

			/// <summary>
			/// The static helpers from here on take object arguments and cast them to the library
			/// type before making one call.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int GetBuilderLength(object builder)
			{
				return ((StringBuilder)builder).Length;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object RemoveFromBuilder(object builder, int startIndex, int length)
			{
				return ((StringBuilder)builder).Remove(startIndex, length);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object AppendChar(object builder, char value)
			{
				return ((StringBuilder)builder).Append(value);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool ReturnsTrue()
			{
				return true;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool ReturnsFalse()
			{
				return false;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void ResetTrace()
			{
				Diagnostics.Tracer.C0akbd1zJPLBN();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetBaseStream(object streamWriter)
			{
				// The cast fails for any TextWriter that is not a StreamWriter.
				return ((StreamWriter)streamWriter).BaseStream;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void CloseWriter(object textWriter)
			{
				((TextWriter)textWriter).Close();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void FlushWriter(object textWriter)
			{
				((TextWriter)textWriter).Flush();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object ConcatThree(object first, object second, object third)
			{
				return string.Concat((string)first, (string)second, (string)third);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object ConcatFour(object first, object second, object third, object fourth)
			{
				return string.Concat((string)first, (string)second, (string)third, (string)fourth);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object ConcatArray(object values)
			{
				return string.Concat((object[])values);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object ConcatObjects(object first, object second, object third)
			{
				// Unlike ConcatThree, this takes arbitrary objects; string.Concat treats null
				// arguments as empty.
				return string.Concat(first, second, third);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void DisposeInstance(object instance, bool disposing)
			{
				((CsvWriter)instance).Dispose(disposing);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void CloseStream(object stream)
			{
				((Stream)stream).Close();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void SuppressFinalizer(object instance)
			{
				GC.SuppressFinalize(instance);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object ConcatStrings(object first, object second)
			{
				return (string)first + (string)second;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void WriteText(object textWriter, object text)
			{
				((TextWriter)textWriter).Write((string)text);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object ReplaceText(object text, object oldValue, object newValue)
			{
				return ((string)text).Replace((string)oldValue, (string)newValue);
			}
		}
	}
}
