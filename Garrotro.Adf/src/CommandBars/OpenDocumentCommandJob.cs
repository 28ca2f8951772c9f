using System.Xml;
using Garrotro.Adf.Data;

namespace Garrotro.Adf.CommandBars
{
	/// <summary>
	/// Opens the selected document, in the window class given by @window or in its own.
	/// </summary>
	public class OpenDocumentCommandJob : CommandJobBase
	{
		[XmlObjectField("@window", "")]
		private string windowClass;

		public OpenDocumentCommandJob(XmlNode node)
			: base(node)
		{
		}

		protected override void Execute(IContext context, CommandEventArgs e)
		{
			IDataItem item = context == null ? null : context.SelectedItem;
			if (item == null)
				return;
			if (App.Offline && !App.TrySetOnline())
				return;
			App.WindowManager.Open(item, windowClass.Length == 0 ? null : windowClass, context, (CreateCommandsDefaults)null);
			e.Handled = true;
		}
	}
}
