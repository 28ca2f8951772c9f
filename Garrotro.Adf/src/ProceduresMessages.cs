namespace Garrotro.Adf
{
	/// <summary>
	/// Beginnings of the messages stored procedures raise (error 50000) to ask the user before
	/// they go on: Forced asks yes or no; QForced (checked first, it begins like Forced) asks
	/// yes, no or cancel. The rest of the message is the resource name of the question.
	/// </summary>
	public static class ProceduresMessages
	{
		public const string Forced = "#Forced";
		public const string QForced = "#ForcedQuestion";
	}
}
