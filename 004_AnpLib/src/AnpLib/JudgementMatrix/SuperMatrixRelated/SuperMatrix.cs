/*
 * Holds a square grid of ItemOfSuperMatrix cells; each cell carries a value, its own Row and
 * Column, and the cluster and element IDs of both sides it links. Callers reach a cell either by
 * row and column or by all four IDs. The ID overloads scan the whole grid row by row and act on
 * the first cell that matches. Row-level lookups (element index, cluster runs) read only column 0
 * and treat its first-side IDs as those of the whole row. Clone copies cells through the same
 * getters and setters, and SetValue4Sensitive rewrites one cell while rescaling the rest of its
 * column so the column total stays the same.
 */
using System;
using AnpLib.DataStructure;

namespace AnpLib.JudgementMatrix.SuperMatrixRelated
{
    /// <summary>
    /// 超行列
    /// </summary>
    public partial class SuperMatrix
    {
        /// <summary>
        /// Jagged array indexed [row][column]; the constructor fills every slot, so later code
        /// reads cells without null checks.
        /// </summary>
        private ItemOfSuperMatrix[][] _superMatrix = null;

        /// <summary>
        /// Backing value for Dimense; setting Dimense does not resize _superMatrix, which is why
        /// GetSuperMatrixArray compares the two before copying.
        /// </summary>
        private int ct;

        /// <summary>
        /// 行列の次元
        /// </summary>
        public int Dimense
        { get { return ct; } set { ct = value; } }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dimense"></param>
        public SuperMatrix(int dimense)
        {
            Dimense = dimense;

            _superMatrix = new ItemOfSuperMatrix[dimense][];

            for (int i = 0; i < dimense; i++)
            {
                // Each cell is built with i and j and null IDs; the row/column overloads later
                // check the cell's Row and Column against the index before touching it.
                _superMatrix[i] = new ItemOfSuperMatrix[dimense];
                for (int j = 0; j < dimense; j++)
                { _superMatrix[i][j] = new ItemOfSuperMatrix(i, j, null, null, null, null, -1); }
            }
        }

        /// <summary>
        /// double配列に変換する
        /// </summary>
        /// <returns></returns>
        public double[][] GetSuperMatrixArray()
        {
            double[][] _result = null;
            // Returns null rather than a partial array when storage is missing or its length no
            // longer matches Dimense.
            if (_superMatrix == null) { return null; }
            if (_superMatrix.Length != Dimense) { return null; }

            _result = new double[Dimense][];
            for (int i = 0; i < Dimense; i++)
            {
                _result[i] = new double[Dimense];
                for (int j = 0; j < Dimense; j++)
                { _result[i][j] = _superMatrix[i][j].Value; }
            }

            return _result;
        }

        /// <summary>
        /// インデックスを指定し、その行列に属する要素ＩＤを得る
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public string GetElementIdByIndex(int index)
        {
            // The row's element ID is taken from column 0 only; an index outside 0..Dimense-1
            // throws IndexOutOfRangeException instead of returning a marker.
            return _superMatrix[index][0].Element1Id;
        }

        /// <summary>
        /// 要素ＩＤを指定し、インデックスを特定する
        /// </summary>
        /// <param name="elementId"></param>
        /// <returns>見つからない場合は、－１</returns>
        public int GetIndexByElementId(string elementId)
        {
            int _result = -1;

            // Linear scan comparing each row's column-0 Element1Id; the first matching row wins,
            // so a duplicated ID resolves to the lower index, and -1 is returned when no row
            // matches.
            for (int i = 0; i < _superMatrix.Length; i++)
            {
                if (_superMatrix[i][0].Element1Id.Equals(elementId))
                {
                    _result = i;
                    break;
                }
            }

            return _result;
        }

        /// <summary>
        /// クラスタ１また&要素１、クラスタ２および要素２を指定して、指定のアイテムの値、行、列の位置を取得する。
        /// </summary>
        /// <param name="cluster1"></param>
        /// <param name="element1"></param>
        /// <param name="cluster2"></param>
        /// <param name="element2"></param>
        /// <param name="rowOfItem"></param>
        /// <param name="columnOfItem"></param>
        /// <returns>-1を返した場合は見つからない。</returns>
        public double GetItemInfo(string cluster1, string element1, string cluster2, string element2, out int rowOfItem, out int columnOfItem)
        {
            double _result = -1;
            // The value and both out positions start at -1 and keep it when no cell matches all
            // four IDs.
            int _row = -1, _column = -1;
            ItemOfSuperMatrix[][] _targetSuperM = _superMatrix;
            for (int index = 0; index < _targetSuperM.Length; index++)
            {
                ItemOfSuperMatrix[] _targetRow = _targetSuperM[index];
                for (int index2 = 0; index2 < _targetRow.Length; index2++)
                {
                    ItemOfSuperMatrix _t = _targetRow[index2];
                    // A null in any of the four ID fields rules the cell out, so cells that never
                    // received IDs are never matched.
                    if (_t.OwnerCluster1Id == null) { continue; }
                    if (!_t.OwnerCluster1Id.Equals(cluster1)) { continue; }
                    if (null == _t.Element1Id) { continue; }
                    if (!_t.Element1Id.Equals(element1)) { continue; }
                    if (null == _t.OwnerCluster2Id) { continue; }
                    if (!_t.OwnerCluster2Id.Equals(cluster2)) { continue; }
                    if (null == _t.Element2Id) { continue; }
                    if (!_t.Element2Id.Equals(element2)) { continue; }

                    _result = _t.Value;
                    // The position comes from the cell's own Row and Column fields, not from the
                    // loop indexes.
                    _row = _t.Row;
                    _column = _t.Column;
                    break;
                }

                if (_result > 0) { break; }
            }

            rowOfItem = _row;
            columnOfItem = _column;

            return _result;
        }

        /// <summary>
        /// 指定の行と列の要素の値を返す。
        /// </summary>
        /// <param name="row"></param>
        /// <param name="column"></param>
        /// <returns> -1を返した場合は見つからない </returns>
        public double GetItemInfo(int row, int column)
        {
            double _result = -1;

            // do/while(false) lets each failed check break straight to the shared return.
            do
            {
                // Only the upper bound is checked here; a cell whose stored Row or Column
                // disagrees with its slot counts as not found and yields -1.
                if (column >= _superMatrix.Length) { break; }
                if (row >= _superMatrix.Length) { break; }
                if (_superMatrix[row][column].Row != row) { break; }
                if (_superMatrix[row][column].Column != column) { break; }

                _result = _superMatrix[row][column].Value;
            } while (false);

            return _result;
        }

        /// <summary>
        /// クラスタ１、要素１、クラスタ２および要素２を指定して、アイテムに値を格納する。
        /// </summary>
        /// <param name="cluster1"></param>
        /// <param name="element1"></param>
        /// <param name="cluster2"></param>
        /// <param name="element2"></param>
        /// <param name="val"></param>
        /// <returns>見つかった場合は True</returns>
        public bool SetItemInfo(string cluster1, string element1, string cluster2, string element2, double val)
        {
            bool _result = false;
            var _targetSuperM = _superMatrix;
            // Row-major scan; only the first cell matching all four IDs is written, and false
            // means no cell matched and nothing changed.
            for (int index1 = 0; index1 < _targetSuperM.Length; index1++)
            {
                var _targetRow = _targetSuperM[index1];
                for (int index2 = 0; index2 < _targetRow.Length; index2++)
                {
                    var _t = _targetRow[index2];
                    if (_t.OwnerCluster1Id == null) { continue; }
                    if (!_t.OwnerCluster1Id.Equals(cluster1)) { continue; }
                    if (null == _t.Element1Id) { continue; }
                    if (!_t.Element1Id.Equals(element1)) { continue; }
                    if (null == _t.OwnerCluster2Id) { continue; }
                    if (!_t.OwnerCluster2Id.Equals(cluster2)) { continue; }
                    if (null == _t.Element2Id) { continue; }
                    if (!_t.Element2Id.Equals(element2)) { continue; }

                    _t.Value = val;
                    _result = true;
                    break;
                }

                if (_result) { break; }
            }

            return _result;
        }

        /// <summary>
        /// 行と列を指定してアイテムに値をセットする。
        /// 行もしくは列が範囲外の場合は、False を返す。
        /// </summary>
        /// <param name="row"></param>
        /// <param name="column"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        public bool SetItemInfo(int row, int column, double val, string cluster1Id = null, string element1Id = null, string cluster2Id = null, string element2Id = null)
        {
            bool _result = false;

            do
            {
                // Same bounds and position checks as GetItemInfo(int,int); on any failure nothing
                // is written and false is returned.
                if (row >= _superMatrix.Length) { break; }
                if (column >= _superMatrix.Length) { break; }
                if (_superMatrix[row][column].Row != row) { break; }
                if (_superMatrix[row][column].Column != column) { break; }

                _superMatrix[row][column].Value = val;

                // Each ID is overwritten only when supplied, so a call that passes just a value,
                // as SetValue4Sensitive makes, keeps the cell's existing IDs.
                if (cluster1Id != null)
                {
                    _superMatrix[row][column].OwnerCluster1Id = cluster1Id;
                }

                if (cluster2Id != null)
                {
                    _superMatrix[row][column].OwnerCluster2Id = cluster2Id;
                }

                if (element1Id != null)
                {
                    _superMatrix[row][column].Element1Id = element1Id;
                }

                if (element2Id != null)
                {
                    _superMatrix[row][column].Element2Id = element2Id;
                }

                _result = true;

            } while (false);

            return _result;
        }


        /// <summary>
        /// 行列情報を取得する。
        /// </summary>
        /// <returns></returns>
        public System.Collections.Generic.List<SubMatrixInfo> GetSubMatrixInfo()
        {
            var _result = new System.Collections.Generic.List<SubMatrixInfo>();

            string _clusterIdTmp = null;
            SubMatrixInfo _wwww = null;

            // Splits the rows into runs of consecutive rows whose column-0 OwnerCluster1Id is
            // equal; rows with clusters A, A, B, B, B give {A, 0..1} and {B, 2..4}. A cluster
            // whose rows are split by another cluster yields one entry per run.
            for (var i = 0; i < _superMatrix.Length; i++)
            {
                string _clusterId = _superMatrix[i][0].OwnerCluster1Id;
                if (_clusterIdTmp == null)
                {
                    _clusterIdTmp = _clusterId;
                    _wwww = new SubMatrixInfo
                    {
                        ClusterId = _clusterId,
                        BeginIndex = i
                    };
                    continue;
                }

                // Same cluster as the open run extends it; otherwise the run is closed at the
                // previous row and a new one opens at this row.
                if (_clusterIdTmp.Equals(_clusterId)) { continue; }
                _wwww.EndIndex = i - 1;
                _result.Add(_wwww);

                _wwww = new SubMatrixInfo
                {
                    ClusterId = _clusterId,
                    BeginIndex = i
                };
                _clusterIdTmp = _clusterId;
            }
            // The last open run is closed at the final row here, since no later change of cluster
            // exists to close it inside the loop.
            _wwww.EndIndex = _superMatrix.Length - 1;
            _result.Add(_wwww);

            return _result;
        }

        /// <summary>
        /// 指定の行と列に該当する、クラスタＩＤ、要素ＩＤを得る。
        /// </summary>
        /// <param name="row"></param>
        /// <param name="column"></param>
        /// <param name="clusterId1"></param>
        /// <param name="elementId1"></param>
        /// <param name="clusterId2"></param>
        /// <param name="elementId2"></param>
        /// <returns></returns>
        public bool GetClusterIdsByRowAndColumn(int row, int column, out string clusterId1, out string elementId1, out string clusterId2, out string elementId2)
        {
            bool _result = false;
            string _clusterId1 = default(string), _elementId1 = default(string), _clusterId2 = default(string), _elementId2 = default(string);

            do
            {
                // On any failed check every out value stays null and false is returned.
                if (row >= _superMatrix.Length) { break; }
                if (column >= _superMatrix.Length) { break; }
                if (_superMatrix[row][column].Row != row) { break; }
                if (_superMatrix[row][column].Column != column) { break; }

                _elementId1 = _superMatrix[row][column].Element1Id;
                _clusterId2 = _superMatrix[row][column].OwnerCluster2Id;
                _elementId2 = _superMatrix[row][column].Element2Id;
                _clusterId1 = _superMatrix[row][column].OwnerCluster1Id;

                _result = true;

            } while (false);

            clusterId1 = _clusterId1;
            elementId1 = _elementId1;
            clusterId2 = _clusterId2;
            elementId2 = _elementId2;

            return _result;
        }

        /// <summary>
        /// インスタンスを複製する。
        /// </summary>
        /// <returns></returns>
        public SuperMatrix Clone()
        {
            SuperMatrix _result;
            string _clusterId1, _elementId1, _clusterId2, _elementId2;
            double _val;

            // The copy starts from fresh constructor cells, so each SetItemInfo call passes its
            // position check; the value and four IDs are copied cell by cell, and a null ID leaves
            // the new cell's constructor default in place.
            _result = new SuperMatrix(Dimense);

            for (int row = 0; row < Dimense; row++)
            {
                for (int column = 0; column < Dimense; column++)
                {
                    GetClusterIdsByRowAndColumn(row, column, out _clusterId1, out _elementId1, out _clusterId2, out _elementId2);
                    _val = GetItemInfo(row, column);

                    _result.SetItemInfo(row, column, _val, _clusterId1, _elementId1, _clusterId2, _elementId2);
                }
            }

            return _result;
        }

        /// <summary>
        /// 感度分析用として、指定の値に訂正する。
        /// </summary>
        /// <param name="row"></param>
        /// <param name="column"></param>
        /// <param name="value"></param>
        public void SetValue4Sensitive(int row, int column, double value)
        {
            // Sets (row, column) to value and spreads the difference over the other rows of that
            // column in proportion to their current values, keeping the column total. Example:
            // column 0.2, 0.3, 0.5 with row 0 set to 0.4 gives _b = -0.2 and _sum = 0.8, then 0.3
            // - 0.2*0.375 = 0.225 and 0.5 - 0.2*0.625 = 0.375, so the total is still 1.0.
            do
            {
                double _b, _c1, _orgdata = GetItemInfo(row, column);
                double _sum;

                // A cell below 1e-9 in magnitude gives no base to scale from, so the whole column
                // is left untouched.
                if (Math.Abs(_orgdata) < 0.000000001) { break; }

                _b = _orgdata - value;

                // The other rows' sum is taken before any write, so every later ratio _c1/_sum
                // uses the original column values.
                _sum = 0d;
                for (int rowIndex = 0; rowIndex < Dimense; rowIndex++)
                {
                    if (rowIndex == row) { continue; }

                    _sum += GetItemInfo(rowIndex, column);
                }

                // When the other rows sum to about zero there is nothing to redistribute to: the
                // chosen row becomes 1 and every other row 0, whatever value was requested.
                if (Math.Abs(_sum) < 0.000000001)
                {
                    for (int rowIndex = 0; rowIndex < Dimense; rowIndex++)
                    {
                        if (rowIndex == row)
                        {
                            SetItemInfo(rowIndex, column, 1d);
                            continue;
                        }
                        SetItemInfo(rowIndex, column, 0);
                    }
                    break;
                }

                for (int rowIndex = 0; rowIndex < Dimense; rowIndex++)
                {
                    if (rowIndex == row)
                    {
                        SetItemInfo(rowIndex, column, value);
                        continue;
                    }

                    // Each row is read just before it is written and only its own cell changes, so
                    // the reads see original values.
                    _c1 = GetItemInfo(rowIndex, column);

                    // Near-zero cells are forced to exactly 0 rather than scaled.
                    if (Math.Abs(_c1) < 0.000000001)
                    {
                        SetItemInfo(rowIndex, column, 0);
                        continue;
                    }

                    // Adds this row's share of the difference; the shares of all other rows total
                    // _b (less the tiny amounts of zeroed cells), which offsets the change made to
                    // the chosen row.
                    SetItemInfo(rowIndex, column, _c1 + _b * (_c1 / _sum));
                }
            } while (false);
        }
    }
}
