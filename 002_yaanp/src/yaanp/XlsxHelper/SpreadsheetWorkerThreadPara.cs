/*
 * Bundles eleven spreadsheet-operation delegates into one object so they can be passed along as a
 * single argument. The constructor takes one delegate per operation in a fixed order and copies
 * each into its matching property, and does nothing else. Every property has a public setter, so
 * any delegate can be replaced after construction. Callers read the delegates back by property
 * name rather than by position.
 */
using System;

namespace yaanp.XlsxHelper
{
    public class SpreadsheetWorkerThreadPara : Object
    {
        /// <summary>
        /// Each property starts with whatever the constructor received, including null, because no
        /// argument is checked.
        /// </summary>
        public SetStyleNameInvokeDelegate SetStyleNameInvokeDelegate { get; set; }
        public MergeInvokeDelegate MergeInvokeDelegate { get; set; }
        public SetValueAsTextInvokeDelegate SetValueAsTextInvokeDelegate { get; set; }
        public SetValueAsDoubleInvokeDelegate SetValueAsDoubleInvokeDelegate { get; set; }
        public SetValueInvokeDelegate SetValueInvokeDelegate { get; set; }
        public SetFormatInvokeDelegate SetFormatInvokeDelegate { get; set; }
        public AutoFitWidthInvokeDelegate AutoFitWidthInvokeDelegate { get; set; }
        public SetValueAsFormulaInvokeDelegate SetValueAsFormulaInvokeDelegate { get; set; }
        public FreezeInvokeDelegate FreezeInvokeDelegate { get; set; }
        public AddSheetInvokeDelegate AddSheetInvokeDelegate { get; set; }
        public RemoveSheetInvokeDelegate RemoveSheetInvokeDelegate { get; set; }
        
        /// <summary>
        /// Arguments are positional, so callers must pass them in exactly this order: style, merge,
        /// text, double, value, format, auto-fit, formula, freeze, add sheet, remove sheet.
        /// </summary>
        public SpreadsheetWorkerThreadPara(SetStyleNameInvokeDelegate setStyleNameInvokeDelegate,
            MergeInvokeDelegate mergeInvokeDelegate,
            SetValueAsTextInvokeDelegate setValueAsTextInvokeDelegate,
            SetValueAsDoubleInvokeDelegate setValueAsDoubleInvokeDelegate,
            SetValueInvokeDelegate setValueInvokeDelegate,
            SetFormatInvokeDelegate setFormatInvokeDelegate,
            AutoFitWidthInvokeDelegate autoFitWidthInvokeDelegate,
            SetValueAsFormulaInvokeDelegate setValueAsFormulaInvokeDelegate,
            FreezeInvokeDelegate freezeInvokeDelegate,
            AddSheetInvokeDelegate addSheetInvokeDelegate,
            RemoveSheetInvokeDelegate removeSheetInvokeDelegate)
        {
            // Each parameter is stored through its public setter, with no default substituted for
            // a missing delegate.
            SetStyleNameInvokeDelegate = setStyleNameInvokeDelegate;
            MergeInvokeDelegate = mergeInvokeDelegate;
            SetValueAsTextInvokeDelegate = setValueAsTextInvokeDelegate;
            SetValueAsDoubleInvokeDelegate = setValueAsDoubleInvokeDelegate;
            SetValueInvokeDelegate = setValueInvokeDelegate;
            SetFormatInvokeDelegate = setFormatInvokeDelegate;
            AutoFitWidthInvokeDelegate = autoFitWidthInvokeDelegate;
            SetValueAsFormulaInvokeDelegate = setValueAsFormulaInvokeDelegate;
            FreezeInvokeDelegate = freezeInvokeDelegate;
            AddSheetInvokeDelegate = addSheetInvokeDelegate;
            RemoveSheetInvokeDelegate = removeSheetInvokeDelegate;
        }
    }
}
