/*
 * Nested helper types for code that reads and writes sections and items through the reader type
 * VD2J7KK1VlAXorFVHv and the writer type uO6feqUnFuaCeX56JC. zcDFBNVa660qiEi9Qk is an exception
 * that adds the line and column from an attached reader to its message and serialized data.
 * b3o82sI3xO4N4RHOHn sets up a reader according to a file-style value and supplies one-line static
 * wrappers that take object arguments, cast them and forward a single call. bpuDDIHpondn4suwmg
 * holds one item's type, name, value and comment. Every constructor shown calls InitializeRuntime
 * before anything else.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace UvctWdoJZUtpcVp33W
{
	internal sealed partial class jhWuqa56irHX3WgVSb
	{
		internal partial class q8MC0xJIrFnOLosks0 : Attribute
		{
			/// <summary>
			/// The constructor runs the shared initialization first and then hands the new instance
			/// to qAdgr0U2p7bSH3pNh1g.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public q8MC0xJIrFnOLosks0(ulong value)
			{
				InitializeRuntime();
				qAdgr0U2p7bSH3pNh1g(this);
			}

			/// <summary>
			/// Forwards to cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.lKc5mA4zcSGue; the other two
			/// classes here each have an identical copy.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void InitializeRuntime()
			{
				cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.lKc5mA4zcSGue();
			}
		}

		[Serializable]
		internal sealed partial class zcDFBNVa660qiEi9Qk : SystemException
		{
			/// <summary>
			/// Held as object and cast to VD2J7KK1VlAXorFVHv whenever line data is read, so any
			/// other type stored here makes those reads throw InvalidCastException. When it is
			/// null, LineNumber and LinePosition give 0 and Message falls back to the base message.
			/// </summary>
			private object reader;

			/// <summary>
			/// Starts empty. The parameterless constructor replaces it with the string looked up
			/// for 51662 and the single-message constructor replaces it with the message. The other
			/// two constructors leave it unchanged.
			/// </summary>
			private object text = "";

			/// <summary>
			/// Column of the attached reader, taken from T7gBG3jthQ, or 0 when there is no reader.
			/// </summary>
			public int LinePosition {
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					if (reader != null)
					{
						return GetReaderLinePosition(reader);
					}

					return 0;
				}
			}

			/// <summary>
			/// Line of the attached reader, taken from pc8BYDhNIP, or 0 when there is no reader.
			/// </summary>
			public int LineNumber {
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					if (reader != null)
					{
						return GetReaderLineNumber(reader);
					}

					return 0;
				}
			}

			public override string Message {
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					if (reader == null)
					{
						return base.Message;
					}

					object culture = GetInvariantCulture();
					object format = GetString(51596);
					object[] args = new object[3];
					args[0] = base.Message;
					args[1] = LineNumber;
					args[2] = LinePosition;

					return (string) FormatString(culture, format, args);
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public zcDFBNVa660qiEi9Qk()
			{
				InitializeRuntime();
				y0bgLkUIXiBvaBfexBM(this);
				// Runs after the helper call, so the looked-up text is the last value assigned to
				// text.
				text = GetString(51662);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public zcDFBNVa660qiEi9Qk(string message, Exception innerException)
			{
				InitializeRuntime();
				ldWnmSU6llMKd4VHiTS(this, message, innerException);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public zcDFBNVa660qiEi9Qk(string message)
			{
				InitializeRuntime();
				DNVMDjUU2TYVJtg8tlu(this, message);
				text = message;
			}

			/// <summary>
			/// Serialization constructor; it passes info and context on to Rh4Ra8UjHfCDe2Yf7Bj
			/// after initialization.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected zcDFBNVa660qiEi9Qk(SerializationInfo info, StreamingContext context)
			{
				InitializeRuntime();
				Rh4Ra8UjHfCDe2Yf7Bj(this, info, context);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void GetObjectData(SerializationInfo info, StreamingContext context)
			{
				// The base data is written first. The two line entries are added only when a
				// reader is attached, so data serialized without a reader contains neither name.
				base.GetObjectData(info, context);

				if (reader != null)
				{
					AddIntValue(info, GetString(51708), GetReaderLineNumber(reader));
					AddIntValue(info, GetString(51732), GetReaderLinePosition(reader));
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int GetReaderLinePosition(object reader)
			{
				return ((VD2J7KK1VlAXorFVHv) reader).T7gBG3jthQ();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int GetReaderLineNumber(object reader)
			{
				return ((VD2J7KK1VlAXorFVHv) reader).pc8BYDhNIP();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetInvariantCulture()
			{
				return CultureInfo.InvariantCulture;
			}

			/// <summary>
			/// Resolves a numeric id through kgbOBx7BanbFa22Hp9.ol99ukmDA; the ids used here mean
			/// something only to that lookup.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetString(int id)
			{
				return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(id);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object FormatString(object provider, object format, object args)
			{
				// args must be an object[] and format a string, or the casts throw. string.Format
				// throws FormatException if the format refers to an index past the supplied
				// arguments.
				return string.Format((IFormatProvider) provider, (string) format, (object[]) args);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void InitializeRuntime()
			{
				cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.lKc5mA4zcSGue();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void AddIntValue(object info, object name, int value)
			{
				((SerializationInfo) info).AddValue((string) name, value);
			}
		}

		internal sealed partial class b3o82sI3xO4N4RHOHn
		{
			/// <summary>
			/// Wraps the text reader and adjusts it by style. ColonStyle turns the comment option
			/// off and makes ':' the only assignment delimiter. ExtendedStyle turns the comment
			/// option off and the line option on. Any other value returns the reader with the
			/// settings from its own constructor.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			private VD2J7KK1VlAXorFVHv CreateReader(TextReader textReader, aZGtjWvBysqdxjFmnj fileType)
			{
				VD2J7KK1VlAXorFVHv reader = new VD2J7KK1VlAXorFVHv(textReader);

				switch (fileType)
				{
					case aZGtjWvBysqdxjFmnj.ColonStyle:
						SetReaderCommentOption(reader, false);
						SetReaderAssignDelimiters(reader, new char[] { ':' });
						break;
					case aZGtjWvBysqdxjFmnj.ExtendedStyle:
						SetReaderCommentOption(reader, false);
						SetReaderLineOption(reader, true);
						break;
				}

				return reader;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void InitializeRuntime()
			{
				cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.lKc5mA4zcSGue();
			}

			/// <summary>
			/// This and every static helper below casts its object arguments to a concrete type and
			/// makes one call, so a wrong argument type fails at run time with
			/// InvalidCastException. An ArrayList enumerator is invalidated if the list changes,
			/// and its next MoveNext then throws InvalidOperationException.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetListEnumerator(object list)
			{
				return ((ArrayList) list).GetEnumerator();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetCurrent(object enumerator)
			{
				// Reading Current before the first MoveNext, or after MoveNext has returned false,
				// throws InvalidOperationException on an ArrayList enumerator.
				return ((IEnumerator) enumerator).Current;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void WriteSection(object writer, object name)
			{
				((uO6feqUnFuaCeX56JC) writer).d7W3sFdwCe((string) name);
			}

			/// <summary>
			/// Returns false once the enumerator has passed the last element.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool MoveNext(object enumerator)
			{
				return ((IEnumerator) enumerator).MoveNext();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void Dispose(object disposable)
			{
				((IDisposable) disposable).Dispose();
			}

			/// <summary>
			/// Gets a section by position through gx33I0bUfd; the valid range is set by that
			/// collection, and GetSectionCount gives its size.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetSectionAt(object sections, int index)
			{
				return ((ovyTO1r16eq6cEA8DA) sections).gx33I0bUfd(index);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetSectionName(object section)
			{
				return ((sqdQKCkX48PiOv9LrC) section).Name;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetSectionComment(object section)
			{
				return ((sqdQKCkX48PiOv9LrC) section).gVy3m8KZtG();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void WriteSectionWithComment(object writer, object name, object comment)
			{
				((uO6feqUnFuaCeX56JC) writer).kwC3r31vIu((string) name, (string) comment);
			}

			/// <summary>
			/// Gets an item by position within a section; GetItemCount gives the number of items
			/// available.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetItemAt(object section, int index)
			{
				return ((sqdQKCkX48PiOv9LrC) section).zlK3PYueNv(index);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static Mtn8MjQA4Cn2NSv6XY GetItemType(object item)
			{
				return ((bpuDDIHpondn4suwmg) item).Type;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetItemName(object item)
			{
				return ((bpuDDIHpondn4suwmg) item).Name;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetItemValue(object item)
			{
				return ((bpuDDIHpondn4suwmg) item).Value;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetItemComment(object item)
			{
				return ((bpuDDIHpondn4suwmg) item).Comment;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void WriteKey(object writer, object name, object value, object comment)
			{
				((uO6feqUnFuaCeX56JC) writer).Per3Uu2ofq((string) name, (string) value, (string) comment);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int GetItemCount(object section)
			{
				return ((sqdQKCkX48PiOv9LrC) section).Fip3lZe4g2();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int GetSectionCount(object sections)
			{
				return ((ovyTO1r16eq6cEA8DA) sections).Count;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void WriteEmpty(object writer)
			{
				((uO6feqUnFuaCeX56JC) writer).SZi3Ql6kx8();
			}

			/// <summary>
			/// TextWriter.Close releases the writer and calls Dispose, so no write may follow it.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void CloseWriter(object writer)
			{
				((TextWriter) writer).Close();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void SetReaderOption(object reader, bool value)
			{
				((VD2J7KK1VlAXorFVHv) reader).Y9I30VPWLS(value);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static Mtn8MjQA4Cn2NSv6XY GetReaderType(object reader)
			{
				return ((VD2J7KK1VlAXorFVHv) reader).KvGBkOChoT();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetReaderValue(object reader)
			{
				return ((VD2J7KK1VlAXorFVHv) reader).QyHBMG1Y3L();
			}

			/// <summary>
			/// Returns the index of the new element, so the first add to an empty list returns 0.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int AddToList(object list, object item)
			{
				return ((ArrayList) list).Add(item);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void SetSectionText(object section, object text)
			{
				((sqdQKCkX48PiOv9LrC) section).SAG3X7breF((string) text);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetReaderName(object reader)
			{
				return ((VD2J7KK1VlAXorFVHv) reader).Name;
			}

			/// <summary>
			/// Finds, removes and adds sections through the section-list type; these three wrappers
			/// pass the name or section straight through.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object FindSection(object sections, object name)
			{
				return ((ovyTO1r16eq6cEA8DA) sections).wt93J26867((string) name);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void RemoveSection(object sections, object name)
			{
				((ovyTO1r16eq6cEA8DA) sections).TWE3CqZtxe((string) name);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void AddSection(object sections, object section)
			{
				((ovyTO1r16eq6cEA8DA) sections).G5k3jeK7WJ((sqdQKCkX48PiOv9LrC) section);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetReaderComment(object reader)
			{
				return ((VD2J7KK1VlAXorFVHv) reader).l4DBQmgHRy();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void SetKey(object section, object name, object value, object comment)
			{
				((sqdQKCkX48PiOv9LrC) section).J0Q3RpuFpd((string) name, (string) value, (string) comment);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool ReadNext(object reader)
			{
				return ((VD2J7KK1VlAXorFVHv) reader).KwQBo29WdI();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void MoveReaderToNextSection(object reader)
			{
				((VD2J7KK1VlAXorFVHv) reader).bP0BNrHUHt();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void SetReaderCommentOption(object reader, bool value)
			{
				((VD2J7KK1VlAXorFVHv) reader).kBP3dw9irQ(value);
			}

			/// <summary>
			/// The delimiters must be a char[]; CreateReader passes an array holding only ':'.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void SetReaderAssignDelimiters(object reader, object delimiters)
			{
				((VD2J7KK1VlAXorFVHv) reader).MUMBSX4Ts3((char[]) delimiters);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void SetReaderLineOption(object reader, bool value)
			{
				((VD2J7KK1VlAXorFVHv) reader).N3A3Bw1awB(value);
			}
		}

		[q8MC0xJIrFnOLosks0(9223372036854775908uL)]
		internal partial class bpuDDIHpondn4suwmg
		{
			/// <summary>
			/// Defaults for an item: the Empty type, empty name and value, and a null comment. The
			/// constructor overwrites all four.
			/// </summary>
			private Mtn8MjQA4Cn2NSv6XY type = Mtn8MjQA4Cn2NSv6XY.Empty;

			private object name = "";

			private object itemValue = "";

			/// <summary>
			/// Stays null unless given a value, and Comment then returns null.
			/// </summary>
			private object comment;

			public Mtn8MjQA4Cn2NSv6XY Type {
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return type;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					type = value;
				}
			}

			/// <summary>
			/// Stored as object and cast back to string; only strings are assigned, through this
			/// setter and the constructor, so the cast always succeeds.
			/// </summary>
			public string Value {
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return (string) itemValue;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					itemValue = value;
				}
			}

			/// <summary>
			/// Read-only; the name is fixed by the constructor.
			/// </summary>
			public string Name {
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return (string) name;
				}
			}

			public string Comment {
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return (string) comment;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					comment = value;
				}
			}

			/// <summary>
			/// The four assignments run after the helper calls, so the arguments, null included,
			/// replace the field defaults.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal bpuDDIHpondn4suwmg(string name, string value, Mtn8MjQA4Cn2NSv6XY type, string comment)
			{
				AqJCcRU5gIfpUgmqLLM();
				uqYn1dUza4nFVbdbG1b(this);
				this.name = name;
				itemValue = value;
				this.type = type;
				this.comment = comment;
			}
		}
	}
}
