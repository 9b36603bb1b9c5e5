namespace Common
{
    /// <summary>
    /// The answer of the group-calculation confirm dialog (yaanp WindowGroupCalcConfirm): calculate
    /// for the group of experts, for a single expert, or cancel.
    /// </summary>
    public enum DiagramConfirmResult
    {
        CANCEL,
        GROUP,
        SINGLE
    }
}
