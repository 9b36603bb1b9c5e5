using System.Windows;

namespace yaanp.Models
{
    /// <summary>
    /// The settings the result list reads through MainModel.Settings (MainViewModel.14): the caption of the
    /// judgement-matrix button for a single and for an aggregated (group) result, from the string resources.
    /// </summary>
    public class AppSettings
    {
        public enum NumVersion
        {
            Judgement,
            JudgementAggregated
        }

        public object SupportMethodNumbering(NumVersion version)
        {
            return Application.Current.Resources["NumVersion." + version];
        }
    }
}
