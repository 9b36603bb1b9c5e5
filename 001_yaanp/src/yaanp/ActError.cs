namespace yaanp
{
    /// <summary>
    /// Error codes the help window is titled with ("code:"): MainViewModel.78 ErrorModelMessageDoubleClick opens the
    /// licence help for a missing configuration file under ActError.FileMissing.
    /// </summary>
    public enum ActError
    {
        FileMissing
    }
}
