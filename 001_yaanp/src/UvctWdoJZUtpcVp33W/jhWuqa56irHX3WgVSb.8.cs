/*
 * Parses INI-style text one node at a time: comment lines, bracketed sections and key/value lines.
 * Read sets the state and calls ReadNode, which looks at the first character of the line and hands
 * off to the section, key/value or comment reader. Each node's text goes into three StringBuilders
 * that ResetNode clears before every node, so their contents last only until the next Read.
 * MoveToNextSection and MoveToNextKeyValue call Read repeatedly until the node type they want
 * appears.
 */
using System;
using System.IO;
using System.Text;

namespace UvctWdoJZUtpcVp33W {
	internal sealed partial class jhWuqa56irHX3WgVSb {
		internal partial class VD2J7KK1VlAXorFVHv : IDisposable {
			/// <summary>
			/// StreamReader(string) treats the argument as a file path and opens that file, so this
			/// reader owns the stream it creates.
			/// </summary>
			public VD2J7KK1VlAXorFVHv(string text) {
				this.If4382CSb3 = 1;
				this.z7F343jntS = 1;
				this.NHB3DQyBSm = jhWuqa56irHX3WgVSb.Mtn8MjQA4Cn2NSv6XY.None;
				this.xCh3usJty5 = new StringBuilder();
				this.mwm3xbc7aS = new StringBuilder();
				this.AAf3h3qiiS = new StringBuilder();
				this.Jmu3f5BdfP = jhWuqa56irHX3WgVSb.H4NAOtq8CBmgmSPZFi.Initial;
				this.qWT3wMgGXn = true;
				this.KlQ3ZVwkv3 = new char[] { ';' };
				this.PaS35fP31g = new char[] { '=' };
				this.jaA3Ag6wZg = new StreamReader(text);
			}

			/// <summary>
			/// The given reader is closed by Close or Dispose.
			/// </summary>
			public VD2J7KK1VlAXorFVHv(TextReader reader) {
				this.If4382CSb3 = 1;
				this.z7F343jntS = 1;
				this.NHB3DQyBSm = jhWuqa56irHX3WgVSb.Mtn8MjQA4Cn2NSv6XY.None;
				this.xCh3usJty5 = new StringBuilder();
				this.mwm3xbc7aS = new StringBuilder();
				this.AAf3h3qiiS = new StringBuilder();
				this.Jmu3f5BdfP = jhWuqa56irHX3WgVSb.H4NAOtq8CBmgmSPZFi.Initial;
				this.qWT3wMgGXn = true;
				this.KlQ3ZVwkv3 = new char[] { ';' };
				this.PaS35fP31g = new char[] { '=' };
				this.jaA3Ag6wZg = reader;
			}

			public bool Read()
			{
				this.Jmu3f5BdfP = jhWuqa56irHX3WgVSb.H4NAOtq8CBmgmSPZFi.Interactive;
				return this.ReadNode();
			}

			public bool MoveToNextSection()
			{
				bool result;
				do {
					// Repeats until Read returns false or the current node is a section; the
					// section node stays current.
					result = this.Read();
				} while (result && this.NHB3DQyBSm != jhWuqa56irHX3WgVSb.Mtn8MjQA4Cn2NSv6XY.Section);
				return result;
			}

			public bool MoveToNextKeyValue()
			{
				bool result;
				do {
					result = this.Read();
					// Stops at the next section without moving past it, so a caller can loop over
					// one section's entries at a time.
					if (this.NHB3DQyBSm == jhWuqa56irHX3WgVSb.Mtn8MjQA4Cn2NSv6XY.Section) {
						return false;
					}
					// Whitespace, newline and comment nodes have type None and do not stop the
					// loop.
					if (this.NHB3DQyBSm == jhWuqa56irHX3WgVSb.Mtn8MjQA4Cn2NSv6XY.KeyValue) {
						return result;
					}
				} while (result);
				return result;
			}

			public void Close()
			{
				this.ResetNode();
				this.Jmu3f5BdfP = jhWuqa56irHX3WgVSb.H4NAOtq8CBmgmSPZFi.Closed;
				if (this.jaA3Ag6wZg != null) {
					((TextReader)this.jaA3Ag6wZg).Close();
				}
			}

			public void Dispose()
			{
				this.Dispose(true);
			}

			public char[] GetQuoteCharacters()
			{
				return new char [0];
			}

			public void SetQuoteCharacters(char[] newQuoteCharacters)
			{
			}

			public char[] GetDelimiters()
			{
				// Returns a copy, so changes to the result leave the reader's delimiters
				// unchanged.
				char[] delimiters = (char[])this.PaS35fP31g;
				char[] array = new char [delimiters.Length];
				Array.Copy(delimiters, 0, array, 0, delimiters.Length);
				return array;
			}

			public void SetDelimiters(char[] newDelimiters)
			{
				// An empty array is rejected; a null array fails at .Length instead.
				if (newDelimiters.Length < 1) {
					throw new ArgumentException(Ww8KyPjdLT2psI0QBhB9(99240));
				}
				// Keeps the caller's array itself, so later edits to it change the delimiters used
				// here.
				this.PaS35fP31g = newDelimiters;
			}

			protected virtual void Dispose(bool disposing) {
				// A second Dispose does nothing.
				if (this.jKy3nHkWLn) {
					return;
				}
				((TextReader)this.jaA3Ag6wZg).Close();
				this.jKy3nHkWLn = true;
				if (disposing) {
					GC.SuppressFinalize(this);
				}
			}

			private void ResetNode() {
				((StringBuilder)this.xCh3usJty5).Clear();
				((StringBuilder)this.mwm3xbc7aS).Clear();
				((StringBuilder)this.AAf3h3qiiS).Clear();
				this.NHB3DQyBSm = jhWuqa56irHX3WgVSb.Mtn8MjQA4Cn2NSv6XY.None;
				this.pAa36ca5Qw = false;
			}

			private bool ReadNode() {
				int ch = this.DWXBjc21Kk();
				// The character is obtained before ResetNode clears the previous node's text.
				this.ResetNode();
				if (this.uLLBCTaALo(ch)) {
					this.NHB3DQyBSm = jhWuqa56irHX3WgVSb.Mtn8MjQA4Cn2NSv6XY.None;
					this.wS2Bamnl0T();
					this.ReadComment();
					return true;
				}
				switch (ch) {
				case -1:
					this.Jmu3f5BdfP = jhWuqa56irHX3WgVSb.H4NAOtq8CBmgmSPZFi.EndOfFile;
					return false;
				case '\t':
				case '\r':
				case ' ':
					// Leading whitespace is skipped by recursing, so the recursive call's node
					// becomes the current one.
					this.rV5BJyxZTF();
					this.ReadNode();
					return true;
				case '\n':
					this.wS2Bamnl0T();
					return true;
				case '[':
					this.yjfBcyYlEw();
					return true;
				default:
					this.ReadKeyValue();
					return true;
				}
			}

			private void ReadComment() {
				int c;
				this.rV5BJyxZTF();
				this.pAa36ca5Qw = true;
				do {
					c = this.wS2Bamnl0T();
					((StringBuilder)this.AAf3h3qiiS).Append((char)c);
				} while (!this.o8dBHuo8GZ(c));
				// Leading and trailing whitespace is removed from the collected comment text.
				this.TrimBuilder((StringBuilder)this.AAf3h3qiiS);
			}

			private void TrimBuilder(StringBuilder builder)
			{
				string text = builder.ToString();
				builder.Remove(0, builder.Length);
				builder.Append(text.Trim());
			}

			private void ReadKeyValue()
			{
				this.NHB3DQyBSm = jhWuqa56irHX3WgVSb.Mtn8MjQA4Cn2NSv6XY.KeyValue;
				int num = this.DWXBjc21Kk();
				// Collects key characters until HD7BvWAqLI accepts one; reaching a line end first
				// throws, and the message uses the first delimiter.
				while (!this.HD7BvWAqLI(num)) {
					if (this.o8dBHuo8GZ(num)) {
						throw new jhWuqa56irHX3WgVSb.zcDFBNVa660qiEi9Qk(this, string.Format(Ww8KyPjdLT2psI0QBhB9(99312), ((char[])this.PaS35fP31g)[0]));
					}
					((StringBuilder)this.xCh3usJty5).Append((char)this.wS2Bamnl0T());
					num = this.DWXBjc21Kk();
				}
				this.wS2Bamnl0T();
				this.jnoBtlCDS6();
				this.r3rBeqwref();
				// Only the key builder is trimmed here.
				this.TrimBuilder((StringBuilder)this.xCh3usJty5);
			}
		}
	}
}
