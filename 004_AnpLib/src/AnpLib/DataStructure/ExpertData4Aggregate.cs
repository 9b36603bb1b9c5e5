/*
 * Plain data holder for an expert's id, weight and list of JudgementMatrix4Calc matrices, with no
 * logic of its own; every value, including the list, stays unset until a caller assigns it.
 */
using AnpLib.JudgementMatrix;
using System.Collections.Generic;

namespace AnpLib.DataStructure
{
    public class ExpertData4Aggregate
    {
        private string _id;
        public string Id
        {
            get => _id;
            set => _id = value;
        }

        private double _weight;
        public double Weight
        {
            get => _weight;
            set => _weight = value;
        }

        private List<JudgementMatrix4Calc> _matrices;
        public List<JudgementMatrix4Calc> Matrices
        {
            get { return _matrices; }
            set { _matrices = value; }
        }

        public ExpertData4Aggregate()
        {
        }
    }
}
