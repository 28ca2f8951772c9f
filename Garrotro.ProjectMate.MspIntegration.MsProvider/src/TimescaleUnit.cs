/*
 * Lists timescale units with fixed integer codes, where codes 0 through 8 run consecutively.
 */
namespace Garrotro.ProjectMate.MspIntegration.Providers
{
    /// <summary>
    /// Timescale Unit Types
    /// </summary>
    public enum TimescaleUnit
    {
        Years = 0,
        Quarters = 1,
        Months = 2,
        Weeks = 3,
        Days = 4,
        Hours = 5,
        Minutes = 6,
        ThirdsOfMonths = 7,
        HalfYears = 8,
        /// <summary>
        /// None stands apart at 255, outside that consecutive run.
        /// </summary>
        None = 255,
    }
}
