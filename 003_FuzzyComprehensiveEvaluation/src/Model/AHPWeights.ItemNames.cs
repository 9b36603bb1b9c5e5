using System.Linq;
using Newtonsoft.Json;

namespace FuzzyComprehensiveEvaluation.Model
{
	/// <summary>
	/// Members that the FCE workbook reader (MainViewModel.Read) calls.
	/// </summary>
	public partial class AHPWeights
	{
		/// <summary>
		/// The top-level item names, comma separated. Setting it renames the items in order.
		/// </summary>
		[JsonIgnore]
		public string ItemNames
		{
			get { return string.Join(",", _weightVectors.Select(w => w.Text)); }
			set
			{
				string[] names = value.Split(',');
				for (int i = 0; i < names.Length && i < _weightVectors.Count; i++)
				{
					_weightVectors[i].Text = names[i];
				}
			}
		}
	}
}
