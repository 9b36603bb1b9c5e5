namespace AnpLib.DataStructure
{
    /// <summary>
    /// The expert's matrices under the name the program reads them (MainViewModel.23, workerCalc, ResultChartCtrl).
    /// </summary>
    public partial class Expert
    {
        public JudgementMatrix.JudgementMatrices JudgementMatrices
        {
            get { return Matrices; }
            set { Matrices = value; }
        }
    }
}
