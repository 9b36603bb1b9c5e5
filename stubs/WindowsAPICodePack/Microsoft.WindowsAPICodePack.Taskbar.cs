// Stand-in for the Windows API Code Pack, namespace Microsoft.WindowsAPICodePack.Taskbar (progress
// shown on the main window's taskbar button): only the members the program calls. It does not reach
// the Windows shell.
namespace Microsoft.WindowsAPICodePack.Taskbar
{
    public enum TaskbarProgressBarState { NoProgress, Indeterminate, Normal }

    public class TaskbarManager
    {
        private static TaskbarManager _instance;

        private TaskbarManager() { }

        public static TaskbarManager Instance => _instance ?? (_instance = new TaskbarManager());

        public void SetProgressState(TaskbarProgressBarState state) { }

        public void SetProgressValue(int currentValue, int maximumValue) { }
    }
}
