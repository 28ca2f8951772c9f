using System.Collections.Generic;

namespace Garrotro.Adf.UI.InfoPanel
{
	/// <summary>
	/// What an info panel shows: its text, the marks (clickable parts) in it and, when a visible
	/// condition applied, whether it is shown.
	/// </summary>
	internal class InfoData
	{
		private readonly string text;
		private readonly List<Mark> marks;

		internal InfoData(string text, List<Mark> marks)
		{
			this.text = text;
			this.marks = marks;
		}

		internal string Text
		{
			get { return text; }
		}

		internal List<Mark> Marks
		{
			get { return marks; }
		}

		internal bool? Visible { get; set; }
	}
}
