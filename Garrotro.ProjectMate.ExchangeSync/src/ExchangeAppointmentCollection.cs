using System.Collections.ObjectModel;

namespace Garrotro.ProjectMate.ExchangeSync
{
    public class ExchangeAppointmentCollection : Collection<ExchangeAppointment>
    {
    }
}
