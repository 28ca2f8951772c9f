using System;

namespace Garrotro.ProjectMate.ExchangeSync
{
    public class ExchangeLink : IExchangeLink
    {
        public ExchangeLink(int id, string className, string exchangeId, DateTime syncTime, string data)
        {
            Id = id;
            ClassName = className;
            ExchangeID = exchangeId;
            SyncTime = syncTime;
            Data = data;
        }

        public int Id { get; }
        public string ClassName { get; }
        public string ExchangeID { get; }
        public DateTime SyncTime { get; }

        /// <summary>
        /// The XML of the ProjectMate item at the last sync.
        /// </summary>
        public string Data { get; }

        public ProjectMateCourtMeeting GetCourtMeeting()
        {
            return ProjectMateCourtMeeting.FromXml(Data);
        }
    }
}
