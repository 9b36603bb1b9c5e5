using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace FuzzyComprehensiveEvaluation.Model
{
	/// <summary>
	/// Members that the FCE workbook reader (MainViewModel.Read) calls.
	/// </summary>
	public partial class FCEModel
	{
		/// <summary>
		/// The testees, as the FCE data file's open (yaanp MainViewModel.OpenInner) reads them: Testees.
		/// </summary>
		[JsonIgnore]
		public Testee[] Testee => Testees;

		/// <summary>
		/// The requirement text of the workbook; also the name of the assessment when several workbooks are imported.
		/// </summary>
		public string ProjectName { get; set; }

		/// <summary>
		/// The examiner-count cell of the workbook, as written there.
		/// </summary>
		public string ExaminerNumber { get; set; }

		/// <summary>
		/// Starts the top-level weights afresh: one weight of 0 per item name (comma separated), to be filled by SetWeight.
		/// </summary>
		public void InitWeightVectors(string itemNames)
		{
			this._weightVectors.Clear();
			if (string.IsNullOrEmpty(itemNames))
			{
				return;
			}
			foreach (string name in itemNames.Split(','))
			{
				this._weightVectors.Add(new WeightVector(null, name, 0.0));
			}
		}

		/// <summary>
		/// Gives the weight named text (or with this id) its id and value; a weight not yet listed is added.
		/// </summary>
		public void SetWeight(string id, string text, double val)
		{
			foreach (WeightVector weightVector in this._weightVectors)
			{
				if (weightVector.Text == text || (id != null && weightVector.ID == id))
				{
					weightVector.ID = id;
					weightVector.Value = val;
					return;
				}
			}
			this.AddWeightVector(id, text, val);
		}

		/// <summary>
		/// The level texts in level order, which label the evaluation vector of an FCEResult (MainViewModel.4).
		/// </summary>
		[JsonIgnore]
		public string[] EvaLevelNames => this._levelValue.Select(l => l.Text).ToArray();

		/// <summary>
		/// The top-level criterion texts in weight order, which label the rows of an FCEResult's evaluation matrix.
		/// </summary>
		[JsonIgnore]
		public string[] ElementNames => this._weightVectors.Select(w => w.Text).ToArray();
	}
}
