namespace Garrotro.ProjectMate.ExchangeSync
{
    /// <summary>
    /// Which properties of an Exchange item to load.
    /// </summary>
    public enum ExchangePropertySet
    {
        Id,
        All,
        MinDefinition,
        Full
    }
}
