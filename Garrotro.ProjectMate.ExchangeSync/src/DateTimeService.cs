using System;
using Garrotro.Adf;

namespace Garrotro.ProjectMate.ExchangeSync
{
    public class DateTimeService : IDateTimeService
    {
        public DateTime Today
        {
            get { return DateTime.Today; }
        }

        public DateTime Now
        {
            get { return DateTime.Now; }
        }
    }
}
