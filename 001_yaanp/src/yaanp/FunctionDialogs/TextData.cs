namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// Texts the alternatives dialogs share: the resource key of the model, and the markers that make a cluster a
    /// proposed alternative cluster (the same ones WindowAlternativesSettingWithoutWizard looks for).
    /// </summary>
    public static class TextData
    {
        public const string AnpModel = "AnpModel";
        public const string SystemAlternativeA = "alternat";
        public const string SystemAlternativeC = "選手";
        public const string SystemAlternativeF = "上班";
    }
}
