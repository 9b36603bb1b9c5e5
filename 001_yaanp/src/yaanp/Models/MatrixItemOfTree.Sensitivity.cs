using JudgementMatrix = AnpLib.JudgementMatrix;

namespace yaanp.Models
{
    /// <summary>
    /// The name setter MainViewModel.71 (AddChildrenToItem4Sensitive) calls: the item's shown text and full text.
    /// </summary>
    public partial class MatrixItemOfTree
    {
        public void SetItemName(string name)
        {
            Text = name;
            FullText = name;
        }

    /// <summary>
    /// Members of MatrixItemOfTree that the sensitivity analysis (MainViewModel.15, WindowSensitiveAnalysis) uses.
    /// Its items keep the element's id in Uuid and the id of the element it is compared under in Id.
    /// </summary>
        public MatrixItemOfTree(string uuid, string id, string ownerId, string text)
            : this(uuid, id, ownerId, text, -1, JudgementMatrix.MatrixStatus.Unknown)
        {
        }

        /// <summary>
        /// The item's full name (with its network and cluster) as the analysis shows it.
        /// </summary>
        public string ElementName { get; set; }

        public bool IsCheckedHasValue { get; set; }

        public string ParentId => Id;

        public object ModelElement => Id;

        /// <summary>
        /// The element the item stands for in a comparison; the grouping items (control layer, network) have none.
        /// </summary>
        public object Matrix => Uuid;
    }
}
