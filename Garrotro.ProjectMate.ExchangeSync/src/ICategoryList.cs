using System.Collections.Generic;

namespace Garrotro.ProjectMate.ExchangeSync
{
    /// <summary>
    /// The category names of an item.
    /// </summary>
    public interface ICategoryList : ICollection<string>
    {
    }
}
