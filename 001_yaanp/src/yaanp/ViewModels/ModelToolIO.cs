using yaanp.Models;

namespace yaanp.ViewModels
{
    /// <summary>
    /// The model's file steps as MainViewModel.54 (save, save as, AHP import) names them; each hands on to the
    /// MainModel member that does it.
    /// </summary>
    public static class ModelToolIO
    {
        public static void Save(MainModel model, string filename)
        {
            model.Save(filename);
        }

        public static void ImportAhpInner(MainModel model, string filename)
        {
            model.OpenAnpFromAhpModel(filename);
        }

        public static bool ShouldSaveModel(MainModel model)
        {
            return model.IsDirty();
        }

        public static string GetModelName(MainModel model)
        {
            return model.GetFileName();
        }

        public static void SetTextForEvent(MainModel model, string text)
        {
            model.SetCurrentStatusText(text);
        }

        /// <summary>
        /// While set, MainViewModel's BackupMngInstance takes no backup.
        /// </summary>
        public static void SetPauseBackupFlagStatus(MainModel model, bool pause)
        {
            model.IsBackupPaused = pause;
        }
    }
}
