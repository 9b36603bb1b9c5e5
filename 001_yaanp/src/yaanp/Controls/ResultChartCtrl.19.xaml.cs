/*
 * Properties that read and write shared state kept in SERVICES and UIServices, so the window,
 * current document name, free flag and grouping mode live outside the control. Setting
 * GroupByCluster recalculates the current influence result matrix, weighted by cluster when true,
 * and then asks ResultListCtrl to regroup. ShowWeightOfClusterColumn is a dependency property
 * whose changes are pushed to ResultListCtrl's column flag.
 */
using System.Windows;
using AnpLib.Common;
using yaanp.Controls.ViewModels;
using yaanp.Dialogs;
using yaanp.Controls.Models;
using yaanp.XlsxHelper;
using yaanp.Models;

namespace yaanp.Controls
{
    /// <summary>
    ///     ResultChartCtrl.xaml 的交互逻辑
    /// </summary>
    public partial class ResultChartCtrl
    {
        public Window MainWnd { get { return SERVICES.Window; } set { SERVICES.Window = value; } }
        public string CurrentDocumentName { get { return UIServices.CurrentDocumentName; } set { UIServices.CurrentDocumentName = value; } }

        public bool IsFree
        {
            get { return UIServices.IsFree; }
            set { UIServices.IsFree = value; }
        }

        public bool GroupByCluster
        {
            get { return UIServices.IsGroup; }
            set
            {
                UIServices.IsGroup = value;

                // The matrix is recalculated before ResultListCtrl regroups, so the list groups
                // the new results; cluster weights come from the current expert's PdOfClusters.
                if (value == true)
                {
                    var clusterWeights = SERVICES.CurrentExpert.CurMultiIndicesInfluenceList.PdOfClusters;
                    SERVICES.CurMultiIndicesInfluence.CurrentMatrix.CalcResultMatrixForClusters(clusterWeights, "--");
                }
                else
                {
                    SERVICES.CurMultiIndicesInfluence.CurrentMatrix.CalcResultMatrix();
                }

                ResultListCtrl.GroupByCluster(UIServices.IsGroup);
            }
        }

        public bool ShowWeightOfClusterColumn
        {
            get { return (bool) GetValue(ShowWeightOfClusterColumnProperty); }
            set
            {
                // WPF bindings skip this setter and call SetValue directly, so the change callback
                // also copies the value to the list.
                ResultListCtrl.ShowWeightOfClusterColumn = value;
                SetValue(ShowWeightOfClusterColumnProperty, value);
            }
        }

        public static readonly DependencyProperty ShowWeightOfClusterColumnProperty =
            DependencyProperty.Register("ShowWeightOfClusterColumn",
                typeof(bool),
                typeof(ResultChartCtrl),
                new PropertyMetadata(false, OnShowWeightOfClusterColumnUpdated));

        static void OnShowWeightOfClusterColumnUpdated(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = o as ResultChartCtrl;
            if (ctrl != null) ctrl.ResultListCtrl.ShowWeightOfClusterColumn = (bool)e.NewValue;
            // The null-conditional call skips a non-ResultChartCtrl sender, then hands both values
            // to the instance method of the same name.
            ctrl?.OnShowWeightOfClusterColumnUpdated((bool)e.OldValue, (bool)e.NewValue);
        }
    }

}
