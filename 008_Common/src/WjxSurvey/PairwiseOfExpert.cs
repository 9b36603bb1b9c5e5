using System.Collections.Generic;

namespace Common.WjxSurvey
{
    /// <summary>
    /// 专家打分矩阵
    /// </summary>
    public class PairwiseOfExpert
    {
        /// <summary>
        /// 专家名称
        /// </summary>
        public string ExpertName { get; set; }

        /// <summary>
        /// 专家对比矩阵
        /// </summary>
        public List<PairwiseInformation> Pairwises { get; set; }

        /// <summary>
        /// 构造专家对比矩阵
        /// </summary>
        public  PairwiseOfExpert(string expertName, List<PairwiseInformation> pws)
        {
            ExpertName = expertName;
            // The list reference is stored as given, not copied, so later changes by the caller
            // show here; null is accepted.
            Pairwises = pws;
        }
    }
}
