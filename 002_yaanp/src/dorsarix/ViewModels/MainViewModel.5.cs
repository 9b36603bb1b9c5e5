using Caliburn.Micro;
using System.Windows;
using Fce.Common;

namespace yaanp.ViewModels
{
    public partial class MainViewModel : Screen
    {
    }
}
