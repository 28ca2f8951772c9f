using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Data;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Base of the editors of one data item. The presentation's bindings copy the item's values
	/// into the controls when the item is set and back when it is saved; a change of a bound
	/// control marks the editor dirty. Subclasses hook into loading (PreInitialize,
	/// PostInitialize, WireEvents, UnwireEvents), saving (OnAfterValidate, OnSaving, OnSaved) and
	/// commands (OnCommandExecuted, OnUpdateUI).
	/// </summary>
	public class EditorControl : UserControl, IEditor, IViewer, IPresentationControl, ICommandHandler
	{
		private DataItemBase dataSource;
		private Presentation presentation;
		private bool dirty;
		private bool wired;

		public EditorControl()
		{
		}

		#region Properties

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DataItemBase DataSource
		{
			get { return dataSource; }
			set
			{
				if (wired)
				{
					UnwireEvents();
					wired = false;
				}
				dataSource = value;
				if (dataSource != null)
				{
					OnDataSourceChanged(EventArgs.Empty);
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Dirty
		{
			get { return dirty; }
			set { dirty = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Presentation Presentation
		{
			get { return presentation; }
			set { presentation = value; }
		}

		protected FrameWindowBase ParentFrame
		{
			get { return FindForm() as FrameWindowBase; }
		}

		private DataRow Row
		{
			get
			{
				if (dataSource == null || dataSource.DataSet == null || dataSource.DataSet.Tables.Count == 0
					|| dataSource.DataSet.Tables[0].Rows.Count == 0)
				{
					return null;
				}
				return dataSource.DataSet.Tables[0].Rows[0];
			}
		}

		private BindingManager Bindings
		{
			get { return presentation != null ? presentation.BindingManager : null; }
		}

		#endregion

		#region Loading

		/// <summary>
		/// Fills the controls from the new data item and starts watching them for changes.
		/// </summary>
		protected virtual void OnDataSourceChanged(EventArgs e)
		{
			PreInitialize();
			DataRow row = Row;
			if (Bindings != null && row != null)
			{
				Bindings.DataExchange(this, row);
			}
			PostInitialize();
			dirty = false;
			WireEvents();
			wired = true;
		}

		/// <summary>
		/// Runs before the item's values are put into the controls.
		/// </summary>
		protected virtual void PreInitialize()
		{
		}

		/// <summary>
		/// Runs after the item's values are put into the controls.
		/// </summary>
		protected virtual void PostInitialize()
		{
		}

		/// <summary>
		/// Subscribes to the change events of the bound controls (the binding's event, by default
		/// the property name plus "Changed"), so that a change marks the editor dirty.
		/// </summary>
		protected virtual void WireEvents()
		{
			ForEachBoundEvent(true);
		}

		protected virtual void UnwireEvents()
		{
			ForEachBoundEvent(false);
		}

		private void ForEachBoundEvent(bool add)
		{
			if (Bindings == null || Bindings.Bindings == null)
			{
				return;
			}
			EventHandler handler = new EventHandler(BoundControl_Changed);
			foreach (Binding binding in Bindings.Bindings)
			{
				if (binding.DataMember.Length == 0 || binding.ReadOnly)
				{
					continue;
				}
				Control control = binding.ControlName == "this" ? this : Common.FindControl(this, binding.ControlName);
				if (control == null)
				{
					continue;
				}
				EventInfo info = control.GetType().GetEvent(binding.EventName);
				if (info != null && info.EventHandlerType == typeof(EventHandler))
				{
					if (add)
					{
						info.AddEventHandler(control, handler);
					}
					else
					{
						info.RemoveEventHandler(control, handler);
					}
				}
			}
		}

		private void BoundControl_Changed(object sender, EventArgs e)
		{
			dirty = true;
		}

		#endregion

		#region Saving

		/// <summary>
		/// Validates the controls, puts their values into the data item and saves it. Returns
		/// false when a subclass cancels or the save does not succeed.
		/// </summary>
		internal bool Save()
		{
			if (dataSource == null)
			{
				return false;
			}
			OnBeforeValidate(EventArgs.Empty);
			if (presentation != null && presentation.Validator != null)
			{
				presentation.Validator.Validate(this);
			}
			OnAfterValidate(EventArgs.Empty);

			DataRow row = Row;
			if (Bindings != null && row != null)
			{
				Bindings.DataExchange(row, this);
			}

			CancelEventArgs ce = new CancelEventArgs();
			OnSaving(ce);
			if (ce.Cancel)
			{
				return false;
			}
			if (!App.DocumentManager.Save(dataSource))
			{
				return false;
			}
			OnSaved(EventArgs.Empty);
			dirty = false;
			return true;
		}

		/// <summary>
		/// Puts the data item's values back into the controls, dropping the user's changes.
		/// </summary>
		internal void Undo()
		{
			if (dataSource != null)
			{
				dataSource.Undo();
				DataSource = dataSource;
			}
		}

		/// <summary>
		/// Runs when a save starts, before the presentation's validators.
		/// </summary>
		protected virtual void OnBeforeValidate(EventArgs e)
		{
		}

		protected virtual void OnAfterValidate(EventArgs e)
		{
		}

		/// <summary>
		/// Runs before the data item is saved; setting Cancel stops the save.
		/// </summary>
		protected virtual void OnSaving(CancelEventArgs e)
		{
		}

		protected virtual void OnSaved(EventArgs e)
		{
		}

		#endregion

		#region Commands

		protected virtual void OnCommandExecuted(CommandEventArgs e)
		{
		}

		protected virtual void OnUpdateUI()
		{
		}

		void ICommandHandler.OnCommandExecuted(CommandEventArgs e)
		{
			OnCommandExecuted(e);
		}

		void ICommandHandler.OnUpdateUI()
		{
			OnUpdateUI();
		}

		void ICommandHandler.OnQueryCommandText(QueryCommandTextEventArgs e)
		{
		}

		#endregion

		#region Interfaces

		IDataItem IEditor.DataSource
		{
			get { return dataSource; }
			set { DataSource = (DataItemBase)value; }
		}

		IDataItem IViewer.DataSource
		{
			get { return dataSource; }
			set { DataSource = (DataItemBase)value; }
		}

		void IViewer.Initialize(IContext context)
		{
		}

		/// <summary>
		/// Keys the editor handles itself rather than the window's shortcuts.
		/// </summary>
		public virtual bool IsEditorKey(Keys keyData)
		{
			return false;
		}

		IDataItem IPresentationControl.PrimarySelection
		{
			get { return dataSource; }
		}

		IDictionary IPresentationControl.PresentationDefaults
		{
			get { return null; }
		}

		Command[] IPresentationControl.Actions
		{
			get { return null; }
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && wired)
			{
				UnwireEvents();
				wired = false;
			}
			base.Dispose(disposing);
		}
	}
}
