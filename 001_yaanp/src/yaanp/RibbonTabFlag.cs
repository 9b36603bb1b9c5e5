/*
 * Identifies ribbon tabs: model, model settings, judgement matrix and result.
 */
namespace yaanp
{
    public enum RibbonTabFlag
    {
        Model = 0,
        ModelSettings = 1,
        JudgeMatrix = 2,
        Result = 3
    }
}
