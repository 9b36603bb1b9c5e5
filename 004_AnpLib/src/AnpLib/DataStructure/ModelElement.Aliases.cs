namespace AnpLib.DataStructure
{
    /// <summary>
    /// Names under which the program reads and fills an element. The program's model (MainModel.4
    /// GetNetworkDataByCriterionId) fills it from a diagram shape: its id and text hand on to Id and MainText; the
    /// shape's kind, place and size are kept as given. The alternatives setting names a node by its number (its main
    /// text, as the element's relation names it); the results report and the sensitivity analysis (MainViewModel.15,
    /// WindowSensitiveAnalysis.10) read its name (its main text) and its id.
    /// </summary>
    public partial class ModelElement
    {
        /// <summary>
        /// The id, given as the shape's content.
        /// </summary>
        public object ElementId
        {
            get { return Id; }
            set { Id = value?.ToString(); }
        }

        /// <summary>
        /// The kind of shape the element was drawn with (its diagram tag, e.g. a criterion or alternative shape).
        /// </summary>
        public string ElementType { get; set; }

        public string ElementContent
        {
            get { return MainText; }
            set { MainText = value; }
        }

        /// <summary>
        /// The shape's position on the diagram (a point of the drawing's own type).
        /// </summary>
        public object Position { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        public string Number => MainText;

        public string Name => MainText;

        public string GetOppElement()
        {
            return Id;
        }
    }
}
