/*
 * Provides four fixed marker strings as static read-only properties, each returning text identical
 * to its own property name.
 */
namespace yaanp
{
    public class AhpSurveyExcelHiddenRowIdentityString
    {
        public static string Title
        {
            // Getters return literals rather than being const fields, so callers read each value
            // through a call, and NoInlining keeps the JIT from inlining the getter.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return "Title"; }
        }

        public static string GenDate
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return "GenDate"; }
        }
        public static string ExpertInfo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return "ExpertInfo"; }
        }
        public static string End
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return "End"; }
        }
    }
}
