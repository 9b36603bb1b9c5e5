/*
 * Turns one survey respondent's pairwise answers into an Expert whose judgement matrices are
 * filled from those answers. A fresh set of matrices is generated by the model parser, and then
 * the control matrices, the network cluster matrices and the network node matrices are walked in
 * that order. For every relative value, text keys are built from the display names of the matrix
 * element and the two compared elements, and the respondent's records are scanned for a match. A
 * match in stored orientation writes the value, a swapped match writes its reciprocal, and missing
 * or negative answers leave -1. Failed name lookups add a message to one shared error list and
 * skip that item.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using AnpLib;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using yaanp.Views;
using Common;
using Common.WjxSurvey;
using Telerik.Windows.Controls;
using yaanp.Properties;
using Telerik.Windows.Diagrams.Core;
using Application = System.Windows.Application;
using Matrix = System.Windows.Media.Matrix;
using Panel = System.Windows.Controls.Panel;
using Point = System.Windows.Point;
using Window = System.Windows.Window;
using Telerik.Windows.Documents.Spreadsheet.Model.Shapes;
using System.Windows.Media;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {

        #region 求解
        /// <summary>
        /// The JIT is told not to inline this method, so it keeps its own stack frame. It returns
        /// null when no matrices can be produced; otherwise it returns an Expert together with
        /// every lookup message collected along the way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Expert ReadExpertDataFromWjxDataRow(PairwiseOfExpert pwOfExpert, out List<string> errors)
        {
            // All three matrix groups add to this one list, and it is handed out through errors on
            // every return path, including the two early returns.
            List<string> errs = new List<string>();
            JudgementMatrices jms = null;
            errors = null;

            // Without a parser no matrices can be generated, so the method stops here with a
            // single message and no Expert.
            if (_modelParser == null)
            {
                errs.Add("模型解析器不可用。");
                errors = errs;
                return null;
            }

            // Each call asks the parser for a new set of matrices rather than reusing earlier
            // ones. Because of that, the values written below belong only to this respondent and
            // do not overwrite another expert's matrices.
            jms = (JudgementMatrices)_modelParser.GenMatrices(MinimumChangeAdjustPrecise);

            // A null result from the parser is reported as a model parsing error, and no Expert is
            // built.
            if (jms == null)
            {
                errs.Add("解析模型时出错。");
                errors = errs;
                return null;
            }

            // Control matrices are matched by bare display names, with no network or cluster
            // prefix, unlike the two network groups further down.
            if (jms.ControlMatrices != null)
            {
                foreach (JudgementMatrix jmt in jms.ControlMatrices)
                {
                    // Empty control matrices are skipped entirely. The network groups below only
                    // check that the value list exists, not that it has entries.
                    if (jmt != null && jmt.RelativeValues != null && jmt.RelativeValues.Count > 0)
                    {
                        string elementName = null;
                        try
                        {
                            // Any exception here, whether from a missing element or a failed cast
                            // of MainText, is turned into an error message, and the whole matrix
                            // is skipped.
                            elementName = (string)_model.AnpModelData.GetElementById((string)GetIdOfElement(jmt)).MainText;
                        }
                        catch (Exception)
                        {
                            errs.Add("对象库中找不到判断矩阵\"" + GetIdOfElement(jmt) + "\"。");
                            continue;
                        }
                        // Each relative value is one cell comparing a left element with a right
                        // element; its value is always overwritten in the code below, with -1 as
                        // the fallback.
                        foreach (RelativeValue rv in jmt.RelativeValues)
                        {
                            string element1 = null;
                            string element2 = null;

                            try
                            {
                                // A failed lookup of either compared element skips only this cell,
                                // so its value is left exactly as the parser produced it.
                                element1 = (string)_model.AnpModelData.GetElementById((string)GetLeftElementIdForRelativeValue(rv)).MainText;
                            }
                            catch (Exception)
                            {
                                errs.Add("找不到判断矩阵\"" + GetIdOfElement(jmt) + "\"上的元素\"" + GetLeftElementIdForRelativeValue(rv) + "\"。");
                                continue;
                            }
                            try
                            {
                                element2 = (string)_model.AnpModelData.GetElementById((string)GetRightElementIdForRelativeValue(rv)).MainText;
                            }
                            catch (Exception)
                            {
                                errs.Add("找不到判断矩阵\"" + GetIdOfElement(jmt) + "\"上的元素\"" + GetRightElementIdForRelativeValue(rv) + "\"。");
                                continue;
                            }

                            // The scan stops at the first record that matches in either
                            // orientation. If the survey holds two records for the same pair,
                            // whichever comes first in Pairwises decides the value.
                            bool hasRecordFound = false;
                            foreach (PairwiseInformation pairwiseInfo in pwOfExpert.Pairwises)
                            {
                                // This is a forward match: the record's first element is the
                                // cell's left element, so the answer applies as it stands. Matrix
                                // and element names are compared with ordinal string equality.
                                if (pairwiseInfo.JudgmentMatrixName == elementName && pairwiseInfo.Element1Name == element1 && pairwiseInfo.Element2Name == element2)
                                {
                                    // When snapping is on, the raw answer is mapped to the nearest
                                    // index on the model's pairwise scale, and the level value at
                                    // that index is stored instead of the raw number.
                                    if (_isWjsImportedValueToLevel)
                                    {
                                        // A negative answer is stored as -1 in both modes; it is
                                        // never snapped or inverted.
                                        if (pairwiseInfo.Value < 0.0)
                                        {
                                            rv.Value = -1;
                                        }
                                        else
                                        {
                                            rv.Value = _model.PairwiseScaleType.GetScaleLevelValueByIndex(_model.PairwiseScaleType.GetSimilarIndexByDoubleValue(pairwiseInfo.Value));
                                        }
                                    }
                                    else
                                    {
                                        if (pairwiseInfo.Value < 0.0)
                                        {
                                            rv.Value = -1;
                                        }
                                        else
                                        {
                                            // Without snapping, the answer is copied unchanged.
                                            // For example, a record saying left versus right
                                            // equals 3 stores 3.
                                            rv.Value = pairwiseInfo.Value;
                                        }
                                    }
                                    hasRecordFound = true;
                                    break;
                                }
                                else if (pairwiseInfo.JudgmentMatrixName == elementName && pairwiseInfo.Element1Name == element2 && pairwiseInfo.Element2Name == element1)
                                {
                                    if (_isWjsImportedValueToLevel)
                                    {
                                        if (pairwiseInfo.Value < 0.0)
                                        {
                                            rv.Value = -1;
                                        }
                                        else
                                        {
                                            // In the swapped case, the answer is inverted before
                                            // snapping. For example, a record "right vs left = 4"
                                            // is passed to the scale as 0.25.
                                            rv.Value = _model.PairwiseScaleType.GetScaleLevelValueByIndex(_model.PairwiseScaleType.GetSimilarIndexByDoubleValue(1.0 / pairwiseInfo.Value));
                                        }
                                    }
                                    else
                                    {
                                        if (pairwiseInfo.Value < 0.0)
                                        {
                                            rv.Value = -1;
                                        }
                                        else
                                        {
                                            // Swapped records are inverted directly. For example,
                                            // a record stating the right element over the left as
                                            // 4 stores 0.25 in this cell.
                                            rv.Value = 1.0 / pairwiseInfo.Value;
                                        }
                                    }
                                    hasRecordFound = true;
                                    break;
                                }
                            }

                            // A cell with no matching record gets -1, the same marker used for
                            // negative answers.
                            if (!hasRecordFound)
                            {
                                rv.Value = -1;
                            }
                        }
                    }
                }
            }

            // The number of networks decides whether network names are prefixed to keys in both
            // network groups. With exactly one network, no prefix is added.
            int networkNumber = GetNetworkNumber();

            if (jms.NetworkClusterMatrices != null)
            {
                foreach (JudgementMatricesOfANetwork jm in jms.NetworkClusterMatrices)
                {
                    // Null network entries are skipped, and nothing is added to the error list for
                    // them.
                    if (jm == null)
                    {
                        continue;
                    }
                    foreach (JudgementMatrix jmt in jm.Matrices)
                    {
                        string prefix = "";
                        // The network name is looked up only when there are several networks. If
                        // the lookup fails, the prefix silently falls back to "" instead of
                        // producing an error.
                        if (networkNumber > 1)
                        {
                            try
                            {
                                prefix = (string)_model.AnpModelData.GetElementById((string)GetNetworkIdOfElement(jmt)).MainText;
                            }
                            catch (Exception)
                            {
                                prefix = "";
                            }
                        }
                        // Cluster matrices skip the empty check used for control matrices. An
                        // empty value list just loops zero times.
                        if (jmt != null && jmt.RelativeValues != null)
                        {
                            string elementName = null;
                            try
                            {
                                elementName = (string)_model.AnpModelData.GetElementById((string)GetIdOfElement(jmt)).MainText;
                            }
                            catch (Exception)
                            {
                                errs.Add("对象库中找不到判断矩阵\"" + GetIdOfElement(jmt) + "\"。");
                                continue;
                            }
                            // With several networks, the matrix key becomes "network,matrix". For
                            // example, network "N" and matrix element "G" give the key "N,G".
                            if (networkNumber > 1)
                            {
                                elementName = prefix + "," + elementName;
                            }
                            foreach (RelativeValue rv in jmt.RelativeValues)
                            {
                                string element1 = null;
                                string element2 = null;

                                try
                                {
                                    element1 = (string)_model.AnpModelData.GetElementById((string)GetLeftElementIdForRelativeValue(rv)).MainText;
                                }
                                catch (Exception)
                                {
                                    errs.Add("找不到判断矩阵\"" + GetIdOfElement(jmt) + "\"上的元素\"" + GetLeftElementIdForRelativeValue(rv) + "\"。");
                                    continue;
                                }
                                try
                                {
                                    element2 = (string)_model.AnpModelData.GetElementById((string)GetRightElementIdForRelativeValue(rv)).MainText;
                                }
                                catch (Exception)
                                {
                                    errs.Add("找不到判断矩阵\"" + GetIdOfElement(jmt) + "\"上的元素\"" + GetRightElementIdForRelativeValue(rv) + "\"。");
                                    continue;
                                }

                                // Compared elements get the same network prefix, so both sides of
                                // the match use "N,x" keys. Without the prefix they would never
                                // equal the survey names when several networks exist.
                                if (networkNumber > 1)
                                {
                                    element1 = prefix + "," + element1;
                                    element2 = prefix + "," + element2;
                                }


                                // The match and value rules here are the same as for control
                                // matrices, but they apply to the prefixed keys.
                                bool hasRecordFound = false;
                                foreach (PairwiseInformation pairwiseInfo in pwOfExpert.Pairwises)
                                {
                                    if (pairwiseInfo.JudgmentMatrixName == elementName && pairwiseInfo.Element1Name == element1 && pairwiseInfo.Element2Name == element2)
                                    {
                                        if (_isWjsImportedValueToLevel)
                                        {
                                            if (pairwiseInfo.Value < 0.0)
                                            {
                                                rv.Value = -1;
                                            }
                                            else
                                            {
                                                rv.Value = _model.PairwiseScaleType.GetScaleLevelValueByIndex(_model.PairwiseScaleType.GetSimilarIndexByDoubleValue(pairwiseInfo.Value));
                                            }
                                        }
                                        else
                                        {
                                            if (pairwiseInfo.Value < 0.0)
                                            {
                                                rv.Value = -1;
                                            }
                                            else
                                            {
                                                rv.Value = pairwiseInfo.Value;
                                            }
                                        }
                                        hasRecordFound = true;
                                        break;
                                    }
                                    else if (pairwiseInfo.JudgmentMatrixName == elementName && pairwiseInfo.Element1Name == element2 && pairwiseInfo.Element2Name == element1)
                                    {
                                        if (_isWjsImportedValueToLevel)
                                        {
                                            if (pairwiseInfo.Value < 0.0)
                                            {
                                                rv.Value = -1;
                                            }
                                            else
                                            {
                                                // The reciprocal is snapped just as in the
                                                // control-matrix branch, so a swapped answer of 4 is
                                                // looked up on the scale as 0.25.
                                                rv.Value = _model.PairwiseScaleType.GetScaleLevelValueByIndex(_model.PairwiseScaleType.GetSimilarIndexByDoubleValue(1.0 / pairwiseInfo.Value));
                                            }
                                        }
                                        else
                                        {
                                            if (pairwiseInfo.Value < 0.0)
                                            {
                                                rv.Value = -1;
                                            }
                                            else
                                            {
                                                rv.Value = 1.0 / pairwiseInfo.Value;
                                            }
                                        }
                                        hasRecordFound = true;
                                        break;
                                    }
                                }

                                // Unmatched cluster cells also fall back to -1.
                                if (!hasRecordFound)
                                {
                                    rv.Value = -1;
                                }
                            }
                        }
                    }
                }
            }

            // Node matrices add cluster names to their keys: the owning cluster of the matrix
            // element, and the cluster of the compared elements.
            if (jms.NetworkNodeMatrices != null)
            {
                foreach (JudgementMatricesOfANetwork jm in jms.NetworkNodeMatrices)
                {
                    if (jm == null)
                    {
                        continue;
                    }
                    foreach (JudgementMatrix jmt in jm.Matrices)
                    {
                        string prefix = "";
                        // The prefix rules match the cluster-matrix group: it is looked up only
                        // for several networks, and it becomes "" on failure.
                        if (networkNumber > 1)
                        {
                            try
                            {
                                prefix = (string)_model.AnpModelData.GetElementById((string)GetNetworkIdOfElement(jmt)).MainText;
                            }
                            catch (Exception)
                            {
                                prefix = "";
                            }
                        }
                        if (jmt != null && jmt.RelativeValues != null)
                        {
                            // The owning cluster is found from the matrix element's id. A null id
                            // or a failed lookup gives an empty cluster name rather than an error,
                            // so the key still has its comma-separated shape.
                            string clusterId = GetClusterIdOfElement((string)GetIdOfElement(jmt));
                            string clusterName = null;
                            if (clusterId != null)
                            {
                                try
                                {
                                    clusterName = (string)_model.AnpModelData.GetElementById((string)clusterId).MainText;
                                }
                                catch (Exception)
                                {
                                    clusterName = "";
                                }
                            }
                            else
                            {
                                clusterName = "";
                            }

                            string theOtherClusterName = null;
                            try
                            {
                                // The compared elements' cluster is looked up once per matrix and
                                // shared by every cell in it. A null id or any exception leaves
                                // "".
                                theOtherClusterName = GetTheOtherClusterId(jmt) == null ? "" : (string)_model.AnpModelData.GetElementById((string)GetTheOtherClusterId(jmt)).MainText;
                            }
                            catch (Exception)
                            {
                                theOtherClusterName = "";
                            }
                            string elementName = null;
                            try
                            {
                                elementName = (string)_model.AnpModelData.GetElementById((string)GetIdOfElement(jmt)).MainText;
                            }
                            catch (Exception)
                            {
                                // Only a missing matrix element is reported as an error; missing
                                // cluster names are not.
                                errs.Add("对象库中找不到判断矩阵\"" + GetIdOfElement(jmt)  + "\"。");
                                continue;
                            }

                            // For example, network "N", cluster "A" and element "a1" give the key
                            // "N,A,a1", while with a single network the key is "A,a1". An empty
                            // cluster name still leaves the comma, as in ",a1".
                            if (networkNumber > 1)
                            {
                                elementName = prefix + "," + clusterName + "," + elementName;
                            }
                            else
                            {
                                elementName = clusterName + "," + elementName;
                            }

                            foreach (RelativeValue rv in jmt.RelativeValues)
                            {
                                string element1 = null;
                                string element2 = null;

                                try
                                {
                                    element1 = (string)_model.AnpModelData.GetElementById((string)GetLeftElementIdForRelativeValue(rv)).MainText;
                                }
                                catch (Exception)
                                {
                                    errs.Add("找不到判断矩阵\"" + GetIdOfElement(jmt)  + "\"上的元素\"" + GetLeftElementIdForRelativeValue(rv) + "\"。");
                                    continue;
                                }
                                try
                                {
                                    element2 = (string)_model.AnpModelData.GetElementById((string)GetRightElementIdForRelativeValue(rv)).MainText;
                                }
                                catch (Exception)
                                {
                                    errs.Add("找不到判断矩阵\"" + GetIdOfElement(jmt)  + "\"上的元素\"" + GetRightElementIdForRelativeValue(rv) + "\"。");
                                    continue;
                                }

                                // Compared elements are keyed with the other cluster's name. For
                                // example, "b1" in cluster "B" becomes "N,B,b1", or "B,b1" with a
                                // single network.
                                if (networkNumber > 1)
                                {
                                    element1 = prefix + "," + theOtherClusterName + "," + element1;
                                    element2 = prefix + "," + theOtherClusterName + "," + element2;
                                }
                                else
                                {
                                    element1 = theOtherClusterName + "," + element1;
                                    element2 = theOtherClusterName + "," + element2;
                                }

                                // Node cells use the same forward, swapped, snapped and negative
                                // rules as the other two groups.
                                bool hasRecordFound = false;
                                foreach (PairwiseInformation pairwiseInfo in pwOfExpert.Pairwises)
                                {
                                    if (pairwiseInfo.JudgmentMatrixName == elementName && pairwiseInfo.Element1Name == element1 && pairwiseInfo.Element2Name == element2)
                                    {
                                        if (_isWjsImportedValueToLevel)
                                        {
                                            if (pairwiseInfo.Value < 0.0)
                                            {
                                                rv.Value = -1;
                                            }
                                            else
                                            {
                                                rv.Value = _model.PairwiseScaleType.GetScaleLevelValueByIndex(_model.PairwiseScaleType.GetSimilarIndexByDoubleValue(pairwiseInfo.Value));
                                            }
                                        }
                                        else
                                        {
                                            if (pairwiseInfo.Value < 0.0)
                                            {
                                                rv.Value = -1;
                                            }
                                            else
                                            {
                                                rv.Value = pairwiseInfo.Value;
                                            }
                                        }
                                        hasRecordFound = true;
                                        break;
                                    }
                                    else if (pairwiseInfo.JudgmentMatrixName == elementName && pairwiseInfo.Element1Name == element2 && pairwiseInfo.Element2Name == element1)
                                    {
                                        if (_isWjsImportedValueToLevel)
                                        {
                                            if (pairwiseInfo.Value < 0.0)
                                            {
                                                rv.Value = -1;
                                            }
                                            else
                                            {
                                                // The swapped reciprocal here is snapped in the same
                                                // way as in the other two groups.
                                                rv.Value = _model.PairwiseScaleType.GetScaleLevelValueByIndex(_model.PairwiseScaleType.GetSimilarIndexByDoubleValue(1.0 / pairwiseInfo.Value));
                                            }
                                        }
                                        else
                                        {
                                            if (pairwiseInfo.Value < 0.0)
                                            {
                                                rv.Value = -1;
                                            }
                                            else
                                            {
                                                rv.Value = 1.0 / pairwiseInfo.Value;
                                            }
                                        }
                                        hasRecordFound = true;
                                        break;
                                    }
                                }

                                // Unmatched node cells get -1, like every other group.
                                if (!hasRecordFound)
                                {
                                    rv.Value = -1;
                                }
                            }
                        }
                    }
                }
            }

            // The Expert is created with the survey's expert name and the fixed arguments true and
            // 0.0, and receives the matrices after all values have been written, so the -1 entries
            // are passed on as part of the applied judgements; each matrix's state follows from them, as the
            // calculation's readiness check reads it.
            Expert exp = new Expert(pwOfExpert.ExpertName, true, 0.0);
            exp.Matrices = jms;
            // The check runs on the matrices only after every group has been filled, so it sees
            // the final -1 markers along with the written values.
            jms.CheckMatrix();
            // The same list is returned whether or not any errors were added, so callers test its
            // count rather than testing it for null.
            errors = errs;
            return exp;

        }
        #endregion 求解
    }
}
