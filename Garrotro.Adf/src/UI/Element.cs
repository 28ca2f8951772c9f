using System;
using System.Drawing;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// A part of a custom-drawn control (such as a toolbar button) that is not a control itself;
	/// the owning control places it and redraws it when it changes.
	/// </summary>
	public abstract class Element
	{
		private bool visible = true;
		private Rectangle rectangle;

		internal event EventHandler Changed;

		public bool Visible
		{
			get { return visible; }
			set { if (visible != value) { visible = value; OnChanged(); } }
		}

		/// <summary>The bounds the owner gave the element at its last layout.</summary>
		public Rectangle Rectangle
		{
			get { return rectangle; }
			internal set { rectangle = value; }
		}

		protected void OnChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}
	}
}
