/*
 * Carries one participant's data: nullable assignment, employee and qualification IDs, their
 * display texts, an optional mapped participant ID and a delete flag.
 */
using System.ComponentModel;

namespace Garrotro.ProjectMate.UI.TemplateWizard
{
	public class ProjectParticipant
	{
		public int? AssignmentID { get; set; }
		public int? EmployeeID { get; set; }
		public int? QualificationID { get; set; }

		public string AssignmentFileAs { get; set; }
		public string QualificationName { get; set; }

		public int? MappedProjectParticipantID { get; set; }

		/// <summary>
		/// The attribute only tells designers and serializers that false is the default; the value
		/// starts false because bool does.
		/// </summary>
		[DefaultValue(false)]
		public bool ToDelete { get; set; }

		/// <summary>
		/// Null IDs and null strings print as empty text after their labels.
		/// </summary>
		public override string ToString()
		{
			return string.Format(
				@"AssignmentID: {0}, EmployeeID: {1}, QualificationID: {2}, AssignmentFileAs: {3}, QualificationName: {4}, MappedProjectParticipantID: {5}, ToDelete: {6}",
				this.AssignmentID, this.EmployeeID, this.QualificationID, this.AssignmentFileAs, this.QualificationName,
				this.MappedProjectParticipantID, this.ToDelete);
		}
	}
}
