using System.Collections.Generic;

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

        /// <summary>
        /// Whether the expert takes part in the calculation; the matrix-check report turns it off.
        /// </summary>
        public bool IsEnabled
        {
            get => Enabled;
            set => Enabled = value;
        }

        /// <summary>
        /// The expert's judgement matrices by id: control, cluster and node matrices.
        /// </summary>
        public Dictionary<string, JudgementMatrix.JudgementMatrix> JudgementMatrixIdDictionry
        {
            get
            {
                var dict = new Dictionary<string, JudgementMatrix.JudgementMatrix>();
                if (Matrices == null) return dict;
                var all = new List<JudgementMatrix.JudgementMatrix>();
                if (Matrices.ControlMatrices != null) all.AddRange(Matrices.ControlMatrices);
                if (Matrices.NetworkClusterMatrices != null)
                    foreach (var ofNetwork in Matrices.NetworkClusterMatrices)
                        if (ofNetwork?.Matrices != null) all.AddRange(ofNetwork.Matrices);
                if (Matrices.NetworkNodeMatrices != null)
                    foreach (var ofNetwork in Matrices.NetworkNodeMatrices)
                        if (ofNetwork?.Matrices != null) all.AddRange(ofNetwork.Matrices);
                foreach (var jm in all)
                    if (jm != null && !dict.ContainsKey(jm.Uuid)) dict.Add(jm.Uuid, jm);
                return dict;
            }
        }

        /// <summary>
        /// Whether the expert's judgements take part in the calculation (the enabled experts, as the preprocessing
        /// counts them).
        /// </summary>
        public bool IsCalcExpert()
        {
            return Enabled;
        }

        /// <summary>
        /// Whether the expert is chosen for the group calculation (the ribbon's group calculation counts them): an
        /// enabled expert.
        /// </summary>
        public bool IsSelected
        {
            get => Enabled;
            set => Enabled = value;
        }

        /// <summary>
        /// The expert's normalized weight in the current calculation (set by the calculation before it aggregates).
        /// </summary>
        public double CalcWeight { get; set; }
    }
}
