/*
 * Describes one shape offered in the diagram toolbox: its header, tooltip, brushes, content and
 * initial size. Assigning a geometry makes the Geometry setter derive Width and Height from the
 * geometry's bounds, so the shape fits the toolbox item size while keeping its proportions. Width
 * and Height can also be set directly, and whichever assignment runs last wins. Content and
 * ContentBase64 are separate fields, and nothing in this class keeps them in step.
 */
using System.Windows;
using System.Xml.Serialization;
using Telerik.Windows.Controls.Diagrams;

namespace yaanp.Models
{
    public class ToolboxShape
    {
        #region 几何对象定义

        /// <summary>
        /// A plain flag that this class stores but never reads, so the Geometry setter sizes the
        /// shape whether or not it is set.
        /// </summary>
        private bool _useGeometry;

        /// <summary>
        ///     设置需要呈现几何出呈现图形
        /// </summary>
        public bool UseGeometry
        {
            get { return _useGeometry; }
            set { _useGeometry = value; }
        }

        private System.Windows.Media.Geometry _geometry;

        /// <summary>
        ///     几何属性对象
        /// </summary>
        public System.Windows.Media.Geometry Geometry
        {
            get { return _geometry; }
            set
            {
                _geometry = value;
                // A null geometry leaves Width and Height at their previous values instead of
                // resetting them.
                if (_geometry != null)
                {
                    double scaleValue;
                    // The longer side is fitted to the toolbox constant and the other side is
                    // scaled by the same factor; if the width constant were 40, bounds of 200 by
                    // 100 would give scaleValue 0.2, Width 40 and Height 20, while square bounds
                    // take the height branch.
                    if (_geometry.Bounds.Width > _geometry.Bounds.Height)
                    {
                        Width = Const.DiagramTooboxItemWidth;
                        scaleValue = Const.DiagramTooboxItemWidth / _geometry.Bounds.Width;
                        Height = _geometry.Bounds.Height*scaleValue;
                    }
                    else
                    {
                        Height = Const.DiagramTooboxItemHeight;
                        scaleValue = Const.DiagramTooboxItemHeight / _geometry.Bounds.Height;
                        Width = _geometry.Bounds.Width*scaleValue;
                    }
                }
            }
        }

        #endregion

        #region 图形对象

        /// <summary>
        ///     图形的名称
        /// </summary>
        private string _header;

        /// <summary>
        ///     图形名称
        /// </summary>
        public string Header
        {
            get { return _header; }
            set { _header = value; }
        }

        private string _tooltip;

        /// <summary>
        ///     图形的备注
        /// </summary>
        public string Tooltip
        {
            get { return _tooltip; }
            set { _tooltip = value; }
        }

        /// <summary>
        /// Set either directly or by the Geometry setter, whichever ran last.
        /// </summary>
        private double _width;

        /// <summary>
        ///     图形初始宽度
        /// </summary>
        public double Width
        {
            get { return _width; }
            set { _width = value; }
        }

        private double _height;

        /// <summary>
        ///     图形初始高度
        /// </summary>
        public double Height
        {
            get { return _height; }
            set { _height = value; }
        }

        private System.Windows.Controls.Viewbox _content;

        /// <summary>
        ///     图形的内容（Viebox型）
        /// </summary>
        public System.Windows.Controls.Viewbox Content
        {
            get { return _content; }
            set { _content = value; }
        }

        private string _contentBase64;

        /// <summary>
        ///     图形的内容（Base64加密的字符串形式，方便Xaml序列化）
        /// </summary>
        public string ContentBase64
        {
            get { return _contentBase64; }
            set { _contentBase64 = value; }
        }

        private System.Windows.Media.SolidColorBrush _defaultShapeBackGroundBrush;

        /// <summary>
        ///     图形的填充色
        /// </summary>
        public System.Windows.Media.SolidColorBrush DefaultShapeBackGroundBrush
        {
            get { return _defaultShapeBackGroundBrush; }
            set { _defaultShapeBackGroundBrush = value; }
        }

        private System.Windows.Media.SolidColorBrush _defaultShapeBordBrush;

        /// <summary>
        ///     默认图形的边框
        /// </summary>
        public System.Windows.Media.SolidColorBrush DefaultShapeBordBrush
        {
            get { return _defaultShapeBordBrush; }
            set { _defaultShapeBordBrush = value; }
        }

        private System.Windows.Media.SolidColorBrush _defaultShapeForegroundBrush;

        /// <summary>
        ///     默认图形的前景色
        /// </summary>
        public System.Windows.Media.SolidColorBrush DefaultShapeForegroundBrush
        {
            get { return _defaultShapeForegroundBrush; }
            set { _defaultShapeForegroundBrush = value; }
        }

        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public ToolboxShape()
        {
        }
    }
}
