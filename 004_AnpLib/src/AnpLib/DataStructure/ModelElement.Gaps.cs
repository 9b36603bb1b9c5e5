namespace AnpLib.DataStructure {
    /// <summary>
    /// Names under which the program's model (MainModel.4 GetNetworkDataByCriterionId) fills an element from a
    /// diagram shape: its id and text hand on to Id and MainText; the shape's kind, place and size are kept as given.
    /// </summary>
    public partial class ModelElement {
        /// <summary>
        /// The id, given as the shape's content.
        /// </summary>
        public object ElementId {
            get { return Id; }
            set { Id = value?.ToString(); }
        }

        /// <summary>
        /// The kind of shape the element was drawn with (its diagram tag, e.g. a criterion or alternative shape).
        /// </summary>
        public string ElementType { get; set; }

        /// <summary>
        /// The element's name as the relation grid (MainViewModel.12) shows it.
        /// </summary>
        public string Name {
            get { return MainText; }
            set { MainText = value; }
        }

        public string ElementContent {
            get { return MainText; }
            set { MainText = value; }
        }

        /// <summary>
        /// The shape's position on the diagram (a point of the drawing's own type).
        /// </summary>
        public object Position { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }
    }
}
