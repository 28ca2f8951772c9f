using System;

namespace Garrotro.ProjectMate.ExchangeSync
{
    /// <summary>
    /// The record of a court hearing behind ProjectMateCourtMeeting.
    /// </summary>
    public interface IProjectMateCourtMeetingInternal : ICommonAppointment
    {
        int Id { get; }
        TimeSpan Duration { get; }
        DateTime Created { get; }
        DateTime Modified { get; }
        DateTime? SyncTime { get; }
        long RowVersion { get; }
        string ExchangeId { get; set; }
        string InstanceType { get; }
        string CourtInstitution { get; }
        string Code { get; }
        string CourtInstitutionShortName { get; }
        string VideoconferencingCourtInstitution { get; }
        string Room { get; }
        string Judge { get; }
        string Secretary { get; }
        string SecretaryPhone { get; }
        int CourtMeetingResultId { get; }
        string Result { get; }
        DateTime? NextCourtMeetingDate { get; }
        DateTime? TermOfAppeal { get; }
        string LegalCaseNumber { get; }
        string LegalCaseSide { get; }
        string LegalCaseWebPageLink { get; }
        string LegalCaseParticipants { get; }
        string ProjectNumber { get; }
        bool IsSynchronizedWithKadArbitr { get; }
        string ToXml();
    }
}
