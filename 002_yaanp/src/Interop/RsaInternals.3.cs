/*
 * Stores INI-style configuration as named sections of keyed entries, and writes INI text to a
 * TextWriter. A ConfigSection keeps its entries in an EntryTable: values are updated in place or
 * added, and comments and blank lines get generated keys from a per-section counter.
 * ConfigSectionCollection wraps a second EntryTable of sections keyed by name and passes its
 * ICollection members straight to that table. IniWriter builds section headers and key/value lines
 * from its prefix, delimiter, quoting and indentation settings, and records in State what it last
 * did.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace Interop
{
	internal sealed partial class RsaInternals
	{
		internal sealed partial class ConfigSection
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void SetValue(string key, string value)
			{
				// An existing key reuses the stored entry and passes it the new value and
				// TDV3bhAfi7, rather than adding a second entry under the same key; a new key gets
				// a Value entry with a null comment.
				bpuDDIHpondn4suwmg entry;
				if (y6G3NV6pfd(key))
				{
					entry = (bpuDDIHpondn4suwmg)((EntryTable)V873cpdDBx)[key];
					entry.sL8Bu01fDm(value);
					entry.CMjB6vQYn0((string)TDV3bhAfi7);
				}
				else
				{
					entry = new bpuDDIHpondn4suwmg(key, value, EntryKind.Value, null);
					((EntryTable)V873cpdDBx).Add(key, entry);
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void AddComment(string text)
			{
				// Each comment key joins a looked-up string with the counter FWk3aRBHP5, which
				// goes up after the add, so successive comments in one section get keys ending in
				// 0, then 1, and so on.
				string key = string.Concat(Encoding2.Boxer.ol99ukmDA(52012), FWk3aRBHP5);
				bpuDDIHpondn4suwmg entry = new bpuDDIHpondn4suwmg(key, null, EntryKind.Comment, text);
				((EntryTable)V873cpdDBx).Add(key, entry);
				FWk3aRBHP5++;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void AddBlankLine()
			{
				// A blank line is stored as a comment entry whose text is null.
				AddComment(null);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void Remove(string key)
			{
				// The key is removed only when y6G3NV6pfd reports it present, so an unknown key is
				// ignored.
				if (y6G3NV6pfd(key))
				{
					((EntryTable)V873cpdDBx).Remove(key);
				}
			}
		}

		internal partial class ConfigSectionCollection : ICollection, IEnumerable
		{
			/// <summary>
			/// Sections are keyed by their Name, but the int indexer reads them by position through
			/// ValueAt.
			/// </summary>
			private EntryTable sections;

			public ConfigSection this[int index]
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return (ConfigSection)sections.ValueAt(index);
				}
			}

			public ConfigSection this[string name]
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return (ConfigSection)sections[name];
				}
			}

			public int Count
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return sections.Count;
				}
			}

			public object SyncRoot
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return sections.SyncRoot;
				}
			}

			public bool IsSynchronized
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return sections.IsSynchronized;
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void Add(ConfigSection section)
			{
				// A section the table already reports containing causes an ArgumentException;
				// otherwise the section is stored under its Name.
				if (sections.Contains(section))
				{
					throw new ArgumentException((string)Encoding2.Boxer.ol99ukmDA(52032));
				}
				sections.Add(section.Name, section);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void Remove(string name)
			{
				sections.Remove(name);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void CopyTo(Array array, int index)
			{
				sections.CopyTo(array, index);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void CopyTo(ConfigSection[] array, int index)
			{
				((ICollection)sections).CopyTo(array, index);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public IEnumerator GetEnumerator()
			{
				// Enumeration comes from the table's GetEnumerator2 rather than its standard
				// enumerator.
				return (IEnumerator)sections.GetEnumerator2();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public ConfigSectionCollection()
			{
				Bootstrap.Flusher.lKc5mA4zcSGue();
				sections = new EntryTable();
				zNxiRWj21AnIFb0lOaM(this);
			}
		}

		internal partial class IniWriter : IDisposable
		{
			/// <summary>
			/// The indentation level; the indent builder is rebuilt to hold the same number of
			/// spaces whenever it is set.
			/// </summary>
			private int indentation;

			private bool quoteValues;

			/// <summary>
			/// Set to Section by WriteSection and to Closed by Close; the WriteValue overloads
			/// leave it unchanged.
			/// </summary>
			private WriterState state;

			private char linePrefix;

			private char assignDelimiter;

			private object writer;

			private object lineSuffix;

			private object indent;

			private object baseStream;

			private bool disposed;

			public int Indentation
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return indentation;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					// A negative value is rejected before any field changes; otherwise the builder
					// is reset over its current length and one space is appended per level, so 3
					// gives three spaces.
					if (value < 0)
					{
						throw new ArgumentException((string)Jadw2hZofEdBwCT5itB(52086));
					}
					indentation = value;
					mfxN4VZ9VaUijVXKQSM(indent, 0, yRLKvQZlrYBVtPU8Mih(indent));
					for (int i = 0; i < value; i++)
					{
						eOMsXmZDiRowkdJIVDJ(indent, ' ');
					}
				}
			}

			public bool QuoteValues
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return quoteValues;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					quoteValues = value;
				}
			}

			public WriterState State
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return state;
				}
			}

			public char LinePrefix
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return linePrefix;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					linePrefix = value;
				}
			}

			public char AssignDelimiter
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return assignDelimiter;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					assignDelimiter = value;
				}
			}

			public Stream BaseStream
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return (Stream)baseStream;
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public IniWriter(TextWriter writer)
			{
				ktZyh7ZVJ51TqRDrDaD();
				// By default comments start with ';' and keys are joined to values with '='.
				linePrefix = ';';
				assignDelimiter = '=';
				lineSuffix = Jadw2hZofEdBwCT5itB(5882);
				indent = new StringBuilder();
				O95OFBZ1qJSjLOY0TTC(this);
				this.writer = writer;
				// BaseStream is set only when the writer is a StreamWriter; for any other
				// TextWriter it stays null.
				StreamWriter streamWriter = writer as StreamWriter;
				if (streamWriter != null)
				{
					baseStream = UdV6NeZp99ViZPICqef(streamWriter);
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void Close()
			{
				emZ4FJZnM7H8EmDA5mE(writer);
				// After Close, the section writers fail at ThrowIfClosed.
				state = WriterState.Closed;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void Flush()
			{
				JtFQ0RZkWwv1dmKgZUW(writer);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override string ToString()
			{
				return writer.ToString();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void WriteSection(string section)
			{
				// The closed check runs before State changes, so a closed writer keeps State as
				// Closed.
				ThrowIfClosed();
				state = WriterState.Section;
				u9V2iIvyeY((string)dOZi7cZSamAAu3xJOpG(Jadw2hZofEdBwCT5itB(52144), section, Jadw2hZofEdBwCT5itB(44220)));
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void WriteSection(string section, string comment)
			{
				ThrowIfClosed();
				state = WriterState.Section;
				// The comment is formatted by FormatLine and appended after the closing part of
				// the header.
				u9V2iIvyeY((string)jROg56ZiiNjB4mIuSl8(Jadw2hZofEdBwCT5itB(52144), section, Jadw2hZofEdBwCT5itB(44220), FormatLine(comment)));
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void WriteValue(string key, string value)
			{
				// Values use ValidateState rather than ThrowIfClosed, which lets it apply checks
				// based on State.
				ValidateState();
				// The line is key, a looked-up string, the delimiter character, the same string,
				// then the value after FormatValue, all joined into one string.
				u9V2iIvyeY((string)NoOlRHZK0FQPub2ctlf(new object[]
				{
					key,
					Jadw2hZofEdBwCT5itB(9008),
					assignDelimiter,
					Jadw2hZofEdBwCT5itB(9008),
					FormatValue(value)
				}));
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void WriteValue(string key, string value, string comment)
			{
				ValidateState();
				// Same as the two-argument form, with the comment passed through FormatLine and
				// added after the value.
				u9V2iIvyeY((string)NoOlRHZK0FQPub2ctlf(new object[]
				{
					key,
					Jadw2hZofEdBwCT5itB(9008),
					assignDelimiter,
					Jadw2hZofEdBwCT5itB(9008),
					FormatValue(value),
					FormatLine(comment)
				}));
			}
		}
	}
}
