namespace AnpLib.DataStructure
{
    /// <summary>
    /// The key MainViewModel.15 looks a control-layer node up by (the control tree and its element table).
    /// </summary>
    public partial class CtrlNodeInfo
    {
        public string Name => Id;
    }
}
