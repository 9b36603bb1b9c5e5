/*
 * Diagram kinds for dialogs, and the start wizard's choices: open a file or create one of four
 * model kinds.
 */
namespace yaanp.FunctionDialogs
{
    public enum DiagramType
    {
        Control = 0,
        Network = 1,
        WeightDistributionControl = 2,
        WeightDistributionNetwork = 3
    }

    public enum StartWizardSelection
    {
        Open = 0,
        NewAhp = 1,
        NewSimpleAnp = 2,
        NewBocr = 3,
        NewFullAnp = 4
    }
}
