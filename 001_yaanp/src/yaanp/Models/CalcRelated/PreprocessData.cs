/*
 * Holds the two result lists produced while preparing expert judgement data for calculation: one
 * list of per-matrix consistency records and one list of records for judgements that are missing
 * and need filling. Callers read and fill both lists in place through the getters.
 */
using System.Collections.Generic;

namespace yaanp.Models.CalcRelated
{
    /// <summary>
    /// 进行解析任务前，先进行整理工作，后期大规模运算中因为整理操作重复次数太多
    /// 就搞这个
    /// </summary>
    public class PreprocessData
    {
        /// <summary>
        /// The fields are readonly and the properties have no setter, so the list references cannot
        /// be replaced after construction, only their contents changed.
        /// </summary>
        private readonly List<ProcessDataConsistentPart> _consistentPart;

        private readonly List<ProcessDataFillPart> _fillPart;

        public List<ProcessDataConsistentPart> ConsistentData
        {
            get
            {
                return _consistentPart;
            }
        }

        public List<ProcessDataFillPart> FillData
        {
            get
            {
                return _fillPart;
            }
        }


        /// <summary>
        /// 构造函数
        /// </summary>
        public PreprocessData()
        {
            _fillPart = new List<ProcessDataFillPart>();
            _consistentPart = new List<ProcessDataConsistentPart>();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="consistentpart"></param>
        /// <param name="fillpart"></param>
        public PreprocessData(List<ProcessDataConsistentPart> consistentpart, List<ProcessDataFillPart> fillpart)
        {
            // The lists are stored as passed, not copied, so changes made through the caller's
            // references show up here; null arguments are kept as null.
            _consistentPart = consistentpart;
            _fillPart = fillpart;
        }
    }
}
