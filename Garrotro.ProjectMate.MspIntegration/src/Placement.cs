/*
 * Four internal positions: before or after, each with or without space.
 */
namespace Garrotro.ProjectMate.MspIntegration
{
    internal enum Placement
    {
        Before = 0,
        After = 1,
        BeforeWithSpace = 2,
        AfterWithSpace = 3,
    }
}
