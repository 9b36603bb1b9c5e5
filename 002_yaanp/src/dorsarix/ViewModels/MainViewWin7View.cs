/*
 * Derives MainViewWin7View from MainViewModel without adding members, so it carries only inherited
 * behavior.
 */
namespace dorsarix.ViewModels
{
    public class MainViewWin7View : MainViewModel
    {
    }
}
