/*
 * Base for the grid's layers, reaching the owning TimeGrid and its style manager through the
 * layer's parent.
 */
using Garrotro.Adf.UI;


namespace Garrotro.ProjectMate.Booking.UI
{
	public abstract class TimeGridLayer : Layer
	{
		protected TimeGridLayer()
		{
		}

		protected TimeGrid Control
		{
			get
			{
				return (TimeGrid)Parent;
			}
		}

		internal StyleManager StyleManager
		{
			get
			{
				return Control.StyleManager;
			}
		}
	}
}
