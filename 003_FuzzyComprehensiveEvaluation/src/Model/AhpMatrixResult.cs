/*
 * Holds the result of one analytic hierarchy process judgement matrix: an upper factor ID and two
 * parallel lists pairing each lower factor ID with its weight. The same index in both lists always
 * refers to the same lower factor, and every add, remove and clear method changes both lists
 * together to keep them aligned. The array properties copy data in and out, so callers never hold
 * the internal lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FuzzyComprehensiveEvaluation.Model {
    /// <summary>
    /// 层次分析法判断矩阵计算结果
    /// </summary>
    public class AhpMatrixResult {
        /// <summary>
        /// 上层因素ID
        /// </summary>
        private string _upperId;

        /// <summary>
        /// 下层因素ID
        /// </summary>
        private List<string> _lowerIds;

        /// <summary>
        /// 下层因素对应的权重(对上层因素的重要程度)
        /// </summary>
        private List<double> _lowerWeights;


        /// <summary>
        /// 上层因素ID 
        /// </summary>
        public string UpperId {
            get { return _upperId; }
            set { _upperId = value; }
        }

        /// <summary>
        /// 下层因素ID 数组
        /// </summary>
        public string[] LowerIds {
            get {
                // ToArray returns a new array, so changing the returned array leaves this object
                // unchanged.
                return _lowerIds.ToArray();
            }
            set {
                // Replaces only the ID list; assign LowerWeights with an array of the same length,
                // or the index pairing with the weights is lost.
                _lowerIds = new List<string>(value);
            }
        }

        /// <summary>
        /// 下层因素对应的权重 (对上层因素的重要程度) 数组
        /// </summary>
        public double[] LowerWeights {
            get {
                return _lowerWeights.ToArray();
            }
            set {
                _lowerWeights = new List<double>(value);
            }
        }


        #region 方法

        /// <summary>
        /// 创建一个对象。
        /// </summary>
        /// <param name="upperId">上层因素id</param>
        /// <param name="lowerNumber">下层因素个数</param>
        public AhpMatrixResult(string upperId, int lowerNumber) {
            // lowerNumber only sets list capacity; both lists start empty until AddLower is
            // called.
            _lowerWeights = new List<double>(lowerNumber);
            _upperId = upperId;
            _lowerIds = new List<string>(lowerNumber);
        }

        /// <summary>
        /// 添加下层因素。
        /// </summary>
        /// <param name="id">下层因素id</param>
        /// <param name="val">权重</param>
        public void AddLower(string id, double val) {
            _lowerIds.Add(id);
            _lowerWeights.Add(val);
        }

        /// <summary>
        /// 通过因素索引删除下层因素。
        /// </summary>
        /// <param name="index">下层因素id索引</param>
        public void RemoveLowerByIndex(int index) {
            // RemoveAt throws for an index outside the list, so callers must pass 0 to Count - 1.
            _lowerIds.RemoveAt(index);
            _lowerWeights.RemoveAt(index);
        }


        /// <summary>
        /// 通过下层因素id删除下层因素。
        /// </summary>
        /// <param name="id">下层因素id</param>
        public void RemoveLowerByID(string id) {
            for (int i = 0; i < _lowerIds.Count; i++) {
                // Uses ordinal string equality and removes only the first match; with IDs
                // "a","b","a", removing "a" leaves "b","a". An unknown ID changes nothing.
                if (_lowerIds[i] == id) {
                    _lowerIds.RemoveAt(i);
                    _lowerWeights.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// 删除所有下层因素。
        /// </summary>
        public void RemoveAllLower() {
            _lowerIds.Clear();
            _lowerWeights.Clear();
        }

        /// <summary>
        /// 克隆此实例
        /// </summary>
        /// <returns>克隆副本</returns>
        public AhpMatrixResult Clone() {
            AhpMatrixResult clone;
            if (_lowerIds != null && _lowerWeights != null) {
                clone = new AhpMatrixResult(_upperId, _lowerIds.Count);
            }
            else {
                // Returns null rather than a partial copy when either list is missing.
                return null;
            }
            string[] lowerids = new string[_lowerIds.Count];
            double[] lowerweights = new double[_lowerWeights.Count];
            for (int i = 0; i < _lowerWeights.Count; i++) {
                lowerweights[i] = _lowerWeights[i];
            }
            for (int i = 0; i < _lowerIds.Count; i++) {
                lowerids[i] = _lowerIds[i];
            }
            // The setters copy these arrays into new lists, so the clone shares no list with this
            // instance.
            clone.LowerIds = lowerids;
            clone.LowerWeights = lowerweights;
            return clone;
        }

        #endregion



    }

}
