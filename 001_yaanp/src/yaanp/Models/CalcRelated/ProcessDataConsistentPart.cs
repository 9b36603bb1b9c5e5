/*
 * Bundles one expert's judgement matrix with its title, its consistency ratio and a flag for
 * whether the ordering of its entries holds, so later steps can report or filter matrices without
 * recomputing these values. Every value is supplied through the constructor and can still be
 * reassigned through the public setters.
 */
using AnpLib.JudgementMatrix;

namespace yaanp.Models.CalcRelated
{
    public partial class ProcessDataConsistentPart
    {

        private string _expertName;

        /// <summary>
        /// 专家姓名
        /// </summary>
        public string ExpertName
        {
            get
            {
                return _expertName;
            }
            set
            {
                _expertName = value;
            }
        }

        private string _matrixTitle;


        /// <summary>
        /// 矩阵名称
        /// </summary>
        public string MatrixTitle
        {
            get
            {
                return _matrixTitle;
            }
            set
            {
                _matrixTitle = value;
            }
        }


        /// <summary>
        /// Kept exactly as the constructor or setter receives it; nothing here checks its range or
        /// computes it from Matrix.
        /// </summary>
        private double _consistent;


        /// <summary>
        /// 矩阵一致性比率
        /// </summary>
        public double Consistent
        {
            get
            {
                return _consistent;
            }
            set
            {
                _consistent = value;
            }
        }


        private bool _isOrderConsistent;


        /// <summary>
        /// 矩阵中编序偏序集规律安排是否满足
        /// </summary>
        public bool IsOrderConsistent
        {
            get
            {
                return _isOrderConsistent;
            }
            set
            {
                _isOrderConsistent = value;
            }
        }


        /// <summary>
        /// Holds a reference to the caller's matrix object, so changes made to that matrix later
        /// are visible through this record.
        /// </summary>
        private JudgementMatrix _matrix;

        public JudgementMatrix Matrix
        {
            get
            {
                return _matrix;
            }
            set
            {
                _matrix = value;
            }
        }


        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="matrix">被封装的判断矩阵</param>
        /// <param name="isOrderConsistent">矩阵中编序偏序集规律安排是否满足</param>
        /// <param name="consistent">矩阵一致性比率</param>
        /// <param name="matrixTitle">矩阵名称</param>
        /// <param name="expertName">专家名称</param>
        public ProcessDataConsistentPart(string expertName, string matrixTitle, double consistent, bool isOrderConsistent, JudgementMatrix matrix)
        {
            
            // The property setters here only store values and no argument is validated, so null
            // names or a null matrix are accepted.
            ExpertName = expertName;
            MatrixTitle = matrixTitle;
            Consistent = consistent;
            IsOrderConsistent = isOrderConsistent;
            Matrix = matrix;
        }
    }
}
