namespace Garrotro.ProjectMate.ExchangeSync
{
    /// <summary>
    /// A ProjectMate item that is synced: its id, its class (the class of its links) and its XML form.
    /// </summary>
    public abstract class ProjectMateItem
    {
        public abstract int Id { get; }
        public abstract string ClassName { get; }
        public abstract string ToXml();
    }
}
