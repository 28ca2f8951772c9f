using System.Collections.Generic;
using Garrotro.Adf;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Handlers of the wizard commands (InvokeHandler jobs of the application definition).
	/// </summary>
	public static class WizardCommandHandler
	{
		public static void InvokeActivityExpenseWizard(IContext context, CommandEventArgs e, string argument)
		{
			new ActivityExpenseWizard.Wizard(context).Start();
			e.Handled = true;
		}

		public static void ChangePrices(IContext context, CommandEventArgs e, string argument)
		{
			new ChangePricesWizard.Wizard(context).Start();
			e.Handled = true;
		}

		/// <summary>
		/// The price wizard of the service selected in a list of services.
		/// </summary>
		public static void ChangeServicePrice(IContext context, CommandEventArgs e, string argument)
		{
			if (context.SelectedItem == null || context.SelectedItem.Guid != App.DocumentManager.GetClassGuid("Pjm5.Service"))
				return;
			new PriceWizard.Wizard(context).Start();
			e.Handled = true;
		}

		/// <summary>
		/// The rate wizard of the project whose window runs the command (whichever row its tab selects), or of the project
		/// selected in a list of projects.
		/// </summary>
		public static void ChangeEmployeeRates(IContext context, CommandEventArgs e, string argument)
		{
			IDataItem project = context.Owner.DataItem ?? context.SelectedItem;
			if (project == null || project.Guid != App.DocumentManager.GetClassGuid("Pjm5.Project"))
				return;
			IValueMap values = App.DocumentManager.Documents["Pjm5.Project"].GetInfoByID(project.ID[0]);
			RateWizard.Wizard wizard = new RateWizard.Wizard(context);
			wizard.Data.ProjectsSelected = new List<RateWizard.Project> { new RateWizard.Project((int)project.ID[0], values["Number"].ToString(), values["FileAs"].ToString(), true) };
			wizard.Start();
			e.Handled = true;
		}

		/// <summary>
		/// Creates a project from a template and opens it.
		/// </summary>
		public static void CreateProjectUsingTemplate(IContext context, CommandEventArgs e, string argument)
		{
			TemplateWizard.Wizard wizard = new TemplateWizard.Wizard(context);
			if (!wizard.Data.BrowseProjectTemplates())
				return;
			wizard.Start();
			if (wizard.Data.Project != null)
				App.WindowManager.Open(wizard.Data.Project, context);
			e.Handled = true;
		}
	}
}
