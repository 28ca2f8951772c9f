using System.Collections;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;

namespace Garrotro.Adf
{
	/// <summary>
	/// A control that shows a presentation: it gets the presentation, reports its primary
	/// selection and the defaults for new documents, and offers its own actions.
	/// </summary>
	public interface IPresentationControl
	{
		Presentation Presentation { get; set; }

		IDataItem PrimarySelection { get; }

		IDictionary PresentationDefaults { get; }

		Command[] Actions { get; }
	}
}
