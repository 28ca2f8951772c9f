/*
 * A response dialog that differs from its base only by reporting Tentative as its response type,
 * with text and layout from resources.
 */
using System.Windows.Forms;
using System.Resources;

using Garrotro.ProjectMate.Data;

namespace Garrotro.ProjectMate.UI
{
	public partial class TaskRequestTentativeDialog : TaskRequestResponseDialog
	{
		public TaskRequestTentativeDialog()
		{
			InitializeComponent();
		}

		public override Garrotro.ProjectMate.Data.TaskRequestResponseType ResponseType
		{
			get { return TaskRequestResponseType.Tentative; }
		}
	}
}
