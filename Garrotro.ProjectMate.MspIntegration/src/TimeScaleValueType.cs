/*
 * Timescale value kinds: work is 0, overtime work is 1.
 */
namespace Garrotro.ProjectMate.MspIntegration
{
    public enum TimeScaleValueType
    {
        Work = 0,
        OvertimeWork = 1,
    }
}
