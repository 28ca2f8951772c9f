using System;
using System.Collections;

using Garrotro.Adf.UI;
using Garrotro.Adf.Data;

namespace Garrotro.Adf
{
	/// <summary>
	/// A representation of the context for a command.
	/// Provides a selected data item and the owning form.
	/// </summary>
	public class Context : IContext, IDisposable
	{
		/// <summary>
		/// A context built this way never marks the window as being recreated.
		/// </summary>
		public Context(ICommand command, IDataItem selectedItem, IFrameWindow owner) : this(command, selectedItem, owner, false) {}
		public Context(ICommand command, IDataItem selectedItem, IFrameWindow owner, bool recreatingWindow)
		{
			this.command = command;
			this.selectedItem = selectedItem;
			this.owner = owner;
			this.recreatingWindow = recreatingWindow;

			if(this.owner != null)
			{
				// Defaults are read once here, so a later change of the owner's control is not
				// seen. They stay null when there is no owner or its control is not an
				// IPresentationControl.
				IPresentationControl pc = this.owner.PresentationControl as IPresentationControl;
				if(pc != null)
				{
					this.presentationDefaults = pc.PresentationDefaults;
				}
			}
		}

		public override string ToString() 
		{
			if (selectedItem != null)
			{
				// A null owner formats as empty text.
				return String.Format("{0}: name={1} owner: {2}", selectedItem.Guid, selectedItem.Name, owner);
			}
			return base.ToString ();
		}

		public IDataItem SelectedItem
		{
			get {return selectedItem;}
		}

		public IFrameWindow Owner
		{
			get {return owner;}
		}

		public bool RecreatingWindow
		{
			get {return recreatingWindow;}
		}

		public IDictionary PresentationDefaults
		{
			get{return presentationDefaults;}
		}

		public IDictionary DefaultValues
		{
			get{return defaultValues;}
			set {defaultValues = value;}
		}

		public ICommand Command
		{
			get{return command;}
		}

		/// <summary>
		/// Only the item and owner are released. Afterwards both properties return null and
		/// ToString falls back to the base text, while Command and the defaults remain.
		/// </summary>
		public void Dispose()
		{
			selectedItem = null;
			owner = null;
		}
		#region private attributes

		/// <summary>
		/// the selected data item
		/// </summary>
		private IDataItem selectedItem;

		/// <summary>
		/// the owning window
		/// </summary>
		private IFrameWindow owner;

		/// <summary>
		/// flag indicating that the owner is undergoing re-creation
		/// </summary>
		private bool recreatingWindow;

		/// <summary>
		/// the presentation defaults
		/// </summary>
		private IDictionary presentationDefaults;

		/// <summary>
		/// the default values
		/// </summary>
		private IDictionary defaultValues;

		private ICommand command;

		#endregion
	}
}
