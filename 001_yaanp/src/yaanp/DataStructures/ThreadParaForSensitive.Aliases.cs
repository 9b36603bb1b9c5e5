namespace yaanp.DataStructures
{
    /// <summary>
    /// Names the sensitivity workers (WindowSensitiveAnalysis .7 and .10) read their argument under.
    /// </summary>
    public partial class ThreadParaForSensitive
    {
        public int Inputs => StepOfSensitive;

        public int VerboseFactor => StepOfSensitive;

        public object Parameter => SelectedItem;

        public string SelectedItemText => SelectedAlternative;
    }
}
