/*
 * Keeps one target's list of weight vectors together with its target number, and lets callers add
 * entries, remove them by index or by ID, clear them, or replace the whole list. The array
 * property returns a new array on each get and builds a new list on set. Replacing slots in either
 * array therefore leaves the stored list unchanged, though both still share the same vector
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace yaanp.IntegrationEvaluation
{
    //隶属度的数据结构，对应了一个目标对于指标权重的向量的数据结构
    public class MiddleWeight
    {

        //目标编号
        private int _layNo = -1;

        //集
        private List<WeightVector> _weightVectors;

        //向量数组属性
        public WeightVector[] WeightVectors
        {
            get { return _weightVectors.ToArray(); }
            // Copying into a new list keeps the caller's array separate, and a null array makes
            // the List constructor throw.
            set { _weightVectors = new List<WeightVector>(value); }
        }

        //目标编号属性
        public int LayNo { get => _layNo; set => _layNo = value; }

        //构造方法，设置目标编号
        public MiddleWeight(int layNo)
        {
            _layNo = layNo;
            _weightVectors = new List<WeightVector>();
        }

        //多种方式增加删除权重向量
        public void AddWeightVector(string id,string text,double val)
        {
            WeightVector temp = new WeightVector(id, text, val);
            _weightVectors.Add(temp);
        }

        public void RemoveWeightVectorByIndex(int index)
        {
            // An index outside 0 to Count minus 1 throws ArgumentOutOfRangeException.
            _weightVectors.RemoveAt(index);
        }

        public void RemoveWeightVectorByID(string id)
        {
            for (int i = 0; i < _weightVectors.Count(); i++)
            {
                if (_weightVectors[i].ID.Equals(id))
                {
                    _weightVectors.RemoveAt(i);
                    // Stopping at the first match removes only one entry when IDs repeat, and an
                    // unknown ID leaves the list unchanged.
                    break;
                }
            }
        }

        public void ClearWeightVector()
        {
            _weightVectors.Clear();
        }


    }
}
