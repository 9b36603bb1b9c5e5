/*
 * Writes one expert's judgment matrices into the report spreadsheet, starting at a given row, and
 * returns how many rows it used. It writes the control-layer matrices first. Then, for each
 * network cluster matrix set, it writes that set's matrices followed by the node matrices with the
 * same NetworkId. Each matrix with two or more lower elements gets a blue title row, the table
 * from GenAMatrixReportTable and one blank row. The network sections write their cells through
 * Dispatcher.Invoke.
 */
using Caliburn.Micro;
using AnpLib;
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using FensaZa;
using Newtonsoft.Json;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.Pdf;
using Telerik.Windows.Documents.Spreadsheet.Model;
using yaanp.Controls.ViewModels;
using yaanp.XlsxHelper;

namespace yaanp.Controls
{
    /// <summary>
    /// ResultChartCtrl.xaml 的交互逻辑
    /// </summary>
    public partial class ResultChartCtrl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Returns rows consumed rather than the final row, so the caller adds the result to its
        /// own cursor; curColumn is where title text starts, while separators always start at
        /// column 0.
        /// </summary>
        private int GenJudgmentReport(Expert expert, int expertIndex, bool isAggregated, int curRow, int curColumn)
        {
            // Keeps the start row so every return can give rows written. Example: starting at row
            // 10 and ending at row 25 returns 15.
            int c = curRow;
            // Running matrix number shared by the control, cluster and node sections, so numbering
            // carries on across them instead of restarting in each section.
            int e = 0;
            // The control section needs control-layer elements in the model and control matrices
            // on the expert, and the project type must not be JustANetwork.
            bool f = _viewModel.Model.CtrlLayerElements != null && _viewModel.Model.CtrlLayerElements.Count > 0;
            if (_viewModel.ProjType != ProjectType.JustANetwork && f
                && expert != null
                && expert.Matrices != null
                && expert.Matrices.ControlMatrices != null
                && expert.Matrices.ControlMatrices.Count > 0)
            {
                // Only these two project types get a separator heading above the control matrices;
                // other types go straight to the titles.
                if (_viewModel.ProjType == ProjectType.ControlAndNetworks || _viewModel.ProjType == ProjectType.ControlAndNetworksWithFeedback)
                {
                    XlsMerge(new CellIndex(curRow, 0), new CellIndex(curRow, Styles.ReportSeperatorWidthColumns));
                    string o = Application.Current.Resources[GetStringById(90378)].ToString();
                    XlsSetValueAsText(curRow, curColumn, o);
                    XlsSetStyleName(curRow, curColumn, Styles.SeperatorSecondLineCenterStyle);
                    curRow++;
                }
                foreach (var m in expert.Matrices.ControlMatrices)
                {
                    // Matrices with zero or one lower element are skipped entirely: they use no
                    // row and no number.
                    if (m.LowerElementsId.Count <= 1)
                        continue;
                    e++;
                    string y = GetMatrixHeaderText(false, m, true, false, isAggregated);
                    // Aggregated results are titled with a resource string; individual results are
                    // titled with the expert's name.
                    string an = isAggregated
                        ? Application.Current.Resources[GetStringById(90440)].ToString()
                        : expert.Name;
                    double weight = expert.Weight;
                    string ws = weight.ToString(GetStringById(43368));
                    string bs;
                    // The aggregated title leaves out the weight; the individual title puts the
                    // formatted weight between the name and the header text.
                    if (isAggregated)
                        bs = string.Concat(new string[] { expertIndex.ToString(), GetStringById(15722), e.ToString(), GetStringById(10398), an, GetStringById(90512), y });
                    else
                        bs = string.Concat(new string[] { expertIndex.ToString(), GetStringById(15722), e.ToString(), GetStringById(10398), an, GetStringById(4222), ws, GetStringById(90524), y });
                    XlsMerge(new CellIndex(curRow, curColumn), new CellIndex(curRow, Styles.ReportTitleWidthColumns));
                    XlsSetValueAsText(curRow, curColumn, bs);
                    XlsSetStyleName(curRow, curColumn, Styles.NormalCellLeftBlueText);
                    curRow++;
                    // The table starts on the row after the title. Example: title at row 12, table
                    // returns 4, so the table fills rows 13–16, row 17 is left blank and curRow
                    // becomes 18.
                    int by = GenAMatrixReportTable(m, isAggregated, curRow, curColumn);
                    curRow += by + 1;
                }
            }

            // Hierarchy projects have no networks, so the report ends after the control section.
            if (_viewModel.ProjType == ProjectType.Hierarchy)
                return curRow - c;

            // Counts networks that have nodes. When more than one exists, the headings below
            // append the network name to tell the networks apart.
            int id = 0;
            foreach (var network in _viewModel.Model.Networks)
            {
                if (network.Nodes == null || network.Nodes.Count <= 0)
                    continue;
                id++;
            }

            // Without cluster matrices, nothing more is written, because node matrices are only
            // reached through each cluster entry below.
            if (expert == null
                || expert.Matrices == null
                || expert.Matrices.NetworkClusterMatrices == null
                || expert.Matrices.NetworkClusterMatrices.Count <= 0)
                return curRow - c;

            foreach (var jm in expert.Matrices.NetworkClusterMatrices)
            {
                // If the network lookup throws, the name stays empty and the heading is still
                // written.
                string ms = "";
                try
                {
                    ms = _viewModel.Model.GetNetworkById(jm.NetworkId).Name;
                }
                catch (Exception)
                {
                }
                // Dispatcher.Invoke runs each spreadsheet call synchronously on the control's UI
                // thread, so cells are written in order before curRow moves on.
                if (Dispatcher != null)
                    Dispatcher.Invoke(new Action<CellIndex, CellIndex>(XlsMerge), new CellIndex(curRow, 0), new CellIndex(curRow, Styles.ReportSeperatorWidthColumns));
                string on = Application.Current.Resources["ReportNetworkHeader1"].ToString();
                string @or = Application.Current.Resources["ReportNetworkHeader2"].ToString();
                string pd;
                // With a single network, the heading is the plain resource text.
                if (id > 1)
                    pd = string.Concat(new string[] { @or, GetStringById(90512), on, GetStringById(10502), ms });
                else
                    pd = @or;
                if (Dispatcher != null)
                {
                    Dispatcher.Invoke(new Action<int, int, string>(XlsSetValueAsText), curRow, curColumn, pd);
                    Dispatcher.Invoke(new Action<int, int, string>(XlsSetStyleName), curRow, curColumn, Styles.SeperatorSecondLineCenterStyle);
                }
                curRow++;
                // Cluster matrix titles pass false as the fourth header argument; the node
                // matrices below pass true.
                foreach (var m in jm.Matrices)
                {
                    if (m.LowerElementsId.Count <= 1)
                        continue;
                    e++;
                    string tb = GetMatrixHeaderText(false, m, false, false, isAggregated);
                    string tc = isAggregated
                        ? Application.Current.Resources[GetStringById(90440)].ToString()
                        : expert.Name;
                    double weight = expert.Weight;
                    string td = weight.ToString(GetStringById(43368));
                    string te;
                    if (isAggregated)
                        te = string.Concat(new string[] { expertIndex.ToString(), GetStringById(15722), e.ToString(), GetStringById(10398), tc, GetStringById(90512), tb });
                    else
                        te = string.Concat(new string[] { expertIndex.ToString(), GetStringById(15722), e.ToString(), GetStringById(10398), tc, GetStringById(4222), td, GetStringById(90524), tb });
                    if (Dispatcher != null)
                    {
                        Dispatcher.Invoke(new Action<CellIndex, CellIndex>(XlsMerge), new CellIndex(curRow, curColumn), new CellIndex(curRow, Styles.ReportTitleWidthColumns));
                        Dispatcher.Invoke(new Action<int, int, string>(XlsSetValueAsText), curRow, curColumn, te);
                        Dispatcher.Invoke(new Action<int, int, string>(XlsSetStyleName), curRow, curColumn, Styles.NormalCellLeftBlueText);
                    }
                    curRow++;
                    int tf = GenAMatrixReportTable(m, isAggregated, curRow, curColumn);
                    curRow += tf + 1;
                }

                // Takes the first node matrix set with the same NetworkId as the current cluster
                // set.
                JudgementMatricesOfANetwork rc = null;
                foreach (var th in expert.Matrices.NetworkNodeMatrices)
                {
                    if (th.NetworkId == jm.NetworkId)
                    {
                        rc = th;
                        break;
                    }
                }
                // A network with no matching node set gets no node heading, and it uses no rows.
                if (rc == null)
                    continue;

                if (Dispatcher != null)
                    Dispatcher.Invoke(new Action<CellIndex, CellIndex>(XlsMerge), new CellIndex(curRow, 0), new CellIndex(curRow, Styles.ReportSeperatorWidthColumns));
                on = Application.Current.Resources["ReportNetworkHeader1"].ToString();
                // The node heading follows the same pattern as the cluster heading, with a
                // different resource as the main text.
                string ti = Application.Current.Resources[GetStringById(12682)].ToString();
                if (id > 1)
                    pd = string.Concat(new string[] { ti, GetStringById(90512), on, GetStringById(10502), ms });
                else
                    pd = ti;
                if (Dispatcher != null)
                {
                    Dispatcher.Invoke(new Action<int, int, string>(XlsSetValueAsText), curRow, curColumn, pd);
                    Dispatcher.Invoke(new Action<int, int, string>(XlsSetStyleName), curRow, curColumn, Styles.SeperatorSecondLineCenterStyle);
                }
                curRow++;
                // Node matrices continue the shared counter e after the cluster matrices of the
                // same network.
                foreach (var m in rc.Matrices)
                {
                    if (m.LowerElementsId.Count <= 1)
                        continue;
                    e++;
                    string tk = GetMatrixHeaderText(false, m, false, true, isAggregated);
                    string tl = isAggregated
                        ? Application.Current.Resources[GetStringById(90440)].ToString()
                        : expert.Name;
                    double weight = expert.Weight;
                    string tm = weight.ToString(GetStringById(43368));
                    string tn;
                    if (isAggregated)
                        tn = string.Concat(new string[] { expertIndex.ToString(), GetStringById(15722), e.ToString(), GetStringById(10398), tl, GetStringById(90512), tk });
                    else
                        tn = string.Concat(new string[] { expertIndex.ToString(), GetStringById(15722), e.ToString(), GetStringById(10398), tl, GetStringById(4222), tm, GetStringById(90524), tk });
                    if (Dispatcher != null)
                    {
                        Dispatcher.Invoke(new Action<CellIndex, CellIndex>(XlsMerge), new CellIndex(curRow, curColumn), new CellIndex(curRow, Styles.ReportTitleWidthColumns));
                        Dispatcher.Invoke(new Action<int, int, string>(XlsSetValueAsText), curRow, curColumn, tn);
                        Dispatcher.Invoke(new Action<int, int, string>(XlsSetStyleName), curRow, curColumn, Styles.NormalCellLeftBlueText);
                    }
                    curRow++;
                    int to = GenAMatrixReportTable(m, isAggregated, curRow, curColumn);
                    curRow += to + 1;
                }
            }
            // The total covers separator rows, title rows, tables and the blank row after each
            // table.
            return curRow - c;
        }
    }
}
