// Stand-in for the Jace expression engine (not served by any package registry here):
// the function registry and the interpreter that evaluates a syntax tree with variables.
// Written from the callers: new FunctionRegistry(false), new Interpreter().Execute(operation,
// null, null, variables).
using System;
using System.Collections.Generic;
using Jace.Operations;

namespace Jace.Execution
{
    public class FunctionRegistry
    {
        private readonly bool caseSensitive;
        private readonly Dictionary<string, KeyValuePair<int, Func<double[], double>>> functions
            = new Dictionary<string, KeyValuePair<int, Func<double[], double>>>();

        public FunctionRegistry(bool caseSensitive)
        {
            this.caseSensitive = caseSensitive;
            Register("sin", 1, a => Math.Sin(a[0]));
            Register("cos", 1, a => Math.Cos(a[0]));
            Register("tan", 1, a => Math.Tan(a[0]));
            Register("sqrt", 1, a => Math.Sqrt(a[0]));
            Register("abs", 1, a => Math.Abs(a[0]));
            Register("exp", 1, a => Math.Exp(a[0]));
            Register("ln", 1, a => Math.Log(a[0]));
            Register("log10", 1, a => Math.Log10(a[0]));
            Register("max", 2, a => Math.Max(a[0], a[1]));
            Register("min", 2, a => Math.Min(a[0], a[1]));
        }

        private void Register(string name, int numberOfParameters, Func<double[], double> function)
        {
            functions[name] = new KeyValuePair<int, Func<double[], double>>(numberOfParameters, function);
        }

        private string Key(string name)
        {
            return caseSensitive ? name : name.ToLowerInvariant();
        }

        public bool IsFunctionName(string functionName)
        {
            return functions.ContainsKey(Key(functionName));
        }

        internal int GetNumberOfParameters(string functionName)
        {
            return functions[Key(functionName)].Key;
        }

        internal double Invoke(string functionName, double[] arguments)
        {
            KeyValuePair<int, Func<double[], double>> function;
            if (!functions.TryGetValue(Key(functionName), out function))
                throw new ArgumentException(string.Format("The function \"{0}\" is not defined.", functionName));
            return function.Value(arguments);
        }
    }

    public class Interpreter
    {
        /// <summary>
        /// Evaluates the tree. Without a registry the built-in functions are used; a variable
        /// found neither in variables nor in constants throws VariableNotDefinedException.
        /// </summary>
        public double Execute(Operation operation, FunctionRegistry functionRegistry,
            IDictionary<string, double> constants, IDictionary<string, double> variables)
        {
            if (operation == null)
                throw new ArgumentNullException("operation");
            if (functionRegistry == null)
                functionRegistry = new FunctionRegistry(false);
            return Evaluate(operation, functionRegistry, constants, variables);
        }

        private double Evaluate(Operation operation, FunctionRegistry functions,
            IDictionary<string, double> constants, IDictionary<string, double> variables)
        {
            var constant = operation as Constant;
            if (constant != null)
                return constant.Value;

            var variable = operation as Variable;
            if (variable != null)
            {
                double value;
                if (variables != null && variables.TryGetValue(variable.Name, out value))
                    return value;
                if (constants != null && constants.TryGetValue(variable.Name, out value))
                    return value;
                throw new VariableNotDefinedException(string.Format("The variable \"{0}\" used is not defined.", variable.Name));
            }

            var minus = operation as UnaryMinus;
            if (minus != null)
                return -Evaluate(minus.Argument, functions, constants, variables);

            if (operation is Addition || operation is Subtraction || operation is Multiplication)
            {
                var binary = (BinaryOperation)operation;
                double a = Evaluate(binary.Argument1, functions, constants, variables);
                double b = Evaluate(binary.Argument2, functions, constants, variables);
                if (operation is Addition) return a + b;
                if (operation is Subtraction) return a - b;
                return a * b;
            }

            var division = operation as Division;
            if (division != null)
                return Evaluate(division.Dividend, functions, constants, variables)
                       / Evaluate(division.Divisor, functions, constants, variables);

            var power = operation as Exponentiation;
            if (power != null)
                return Math.Pow(Evaluate(power.Base, functions, constants, variables),
                                Evaluate(power.Exponent, functions, constants, variables));

            var function = operation as Function;
            if (function != null)
            {
                var arguments = new double[function.Arguments.Count];
                for (int i = 0; i < arguments.Length; i++)
                    arguments[i] = Evaluate(function.Arguments[i], functions, constants, variables);
                return functions.Invoke(function.FunctionName, arguments);
            }

            throw new ArgumentException(string.Format("Unsupported operation \"{0}\".", operation.GetType().FullName));
        }
    }
}
