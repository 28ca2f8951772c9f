using System.Collections.Generic;

namespace Garrotro.Adf.CommandBars
{
	/// <summary>
	/// The command jobs of the application; executing a command runs its jobs until one handles it.
	/// </summary>
	public class CommandJobCollection
	{
		private readonly List<CommandJobBase> jobs = new List<CommandJobBase>();

		public void Add(CommandJobBase job)
		{
			jobs.Add(job);
		}

		public bool Contains(string commandName)
		{
			return jobs.Exists(job => job.Name == commandName);
		}

		public void Execute(IContext context, CommandEventArgs e)
		{
			foreach (CommandJobBase job in jobs.ToArray())
			{
				if (e.Handled)
					break;
				if (job.Name == e.Command.Name && job.AppliesTo(context))
					job.InvokeExecute(context, e);
			}
		}
	}
}
