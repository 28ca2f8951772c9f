/*
 * Creates a new ADF connection through the ISession service that ServiceManager resolves.
 */
using Garrotro.Adf.Data;
using Garrotro.Adf.Services;

namespace Garrotro.Adf.Data {
    internal static class SessionHelper {
        public static AdfConnection CreateConnection() {
            return ServiceManager.GetService<Garrotro.Adf.ISession>().CreateConnection();
        }
    }
}
