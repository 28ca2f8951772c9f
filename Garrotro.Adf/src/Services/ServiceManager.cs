using System;
using System.Collections.Generic;

namespace Garrotro.Adf.Services
{
  /// <summary>
  /// Process-wide registry holding one instance per service type. The dictionary is not locked, so
  /// registration should finish before concurrent reads.
  /// </summary>
  public sealed class ServiceManager
  {
    /// <summary>
    /// Instantiates and stores instances of services.
    /// </summary>
    private Dictionary<Type, object> _services = new Dictionary<Type, object>();

    /// <summary>
    /// Singleton instance of the <see cref="ServiceManager"/> class.
    /// </summary>
    private static readonly ServiceManager _instance = new ServiceManager();

    /// <summary>
    /// Prevents instantiation of the <see cref="ServiceManager"/> class.
    /// </summary>
    private ServiceManager()
    {
    }

    /// <summary>
    /// Gets the service of type specified by parameter.
    /// </summary>
    /// <param name="serviceType">Type of the service.</param>
    /// <returns> Реализация сервиса или null в случае отсутствия таковой. </returns>
    public static object GetService(Type serviceType)
    {
      object result;
      if (_instance._services.TryGetValue(serviceType, out result))
      {
        return result;
      }
      return null;
    }

    /// <summary>
    /// Gets the service of type specified by generic parameter.
    /// </summary>
    /// <typeparam name="TService">Service type.</typeparam>
    /// <returns>Service instance.</returns>
    public static TService GetService<TService>()
    {
      // Returns default(TService) when nothing is registered. Throws if the stored instance is not
      // a TService.
      return (TService)GetService(typeof(TService));
    }

    /// <summary>
    /// Добавить сервис.
    /// </summary>
    /// <param name="serviceType"> Тип сервиса. </param>
    /// <param name="instance"> Реализация сервиса. </param>
    public static void Add(Type serviceType, object instance)
    {
      // Adding a type that is already registered throws; remove it first to replace it.
      _instance._services.Add(serviceType, instance);
    }

    /// <summary>
    /// Удалить сервис.
    /// </summary>
    /// <param name="serviceType"> Тип сервиса. </param>
    public static void Remove(Type serviceType)
    {
      _instance._services.Remove(serviceType);
    }
  }
}
