using System.Collections.Generic;

namespace Garrotro.ProjectMate.ExchangeSync
{
    public class ProjectMateCategories : List<string>, ICategoryList
    {
        public ProjectMateCategories()
        {
        }

        public ProjectMateCategories(IEnumerable<string> categories) : base(categories)
        {
        }
    }
}
