using System;
using System.Windows.Forms;
using System.Xml;

namespace Garrotro.Adf.CommandBars
{
	/// <summary>
	/// Shows the form of type @form as a dialog of the command's window.
	/// </summary>
	public class OpenFormCommandJob : CommandJobBase
	{
		[XmlObjectField("@form", XmlFieldNodeFlags.Required)]
		private string formType;

		public OpenFormCommandJob(XmlNode node)
			: base(node)
		{
		}

		protected override void Execute(IContext context, CommandEventArgs e)
		{
			Type type = Common.ResolveType(formType);
			// A form made for a command's context (a constructor taking IContext) is given it.
			using (Form form = (Form)(type.GetConstructor(new Type[] { typeof(IContext) }) != null ? Activator.CreateInstance(type, context) : Activator.CreateInstance(type)))
			{
				form.ShowDialog(context == null ? null : context.Owner);
			}
			e.Handled = true;
		}
	}
}
