/*
 * Severity of a UI message, from Error at 0 to Information at 2.
 */
namespace yaanp.UiUtilities
{
    public enum MessageLevel
    {
        Error = 0,
        Warning = 1,
        Information = 2
    }
}
