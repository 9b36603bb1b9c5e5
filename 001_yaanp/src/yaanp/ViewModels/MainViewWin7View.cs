/*
 * Declares an empty subclass of MainViewModel that adds no members.
 */
using System.Windows;
using Telerik.Windows.Controls;

namespace yaanp.ViewModels
{
    public class MainViewWin7View : MainViewModel
    {
    }
}
