namespace yaanp.Models
{
    /// <summary>
    /// Used by MainViewModel.72: the kinds of the shape gallery by the type number of the shapes
    /// they make; a control-layer criterion is AnpLib's criterion node.
    /// </summary>
    public enum GalleryPositions
    {
        CriterionControlLayer = AnpLib.NodeType.AnpCtrlCriterion
    }
}
