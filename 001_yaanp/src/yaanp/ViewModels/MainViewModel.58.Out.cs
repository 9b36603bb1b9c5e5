// Out of the build: RibbonAlternativeSettingClick of MainViewModel.58, moved unchanged. It marks relations through
// ElementRelation.Header/ForAlternative and names alternatives by AlternativeCluster.NameOfEvaluation and MainModel.AnpModel,
// which nothing declares (AnpLib's ElementRelation has Text/NodeText only). Cuts: the ribbon's alternatives setting.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NPOI.XWPF.UserModel;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Data;
using AnpLib.DataStructure;
using yaanp.Controls;
using yaanp.DataStructures;
using yaanp.FunctionDialogs;
using yaanp.Models;
using System.Runtime.CompilerServices;
using System.Windows.Documents;
using Caliburn.Micro;
using System.Windows.Media;
using System.Windows;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Diagrams.Core;
using AnpLib.Common;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RibbonAlternativeSettingClick()
        {
            string tipMessage = "筹划方案设置成功！";

            string tipCaption = "筹划方案设置不成功！";

            // Alternative settings apply only to FAHP, FANP and ANP models; the method ends here
            // for other model types.
            if (ModelType != ProjectType.Fahp && ModelType != ProjectType.FAnp && ModelType != ProjectType.Anp)
            {
                MessageBox.Show(tipMessage, tipCaption, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            // A model without at least one network has no nodes to choose alternatives from.
            if (_model == null || (_model.AnpModel as AnpModel).Networks == null || (_model.AnpModel as AnpModel).Networks.Count <= 0)
            {
                MessageBox.Show(tipMessage, tipCaption, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            List<AlternativeCluster> alternativeClustersSelected;
            // The dialog receives a copy of the current clusters, so cancelling the dialog leaves
            // the model's list untouched.
            if (_model.AlternativeClusters == null || _model.AlternativeClusters.Count <= 0)
                alternativeClustersSelected = new List<AlternativeCluster>();
            else
                alternativeClustersSelected = new List<AlternativeCluster>(_model.AlternativeClusters);

            var win = new WindowAlternativesSettingWithoutWizard(_model.AnpModel as AnpModel, alternativeClustersSelected);
            win.Owner = _model.AppWindowMain;
            bool? showDialogResult = win.ShowDialog();

            // Only an explicit OK result applies the dialog's clusters; null or false leaves the
            // model unchanged.
            if (showDialogResult.GetValueOrDefault() != true || !showDialogResult.HasValue)
                return;

            _model.AlternativeClusters = win.AlternativeClusters;
            NotifyOfPropertyChange(() => AlternativesOfModel);

            List<string> alternativeNamesSelected = new List<string>();
            if (_model.AlternativeClusters != null && _model.AlternativeClusters.Count > 0)
            {
                foreach (var alt in _model.AlternativeClusters)
                {
                    if (alt.NodeIds != null && alt.NodeIds.Count > 0)
                    {
                        foreach (var id in alt.NodeIds)
                        {
                            var node = ((_model.AnpModel as AnpModel).GetNode(id));

                            string nodeName = "";
                            if (node == null)
                                continue;
                            // Entries are keyed as node number plus evaluation name, which must
                            // match the Header of an item relation exactly for it to be marked as
                            // an alternative.
                            nodeName = $"{node.Number} {alt.NameOfEvaluation}";
                            // A node listed under more than one cluster with the same evaluation
                            // name yields one entry, not duplicates.
                            if (alternativeNamesSelected.IndexOf(nodeName) < 0)
                            {
                                alternativeNamesSelected.Add(nodeName);
                            }
                        }
                    }
                }
            }

            if (_itemRelations != null)
            {
                // Every relation is rewritten, so a relation that was an alternative before the
                // dialog but is no longer selected is reset to false.
                foreach (var itemRelation in _itemRelations)
                {
                    bool isRelationOk = false;
                    foreach (var alternativeName in alternativeNamesSelected)
                    {
                        if (itemRelation.Header == alternativeName)
                        {
                            isRelationOk = true;
                            break;
                        }
                    }
                    if (isRelationOk)
                    {
                        itemRelation.ForAlternative = true;
                    }
                    else
                    {
                        itemRelation.ForAlternative = false;
                    }
                }
            }
            Dirty = true;
        }

    }
}
