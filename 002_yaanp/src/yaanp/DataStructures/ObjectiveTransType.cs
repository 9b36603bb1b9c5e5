/*
 * Five ObjectiveTransType choices with fixed integer values 0 through 4.
 */
namespace yaanp.DataStructures {
    public enum ObjectiveTransType {
        Std01 = 0,
        Linear = 1,
        OptimalInterval = 2,
        CustomFormula = 3,
        Fuzzy = 4,
    }
}
