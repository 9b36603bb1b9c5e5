/*
 * Contract for views that can load and save their layout.
 */
namespace yaanp.Views {
    public interface ILayoutSerializableView {
        void LoadLayout();
        void SaveLayout();
    }
}
