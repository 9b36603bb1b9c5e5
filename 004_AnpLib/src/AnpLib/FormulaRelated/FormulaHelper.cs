/*
 * Wraps the Jace calculation engine. It collects the variable nodes of a parsed operation tree,
 * checks a formula string by evaluating it once with x bound to a sample value, and evaluates
 * formulas with either a single x or variables bound from two name/value lists. Each check or
 * calculation creates a new CalculationEngine.
 */
using Jace;
using Jace.Operations;
using System;
using System.Collections.Generic;

namespace AnpLib.FormulaRelated
{
    public class FormulaHelper
    {
        /// <summary>
        /// 获取表达式的变量
        /// </summary>
        /// <param name="operation"></param>
        /// <returns></returns>
        public static IEnumerable<Variable> GetVariablesFromOperation(Jace.Operations.Operation operation)
        {
            // Variables are gathered depth-first, left operand before right. Nothing removes
            // duplicates, so for "x*x+y" the result holds x twice and then y.
            var variables = new List<Variable>();
            GetVariables(operation, variables);
            return variables;
        }

        private static void GetVariables(object operation, List<Variable> variables)
        {
            // A subtree that does not depend on variables is skipped whole. The cast means a null
            // argument throws NullReferenceException, and a non-Operation throws
            // InvalidCastException.
            if (((Operation) operation).DependsOnVariables)
            {
                // Types are compared exactly, so subclasses do not match. Only the node types
                // listed here are descended into, and a variable below any other node type is not
                // added.
                if (operation.GetType() == typeof (Variable))
                {
                    variables.Add((Variable) operation);
                }
                else if (operation.GetType() == typeof (Addition))
                {
                    var op = (Addition) operation;
                    GetVariables(op.Argument1, variables);
                    GetVariables(op.Argument2, variables);
                }
                else if (operation.GetType() == typeof (Multiplication))
                {
                    var op = (Multiplication) operation;
                    GetVariables(op.Argument1, variables);
                    GetVariables(op.Argument2, variables);
                }
                else if (operation.GetType() == typeof (Subtraction))
                {
                    var op = (Subtraction) operation;
                    GetVariables(op.Argument1, variables);
                    GetVariables(op.Argument2, variables);
                }
                else if (operation.GetType() == typeof (Division))
                {
                    var op = (Division) operation;
                    // Division exposes its operands as Dividend and Divisor, not as Argument1 and
                    // Argument2.
                    GetVariables(op.Dividend, variables);
                    GetVariables(op.Divisor, variables);
                }
                else if (operation.GetType() == typeof (Exponentiation))
                {
                    var op = (Exponentiation) operation;
                    GetVariables(op.Base, variables);
                    GetVariables(op.Exponent, variables);
                }
                else if (operation.GetType() == typeof (Function))
                {
                    var op = (Function) operation;
                    foreach (var argument in op.Arguments)
                    {
                        GetVariables(argument, variables);
                    }
                }
            }
        }

        // 检查用户输入表达式是否合法，并返回错误信息
        public static bool FormulaStringCheck(string formulaStr, out string errMsg)
        {
            Dictionary<string, double> variables = new Dictionary<string, double>();
            // Only x is bound. A formula that uses x, such as "x*2", evaluates to 5 and passes. A
            // formula that names any other variable makes Calculate throw, and the exception's
            // message is returned in errMsg.
            variables.Add("x", 2.5); // 设置计算引擎自动关键字x为输入值
            CalculationEngine engine = new CalculationEngine();

            try
            {
                engine.Calculate(formulaStr, variables);
            }
            catch (Exception e)
            {
                errMsg = e.Message;
                return false;
            }
            // On success errMsg is set to an empty string rather than left null.
            errMsg = "";
            return true;
        }

        // 根据用户输入表达式，计算表达式的值
        public static double FormulaCalc(string formula, double x)
        {
            Dictionary<string, double> variables = new Dictionary<string, double>();
            variables.Add("x", x); // 设置计算引擎自动关键字x为输入值
            CalculationEngine engine = new CalculationEngine();
            // Unlike FormulaStringCheck, this catches nothing, so a parse error or an unbound
            // variable throws to the caller.
            return engine.Calculate(formula, variables);
        }

        // 根据控制准则的计算公式及变量值，计算公式的值
        public static double FormulaCalc(string formula, List<NameValuePair> valuePairs, List<NameValuePair> v_valuePairs)
        {
            // Both lists bind variables by name: the AHP results and the supermatrix weights. The
            // engine compares names without case, so a name bound twice keeps the later value.
            Dictionary<string, double> variables = new Dictionary<string, double>();
            foreach (NameValuePair pair in valuePairs)
            {
                variables[pair.Name] = pair.Value;
            }
            foreach (NameValuePair pair in v_valuePairs)
            {
                variables[pair.Name] = pair.Value;
            }
            CalculationEngine engine = new CalculationEngine();
            return engine.Calculate(formula, variables);
        }
    }
}
