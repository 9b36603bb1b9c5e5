/*
 * Exposes four fixed bracketed marker strings as static read-only properties, each returning the
 * same literal on every get.
 */
namespace yaanp
{
	public class AhpSurveyExcelHiddenRowIdentityString
	{
		public static string Title
		{
			get
			{
				return "[Title]";
			}
		}

		public static string GenDate
		{
			get
			{
				return "[GenDate]";
			}
		}

		public static string ExpertInfo
		{
			get
			{
				return "[ExpertInfo]";
			}
		}

		public static string End
		{
			get
			{
				return "[End]";
			}
		}
	}
}
