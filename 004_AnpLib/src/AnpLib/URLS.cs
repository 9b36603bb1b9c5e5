/*
 * Help and purchase link strings. Three of them are static fields that the static constructor
 * fills on first use of the class; they stay writable afterwards. The two grade-and-calculation
 * links are constants, and the warning link is the help page plus a fragment. BuySoftware
 * lowercases the current UI culture name: en-us returns the English page, while zh-cn and every
 * other culture return the main page.
 */
using System;

namespace AnpLib
{
	/// <summary>
	/// 路径常量
	/// </summary>
	public class URLS
	{
        static URLS()
        {
            ExpertCheckDoc = @"http://vendor.example/manual/expertcheck/";
            VCRuntimeInfo = @"http://vendor.example/manual/runtime/";
            TooManyAlternatives = @"http://vendor.example/manual/alternatives/";
        }

		/// <summary>
		/// 成对比心，专家一致性检查文档
		/// </summary>
        public static string ExpertCheckDoc;

        /// <summary>
        /// 当前系统平台运行时版本
        /// </summary>
        public static string VCRuntimeInfo;

        /// <summary>
        /// 备选方案过多
        /// </summary>
        public static string TooManyAlternatives;

		/// <summary>
		/// 安全分级、合成权重帮助
		/// </summary>
		public const string GradeAndCalcHelp = @"http://vendor.example/manual/weightscore/";

        /// <summary>
        /// 子准则与目标之间有悖逆，但没有显式表示出来，合成权重失败
        /// </summary>
        public const string GradeAndCalcWarning = @"http://vendor.example/manual/weightscore/#86";

        /// <summary>
        /// 购买软件
        /// </summary>
		public static string BuySoftware
		{
			get
			{
				string cultureName = System.Threading.Thread.CurrentThread.CurrentUICulture.Name.ToLower();

				if (cultureName == "zh-cn")
				{
					return @"http://vendor.example";
				}

				if (cultureName == "en-us")
				{
					return @"http://vendor.example/index+en.html";
				}

				return @"http://vendor.example";
			}
		}
	}
}
