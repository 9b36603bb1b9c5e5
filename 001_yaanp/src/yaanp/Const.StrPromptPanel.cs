namespace yaanp
{
    public partial class Const
    {
        /// <summary>
        /// Keys of the prompt strings in the application's string resources (StrRes.*.xaml).
        /// </summary>
        public static class StrPromptPanel
        {
            public const string ExcBlockCaption0 = "AnpApplicationExceptionTitle";
            public const string ExcBlockCaption3 = "AnpApplicationExceptionHasOccuredAndClosing";
        }
    }
}
