/*
 * Two ribbon tab choices: Data as 0 and Result as 1.
 */
namespace yaanp {
    public enum RibbonTabFlag {
        Data = 0,
        Result = 1,
    }
}
