/*
 * Holds one toolbox gallery's display settings, flags and its shapes; callers fill the public
 * properties after construction.
 */
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace yaanp.Models
{
    public class ToolboxGallery
    {
        public bool Enabled { get; set; }
        public bool IsUserGallery { get; set; }
        public string Header { get; set; }
        public string Tooltip { get; set; }
        public SolidColorBrush TextColor { get; set; }
        public ObservableCollection<ToolboxShape> Shapes { get; set; }

        public ToolboxGallery()
        {
            // Shapes starts empty, not null, so items can be added right after construction.
            Shapes = new ObservableCollection<ToolboxShape>();
        }
    }
}
