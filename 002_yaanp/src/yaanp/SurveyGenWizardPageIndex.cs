/*
 * Names the nine wizard page positions as static read-only integers, running without gaps or
 * duplicates from 0 to 8, so page numbers are referred to by name rather than as bare literals.
 */
namespace yaanp
{
    public class SurveyGenWizardPageIndex
    {
        public static int Welcome
        {
            // Values come from property getters, not const fields, so they are not copied into
            // calling code at compile time, and NoInlining keeps the JIT from inlining the getter.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return 0; }
        }
        public static int ExcelOrWjxSelect
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return 1; }
        }
        /// <summary>
        /// Numbers are not grouped by branch: the Excel pages take 2 and 6 while the Wjx pages take
        /// 3, 7 and 8, so one branch's pages are not adjacent.
        /// </summary>
        public static int ExcelSurveyModeSelect
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return 2; }
        }
        public static int WjxSurveyModeSelect
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return 3; }
        }
        public static int AdvModeSettings
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return 4; }
        }
        public static int Summary
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return 5; }
        }
        public static int ExcelFinish
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return 6; }
        }
        public static int WjxSettingsAndCreateText
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return 7; }
        }
        public static int WjxFinish
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return 8; }
        }
    }
}
