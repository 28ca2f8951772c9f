/*
 * Resource kinds with explicit values: work 0, material 1, cost 2.
 */
namespace Garrotro.ProjectMate.MspIntegration
{
    public enum PjResourceTypes
    {
        PjResourceTypeCost = 2,
        PjResourceTypeMaterial = 1,
        PjResourceTypeWork = 0,
    }
}
