using System.Windows;
using yaanp.Models;

namespace yaanp.ViewModels
{
    /// <summary>
    /// Used by MainViewModel.50 SyncControlLayerItem: the network diagram's hold on the criterion it
    /// was drawn for, the application properties that MainModel.InitCtrlGoalOfNetwork reads. Reset lets go of them
    /// before the network of another criterion is loaded.
    /// </summary>
    public static class NetworkFunction
    {
        public static void Reset()
        {
            Application.Current.Properties.Remove(ControlLayerText.WhichCriterion);
            Application.Current.Properties.Remove(ControlLayerText.WhichCriterionId);
        }
    }
}
