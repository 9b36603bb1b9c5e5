/*
 * Records the weights an AHP comparison gives to the lower elements under one upper element,
 * keeping ids and weights in two lists matched by index. Each add and remove method changes both
 * lists at the same index, so entry i of LowerIds pairs with entry i of LowerWeights.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace yaanp.IntegrationEvaluation
{
    public class AhpMatrixResult
    {
        private string _upperId;
        private List<string> _lowerIds;
        private List<double> _lowerWeights;

        public string UpperId { get=>_upperId;set=>_upperId=value; }
        public string[] LowerIds { get=> _lowerIds.ToArray();set=>_lowerIds=new List<string>(value) ; }
        public double[] LowerWeights { get => _lowerWeights.ToArray(); set => _lowerWeights = new List<double>(value); }

        public AhpMatrixResult(string upperId, int lowerNumber)
        {
            _upperId = upperId;
            _lowerIds = new List<string>(lowerNumber);
            _lowerWeights = new List<double>(lowerNumber);
        }

        public void AddLower(string id,double val )
        {
            _lowerIds.Add(id);
            _lowerWeights.Add(val);
        }
        public void RemoveLowerByIndex(int index )
        {
            _lowerIds.RemoveAt(index);
            _lowerWeights.RemoveAt(index);
        }
        /// <summary>
        /// Removes only the first entry whose id matches and then stops, because removal shifts
        /// later indices. An id that is not present leaves both lists unchanged.
        /// </summary>
        public void RemoveLowerByID(string id)
        {
            for (int i = 0; i < _lowerIds.Count; i++)
            {
                if (_lowerIds[i].Equals(id))
                {
                    _lowerIds.RemoveAt(i);
                    
                    _lowerWeights.RemoveAt(i);
                    break;
                }
            }
        }
        public void RemoveAllLower()
        {
            _lowerIds.Clear();
            _lowerWeights.Clear();
        }
    }
}
