using System.Collections.ObjectModel;

namespace Garrotro.ProjectMate.ExchangeSync
{
    public class ExchangeContactCollection : Collection<ExchangeContact>
    {
    }
}
