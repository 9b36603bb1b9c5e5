/*
 * Pairs the name a variable has inside a formula with an element ID, and carries a numeric value
 * kept for testing.
 */
namespace AnpLib.DataStructures
{
    using System;

    public class VariableOfFormula
    {
        #region Attribute
        private string nameOfVar;
        private string elementId;
        private double value4Testing;
        #endregion



        #region Property
        /// <summary>
        /// Variable name to be used in Formula
        /// </summary>
        public string NameInFormula
        {
            get { return nameOfVar; }
            set { nameOfVar = value; }
        }


        public string ElementId
        {
            get { return elementId; }
            set { elementId = value; }
        }

        public double Value4Testing
        {
            get { return value4Testing; }
            set { value4Testing = value; }
        }
        #endregion

        #region Function

        public VariableOfFormula(string nameOfVar, string elementId, double value4Testing)
        {
            // The nameOfVar argument sets NameInFormula, the one property whose name differs from
            // its backing field and its constructor argument.
            this.NameInFormula = nameOfVar;
            this.ElementId = elementId;
            this.Value4Testing = value4Testing;
        }
        #endregion
    }
}
