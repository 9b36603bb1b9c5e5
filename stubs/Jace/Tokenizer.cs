// Stand-in for the Jace expression engine (not served by any package registry here):
// the tokenizer. Written from the callers (TokenReader(CultureInfo).Read(formula) handed on to
// AstBuilder.Build); only the members they use.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Jace.Tokenizer
{
    public enum TokenType
    {
        Number,
        Text,
        Operation,
        LeftBracket,
        RightBracket,
        ArgumentSeparator
    }

    public struct Token
    {
        public TokenType TokenType;
        public object Value;
        public int StartPosition;
    }

    /// <summary>
    /// Splits a formula into numbers, names, operators (+ - * / ^), brackets and argument
    /// separators. A minus that stands where an operand is expected becomes the unary minus '_'.
    /// </summary>
    public class TokenReader
    {
        private readonly CultureInfo cultureInfo;
        private readonly char decimalSeparator;
        private readonly char argumentSeparator;

        public TokenReader(CultureInfo cultureInfo)
        {
            this.cultureInfo = cultureInfo;
            decimalSeparator = cultureInfo.NumberFormat.NumberDecimalSeparator[0];
            argumentSeparator = cultureInfo.TextInfo.ListSeparator[0];
        }

        public List<Token> Read(string formula)
        {
            if (string.IsNullOrEmpty(formula))
                throw new ArgumentNullException("formula");

            var tokens = new List<Token>();
            char[] chars = formula.ToCharArray();
            bool operandExpected = true;

            for (int i = 0; i < chars.Length; i++)
            {
                char c = chars[i];
                if (char.IsWhiteSpace(c))
                    continue;

                if (char.IsDigit(c) || c == decimalSeparator)
                {
                    int start = i;
                    while (i + 1 < chars.Length && (char.IsDigit(chars[i + 1]) || chars[i + 1] == decimalSeparator))
                        i++;
                    // exponent part: 1e-3, 2E5
                    if (i + 1 < chars.Length && (chars[i + 1] == 'e' || chars[i + 1] == 'E'))
                    {
                        int j = i + 2;
                        if (j < chars.Length && (chars[j] == '+' || chars[j] == '-'))
                            j++;
                        if (j < chars.Length && char.IsDigit(chars[j]))
                        {
                            i = j;
                            while (i + 1 < chars.Length && char.IsDigit(chars[i + 1]))
                                i++;
                        }
                    }
                    string text = formula.Substring(start, i - start + 1);
                    double value;
                    if (!double.TryParse(text, NumberStyles.Float, cultureInfo, out value))
                        throw new ParseException(string.Format("Invalid floating point number: {0}", text));
                    tokens.Add(new Token { TokenType = TokenType.Number, Value = value, StartPosition = start });
                    operandExpected = false;
                }
                else if (char.IsLetter(c) || c == '_')
                {
                    int start = i;
                    while (i + 1 < chars.Length && (char.IsLetterOrDigit(chars[i + 1]) || chars[i + 1] == '_'))
                        i++;
                    tokens.Add(new Token { TokenType = TokenType.Text, Value = formula.Substring(start, i - start + 1), StartPosition = start });
                    operandExpected = false;
                }
                else if (c == '(')
                {
                    tokens.Add(new Token { TokenType = TokenType.LeftBracket, Value = c, StartPosition = i });
                    operandExpected = true;
                }
                else if (c == ')')
                {
                    tokens.Add(new Token { TokenType = TokenType.RightBracket, Value = c, StartPosition = i });
                    operandExpected = false;
                }
                else if (c == argumentSeparator || c == ',')
                {
                    tokens.Add(new Token { TokenType = TokenType.ArgumentSeparator, Value = c, StartPosition = i });
                    operandExpected = true;
                }
                else if (c == '+' || c == '-' || c == '*' || c == '/' || c == '^')
                {
                    if (c == '-' && operandExpected)
                    {
                        tokens.Add(new Token { TokenType = TokenType.Operation, Value = '_', StartPosition = i });
                    }
                    else if (c == '+' && operandExpected)
                    {
                        // a leading plus changes nothing
                    }
                    else
                    {
                        tokens.Add(new Token { TokenType = TokenType.Operation, Value = c, StartPosition = i });
                    }
                    operandExpected = true;
                }
                else
                {
                    throw new ParseException(string.Format("Invalid token \"{0}\" detected at position {1}.", c, i));
                }
            }

            return tokens;
        }
    }
}
