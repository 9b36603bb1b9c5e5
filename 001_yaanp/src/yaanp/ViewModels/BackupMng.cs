using System.IO;
using yaanp.Models;

namespace yaanp.ViewModels
{
    /// <summary>
    /// The backup that MainViewModel.54 takes before it writes or imports (BackupMngInstance.BackupNow): the model's
    /// file as it stands on disk is copied beside it (name + ".bak"), so the earlier state stays recoverable when
    /// the write fails. No backup is taken while the model pauses backups (an import) or for an untitled model.
    /// </summary>
    public class BackupMng
    {
        private readonly MainModel _model;

        public BackupMng(MainModel model)
        {
            _model = model;
        }

        public void BackupNow()
        {
            if (_model.IsBackupPaused)
                return;
            string filename = _model.GetFileName();
            if (filename != null && File.Exists(filename))
                File.Copy(filename, filename + ".bak", true);
        }
    }
}
