/*
 * Four diagram kinds with explicit integer values 0 through 3.
 */
namespace yaanp.FunctionDialogs {
    public enum DiagramType {
        Control = 0,
        Network = 1,
        WeightDistributionControl = 2,
        WeightDistributionNetwork = 3,
    }
}
