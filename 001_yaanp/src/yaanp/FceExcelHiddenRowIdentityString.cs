/*
 * Exposes eight fixed bracketed marker strings as static read-only properties. Title, GenDate,
 * ExpertInfo and End return the same literals as the AHP survey marker class, and four more
 * markers are added here.
 */
namespace yaanp
{
	public class FceExcelHiddenRowIdentityString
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

		public static string ExtraInfo
		{
			get
			{
				return "[ExtraInfo]";
			}
		}

		public static string ExtraText
		{
			get
			{
				return "[ExtraText]";
			}
		}

		public static string TesteeInfo
		{
			get
			{
				return "[TesteeInfo]";
			}
		}

		public static string Summary
		{
			get
			{
				return "[Summary]";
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
