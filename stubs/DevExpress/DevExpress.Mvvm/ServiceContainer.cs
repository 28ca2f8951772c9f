// Stand-in for DevExpress.Mvvm.ServiceContainer: the services a view model was given, found by type.
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Mvvm
{
    public class ServiceContainer
    {
        private readonly List<object> services = new List<object>();

        public void RegisterService(object service)
        {
            services.Remove(service);
            services.Add(service);
        }

        public T GetService<T>() where T : class
        {
            return services.OfType<T>().LastOrDefault();
        }
    }
}
