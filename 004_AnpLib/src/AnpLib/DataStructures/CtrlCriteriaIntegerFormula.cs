namespace AnpLib.DataStructures
{
    using System.Collections.Generic;

    /// <summary>
    /// The formula that integrates the control criteria: the formula as the user wrote it, the
    /// expanded formula that is evaluated, and the variables with the elements they read from.
    /// </summary>
    public class CtrlCriteriaIntegerFormula
    {
        #region Property
        public string BaseFormula { get; set; }

        public string FullFormula { get; set; }

        public List<VariableOfFormula> VariableNames { get; set; }
        #endregion

        #region Function
        public CtrlCriteriaIntegerFormula(string baseFormula, string fullFormula, List<VariableOfFormula> variableNames)
        {
            this.BaseFormula = baseFormula;
            this.FullFormula = fullFormula;
            this.VariableNames = variableNames;
        }
        #endregion
    }
}
