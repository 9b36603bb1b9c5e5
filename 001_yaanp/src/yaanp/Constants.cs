namespace yaanp
{
    /// <summary>
    /// Constants of the FCE calculation (002 MainViewModel.9): the keys of its message texts in the application
    /// resources (each key is the constant's own name), the separators it joins lists with, the number format
    /// ("F" followed by the digit count), the model type of an AHP-weighted model (compared upper-cased), and the
    /// fixed texts used where no resource text is found.
    /// </summary>
    internal static class Constants
    {
        internal const string MessageQuery = nameof(MessageQuery);
        internal const string MessageError = nameof(MessageError);
        internal const string MessageWarning = nameof(MessageWarning);
        internal const string MessageNoImportData = nameof(MessageNoImportData);
        internal const string ContentPartAHasObjectiveValueAreAllZero = nameof(ContentPartAHasObjectiveValueAreAllZero);
        internal const string ContentPartBHasObjectiveValueAreAllZero = nameof(ContentPartBHasObjectiveValueAreAllZero);
        internal const string ContentPartCHasObjectiveValueAreAllZero = nameof(ContentPartCHasObjectiveValueAreAllZero);
        internal const string ContentPartAIna = nameof(ContentPartAIna);
        internal const string ContentPartBIna = nameof(ContentPartBIna);
        internal const string ContentPartCIna = nameof(ContentPartCIna);
        internal const string UnexpectErrorsWhenModifyWeight = nameof(UnexpectErrorsWhenModifyWeight);
        internal const string UnexpectErrorsWhenModifyLevel = nameof(UnexpectErrorsWhenModifyLevel);
        internal const string OnlyOneWeightVectorNoObjectValue = nameof(OnlyOneWeightVectorNoObjectValue);

        internal const string Dot = ".";
        internal const string Blank = " ";
        internal const string EmptyString = "";
        internal const string Standard = "F";
        internal const string Ahp = "AHP";

        internal const string TestResult = "测评结果";
        internal const string OtherErrors = "其他错误：";
        internal const string OnlyOneWeightVectorNoObjectValue2 = "只有一个权重层且没有客观指标时，需要恰好一个计算结果。";
    }
}
