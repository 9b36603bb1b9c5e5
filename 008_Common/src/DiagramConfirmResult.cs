namespace Common
{
    /// <summary>
    /// The answer of the group-calculation confirm dialog (yaanp WindowGroupCalcConfirm): calculate
    /// for the group of experts, for a single expert, or cancel.
    /// Written from its callers; no part declared it.
    /// </summary>
    public enum DiagramConfirmResult
    {
        CANCEL,
        GROUP,
        SINGLE
    }
}
