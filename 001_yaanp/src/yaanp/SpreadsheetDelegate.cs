/*
 * Holds one private field for each spreadsheet operation delegate, from setting a style name to
 * saving a workbook. The constructor assigns none of them, so each field starts out null.
 */
using System.Runtime.CompilerServices;

namespace yaanp
{
    public class SpreadsheetDelegate
    {
        private SetStyleNameInvokeDelegate setStyleNameInvokeDelegate;
        private MergeInvokeDelegate mergeInvokeDelegate;
        private SetValueAsTextInvokeDelegate setValueAsTextInvokeDelegate;
        private SetValueAsTextInvokeDelegate setValueAsDoubleInvokeDelegate;
        private SetValueInvokeDelegate setValueInvokeDelegate;
        private SetFormatInvokeDelegate setFormatInvokeDelegate;
        private AutoFitWidthInvokeDelegate autoFitWidthInvokeDelegate;
        private SetValueAsFormulaInvokeDelegate setValueAsFormulaInvokeDelegate;
        private FreezeInvokeDelegate freezeInvokeDelegate;
        private AddSheetInvokeDelegate addSheetInvokeDelegate;
        private RemoveSheetInvokeDelegate removeSheetInvokeDelegate;
        private SaveWorkbookInvokeDelegate saveWorkbookInvokeDelegate;

        /// <summary>
        /// The runtime is told not to inline this empty constructor, so it stays a separate call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SpreadsheetDelegate()
        {
        }
    }
}
