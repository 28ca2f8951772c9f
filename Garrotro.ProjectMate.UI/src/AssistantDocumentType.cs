namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// The documents the billing assistant makes on a schedule (pjm6AssistantRecurrence*.DocumentType).
	/// </summary>
	public enum AssistantDocumentType
	{
		Calculation = 1,
		Statement = 2,
		Invoice = 3
	}
}
