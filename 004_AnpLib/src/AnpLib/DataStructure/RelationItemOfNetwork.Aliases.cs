namespace AnpLib.DataStructure
{
    /// <summary>
    /// Names under which the program's relation grid (MainViewModel.12 InitRelationGrid) fills an item: the network
    /// (its id and its control criterion's name), the cluster (question) and the element (hierarchy).
    /// </summary>
    public partial class RelationItemOfNetwork
    {
        public string NetworkName { get => NetworkId; set => NetworkId = value; }

        public string ControlCriterion { get => NetworkText; set => NetworkText = value; }

        public string QuestionId { get => ClusterId; set => ClusterId = value; }

        public string Question { get => ClusterText; set => ClusterText = value; }

        public string HierarchyId { get => ItemId; set => ItemId = value; }

        public string Hierarchies { get => ItemText; set => ItemText = value; }
    }
}
