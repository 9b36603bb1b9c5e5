/*
 * Conductor holding one active item; constructing it activates a new StartViewModel, as
 * ShowStartPage does.
 */
using Caliburn.Micro;

namespace yaanp.ViewModels
{
    public class ShellViewModel : Conductor<object>
    {
        public ShellViewModel(SimpleContainer container)
        {
            ShowStartPage();
        }

        public void ShowStartPage()
        {
            ActivateItemAsync(new StartViewModel());
        }


    }
}
