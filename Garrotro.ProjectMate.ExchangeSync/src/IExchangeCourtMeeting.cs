using System;

namespace Garrotro.ProjectMate.ExchangeSync
{
    /// <summary>
    /// A court hearing in an Exchange calendar.
    /// </summary>
    public interface IExchangeCourtMeeting : ICommonAppointment
    {
        string ExchangeId { get; }
        DateTime Modified { get; }
        void Load(ExchangePropertySet propertySet);
        void Update();
        void Delete(IExchangeSyncLogger logger);
    }
}
