namespace Fce.Common
{
    /// <summary>
    /// 模糊综合评价问卷向导中新建指标时使用的默认文字
    /// </summary>
    public static class FceDefaultText
    {
        /// <summary>
        /// 新增指标的默认名称
        /// </summary>
        public static string DefaultCriterionName => "新指标";

        /// <summary>
        /// 新增指标的默认说明
        /// </summary>
        public static string DefaultCriterioComment => "指标说明";
    }
}
