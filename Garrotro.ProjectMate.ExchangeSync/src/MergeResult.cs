using System;

namespace Garrotro.ProjectMate.ExchangeSync
{
    /// <summary>
    /// What a merge changed: the first version, the second, and whether a property changed in both.
    /// </summary>
    [Flags]
    public enum MergeResult
    {
        Success = 0,
        Change1 = 1,
        Change2 = 2,
        Conflict = 4
    }
}
