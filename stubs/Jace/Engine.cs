// Stand-in for the Jace expression engine (not served by any package registry here):
// the parser (AstBuilder), the engine entry CalculationEngine.Calculate(formula, variables),
// and the exceptions they throw. Written from the callers; only the members they use.
using System;
using System.Collections.Generic;
using System.Globalization;
using Jace.Execution;
using Jace.Operations;
using Jace.Tokenizer;

namespace Jace
{
    public class ParseException : Exception
    {
        public ParseException(string message) : base(message)
        {
        }
    }

    public class VariableNotDefinedException : Exception
    {
        public VariableNotDefinedException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Builds the syntax tree from tokens: + and - bind loosest, then * and /, then unary minus,
    /// then ^ (right associative); a name followed by '(' is a function of the registry, any other
    /// name a variable. With adjustVariableCase the names are lower-cased, as the formula editor reads them back.
    /// </summary>
    public class AstBuilder
    {
        private readonly FunctionRegistry functionRegistry;
        private readonly bool adjustVariableCase;
        private IList<Token> tokens;
        private int position;

        public AstBuilder(FunctionRegistry functionRegistry, bool adjustVariableCase)
        {
            if (functionRegistry == null)
                throw new ArgumentNullException("functionRegistry");
            this.functionRegistry = functionRegistry;
            this.adjustVariableCase = adjustVariableCase;
        }

        public Operation Build(IList<Token> tokens)
        {
            if (tokens == null || tokens.Count == 0)
                throw new ParseException("The formula is empty.");
            this.tokens = tokens;
            position = 0;
            Operation result = ParseSum();
            if (position < tokens.Count)
                throw new ParseException(string.Format("Unexpected \"{0}\" at position {1}.", tokens[position].Value, tokens[position].StartPosition));
            return result;
        }

        private bool IsOperation(char op)
        {
            return position < tokens.Count && tokens[position].TokenType == TokenType.Operation && (char)tokens[position].Value == op;
        }

        private Operation ParseSum()
        {
            Operation left = ParseProduct();
            while (IsOperation('+') || IsOperation('-'))
            {
                bool add = IsOperation('+');
                position++;
                Operation right = ParseProduct();
                left = add ? (Operation)new Addition(left, right) : new Subtraction(left, right);
            }
            return left;
        }

        private Operation ParseProduct()
        {
            Operation left = ParseUnary();
            while (IsOperation('*') || IsOperation('/'))
            {
                bool multiply = IsOperation('*');
                position++;
                Operation right = ParseUnary();
                left = multiply ? (Operation)new Multiplication(left, right) : new Division(left, right);
            }
            return left;
        }

        private Operation ParseUnary()
        {
            if (IsOperation('_'))
            {
                position++;
                return new UnaryMinus(ParseUnary());
            }
            return ParsePower();
        }

        private Operation ParsePower()
        {
            Operation @base = ParsePrimary();
            if (IsOperation('^'))
            {
                position++;
                return new Exponentiation(@base, ParseUnary());
            }
            return @base;
        }

        private Operation ParsePrimary()
        {
            if (position >= tokens.Count)
                throw new ParseException("Unexpected end of the formula.");

            Token token = tokens[position];
            switch (token.TokenType)
            {
                case TokenType.Number:
                    position++;
                    return new Constant((double)token.Value);

                case TokenType.Text:
                    position++;
                    string name = (string)token.Value;
                    if (position < tokens.Count && tokens[position].TokenType == TokenType.LeftBracket)
                        return ParseFunction(name, token.StartPosition);
                    return new Variable(adjustVariableCase ? name.ToLowerInvariant() : name);

                case TokenType.LeftBracket:
                    position++;
                    Operation inner = ParseSum();
                    if (position >= tokens.Count || tokens[position].TokenType != TokenType.RightBracket)
                        throw new ParseException(string.Format("No matching right bracket found for the left bracket at position {0}.", token.StartPosition));
                    position++;
                    return inner;

                default:
                    throw new ParseException(string.Format("Unexpected \"{0}\" at position {1}.", token.Value, token.StartPosition));
            }
        }

        private Operation ParseFunction(string name, int startPosition)
        {
            if (!functionRegistry.IsFunctionName(name))
                throw new ParseException(string.Format("The function \"{0}\" is not defined.", name));

            position++; // the left bracket
            var arguments = new List<Operation>();
            if (position < tokens.Count && tokens[position].TokenType == TokenType.RightBracket)
            {
                position++;
            }
            else
            {
                while (true)
                {
                    arguments.Add(ParseSum());
                    if (position >= tokens.Count)
                        throw new ParseException(string.Format("No matching right bracket found for the function \"{0}\" at position {1}.", name, startPosition));
                    if (tokens[position].TokenType == TokenType.ArgumentSeparator)
                    {
                        position++;
                        continue;
                    }
                    if (tokens[position].TokenType != TokenType.RightBracket)
                        throw new ParseException(string.Format("Unexpected \"{0}\" at position {1}.", tokens[position].Value, tokens[position].StartPosition));
                    position++;
                    break;
                }
            }

            int expected = functionRegistry.GetNumberOfParameters(name);
            if (arguments.Count != expected)
                throw new ParseException(string.Format("The function \"{0}\" takes {1} argument(s), {2} given.", name, expected, arguments.Count));

            bool dependsOnVariables = false;
            foreach (Operation argument in arguments)
                dependsOnVariables |= argument.DependsOnVariables;
            return new Function(adjustVariableCase ? name.ToLowerInvariant() : name, arguments, dependsOnVariables);
        }
    }

    /// <summary>
    /// Reads, parses and evaluates a formula in one call. Names are not case sensitive: the
    /// formula's names and the keys of the variables are compared in lower case.
    /// </summary>
    public class CalculationEngine
    {
        private readonly FunctionRegistry functionRegistry = new FunctionRegistry(false);

        public double Calculate(string formulaText, IDictionary<string, double> variables)
        {
            if (string.IsNullOrEmpty(formulaText))
                throw new ArgumentNullException("formulaText");

            var lowered = new Dictionary<string, double>();
            if (variables != null)
            {
                foreach (KeyValuePair<string, double> pair in variables)
                    lowered[pair.Key.ToLowerInvariant()] = pair.Value;
            }

            List<Token> tokens = new TokenReader(CultureInfo.InvariantCulture).Read(formulaText);
            Operation operation = new AstBuilder(functionRegistry, true).Build(tokens);
            return new Interpreter().Execute(operation, functionRegistry, null, lowered);
        }
    }
}
