/*
 * Static forwarders let callers that hold only object references reach builders, registries,
 * writers, node entries and text sinks by casting to the concrete type and delegating.
 * ParseException adds a position taken from a TextSink source to its message and serialized data,
 * but only when a source is present. NodeEntry is a mutable record of name, value, kind and
 * description whose name is fixed at construction. TextSink exposes the flags and position
 * counters of a reading state through accessors.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;

namespace DelimitedText
{
	internal sealed partial class Bridge
	{
		internal sealed partial class Forwarders
		{
			/// <summary>
			/// Each forwarder casts its first argument to the expected type and delegates to it. A
			/// wrong type throws InvalidCastException, while the string casts let null through.
			/// </summary>
			internal static object BuildResult(object c)
			{
				return ((IBuilder)c).gVy3m8KZtG();
			}

			internal static void SetAttribute(object c, object e, object f)
			{
				((CsvWriter)c).kwC3r31vIu((string)e, (string)f);
			}

			internal static object GetItem(object c, int e)
			{
				return ((IBuilder)c).zlK3PYueNv(e);
			}

			internal static NodeKind GetKind(object c)
			{
				return ((NodeEntry)c).GetKind();
			}

			internal static object GetEntryName(object c)
			{
				return ((NodeEntry)c).Name;
			}

			internal static object GetValue(object c)
			{
				return ((NodeEntry)c).GetValue();
			}

			internal static object GetDescription(object c)
			{
				return ((NodeEntry)c).GetDescription();
			}

			internal static void AddAttribute(object c, object e, object f, object o)
			{
				((CsvWriter)c).Per3Uu2ofq((string)e, (string)f, (string)o);
			}

			internal static int CountItems(object c)
			{
				return ((IBuilder)c).Fip3lZe4g2();
			}

			internal static int GetRegistryCount(object c)
			{
				return ((IRegistry)c).Count;
			}

			internal static void Flush2(object c)
			{
				((CsvWriter)c).SZi3Ql6kx8();
			}

			internal static void CloseWriter(object c)
			{
				((TextWriter)c).Close();
			}

			internal static void SetEnabled(object c, bool e)
			{
				((TextSink)c).SetAutoFlush(e);
			}

			internal static NodeKind GetNodeKind(object c)
			{
				return ((TextSink)c).GetKind();
			}

			internal static object GetOptionalText(object c)
			{
				return ((TextSink)c).GetAlias();
			}

			/// <summary>
			/// Returns the result of ArrayList.Add, which is the index at which the item was
			/// placed.
			/// </summary>
			internal static int AddItem(object c, object e)
			{
				return ((ArrayList)c).Add(e);
			}

			internal static void AddName(object c, object e)
			{
				((IBuilder)c).SAG3X7breF((string)e);
			}

			internal static object GetSessionName(object c)
			{
				return ((TextSink)c).Name;
			}

			internal static object LookupItem(object c, object e)
			{
				return ((IRegistry)c).wt93J26867((string)e);
			}

			internal static void RegisterName(object c, object e)
			{
				((IRegistry)c).TWE3CqZtxe((string)e);
			}

			internal static void RegisterBuilder(object c, object e)
			{
				((IRegistry)c).G5k3jeK7WJ((IBuilder)e);
			}

			internal static object GetLabel(object c)
			{
				return ((TextSink)c).GetTag();
			}

			internal static void AddEntry(object c, object e, object f, object o)
			{
				((IBuilder)c).J0Q3RpuFpd((string)e, (string)f, (string)o);
			}

			internal static bool IsReady(object c)
			{
				return ((TextSink)c).KwQBo29WdI();
			}

			internal static void Reset(object c)
			{
				((TextSink)c).bP0BNrHUHt();
			}

			internal static void SetHidden(object c, bool e)
			{
				((TextSink)c).SetHidden(e);
			}

			internal static void WriteChars(object c, object e)
			{
				((TextSink)c).MUMBSX4Ts3((char[])e);
			}

			internal static void SetLocked(object c, bool e)
			{
				((TextSink)c).SetLocked(e);
			}
		}

		[Serializable]
		internal sealed class ParseException : SystemException
		{
#pragma warning disable 414
			private object source;
			private object customMessage;
#pragma warning restore 414

			public override string Message
			{
				get
				{
					// Without a source the base message is returned unchanged. Otherwise a format
					// string from the string table receives the base message, then the GetLine
					// result, then the GetColumn result.
					if (source == null)
						return base.Message;
					else
						return string.Format(CultureInfo.InvariantCulture, Resources.StringTable.ol99ukmDA(99076),
							base.Message, GetLine(), GetColumn());
				}
			}

			/// <summary>
			/// Only this constructor gives customMessage a string-table value; the base exception
			/// keeps its default message.
			/// </summary>
			public ParseException()
			{
				customMessage = Resources.StringTable.ol99ukmDA(99142);
			}

			public ParseException(string c, Exception e)
				: base(c, e)
			{
				customMessage = String.Empty;
			}

			public ParseException(string c)
				: base(c)
			{
				customMessage = String.Empty;
				customMessage = c;
			}

			protected ParseException(SerializationInfo c, StreamingContext e)
				: base(c, e)
			{
				customMessage = String.Empty;
			}

			// Overridden method of the GetObjectData method.

			public override void GetObjectData(SerializationInfo c, StreamingContext e)
			{
				// Base data is written first. The two position values are added only when a source
				// exists, so an exception without a source carries nothing beyond the base
				// serialized data.
				base.GetObjectData(c, e);
				if (source != null)
				{
					c.AddValue(Resources.StringTable.ol99ukmDA(99188), GetLine());
					c.AddValue(Resources.StringTable.ol99ukmDA(99212), GetColumn());
				}
			}
			/// <summary>
			/// Returns 0 when there is no source; otherwise returns the sink's counter as read
			/// through TextSink.GetLine.
			/// </summary>
			public int GetColumn()
			{
				if (source != null)
					return ((TextSink)source).GetLine();
				else
					return 0;
			}
			/// <summary>
			/// Returns 0 without a source; otherwise returns the value of TextSink.GetColumn.
			/// </summary>
			public int GetLine()
			{
				if (source != null)
					return ((TextSink)source).GetColumn();
				else
					return 0;
			}
		}

		[MarkerAttribute(9223372036854775908)]
		internal class NodeEntry
		{
			private NodeKind kind;
			private object name;
			private object value;
			private object description;

			/// <summary>
			/// Arguments map in order to name, value, kind and description. Name has no setter, so
			/// an entry keeps the name it was constructed with while the other three can change
			/// later.
			/// </summary>
			protected internal NodeEntry(string c, string e, NodeKind f, string o)
			{
				name = c;
				value = e;
				kind = f;
				description = o;
			}

			public string Name
			{
				get { return (string)name; }
			}

			public string GetValue()
			{
				return (string)value;
			}

			public void SetValue(string c)
			{
				value = c;
			}

			public NodeKind GetKind()
			{
				return kind;
			}
			public void SetKind(NodeKind c)
			{
				kind = c;
			}

			public string GetDescription()
			{
				return (string)description;
			}
			public void SetDescription(string e)
			{
				description = e;
			}
		}

		internal class MarkerAttribute : Attribute
		{
			/// <summary>
			/// The ulong argument is accepted and discarded, so the attribute itself stores no
			/// data.
			/// </summary>
			public MarkerAttribute(ulong value)
			{
			}
		}

		internal partial class TextSink : IDisposable
		{
			private int column;
			private int line;
			private NodeKind kind;
			private object buffer;
			private bool autoFlush;
			private object label;
			private object tag;
			private object alias;
			private ReadState state;
			private bool hasAlias;
			private bool isEnabled;
			private bool isLocked;
			private bool isHidden;
			private object extra;
			private object extraTag;

			/// <summary>
			/// Name and GetTag call ToString on the stored objects. Label and tag must therefore be
			/// set before these members are read, or a NullReferenceException follows.
			/// </summary>
			public string Name
			{
				get { return label.ToString(); }
			}

			public string GetTag()
			{
				return tag.ToString();
			}

			public NodeKind GetKind()
			{
				return kind;
			}

			public string GetAlias()
			{
				// The hasAlias flag alone decides the result: when it is false, null is returned
				// whatever alias holds. Callers such as GetOptionalText must handle that null.
				if (hasAlias)
				{
					return alias.ToString();
				}
				else
				{
					return null;
				}
			}

			public int GetLine()
			{
				return line;
			}

			public int GetColumn()
			{
				return column;
			}

			public bool IsAutoFlush()
			{
				return autoFlush;
			}

			public void SetAutoFlush(bool c)
			{
				autoFlush = c;
			}

			public ReadState GetState()
			{
				return state;
			}

			public bool IsLocked()
			{
				return isLocked;
			}

			public void SetLocked(bool c)
			{
				isLocked = c;
			}

			public bool IsHidden()
			{
				return isHidden;
			}

			public void SetHidden(bool c)
			{
				isHidden = c;
			}
		}
	}
}
