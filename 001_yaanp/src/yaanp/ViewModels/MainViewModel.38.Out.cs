// Out of the build: IsPrintAndExportEnable of MainViewModel.38, moved unchanged. It casts the diagram's ItemsSource to
// ObservableCollection<BaseDiagramItem>, a type nothing declares (the program's diagrams take their items directly).
using Caliburn.Micro;
using Jace;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Data;
using yaanp.Models;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
        /// <summary>
        /// Nothing in these accessors raises a change notice for this value. Bindings read it again
        /// only when some other code raises its notice.
        /// </summary>
        public bool IsPrintAndExportEnable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // ItemsSource must be null or an ObservableCollection<BaseDiagramItem>; any other
                // collection type makes this cast throw. A null source and an empty collection
                // both count as nothing to print or export.
                if (_model.DiagramMain.ItemsSource != null && ((ObservableCollection<BaseDiagramItem>)_model.DiagramMain.ItemsSource).Count > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
    }
}
