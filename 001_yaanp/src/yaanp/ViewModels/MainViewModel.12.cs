using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.VirtualGrid;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.Pdf;
using AnpLib.DataStructure;
using AnpLib.Common;
using Caliburn.Micro;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        public void GridViewRelationsOnLoaded(object sender, RoutedEventArgs e)
        {
            if (_itemRelations != null && _itemRelations.Count > 0)
            {
                if (_itemRelations[0].RelationItemsOfNetwork != null && _itemRelations[0].RelationItemsOfNetwork.Count > 0)
                {
                    // Matches the column count set when the grid was built: one per network plus
                    // one extra, e.g. 3 networks give columns 0 to 3.
                    int totalColumnCount = _itemRelations[0].RelationItemsOfNetwork.Count + 1;
                    for (int j = 0; j < totalColumnCount; j++)
                    {
                        // The handler can be attached to other senders; only a RadVirtualGrid is
                        // resized, otherwise the loop does nothing.
                        if (sender is RadVirtualGrid)
                        {
                            ((RadVirtualGrid)sender).FitColumnWidthToContent(j);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true if the id appears in the node list of any alternative cluster; an empty or
        /// null list gives false.
        /// </summary>
        private bool IsAlternative(string itemId, List<AlternativeCluster> alternativeClusters)
        {
            if (alternativeClusters == null || alternativeClusters.Count <= 0)
                return false;
            foreach (AlternativeCluster alternative in alternativeClusters)
            {
                foreach (string value in alternative.NodeIds)
                {
                    if (itemId.Equals(value)) return true;
                }
            }
            return false;
        }
        public string ResultExportCriteriaOrCtrlLayerText
        {
            get
            {
                string ret;
                // Membership projects show the control-criterion label, all others the
                // control-layer label.
                if (_model.ModelType == ProjectType.Membership)
                {
                    ret = Application.Current.Resources["控制准则"].ToString();
                }
                else
                {
                    ret = Application.Current.Resources["控制层"].ToString();
                }
                return ret;
            }
        }
        public string ResultExportCriteriaOrCtrlLayerTooltip
        {
            get
            {
                string ret;
                // The tooltip picks the opposite resource key to the label text for each project
                // type.
                if (_model.ModelType == ProjectType.Membership)
                {
                    ret = Application.Current.Resources["选中以按控制层导出影响相对重要度"].ToString();
                }
                else
                {
                    ret = Application.Current.Resources["选中以按控制准则导出影响相对重要度"].ToString();
                }
                return ret;
            }
        }

    }
}
