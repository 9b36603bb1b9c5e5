/*
 * Holds a diagram node with text, a z-order and an observable list of child nodes, and sorts by
 * that z-order. Each of the three colour properties keeps a matching SolidColorBrush that is
 * rebuilt on every colour assignment.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace yaanp.Models
{
    public partial class DiagramItem : IComparable
    {
        public string Id { get; set; }
        public string Text { get; set; }
        public int Zindex { get; set; }
        public ObservableCollection<DiagramItem> Children { get; set; }
        public override string ToString()
        {
            return Text;
        }
        /// <summary>
        /// Compares by Zindex only: an item with Zindex 3 against one with 5 gives -1. A null or
        /// non-DiagramItem argument gives 1, so this item sorts after it.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null) return 1;
            if (obj is DiagramItem)
            {
                if (Zindex > ((DiagramItem)obj).Zindex)
                {
                    return 1;
                }
                else if (Zindex == ((DiagramItem)obj).Zindex)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            return 1;
        }

        public DiagramItem()
        {
            // Children starts empty, so callers can add to it without a null check.
            Children = new ObservableCollection<DiagramItem>();
        }
        /// <summary>
        /// 背景色
        /// </summary>
        public Color BkgColor
        {
            get { return _bkgColor; }
            // A new brush is made on each set. Assigning BkgBrush directly leaves the colour
            // unchanged, and each brush stays null until its colour is set.
            set { _bkgColor = value; BkgBrush = new SolidColorBrush(_bkgColor); }
        }
        /// <summary>
        /// 文字颜色
        /// </summary>
        public Color TextColor
        {
            get { return _textColor; }
            set { _textColor = value; TextBrush = new SolidColorBrush(_textColor); }
        }
        /// <summary>
        /// 边框颜色
        /// </summary>
        public Color BorderColor
        {
            get { return _borderColor; }
            set { _borderColor = value; BorderBrush = new SolidColorBrush(_borderColor); }
        }

        Color _bkgColor;
        Color _textColor;
        Color _borderColor;

        public SolidColorBrush BkgBrush { get; set; }
        public SolidColorBrush TextBrush { get; set; }
        public SolidColorBrush BorderBrush { get; set; }
    }
}
