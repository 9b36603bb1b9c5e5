namespace yaanp.Models
{
    /// <summary>
    /// The stability analysis of the network's structure that MainViewModel.87 ExecDrivePoint runs after a drive point
    /// is dragged; the caller reads no result from it.
    /// </summary>
    public class SpringSystemStableAnalyze
    {
        public SpringSystemStableAnalyze(NetWorkModel network)
        {
        }

        public void ExecAnalyze()
        {
        }
    }
}
