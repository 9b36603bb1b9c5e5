/*
 * Describes a gallery entry with an enabled flag, a user-gallery flag and three name strings, and
 * can raise PropertyChanged.
 */
using System.ComponentModel;

namespace yaanp.Models {
	public class GalleryDataItem : INotifyPropertyChanged {
		public bool Enabled { get; set; }
		public bool IsUserGallery { get; set; }
		public string Name { get; set; }
		public string NameZh { get; set; }
		public string NameEn { get; set; }

		public GalleryDataItem(bool enabled, bool isUserGallery, string name, string nameZh, string nameEn) {
			Enabled = enabled;
			IsUserGallery = isUserGallery;
			Name = name;
			NameZh = nameZh;
			NameEn = nameEn;
		}

		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(PropertyChangedEventArgs args) {
			// Copying the handler first keeps a concurrent unsubscribe from nulling it between the
			// check and the call.
			PropertyChangedEventHandler temp = PropertyChanged;
			if (temp != null) {
				temp(this, args);
			}
		}

		private void OnPropertyChanged(string propertyName) {
			OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Returns Name, so displays that show the item as a string show Name.
		/// </summary>
		public override string ToString() {
			return Name;
		}
	}
}
