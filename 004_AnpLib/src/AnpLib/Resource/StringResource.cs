namespace AnpLib.Resource
{
    /// <summary>
    /// AnpLib的异常信息文本
    /// </summary>
    public static class StringResource
    {
        public const string Exception_AhpTree_AddSubNode_NodeNull = "The tree node to add to, or to be added, is null.";
    }
}
