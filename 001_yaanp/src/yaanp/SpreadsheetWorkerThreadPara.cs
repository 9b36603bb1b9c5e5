/*
 * Bundles eleven spreadsheet operation delegates into one object so they can be passed on as a
 * single value. The constructor copies each argument into the matching public property. Every
 * property also has a public setter, so a holder can swap any delegate afterwards. No argument is
 * checked, so a null delegate is stored as it is and throws a NullReferenceException only when
 * someone invokes it.
 */
using System.Runtime.CompilerServices;

namespace yaanp {
	public class SpreadsheetWorkerThreadPara {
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
		/// Each argument sets exactly one property, in the order the parameters are listed. This
		/// type has no save-workbook delegate, unlike the fields in SpreadsheetDelegate.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SpreadsheetWorkerThreadPara(SetStyleNameInvokeDelegate setStyleNameInvokeDelegate, MergeInvokeDelegate mergeInvokeDelegate, SetValueAsTextInvokeDelegate setValueAsTextInvokeDelegate, SetValueAsDoubleInvokeDelegate setValueAsDoubleInvokeDelegate, SetValueInvokeDelegate setValueInvokeDelegate, SetFormatInvokeDelegate setFormatInvokeDelegate, AutoFitWidthInvokeDelegate autoFitWidthInvokeDelegate, SetValueAsFormulaInvokeDelegate setValueAsFormulaInvokeDelegate, FreezeInvokeDelegate freezeInvokeDelegate, AddSheetInvokeDelegate addSheetInvokeDelegate, RemoveSheetInvokeDelegate removeSheetInvokeDelegate)
		{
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
