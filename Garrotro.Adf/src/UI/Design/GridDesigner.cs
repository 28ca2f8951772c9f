using System;
using System.ComponentModel.Design;
using Janus.Windows.GridEX.Design;

namespace Garrotro.Adf.UI.Design
{
	/// <summary>
	/// Designer for ADF grids.
	/// </summary>
	public class GridDesigner : GridEXDesigner
	{
		/// <summary>
		/// Initializes a new instance of the GridDesigner class.
		/// </summary>
		public GridDesigner()
		{
		}

		private void ResetAdfDefaults(object sender, EventArgs e)
		{
			Grid grid = Control as Grid;

			// If the designed control is not a Grid, the verb does nothing.
			if (grid != null)
				grid.AdfReset();
		}


		/// <summary>
		/// Gets the set of designer verbs supported by this designer.
		/// </summary>
		public override DesignerVerbCollection Verbs
		{
			get
			{
				// A new verb is created on every read, and it is added to the collection the base
				// designer returns.
				DesignerVerb adfResetVerb = new DesignerVerb("Reset Adf Defaults", new EventHandler(ResetAdfDefaults));

				DesignerVerbCollection verbs = base.Verbs;
				verbs.Add(adfResetVerb);

				return verbs;
			}
		}
	}
}
