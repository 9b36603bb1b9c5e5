/*
 * Message severities with fixed values: Error 0, Warning 1, Information 2.
 */
namespace yaanp.UiUtilities {
    public enum MessageLevel {
        Error = 0,
        Warning = 1,
        Information = 2,
    }
}
