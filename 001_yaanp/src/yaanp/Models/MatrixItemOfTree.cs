/*
 * Models one node of a tree of matrix items. Each node holds identifier strings, display text, an
 * owner id, a sort index, a judgement-matrix status and a collection of child nodes. Nodes sort by
 * SortIndex through IComparable. Status is the only property that raises PropertyChanged when it
 * is set, so a bound view refreshes on status changes alone. Each colour property keeps a
 * SolidColorBrush beside it, and that brush is rebuilt whenever the colour property is assigned.
 */
using AnpLib;
using JudgementMatrix = AnpLib.JudgementMatrix;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Media;

namespace yaanp.Models
{
    public partial class MatrixItemOfTree : IComparable, INotifyPropertyChanged
    {
        public string Uuid { get; set; }
        public string Id { get; set; }
        public string Text { get; set; }
        public string FullText { get; set; }
        public string IdOfOwner { get; set; }
        public int SortIndex { get; set; }
        /// <summary>
        /// Every assignment raises PropertyChanged with the name "Status", even if the new value
        /// equals the old one.
        /// </summary>
        public JudgementMatrix.MatrixStatus Status
        {
            get { return _status; }
            set
            {
                _status = value;
                OnPropertyChanged("Status");
            }
        }
        private JudgementMatrix.MatrixStatus _status;

        #region INotifyPropertyChanged Members
        /// <summary>
        /// If nothing has subscribed, the event is null and the call does nothing.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion //INotifyPropertyChanged Members

        public ObservableCollection<MatrixItemOfTree> Children { get; set; }

        public override string ToString()
        {
            return Text;
        }

        /// <summary>
        /// Orders nodes by ascending SortIndex. For example, indices 3 and 5 give -1, and 5 and 5
        /// give 0. Any argument that is not a MatrixItemOfTree, null included, makes this instance
        /// compare as greater. The loop exits on its first pass because every branch returns.
        /// </summary>
        public int CompareTo(object obj)
        {
            while (true)
            {
                if (obj is MatrixItemOfTree)
                {
                    if (this.SortIndex > ((MatrixItemOfTree)obj).SortIndex)
                        return 1;
                    else if (this.SortIndex == ((MatrixItemOfTree)obj).SortIndex)
                        return 0;
                    return -1;
                }
                else
                    return 1;
            }
        }

        /// <summary>
        /// The default SortIndex of 999 sorts this node after nodes with smaller indices. Children
        /// starts empty, and the background and text brushes are built here through their colour
        /// properties.
        /// </summary>
        public MatrixItemOfTree()
        {
            Uuid = null;
            Id = null;
            Text = null;
            SortIndex = 999;
            Children = new ObservableCollection<MatrixItemOfTree>();
            Status = JudgementMatrix.MatrixStatus.Unknown;
            IdOfOwner = null;
            this.FullText = null;
            BkgColor = Colors.Transparent;
            _bkgColor = Colors.Transparent;
            TextColor = Colors.Black;
            _textColor = Colors.Black;
            _borderColor = Colors.Transparent;
        }
        public MatrixItemOfTree(string uuid, string id, string text,  int sortIndex, JudgementMatrix.MatrixStatus status)
        {
            Uuid = uuid;
            Id = id;
            Text = text;
            SortIndex = sortIndex;
            Children = new ObservableCollection<MatrixItemOfTree>();
            Status = status;
            IdOfOwner = null;
            this.FullText = null;
            BkgColor = Colors.Transparent;
            _bkgColor = Colors.Transparent;
            TextColor = Colors.Black;
            _textColor = Colors.Black;
            _borderColor = Colors.Transparent;
        }

        /// <summary>
        /// This is the same as the five-argument constructor, except that it also records the owner
        /// id.
        /// </summary>
        public MatrixItemOfTree(string uuid, string id, string ownerId, string text, int sortIndex, JudgementMatrix.MatrixStatus status)
        {
            Uuid = uuid;
            Id = id;
            Text = text;
            SortIndex = sortIndex;
            Children = new ObservableCollection<MatrixItemOfTree>();
            Status = status;
            IdOfOwner = ownerId;
            this.FullText = null;
            BkgColor = Colors.Transparent;
            _bkgColor = Colors.Transparent;
            TextColor = Colors.Black;
            _textColor = Colors.Black;
            _borderColor = Colors.Transparent;
            return;
        }

        /// <summary>
        /// Each set creates a new SolidColorBrush from the colour and stores it in BkgBrush, so the
        /// colour and the brush stay in step.
        /// </summary>
        public Color BkgColor {
            get { return _bkgColor; }
            set {
                _bkgColor = value;
                BkgBrush = new SolidColorBrush(_bkgColor);
            }
        }
        private Color _bkgColor;

        public Color TextColor
        {
            get { return _textColor; }
            set
            {
                _textColor = value;
                TextBrush = new SolidColorBrush(_textColor);
            }
        }
        private Color _textColor;

        /// <summary>
        /// BorderBrush is assigned only in this setter; the constructors write the backing field
        /// directly.
        /// </summary>
        public Color BorderColor
        {
            get { return _borderColor; }
            set
            {
                _borderColor = value;
                BorderBrush = new SolidColorBrush(_borderColor);
            }
        }
        private Color _borderColor;

        public SolidColorBrush BkgBrush { get; set; }
        public SolidColorBrush TextBrush { get; set; }
        public SolidColorBrush BorderBrush { get; set; }
    }
}
