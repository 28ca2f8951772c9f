using Garrotro.ProjectMate.Data;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Response dialog whose answer is an acceptance.
	/// </summary>
	public class TaskRequestAcceptDialog : TaskRequestResponseDialog
	{
		public TaskRequestAcceptDialog()
		{
			label1.Text = "This task will be accepted and moved to your tasks.";
		}

		public override TaskRequestResponseType ResponseType
		{
			get { return TaskRequestResponseType.Accepted; }
		}
	}
}
