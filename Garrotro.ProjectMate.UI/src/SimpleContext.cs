/*
 * Supplies a minimal IContext with no selected item, owner, default values or command and no
 * window recreation; only PresentationDefaults holds data, in a Hashtable made on first access.
 */
using System;
using System.Collections;

using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Summary description for SimpleContext.
	/// </summary>
	public class SimpleContext : IContext, IDisposable
	{
		public SimpleContext() {}

		public IDictionary PresentationDefaults
		{
			get { 
				if (presentationDefaults == null)
					presentationDefaults = new Hashtable();
				return presentationDefaults;
			}
		}

		#region IContext Members

		IDataItem IContext.SelectedItem
		{
			get { return null; }
		}

		IFrameWindow IContext.Owner
		{
			get { return null; }
		}

		bool IContext.RecreatingWindow
		{
			get { return false; }
		}

		IDictionary IContext.PresentationDefaults
		{
			get { return PresentationDefaults; }
		}

		IDictionary IContext.DefaultValues
		{
			get { return null; }
		}

		ICommand IContext.Command
		{
			get { return null; }
		}

		void IDisposable.Dispose()
		{
			// Drops the table; a later read of PresentationDefaults creates a new empty one.
			presentationDefaults = null;
		}

		#endregion

		private Hashtable presentationDefaults;
	}
}
