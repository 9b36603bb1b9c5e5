/*
 * Declares a class whose only members are twelve private fields typed as delegates named for
 * spreadsheet operations. The operations range from styling, merging and writing values to
 * freezing, adding or removing sheets and saving the workbook.
 */
using System;

namespace yaanp.XlsxHelper
{
    public class SpreadsheetDelegate : Object
    {
        /// <summary>
        /// Private with no accessors, so only code inside this class can read or assign these
        /// references.
        /// </summary>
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
    }
}
