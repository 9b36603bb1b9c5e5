/*
 * Parses bracketed section headers, quoted or unquoted values, comments and backslash line
 * continuations from a TextReader one character at a time, and stores keyed values in sections.
 * The reader's helpers peek before they consume, so a terminating newline or comment character is
 * left for the caller unless a step reads it. ReadChar is the only path that advances the stream
 * and updates the line and column counters. The section class keeps its items in an ordered keyed
 * collection, and Set creates or updates entries.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace UvctWdoJZUtpcVp33W
{
    internal sealed partial class jhWuqa56irHX3WgVSb
    {
        internal partial class VD2J7KK1VlAXorFVHv : IDisposable
        {
            /// <summary>
            /// Accumulates the value into the mwm3xbc7aS buffer. A quote counts as an opening quote
            /// only when it is the first non-whitespace character. Any other quote is consumed and
            /// ends the value. The end of the line or a comment character (when qWT3wMgGXn is set)
            /// also ends it, and that character stays unread.
            /// </summary>
            private void ReadValue()
            {
                int ch = -1;
                bool foundQuote = false;
                // Counts non-whitespace characters seen so far, so an opening quote shows as
                // characters == 1.
                int characters = 0;
                SkipWhitespace();

                while (true)
                {
                    ch = PeekChar();

                    if (!IsWhitespace(ch))
                    {
                        characters++;
                    }

                    if (ch == '"')
                    {
                        ReadChar();
                        if (!foundQuote && characters == 1)
                        {
                            foundQuote = true;
                            continue;
                        }
                        break;
                    }

                    // Once a value has opened with a quote, reaching the newline or the end of the
                    // stream before the closing quote raises an error.
                    if (foundQuote && IsEndOfLine(ch))
                    {
                        throw new jhWuqa56irHX3WgVSb.zcDFBNVa660qiEi9Qk(this, (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(51904));
                    }

                    // With XZN3FLouyZ set, a backslash followed only by spaces, tabs or '\r' up to
                    // the newline joins the next line: the backslash, the spaces and the newline
                    // are dropped. Otherwise the backslash and any spaces after it are kept in the
                    // value.
                    if (XZN3FLouyZ && ch == '\\')
                    {
                        StringBuilder buffer = new StringBuilder();
                        buffer.Append((char)ReadChar());

                        while (PeekChar() != '\n' && IsWhitespace(PeekChar()))
                        {
                            if (PeekChar() != '\r')
                            {
                                buffer.Append((char)ReadChar());
                            }
                            else
                            {
                                ReadChar();
                            }
                        }

                        if (PeekChar() == '\n')
                        {
                            ReadChar();
                            continue;
                        }

                        ((StringBuilder)mwm3xbc7aS).Append(buffer.ToString());
                        continue;
                    }

                    if (qWT3wMgGXn && IsComment(ch))
                    {
                        break;
                    }

                    if (IsEndOfLine(ch))
                    {
                        break;
                    }

                    ((StringBuilder)mwm3xbc7aS).Append((char)ReadChar());
                }

                // Quoted values skip this call on the buffer, so their content stays as read.
                if (!foundQuote)
                {
                    wpnBL0i49S((StringBuilder)mwm3xbc7aS);
                }
            }

            /// <summary>
            /// Sets NHB3DQyBSm to the section state, consumes the character that opened the header,
            /// then collects text up to ']'. Hitting the end of the line first throws.
            /// ReadToNextLine then consumes the ']' and discards the rest of the line, so in "[a]
            /// x" the name text is "a".
            /// </summary>
            private void ReadSection()
            {
                int ch = -1;
                NHB3DQyBSm = jhWuqa56irHX3WgVSb.Mtn8MjQA4Cn2NSv6XY.wC7xsb2P5Z;
                ReadChar();

                while (true)
                {
                    ch = PeekChar();
                    if (ch == ']')
                    {
                        break;
                    }

                    if (IsEndOfLine(ch))
                    {
                        throw new jhWuqa56irHX3WgVSb.zcDFBNVa660qiEi9Qk(this, (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(51960));
                    }

                    ((StringBuilder)xCh3usJty5).Append((char)ReadChar());
                }

                ReadToNextLine();
                wpnBL0i49S((StringBuilder)xCh3usJty5);
            }

            /// <summary>
            /// Consumes characters up to and including the newline. At the first comment character
            /// it either skips the rest of the line or hands off to qwCBm9QpQW, depending on
            /// ujm39HGNxm.
            /// </summary>
            private void SearchForComment()
            {
                int ch = ReadChar();

                while (!IsEndOfLine(ch))
                {
                    if (IsComment(ch))
                    {
                        if (ujm39HGNxm)
                        {
                            ReadToNextLine();
                        }
                        else
                        {
                            qwCBm9QpQW();
                        }
                        return;
                    }
                    ch = ReadChar();
                }
            }

            /// <summary>
            /// Consumes through the next '\n', or stops when Read returns -1 at the end of the
            /// stream, so it cannot loop forever.
            /// </summary>
            private void ReadToNextLine()
            {
                int ch = -1;
                do
                {
                    ch = ReadChar();
                }
                while (!IsEndOfLine(ch));
            }

            /// <summary>
            /// Updates the position counters. After "ab\n", If4382CSb3 has gone up by one and
            /// z7F343jntS is 1. A -1 read at the end of the stream still increments the column.
            /// </summary>
            private int ReadChar()
            {
                int ch = ((TextReader)jaA3Ag6wZg).Read();

                if (ch == '\n')
                {
                    If4382CSb3++;
                    z7F343jntS = 1;
                }
                else
                {
                    z7F343jntS++;
                }

                return ch;
            }

            /// <summary>
            /// Does not advance the stream, so the position counters are unchanged.
            /// </summary>
            private int PeekChar()
            {
                return ((TextReader)jaA3Ag6wZg).Peek();
            }

            private bool IsComment(int ch)
            {
                return HasCharacter((char[])KlQ3ZVwkv3, ch);
            }

            private bool IsAssign(int ch)
            {
                return HasCharacter((char[])PaS35fP31g, ch);
            }

            /// <summary>
            /// Linear scan, and ch may be -1, which matches no char.
            /// </summary>
            private bool HasCharacter(char[] characters, int ch)
            {
                for (int i = 0; i < characters.Length; i++)
                {
                    if (ch == characters[i])
                    {
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// -1 (end of stream) is not whitespace, so loops using this stop at the end.
            /// </summary>
            private bool IsWhitespace(int ch)
            {
                return ch == ' ' || ch == '\t' || ch == '\r' || ch == '\n';
            }

            /// <summary>
            /// Stops before a newline so callers still see the end of the line.
            /// </summary>
            private void SkipWhitespace()
            {
                while (IsWhitespace(PeekChar()))
                {
                    if (IsEndOfLine(PeekChar()))
                    {
                        break;
                    }
                    ReadChar();
                }
            }

            /// <summary>
            /// Only '\n' (10) and end of stream (-1) end a line. A '\r' before '\n' is treated as
            /// an ordinary character here.
            /// </summary>
            private bool IsEndOfLine(int ch)
            {
                return ((ch == 10) || (ch == -1));
            }
        }

        internal sealed partial class sqdQKCkX48PiOv9LrC
        {
            /// <summary>
            /// Ordered keyed store, reached both by key and by index.
            /// </summary>
            private jhWuqa56irHX3WgVSb.wF8dORY3RgL5XdooIB items = new jhWuqa56irHX3WgVSb.wF8dORY3RgL5XdooIB();
            private string name = "";
            private string comment;
            private int counter;

            public sqdQKCkX48PiOv9LrC(string name, string comment)
            {
                this.name = name;
                this.comment = comment;
            }

            public sqdQKCkX48PiOv9LrC(string name) : this(name, null)
            {
            }

            public string Name
            {
                get
                {
                    return this.name;
                }
            }

            public string Comment
            {
                get
                {
                    return this.comment;
                }
            }

            /// <summary>
            /// Counts every stored item, including ones GetKeys leaves out.
            /// </summary>
            public int ItemCount
            {
                get
                {
                    return GGwMfcjFbUMitpKdSQ2(this.items);
                }
            }

            /// <summary>
            /// Returns null when the key is absent. The lookup runs twice, once in Contains and
            /// again here.
            /// </summary>
            public string GetValue(string key)
            {
                string value = null;

                if (this.Contains(key))
                {
                    jhWuqa56irHX3WgVSb.bpuDDIHpondn4suwmg item = (jhWuqa56irHX3WgVSb.bpuDDIHpondn4suwmg)CT1bJ7j0Aj9p6NkoK9l(this.items, key);
                    value = (string)HwigCcjdaMi9Lcydj9N(item);
                }

                return value;
            }

            public jhWuqa56irHX3WgVSb.bpuDDIHpondn4suwmg GetItem(int index)
            {
                return (jhWuqa56irHX3WgVSb.bpuDDIHpondn4suwmg)riO3V1jRRNYb2A36nYj(this.items, index);
            }

            /// <summary>
            /// Collects the keys only of items whose type is DvF8g4LBae, in stored order. Other
            /// item kinds are skipped, so the array can be shorter than ItemCount.
            /// </summary>
            public string[] GetKeys()
            {
                ArrayList list = new ArrayList();
                jhWuqa56irHX3WgVSb.bpuDDIHpondn4suwmg item = null;

                for (int i = 0; i < GGwMfcjFbUMitpKdSQ2(this.items); i++)
                {
                    item = (jhWuqa56irHX3WgVSb.bpuDDIHpondn4suwmg)riO3V1jRRNYb2A36nYj(this.items, i);
                    if (ehZSEBj8nIifmY6AQeY(item) == jhWuqa56irHX3WgVSb.Mtn8MjQA4Cn2NSv6XY.DvF8g4LBae)
                    {
                        Pe9AbbjMqatfja6BAKT(list, qgCvYJjNiUmSJZRPFj9(item));
                    }
                }

                string[] keys = new string[rAHNcUjPxOaTmQxybnr(list)];
                llSNTHjxkNPiQXIX0bH(list, keys, 0);

                return keys;
            }

            public bool Contains(string key)
            {
                return (CT1bJ7j0Aj9p6NkoK9l(this.items, key) != null);
            }

            /// <summary>
            /// If the key exists, it overwrites that item's value and comment (a null comment
            /// replaces the old one). Otherwise it appends a new DvF8g4LBae item under the key.
            /// </summary>
            public void Set(string key, string value, string comment)
            {
                jhWuqa56irHX3WgVSb.bpuDDIHpondn4suwmg item = null;

                if (this.Contains(key))
                {
                    item = (jhWuqa56irHX3WgVSb.bpuDDIHpondn4suwmg)CT1bJ7j0Aj9p6NkoK9l(this.items, key);
                    rIS1xQjhhd0itMbJCjo(item, value);
                    hrG93NjuIu8B0uBR8Ii(item, comment);
                }
                else
                {
                    item = new jhWuqa56irHX3WgVSb.bpuDDIHpondn4suwmg(key, value, jhWuqa56irHX3WgVSb.Mtn8MjQA4Cn2NSv6XY.DvF8g4LBae, comment);
                    Ulk5XwjXEXAD9sp4JTs(this.items, key, item);
                }
            }
        }
    }
}
