using System.Collections.ObjectModel;

namespace Garrotro.ProjectMate.ExchangeSync
{
    public class ProjectMateContactCollection : Collection<ProjectMateContact>
    {
    }
}
