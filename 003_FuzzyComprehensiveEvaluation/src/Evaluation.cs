using System.Collections.Generic;

namespace FuzzyComprehensiveEvaluation
{
    /// <summary>
    /// 所有专家组对于同一学生的所有关联因子的等级评估结果
    /// </summary>
    public class Evaluation
    {
        /// <summary>
        /// 等级数量
        /// </summary>
        private int levelNumber;

        /// <summary>
        /// 所有专家组对于同一学生的所有关联因子的等级评估结果
        /// </summary>
        private List<List<bool>> terms;

        /// <summary>
        /// 等级数量
        /// </summary>
        public int LevelNumber
        {
            get { return levelNumber; }
        }

        /// <summary>
        /// 所有专家组对于同一学生的所有关联因子的等级评估结果
        /// </summary>
        public List<List<bool>> Terms
        {
            get { return terms; }
        }

        /// <summary>
        /// 构造评估
        /// </summary>
        /// <param name="levelNumber">等级数量</param>
        public Evaluation(int levelNumber)
        {
            this.levelNumber = levelNumber;
            terms = new List<List<bool>>();
        }

        /// <summary>
        /// 向评估添加一个专家组评价
        /// </summary>
        /// <param name="aTerm">一项专家组评价（数组长度必须等于预定的等级数）</param>
        /// <returns>添加成功返回目前评极数量（>0）；失败返回 -1。</returns>
        public int AddTerm(bool[] aTerm)
        {
            //检测数据长度是否合法
            if (aTerm.Length != levelNumber)
                return -1;
            //添加数据
            List<bool> t = new List<bool>(levelNumber);
            // Each mark is copied into a new list, so changing the caller's array after the call
            // leaves the stored term as it was.
            for (int i = 0; i < levelNumber; i++)
                t.Add(aTerm[i]);
            // Each added term is one row per factor; a term whose length is not the level count is
            // turned away above, so every row here has exactly LevelNumber marks.
            terms.Add(t);
            return terms.Count;
        }
    }
}
