namespace yaanp.Models
{
    /// <summary>
    /// The stability analysis of the network model's spring system, as MainViewModel.87's drive-point code
    /// (ExecDrivePoint) makes and runs it: it changes nothing, and that code reads no result from it.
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
