namespace yaanp
{
    /// <summary>
    /// Error codes the help window is titled with ("code:"), declared nowhere in the first commit; written from
    /// its caller (MainViewModel.78 ErrorModelMessageDoubleClick: a missing configuration file opens the licence
    /// help under ActError.FileMissing).
    /// </summary>
    public enum ActError
    {
        FileMissing
    }
}
