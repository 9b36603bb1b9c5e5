/*
 * Holds one analytic hierarchy process score: the element's layer name, the element's name and its
 * numeric score.
 */
namespace yaanp.DataStructures
{
	// 层次分析法指标评分数据结构
	public class AhpElementScore
	{
		public string LayerName { get; set; }
		public string ElementName { get; set; }
		public double Score { get; set; }

		public AhpElementScore(string layerName, string elementName, double score)
		{
			LayerName = layerName;
			ElementName = elementName;
			Score = score;
		}
	}
}
