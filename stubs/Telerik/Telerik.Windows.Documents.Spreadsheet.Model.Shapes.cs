// Stand-in for Telerik Document Processing, namespace Telerik.Windows.Documents.Spreadsheet.Model.Shapes
// (images floating over a worksheet): only the members the program calls, no drawing of its own.
using System.Collections.Generic;
using Telerik.Windows.Documents.Media;

namespace Telerik.Windows.Documents.Spreadsheet.Model.Shapes
{
    public abstract class FloatingShapeBase
    {
        protected FloatingShapeBase(Worksheet worksheet, CellIndex cellIndex, double offsetX, double offsetY)
        {
            Worksheet = worksheet;
            CellIndex = cellIndex;
        }

        public Worksheet Worksheet { get; }

        public CellIndex CellIndex { get; }

        public double Width { get; set; }

        public double Height { get; set; }
    }

    public class FloatingImage : FloatingShapeBase
    {
        public FloatingImage(Worksheet worksheet, CellIndex cellIndex, double offsetX, double offsetY)
            : base(worksheet, cellIndex, offsetX, offsetY) { }

        public ImageSource ImageSource { get; set; }

        public ImageSource Image
        {
            get => ImageSource;
            set => ImageSource = value;
        }
    }

    public class ShapeCollection : List<FloatingShapeBase> { }
}
