namespace FuzzyComprehensiveEvaluation.Model
{
	/// <summary>
	/// Members that the FCE workbook reader (MainViewModel.Read) calls and the library lacked, written from that caller.
	/// </summary>
	public partial class ExaminerScore
	{
		/// <summary>
		/// Sets the grade of the score id (1-based, -1 for none); a score not yet listed is added. The rater's name and
		/// the blank-row flag of the workbook row are not kept by a score.
		/// </summary>
		public void SetLevel(string id, int level, string name, bool isBlank, double oriObjectiveValue)
		{
			foreach (Score score in _scores)
			{
				if (score.ID == id)
				{
					score.Value = level;
					return;
				}
			}
			AddScore(id, level, null, false, oriObjectiveValue);
		}
	}
}
