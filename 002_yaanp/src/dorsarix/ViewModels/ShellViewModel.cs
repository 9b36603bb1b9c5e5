/*
 * Acts as a Caliburn.Micro single-item conductor that activates a freshly created StartViewModel
 * as soon as it is constructed.
 */
using Caliburn.Micro;
using dorsarix.UiUtilities;

namespace dorsarix.ViewModels
{
    public class ShellViewModel:Conductor<object>
    {
        public ShellViewModel(SimpleContainer container)
        {
            ShowStartPage();
        }

        public void ShowStartPage()
        {
            ActivateItem(new StartViewModel());
        }
    }
}
