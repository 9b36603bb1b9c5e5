/*
 * Keeps the display settings for a RadDiagram of weights: a gridline flag, a cluster connection
 * flag, a normalization flag and two colors, each raising PropertyChanged when set. The weight
 * foreground color also recolors the diagram directly: setting it walks every shape of DiagramMain
 * and repaints its text blocks tagged as weights. DiagramMain must be assigned before the color
 * changes for existing shapes to be repainted, and assigning it raises no notification.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;
using yaanp.Annotations;
using JetBrains.Annotations;

namespace yaanp.Controls.ViewModels
{
    public class WeightDistributionDiagramCtrlViewModel : INotifyPropertyChanged
    {
        private RadDiagram _diagramMain;
        /// <summary>
        /// Changes raise no notification, and only the WeightForegroundColor setter reads this
        /// value here.
        /// </summary>
        public RadDiagram DiagramMain
        {
            get => _diagramMain;
            set => _diagramMain = value;
        }

        private bool _isShowGridline;
        public bool IsShowGridline
        {
            get => _isShowGridline;
            set
            {
                _isShowGridline = value;
                OnPropertyChanged(nameof(IsShowGridline));
            }
        }

        private bool _showConnBetweenCluster;
        public bool ShowConnBetweenCluster
        {
            get => _showConnBetweenCluster;
            set
            {
                _showConnBetweenCluster = value;
                OnPropertyChanged(nameof(ShowConnBetweenCluster));
            }
        }

        private bool _weightNormalizedByCluster;

        public bool WeightNormalizedByCluster
        {
            get => _weightNormalizedByCluster;
            set
            {
                _weightNormalizedByCluster = value;
                OnPropertyChanged(nameof(WeightNormalizedByCluster));
            }
        }

        private Color _canvasBackgroundColor;

        public Color CanvasBackgroundColor
        {
            get => _canvasBackgroundColor;
            set
            {
                _canvasBackgroundColor = value;
                OnPropertyChanged(nameof(CanvasBackgroundColor));
            }
        }

        private Color _weightForegroundColor;

        public Color WeightForegroundColor
        {
            get => _weightForegroundColor;
            set
            {
                // An equal color returns at once, with no notification or repaint, while the other
                // setters here notify even when the value is unchanged.
                if (value == _weightForegroundColor) return;

                _weightForegroundColor = value;
                OnPropertyChanged(nameof(WeightForegroundColor));

                // A null diagram, a null shape collection or an empty one stops after the
                // notification, so only the stored color changes.
                if (DiagramMain == null) return;
                if (DiagramMain.Shapes == null) return;
                if (DiagramMain.Shapes.Count <= 0) return;

                foreach (var diagramShape in DiagramMain.Shapes)
                {
                    // Only shapes whose content is a Grid are searched, and within them only
                    // TextBlocks whose tag reads "Weight" are recolored; other children are left
                    // as they are.
                    if (!(diagramShape is RadDiagramShape shape)) continue;
                    if (!(shape.Content is Grid gridShape)) continue;

                    foreach (var child in gridShape.Children)
                    {
                        if (!(child is TextBlock uiShp)) continue;
                        if (uiShp.Tag == null) continue;
                        if (uiShp.Tag.ToString().Equals("Weight"))
                        {
                            // Each text block gets its own new brush, and shapes added later are
                            // not repainted by this setter.
                            uiShp.Foreground = new SolidColorBrush(_weightForegroundColor);
                        }
                    }
                }


            }
        }


        #region INotifyPropertyChanged impl

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        #endregion

        /// <summary>
        /// Defaults show connections between clusters, normalize weights per cluster and use a
        /// white canvas with blue weights, while gridlines stay off. The fields are assigned
        /// directly, so no notifications are raised.
        /// </summary>
        public WeightDistributionDiagramCtrlViewModel()
        {
            _showConnBetweenCluster = true;
            _weightNormalizedByCluster = true;

            _canvasBackgroundColor = Colors.White;
            _weightForegroundColor = Colors.Blue;
        }
    }
}
