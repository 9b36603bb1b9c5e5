/*
 * Holds one layer's weights as an ordered list of WeightVector entries plus a layer number.
 * Entries are added from id, text and value, and removed by index, by id or all at once; Clone
 * copies each entry through that entry's own Clone.
 */
using System.Collections.Generic;

namespace FuzzyComprehensiveEvaluation.Model {
    public class MiddleWeight {
        private int _layNo;

        private List<WeightVector> _weightVectors;

        /// <summary>
        /// The getter returns a new array over the same entries, and the setter copies the given
        /// array into a fresh list.
        /// </summary>
        public WeightVector[] WeightVectors {
            get => _weightVectors.ToArray();
            set => _weightVectors = new List<WeightVector>(value);
        }

        public int LayNo {
            get => _layNo;
            set => _layNo = value;
        }

        public MiddleWeight(int layNo) {
            _layNo = -1;
            _layNo = layNo;
            _weightVectors = new List<WeightVector>();
        }

        public void AddWeightVector(string id, string text, double val) {
            WeightVector weightVector = new WeightVector(id, text, val);
            _weightVectors.Add(weightVector);
        }

        public void RemoveWeightVectorByIndex(int index) => _weightVectors.RemoveAt(index);

        /// <summary>
        /// Removes only the first entry whose ID matches; when nothing matches, the list stays
        /// unchanged.
        /// </summary>
        public void RemoveWeightVectorByID(string id) {
            for (int i = 0; i < _weightVectors.Count; i++) {
                if (_weightVectors[i].ID == id) {
                    _weightVectors.RemoveAt(i);
                    return;
                }
            }
        }

        public void ClearWeightVector() => _weightVectors.Clear();

        public MiddleWeight Clone() {
            MiddleWeight middleWeight = new MiddleWeight(_layNo);
            WeightVector[] array = new WeightVector[_weightVectors.Count];
            for (int i = 0; i < _weightVectors.Count; i++) {
                array[i] = (WeightVector)_weightVectors[i].Clone();
            }
            middleWeight.WeightVectors = array;
            return middleWeight;
        }
    }
}
