/*
 * Keeps a score as a level value plus a one-hot bool array over the levels, where only position
 * Value - 1 is true. The constructor and the Value setter rebuild that array; setting LevelNumber
 * replaces it with all false, so LevelNumber must be set before Value.
 */
using Newtonsoft.Json;

namespace FuzzyComprehensiveEvaluation.Model {
    public class Score {
        private int _val;

        private int _lvNumber;


        private string _id;

        private string _levelTypeName;

        private bool _isObjective;

        private double _oriObjectiveValue;

        private bool[] _term;

        public string ID {
            get => _id;
            set => _id = value;
        }

        public int LevelNumber {
            get => _lvNumber;
            set {
                _lvNumber = value;
                _term = new bool[_lvNumber];
            }
        }

        public string LevelTypeName {
            get => _levelTypeName;
            set => _levelTypeName = value;
        }

        /// <summary>
        /// Example: with 5 levels, Value 3 gives false, false, true, false, false; a Value of 0,
        /// below 0 or above the level count leaves every entry false.
        /// </summary>
        public int Value {
            get => _val;
            set {
                _val = value;
                for (int i = 0; i < _term.Length; i++) {
                    if (i != _val - 1) {
                        _term[i] = false;
                        continue;
                    }
                    _term[i] = true;
                }
            }
        }

        public bool IsObjective {
            get => _isObjective;
            set => _isObjective = value;
        }

        public double OriObjectiveValue {
            get => _oriObjectiveValue;
            set => _oriObjectiveValue = value;
        }

        /// <summary>
        /// Not serialized; the constructor and the Value setter rebuild it from the stored value.
        /// </summary>
        [JsonIgnore]
        public bool[] Term => _term;

        public Score(string id, int val, int lvNumber, string levelTypeName = null) {
            _val = -1;
            _lvNumber = -1;
            ID = id;
            _val = val;
            _lvNumber = lvNumber;
            LevelTypeName = levelTypeName;
            _term = new bool[lvNumber];
            if (val < 0) {
                for (int i = 0; i < lvNumber; i++) {
                    _term[i] = false;
                }
            }
            for (int i = 0; i < lvNumber; i++) {
                if (i != val - 1) {
                    _term[i] = false;
                    continue;
                }
                _term[i] = true;
            }
        }

        /// <summary>
        /// Keeps only the first length entries; a length larger than the current array leaves it as
        /// it is, and LevelNumber does not change.
        /// </summary>
        public void TrimTerm(int length) {
            if (_term.Length < length) {
                return;
            }
            bool[] array = new bool[length];
            for (int i = 0; i < length; i++) {
                array[i] = _term[i];
            }
            _term = array;
        }

        /// <summary>
        /// The copy rebuilds its array from Value and the level count, so a trimmed array comes
        /// back at full length.
        /// </summary>
        public Score Clone() {
            Score result = new Score(ID, Value, _lvNumber, LevelTypeName) {
                IsObjective = _isObjective,
                OriObjectiveValue = _oriObjectiveValue
            };
            return result;
        }
    }
}
