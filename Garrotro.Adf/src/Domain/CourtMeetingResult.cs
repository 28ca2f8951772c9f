/*
 * Outcomes of a court meeting; NotDefined comes first, so default(CourtMeetingResult) equals it.
 */
namespace Garrotro.Adf.Domain
{
	public enum CourtMeetingResult
	{
		NotDefined,
		AnnouncedInterval,
		Postponed,
		Suspended,
		ProceedingsTerminated,
		LeftUnconsidered,
		ClaimIsSatisfied,
		SatisfactionOfClaimIsDenied,
		ClaimIsSatisfiedPartially
	}
}
