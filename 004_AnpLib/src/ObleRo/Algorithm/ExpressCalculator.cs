/*
 * Evaluates a C# numeric expression at runtime. Placeholders {0}, {1} and so on are replaced with
 * the argument values, and the text becomes the return expression of a generated static method.
 * That method is compiled with CSharpCodeProvider and invoked by reflection. The call returns the
 * boxed double, or null when compilation reports any error.
 */
using System;
using System.CodeDom.Compiler;
using System.Globalization;
using System.Reflection;
using System.Text;
using Microsoft.CSharp;

namespace AnpLib.Algorithm
{
    public class ExpressCalculator
    {
        public static object Calc(string expression, params double[] args)
        {
            object result = null;
            CSharpCodeProvider provider = null;
            CompilerParameters parameters = null;
            object ex = expression.Clone(); //克隆表达式参数
            string exString = ex.ToString();
            parameters = new CompilerParameters(new string[] { "System.dll" });
            for (int i = 0; i < args.Length; i++) //遍历所有的参数值
            {
                // The round-trip "R" format with invariant culture keeps full precision and a
                // point as decimal separator; the parentheses keep negatives intact, so "{0}*2"
                // with -3 becomes "(-3)*2".
                exString = exString.Replace("{" + i + "}", "(" + args[i].ToString("R", CultureInfo.InvariantCulture) + ")");
            }
            // Doubled braces are literal braces for string.Format; {0} is the method name, {1} its
            // empty parameter list and {2} the expression, which must convert to double.
            StringBuilder sb = new StringBuilder(@"using System;                                                                         
                                                                                              
            namespace temp
                {{
                    public class tempClass
                    {{
                        public static double {0}({1})
                        {{
                                return {2};
                        }}
                    }}
                }}");
            string tempClassCode = string.Format(sb.ToString(), "temp", "", exString);
            string code = tempClassCode;
            provider = new CSharpCodeProvider();
            CompilerResults results = provider.CompileAssemblyFromSource(parameters, new string[] { code }); //动态编译表达式代码
            if (!results.Errors.HasErrors) //如果没有错误
            {
                Type ObjType = results.CompiledAssembly.GetType("temp.tempClass");
                result = ObjType.InvokeMember("temp", BindingFlags.InvokeMethod | BindingFlags.Public |
                   BindingFlags.Static, Type.DefaultBinder, null, null); //调用动态dll中的静态方法
                return result; //返回表达式计算的值
            }
            else
            {
                result = null; //如果表达式无法编译，返回空
                return result;
            }
        }
    }
}
