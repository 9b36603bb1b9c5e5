using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Microsoft.Win32;
using FensaZa;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Telerik.Windows.Controls;
using yaanp.Models;
using yaanp.UiUtilities;
using yaanp.DataStructures;
using AnpLib.Common;
using yaanp.FunctionDialogs.ViewModels;

namespace yaanp.FunctionDialogs
{
    /// <summary>
    /// WindowSensitiveAnalysis.xaml 的交互逻辑
    /// </summary>
    public partial class WindowSensitiveAnalysis : Window
    {
        #region 界面交互
        private void BnVerticalSaveToFile_Click(object sender, RoutedEventArgs e)
        {
            string title = Application.Current.Resources["ActionEnterFileName"].ToString();
            string saveDefaultPath = Application.Current.Resources["MatchingToolExportFolder"].ToString();
            string fileName = saveDefaultPath;
            // The default file name adds the selected matrix name to the export folder; with no
            // matrix selected, the folder path alone is offered.
            if (this.TreeMatrixVertical.SelectedItem != null && this.TreeMatrixVertical.SelectedItem is MatrixItemOfTree)
            {
                fileName = saveDefaultPath + "MatrixSensitiveAnalyse_" + (this.TreeMatrixVertical.SelectedItem as MatrixItemOfTree).Text;
            }

            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = title;
            sfd.FileName = fileName;
            sfd.Filter = (Application.Current.Resources["ChartExportExcelFileFilter"]).ToString();
            // A dialog that is closed without a result counts as cancelled, so nothing is
            // exported.
            bool e1 = sfd.ShowDialog() ?? false;
            if (!e1)
            {
                return;
            }
            fileName = sfd.FileName;
            // An export failure is shown as an error dialog with the exception text, and the
            // window stays open.
            try
            {
                FensaZaControlLinear.ExportToPng(fileName);
                string strMessage = Application.Current.Resources["MessageExportDataSuccessfully"].ToString() + Application.Current.Resources["MessageOperationSuccessfully"].ToString() + Application.Current.Resources["MessageExportToPathIs"].ToString() + fileName;
                UiUtilities.UiUtilities.ShowDesktopAlert(
                    Application.Current.Resources["MessageModelCheck"].ToString(),
                    strMessage,
                    5000, null, MessageLevel.Information, true, true,
                    null, AlertScreenPosition.BottomRight);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this,
                    Application.Current.Resources["MessageExportDataFaildDueToReasonColonIs"].ToString() + ex.Message,
                    Application.Current.Resources["MessageError"].ToString(), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private void BnHorizalSaveToFile_Click(object sender, RoutedEventArgs e)
        {
            string title = Application.Current.Resources["ActionEnterFileName"].ToString();
            string saveDefaultPath = Application.Current.Resources["MatchingToolExportFolder"].ToString();
            string fileName = saveDefaultPath;
            // Alternatives are listed as strings, so the file name suffix is the selected
            // alternative's text.
            if (this.ListBoxAlternatives.SelectedItem != null && this.ListBoxAlternatives.SelectedItem is string)
            {
                fileName = saveDefaultPath + "MatrixSensitiveAnalyse_" + this.ListBoxAlternatives.SelectedItem?.ToString();
            }

            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = title;
            sfd.FileName = fileName;
            sfd.Filter = (Application.Current.Resources["ChartExportExcelFileFilter"]).ToString();
            bool e1 = sfd.ShowDialog() ?? false;
            if (!e1)
            {
                return;
            }
            fileName = sfd.FileName;
            // Tab 0 exports the bar chart and any other tab exports the range chart. There is no
            // try/catch in this handler, so an export failure propagates out of the click handler.
            if (TabControlHorizon.SelectedIndex == 0)
            {
                FensaZaControlBar.ExportToPng(fileName);
            }
            else
            {
                FensaZaControlRange.ExportToPng(fileName);
            }
            string strMessage = Application.Current.Resources["MessageExportDataSuccessfully"].ToString() + Application.Current.Resources["MessageOperationSuccessfully"].ToString() + Application.Current.Resources["MessageExportToPathIs"].ToString() + fileName;
            UiUtilities.UiUtilities.ShowDesktopAlert(
                Application.Current.Resources["MessageModelCheck"].ToString(),
                strMessage,
                5000, null, MessageLevel.Information, true, true,
                null, AlertScreenPosition.BottomRight);
        }
        #endregion

        #region 敏感性分析


        /// <summary>
        /// 设置组内元素之间的权重
        /// </summary>
        /// <param name="oriVal"></param>
        /// <param name="val"></param>
        /// <param name="indexOfElementInMatrix"></param>
        /// <param name="lowerShapeIdWeightPairs"></param>
        private void SetAElementWeightAndNormalize(double oriVal, double val, int indexOfElementInMatrix, List<PairOfElementIdAndWeight> lowerShapeIdWeightPairs)
        {
            // When the target weight is 1 every sibling is zeroed and the target set to 1, but
            // execution continues; the sibling total below is then 0, so the zero-sum branch
            // returns with the same all-or-nothing result.
            if (Math.Abs(val - 1) < 0.000000001)
            {
                for (int k = 0; k < lowerShapeIdWeightPairs.Count; k++)
                {
                    if (k != indexOfElementInMatrix)
                    {
                        lowerShapeIdWeightPairs[k].Weight = 0;

                    }
                    else
                    {
                        lowerShapeIdWeightPairs[k].Weight = 1;
                    }
                }
            }

            // Rule kept: the siblings absorb the change of the target's weight in proportion to
            // their current share, so the vector still sums to the original total. Example:
            // weights 0.2, 0.3, 0.5 with the target at index 0 moved to 0.6 give delta -0.4 and
            // sibling total 0.8, so 0.3 becomes 0.3 - 0.4*0.375 = 0.15 and 0.5 becomes 0.25; the
            // result 0.6, 0.15, 0.25 sums to 1.
            double delta = oriVal - val;
            double totalDelta = 0;
            for (int k = 0; k < lowerShapeIdWeightPairs.Count; k++)
            {
                if (k != indexOfElementInMatrix)
                {
                    totalDelta += lowerShapeIdWeightPairs[k].Weight;
                }
            }

            // If the siblings carry no weight there is nothing to scale proportionally, and
            // dividing by the total would give NaN; the target then takes the whole weight of 1
            // and every sibling is set to 0.
            if (Math.Abs(totalDelta) < 0.000000001)
            {
                for (int k = 0; k < lowerShapeIdWeightPairs.Count; k++)
                {
                    if (k != indexOfElementInMatrix)
                    {
                        lowerShapeIdWeightPairs[k].Weight = 0;

                    }
                    else
                    {
                        lowerShapeIdWeightPairs[k].Weight = 1;
                    }
                }
                return;
            }
            for (int k = 0; k < lowerShapeIdWeightPairs.Count; k++)
            {
                if (k != indexOfElementInMatrix)
                {
                    // The target's own entry is never touched here; it already holds the new value
                    // because the caller builds the list with it.
                    lowerShapeIdWeightPairs[k].Weight += delta * (lowerShapeIdWeightPairs[k].Weight / totalDelta);
                }
            }
        }

        /// <summary>
        /// 获取选中网络的超矩阵目标列
        /// </summary>
        /// <param name="modelAnpModelData"></param>
        /// <param name="superMatricesOfNetwork"></param>
        /// <returns></returns>
        private List<int> GetGoalIndexColumns(AnpModel modelAnpModelData, SuperMatricesOfNetwork superMatricesOfNetwork)
        {
            List<int> goalIndexColumns = new List<int>();
            if (superMatricesOfNetwork != null && modelAnpModelData != null && modelAnpModelData.Networks != null)
            {
                AnpNetwork selectedNetwork = null;
                foreach (AnpNetwork network in modelAnpModelData.Networks)
                {
                    if (network.CtrlCriterionId.Equals(superMatricesOfNetwork.NetworkId))
                    {
                        selectedNetwork = network;
                        break;
                    }
                }
                if (selectedNetwork != null && selectedNetwork.Clusters != null)
                {
                    // Only elements with InCount 0 inside clusters decide the columns here; the
                    // list of clusters with zero in-count is built but never read.
                    List<ModelElement> inCountZeroElements = new List<ModelElement>();
                    foreach (ModelElement cluster in selectedNetwork.Clusters)
                    {
                        if (cluster.InCount == 0)
                        {
                            inCountZeroElements.Add(cluster);
                        }
                    }
                    List<ModelElement> clustersInZeroCluster = new List<ModelElement>();
                    foreach (ModelElement cluster in selectedNetwork.Clusters)
                    {
                        foreach (var cc in cluster.ElementsOfCluster)
                        {
                            if (cc.InCount == 0)
                            {
                                clustersInZeroCluster.Add(cc);
                            }
                        }
                    }
                    foreach (ModelElement cluster in clustersInZeroCluster)
                    {
                        // The element's index in the weighted supermatrix is used as a column
                        // index, and elements without an index (negative value) are skipped.
                        int rowIndex = superMatricesOfNetwork.WeightedSuperMatrix.GetIndexByElementId(cluster.Id);
                        if (rowIndex >= 0)
                        {
                            goalIndexColumns.Add(rowIndex);
                        }
                    }
                }
            }
            return goalIndexColumns;
        }
        #endregion
    }
}
