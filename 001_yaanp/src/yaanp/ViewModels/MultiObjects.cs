using System.Collections.Generic;

namespace yaanp.ViewModels
{
    /// <summary>
    /// The projects of the workbench, one set for the program (MainViewModel.85 new, refresh and save of a project).
    /// </summary>
    public class MultiObjects
    {
        private static readonly MultiObjects Instance = new MultiObjects();

        public static MultiObjects GetInstance() => Instance;

        public List<object> Projects { get; } = new List<object>();
    }
}
