using System.Xml;

namespace Garrotro.Adf.CommandBars
{
	/// <summary>
	/// Work bound to a command by name (configuration jobs/job, @command); a job with a
	/// presentation (@presentation) runs only while its frame shows that presentation.
	/// </summary>
	public abstract class CommandJobBase : XmlObject
	{
		[XmlObjectField("@command", XmlFieldNodeFlags.Required)]
		private string name;
		[XmlObjectField("@presentation", "")]
		private string presentation;

		protected CommandJobBase(XmlNode node)
			: base(node)
		{
		}

		protected CommandJobBase(string name, string presentation)
			: base(null)
		{
			this.name = name;
			this.presentation = presentation;
		}

		/// <summary>The name of the command the job runs for.</summary>
		public string Name
		{
			get { return name; }
		}

		public string Presentation
		{
			get { return presentation; }
		}

		internal bool AppliesTo(IContext context)
		{
			return string.IsNullOrEmpty(presentation) ||
				(context != null && context.Owner != null && context.Owner.PresentationName == presentation);
		}

		public void InvokeExecute(IContext context, CommandEventArgs e)
		{
			Execute(context, e);
		}

		protected abstract void Execute(IContext context, CommandEventArgs e);
	}
}
