/*
 * Contract for views that can load and save their own layout.
 */
namespace yaanp.Views
{
    public interface ILayoutSerializableView
    {
        void LoadLayout();

        void SaveLayout();
    }
}
