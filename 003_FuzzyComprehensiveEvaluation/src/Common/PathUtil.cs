using System.IO;

namespace Fce.Common
{
	/// <summary>
	/// File path helper that the FCE import (MainViewModel.17) calls.
	/// </summary>
	public static class PathUtil
	{
		/// <summary>
		/// The path without its extension: "C:\a\b.xls" gives "C:\a\b".
		/// </summary>
		public static string RemoveExtentFilename(string filename)
		{
			return Path.ChangeExtension(filename, null);
		}
	}
}
