using AnpLib.Common;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using Common.DataStruct;
using Microsoft.Win32;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using yaanp.Models;

namespace yaanp.ViewModels {
    public partial class MainViewModel : Screen {

        /// <summary>
        /// アンケート設定用IDTextPairのリスト作成
        /// </summary>
        /// <returns>IDTextPairのリスト作成</returns>
        private List<IdTextPairWithSelection> GetMatrixInfoForSurveySettings() {
            // Builds the rows of the survey-settings list in a fixed order: control matrices
            // first, then network-cluster matrices, then network-node matrices, each group sorted
            // on its own by MatrixInfo4Survey's ordering. A matrix whose lookup throws is dropped
            // silently, so a broken element yields a missing row rather than an error.
            List<IdTextPairWithSelection> idTextPairs = new List<IdTextPairWithSelection>();
            int networkNumber = this.GetNetworkNumber();
            List<MatrixInfo4Survey> controlClusterMatrixInfoList = new();
            foreach (var matrix in _model.JudgementMatricesData.ControlMatrices) {
                try {
                    // A matrix with zero or one lower element has no pairs to compare, so it never
                    // produces a survey question.
                    if (matrix.LowerElementsId.Count <= 1) {
                        // 比較要素が一つの場合は何もしない
                        continue;
                    }
                    // The control cluster itself has no element entry, so it gets sort index 0 and
                    // is not looked up; any other upper element must exist or the matrix is
                    // skipped by the catch.
                    int controlId = (matrix.UpperElementId.Equals(_model.AnpModelData.GoalId)) ? 0 : _model.AnpModelData.GetElementById(matrix.UpperElementId).SortIndex;
                    MatrixInfo4Survey matrixInfo = new MatrixInfo4Survey(
                        matrix.UpperElementId, controlId, null,
                        matrix.OwnerClusterId, matrix.LowerElementsId, matrix.Uuid,
                        matrix.RelativeValues);
                    controlClusterMatrixInfoList.Add(matrixInfo);
                } catch (Exception) { }
            }
            controlClusterMatrixInfoList.Sort();
            List<MatrixInfo4Survey> networkClusterMatrixInfoList = new();
            List<MatrixInfo4Survey> networkNodeMatrixInfoList = new();
            // Plain AHP models have only control matrices; the two network groups stay empty and
            // their loops below add nothing.
            if (_model.ModelType != ProjectType.Ahp) {
                //クラスター図要素の行列の記録
                List<JudgementMatricesOfANetwork> networkClusterListList = _model.JudgementMatricesData.NetworkClusterMatrices;
                foreach (var networkClusterList in networkClusterListList) {
                    var matrices = networkClusterList.Matrices;
                    foreach (var matrix in matrices) {
                        try {
                            if (matrix.LowerElementsId.Count <= 1) {
                                // 比較要素が一つの場合は何もしない
                                continue;
                            }
                            int fromSortIndex = _model.AnpModelData.GetElementById(matrix.UpperElementId).SortIndex;
                            MatrixInfo4Survey matrixInfo = new MatrixInfo4Survey(
                                matrix.UpperElementId, fromSortIndex, null,
                                matrix.OwnerClusterId, matrix.LowerElementsId,
                                matrix.Uuid, matrix.RelativeValues, matrix.NetworkId);
                            networkClusterMatrixInfoList.Add(matrixInfo);
                        } catch (Exception) { }
                    }
                }
                networkClusterMatrixInfoList.Sort();

                //ノード図要素の行列の記録
                List<JudgementMatricesOfANetwork> networkNodeListList = _model.JudgementMatricesData.NetworkNodeMatrices;
                foreach (var networkNodeList in networkNodeListList) {
                    var matrices = networkNodeList.Matrices;
                    foreach (var matrix in matrices) {
                        try {
                            if (matrix.LowerElementsId.Count <= 1) {
                                // 比較要素が一つの場合は何もしない
                                continue;
                            }
                            int fromSortIndex = _model.AnpModelData.GetElementById(matrix.UpperElementId).SortIndex;
                            // Only node matrices carry the cluster of their upper element, which
                            // is used later in the question text.
                            string? fromClusterId = GetClusterIdOfElement(matrix.UpperElementId);
                            MatrixInfo4Survey matrixInfo = new MatrixInfo4Survey(
                                matrix.UpperElementId, fromSortIndex, fromClusterId,
                                matrix.OwnerClusterId, matrix.LowerElementsId,
                                matrix.Uuid, matrix.RelativeValues, matrix.NetworkId);
                            networkNodeMatrixInfoList.Add(matrixInfo);
                        } catch (Exception) { }
                    }
                }
                networkNodeMatrixInfoList.Sort();
            }
            if (controlClusterMatrixInfoList != null) {
                foreach (MatrixInfo4Survey matrixInfo in controlClusterMatrixInfoList) {
                    if ((matrixInfo != null) && (matrixInfo.RelativeValues != null) && (matrixInfo.RelativeValues.Count > 0)) {
                        string question;
                        try {
                            question = _model.AnpModelData.GetElementById(matrixInfo.UpperId).MainText;
                        } catch (Exception) {
                            question = "";
                        }
                        int recordNumber;
                        if (matrixInfo.LowerItemIds != null) {
                            // Number of pairwise comparisons among n items, n(n-1)/2; for example
                            // 4 lower elements give 4*3/2 = 6 questions.
                            recordNumber = matrixInfo.LowerItemIds.Count * (matrixInfo.LowerItemIds.Count - 1) / 2;
                        } else {
                            recordNumber = 0;
                        }
                        IdTextPairWithSelection idTextPair = new IdTextPairWithSelection(matrixInfo.Uuid, question, recordNumber.ToString(), true);
                        idTextPairs.Add(idTextPair);
                    }
                }
            }
            if (networkClusterMatrixInfoList != null) {
                foreach (MatrixInfo4Survey matrixInfo in networkClusterMatrixInfoList) {
                    //対象ネットワーク名を取得する
                    string? networkName = null;
                    // The network name is fetched before the null check on matrixInfo; a failed
                    // lookup falls back to an empty string, so the name prefix becomes just a
                    // leading space.
                    try {
                        networkName = _model.AnpModelData.GetElementById(matrixInfo.NetworkId).MainText;
                    } catch (Exception) {
                        networkName = "";
                    }
                    if ((matrixInfo != null) && (matrixInfo.RelativeValues != null) && (matrixInfo.RelativeValues.Count > 0)) {
                        string? question1 = null;
                        try {
                            question1 = _model.AnpModelData.GetElementById(matrixInfo.UpperId).MainText;
                        } catch (Exception) {
                            question1 = "";
                        }
                        // The network name is prefixed only when the model has more than one
                        // network, since a single network needs no disambiguation.
                        if (networkNumber > 1) {
                            question1 = networkName + " " + question1;
                        }
                        int recordNumber;
                        if (matrixInfo.LowerItemIds != null) {
                            recordNumber = matrixInfo.LowerItemIds.Count * (matrixInfo.LowerItemIds.Count - 1) / 2;
                        } else {
                            recordNumber = 0;
                        }
                        IdTextPairWithSelection idTextPair = new IdTextPairWithSelection(matrixInfo.Uuid, question1, recordNumber.ToString(), true);
                        idTextPairs.Add(idTextPair);
                    }
                }
            }
            if (networkNodeMatrixInfoList != null) {
                foreach (MatrixInfo4Survey matrixInfo in networkNodeMatrixInfoList) {
                    if ((matrixInfo != null) && (matrixInfo.RelativeValues != null) && (matrixInfo.RelativeValues.Count > 0)) {
                        //対象ネットワーク名を取得する
                        string? networkName = null;
                        try {
                            networkName = _model.AnpModelData.GetElementById(matrixInfo.NetworkId).MainText;
                        } catch (Exception) {
                            networkName = "";
                        }
                        //対象ネットワークに属するクラスタを取得する
                        string fromClusterId = GetClusterIdOfElement(matrixInfo.UpperId);
                        string? fromClusterText = null;
                        try {
                            fromClusterText = _model.AnpModelData.GetElementById(fromClusterId).MainText;
                        } catch (Exception) {
                            // A missing cluster leaves the text null rather than empty, which
                            // selects the shorter question form below without the cluster name.
                            fromClusterText = null;
                        }
                        //ノード名を取得する
                        string? fromNodeText = null;
                        try {
                            fromNodeText = _model.AnpModelData.GetElementById(matrixInfo.UpperId).MainText;
                        } catch (Exception) {
                            fromNodeText = "";
                        }
                        // owner名を取得する
                        string? ownerNodeText = null;
                        try {
                            ownerNodeText = _model.AnpModelData.GetElementById(matrixInfo.OwnerId).MainText;
                        } catch (Exception) {
                            ownerNodeText = "";
                        }
                        //質問文を作成する
                        string question1 = null!;
                        // Question text is "[network] [cluster] node の owner の影響", dropping the
                        // network part for a single network and the cluster part when its text is
                        // null.
                        if (networkNumber > 1) {
                            if (fromClusterText != null) {
                                question1 = networkName + " " + fromClusterText + " " + fromNodeText + " の " + ownerNodeText + "の影響";
                            } else {
                                question1 = networkName + " " + fromNodeText + " の " + ownerNodeText + "の影響";
                            }
                        } else {
                            if (fromClusterText != null) {
                                question1 = fromClusterText + " " + fromNodeText + " の " + ownerNodeText + "の影響";
                            } else {
                                question1 = fromNodeText + " の " + ownerNodeText + "の影響";
                            }
                        }
                        // The enclosing check already requires RelativeValues to be non-null with
                        // at least one entry, so the first branch is not reached from here.
                        if (matrixInfo.RelativeValues == null) {
                            IdTextPairWithSelection idTextPair = new IdTextPairWithSelection(matrixInfo.Uuid, question1, "値なし", true);
                            idTextPairs.Add(idTextPair);
                        } else if (matrixInfo.RelativeValues.Count > 0) {
                            // Unlike the other two groups, node rows show the count of stored
                            // relative values, not the n(n-1)/2 pair count.
                            IdTextPairWithSelection idTextPair = new IdTextPairWithSelection(matrixInfo.Uuid, question1, matrixInfo.RelativeValues.Count.ToString(), true);
                            idTextPairs.Add(idTextPair);
                        }
                    }

                }
            }

            return idTextPairs;
        }

    }
}
