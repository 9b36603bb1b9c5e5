/*
 * Orders the nodes of a directed graph given as a square boolean adjacency matrix so that every
 * edge points from an earlier node to a later one. It first collects the nodes with no incoming
 * edges, then repeatedly takes the oldest one, appends it to the result and clears its outgoing
 * edges. Any node whose last incoming edge was just cleared joins the waiting list. The caller's
 * matrix is consumed in the process, and any edge still set at the end signals a cycle.
 */
using System;
using System.Collections.Generic;

namespace AnpLib.Algorithm
{
    /// <summary>
    /// グラフ理論向けのアルゴリズムを格納するクラス
    /// </summary>
    public class Graph
    {
        #region 1. Scan Row Layer (Tentative Version) Algorithm

        /// <summary>
        /// 隣接行列で表されたグラフをトポロジカルソートする
        /// </summary>
        /// <param name="adjacentMatrix">隣接行列（adjacentMatrix[i][j] が true のとき i から j への辺がある）。処理中に辺は取り除かれる</param>
        /// <param name="sortResult">整列済のノード番号の列（入力が不正な場合は null）</param>
        /// <returns>入力が不正な場合、または閉路が残る場合 true</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool TopologicalSort(bool[][] adjacentMatrix, out List<int> sortResult)
        {
            bool hasExist;
            int targetNode;
            List<int> sorted;
            List<int> normalProperty;

            if (adjacentMatrix == null)
            {
                sortResult = null;
                return true;
            }
            if (adjacentMatrix.Length == 0)
            {
                sortResult = null;
                return true;
            }
            if (adjacentMatrix[0] == null)
            {
                sortResult = null;
                return true;
            }
            // Only the first row's length is compared with the row count to confirm the matrix is
            // square.
            if (adjacentMatrix[0].Length != adjacentMatrix.Length)
            {
                sortResult = null;
                return true;
            }

            // Starts false, so a graph whose edges are all cleared returns false.
            hasExist = false;
            sorted = new List<int>();
            normalProperty = new List<int>();

            // 入力辺を持たないノードを集める
            for (int col = 0; col < adjacentMatrix.Length; col++)
            {
                bool hasNoInput = true;
                for (int row = 0; row < adjacentMatrix.Length; row++)
                {
                    if (adjacentMatrix[row][col])
                    {
                        hasNoInput = false;
                        break;
                    }
                }

                if (hasNoInput)
                {
                    normalProperty.Add(col);
                }
            }

            // Taking from the front makes this a first-in-first-out queue. For edges 0→1 and 1→2
            // the queue starts as [0], and the result grows to [0,1,2].
            while (normalProperty.Count > 0)
            {
                targetNode = normalProperty[0];
                normalProperty.RemoveAt(0);
                sorted.Add(targetNode);

                // 対象ノードから出る辺を取り除く
                List<int> removedTargets = new List<int>();
                for (int col = 0; col < adjacentMatrix.Length; col++)
                {
                    if (adjacentMatrix[targetNode][col])
                    {
                        removedTargets.Add(col);
                        // This writes into the caller's arrays, and the final scan relies on these
                        // cleared edges.
                        adjacentMatrix[targetNode][col] = false;
                    }
                }

                // 入力辺がなくなったノードを追加する
                foreach (int node in removedTargets)
                {
                    bool hasNoInput = true;
                    // A target can still have edges from nodes not yet emitted, so its whole
                    // column is checked again.
                    for (int row = 0; row < adjacentMatrix.Length; row++)
                    {
                        if (adjacentMatrix[row][node])
                        {
                            hasNoInput = false;
                            break;
                        }
                    }

                    if (hasNoInput)
                    {
                        // A node's last incoming edge is cleared only once, so it is queued at
                        // most once.
                        normalProperty.Add(node);
                    }
                }
            }

            // 辺が残っていれば閉路がある
            for (int row = 0; row < adjacentMatrix.Length; row++)
            {
                // A leftover edge means its source was never emitted, as with a self-loop or a
                // node on or below a cycle.
                for (int col = 0; col < adjacentMatrix.Length; col++)
                {
                    if (adjacentMatrix[row][col])
                    {
                        hasExist = true;
                        break;
                    }
                }

                if (hasExist)
                {
                    break;
                }
            }

            // Even when a cycle is found, this list holds the nodes emitted before the queue ran
            // out.
            sortResult = sorted;
            return hasExist;
        }
        #endregion
    }
}
