/*
 * Four public static integers, set by the static constructor before the class is first used.
 */
namespace yaanp
{
	public class AhpSurveyColorIndexNumber
	{
		static AhpSurveyColorIndexNumber()
		{
			Left = 12;
			Center = 8;
			Right = 52;
			Ori = 42;
		}

		public static int Left;

		public static int Center;

		public static int Right;

		public static int Ori;
	}
}
