// Stand-in for the Jace expression engine (not served by any package registry here):
// the syntax tree. The node kinds and members are the ones the formula helper walks
// (DependsOnVariables, Variable.Name, Argument1/Argument2, Dividend/Divisor, Base/Exponent,
// Function.Arguments), plus the constant and unary minus a parsed formula needs.
using System.Collections.Generic;

namespace Jace.Operations
{
    public abstract class Operation
    {
        protected Operation(bool dependsOnVariables)
        {
            DependsOnVariables = dependsOnVariables;
        }

        public bool DependsOnVariables { get; internal set; }
    }

    public class Constant : Operation
    {
        public Constant(double value) : base(false)
        {
            Value = value;
        }

        public double Value { get; private set; }
    }

    public class Variable : Operation
    {
        public Variable(string name) : base(true)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }

    public class UnaryMinus : Operation
    {
        public UnaryMinus(Operation argument) : base(argument.DependsOnVariables)
        {
            Argument = argument;
        }

        public Operation Argument { get; private set; }
    }

    public abstract class BinaryOperation : Operation
    {
        protected BinaryOperation(Operation argument1, Operation argument2)
            : base(argument1.DependsOnVariables || argument2.DependsOnVariables)
        {
            Argument1 = argument1;
            Argument2 = argument2;
        }

        public Operation Argument1 { get; private set; }
        public Operation Argument2 { get; private set; }
    }

    public class Addition : BinaryOperation
    {
        public Addition(Operation argument1, Operation argument2) : base(argument1, argument2)
        {
        }
    }

    public class Subtraction : BinaryOperation
    {
        public Subtraction(Operation argument1, Operation argument2) : base(argument1, argument2)
        {
        }
    }

    public class Multiplication : BinaryOperation
    {
        public Multiplication(Operation argument1, Operation argument2) : base(argument1, argument2)
        {
        }
    }

    public class Division : Operation
    {
        public Division(Operation dividend, Operation divisor)
            : base(dividend.DependsOnVariables || divisor.DependsOnVariables)
        {
            Dividend = dividend;
            Divisor = divisor;
        }

        public Operation Dividend { get; private set; }
        public Operation Divisor { get; private set; }
    }

    public class Exponentiation : Operation
    {
        public Exponentiation(Operation @base, Operation exponent)
            : base(@base.DependsOnVariables || exponent.DependsOnVariables)
        {
            Base = @base;
            Exponent = exponent;
        }

        public Operation Base { get; private set; }
        public Operation Exponent { get; private set; }
    }

    public class Function : Operation
    {
        public Function(string functionName, IList<Operation> arguments, bool dependsOnVariables)
            : base(dependsOnVariables)
        {
            FunctionName = functionName;
            Arguments = arguments;
        }

        public string FunctionName { get; private set; }
        public IList<Operation> Arguments { get; private set; }
    }
}
