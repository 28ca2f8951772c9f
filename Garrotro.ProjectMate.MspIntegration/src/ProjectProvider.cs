using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;

namespace Garrotro.ProjectMate.MspIntegration
{
	#region Enums
	/// <summary>
	/// Enum DocumentVersion
	/// </summary>
	public enum DocumentVersion
	{
		Project2003,
		Project2007,
        Project2010,
        Project2013,
		Unknown,
	}

	/// <summary>
	/// Enum OperationMode
	/// </summary>
	public enum OperationMode
	{
		Import,
		Synchronization,
		CheckOut,
		Continue
	}
	#endregion

	#region Delegates
	/// <summary>
	/// Notifies the progress handler.
	/// </summary>
	/// <param name="sender">The sender.</param>
	/// <param name="e">The <see cref="Garrotro.ProjectMate.MspIntegration.NotifyProgressArgs"/> instance containing the event data.</param>
	public delegate void NotiryProgressHandler(object sender, NotifyProgressArgs e);
	#endregion

	#region ProjectProvider abstract class
	/// <summary>
	/// Class ProjectProvider
	/// </summary>
	public abstract class ProjectProvider
	{
		#region Private fields
		/// <summary>
		/// The _properties
		/// </summary>
		private IDictionary _properties;
		/// <summary>
		/// The sync progress handlers
		/// </summary>
		private NotiryProgressHandler _syncProgress;
		#endregion

        #region Static fields
		/// <summary>
		/// The operation mode
		/// </summary>
		public static OperationMode OperationMode;

        /// <summary>
        /// Version and OperationMode are static, so every provider in the process shares one value
        /// until it is set again.
        /// </summary>
        public static DocumentVersion Version = DocumentVersion.Unknown;

		/// <summary>
		/// The m_event error set
		/// </summary>
		private static readonly EventSet m_eventErrorSet = new EventSet();
		#endregion

		#region Abstract methods
		/// <summary>
		/// Reads the document properties.
		/// </summary>
		/// <param name="reader">The reader.</param>
		public abstract void ReadDocumentProperties(XmlReader reader);
		/// <summary>
		/// Writes the XML.
		/// </summary>
		/// <param name="writer">The writer.</param>
		public abstract void WriteXml(XmlWriter writer);
		/// <summary>
		/// Reads the data.
		/// </summary>
		/// <param name="reader">The reader.</param>
		public abstract void SyncReadData(XmlReader reader);
		#endregion

		#region .ctor
		/// <summary>
		/// Initializes a new instance of the <see cref="ProjectProvider"/> class.
		/// </summary>
		/// <param name="properties">The properties.</param>
		protected ProjectProvider(IDictionary properties)
		{
			// The dictionary is kept by reference, not copied; later edits by the caller are seen
			// through Properties.
			_properties = properties;
		}
		#endregion

		#region Events + 
		/// <summary>
		/// Occurs when [notify project error].
		/// </summary>
		public static event EventHandler<NotifyErrorArgs> NotifyProjectError
		{
			// Both static error events share one EventSet keyed by ErrorType, and each raise
			// reaches only the handlers for the ErrorType in the args.
			add { m_eventErrorSet.Add(ErrorType.Project, value); }
			remove { m_eventErrorSet.Remove(ErrorType.Project, value); }
		}
		/// <summary>
		/// Occurs when [notify version error].
		/// </summary>
		public static event EventHandler<NotifyErrorArgs> NotifyVersionError
		{
			add { m_eventErrorSet.Add(ErrorType.Version, value); }
			remove { m_eventErrorSet.Remove(ErrorType.Version, value); }
		}

		/// <summary>
		/// Notifies the error set.
		/// </summary>
		/// <param name="e">The <see cref="Garrotro.ProjectMate.MspIntegration.NotifyErrorArgs"/> instance containing the event data.</param>
		public static void NotifyErrorSet(NotifyErrorArgs e)
		{
			// Handlers run on the caller's thread; an exception from any handler comes back out of
			// this call.
			m_eventErrorSet.Raise(e);
		}
		#endregion

		#region Protected properties
		/// <summary>
		/// Gets the properties.
		/// </summary>
		/// <value>The properties.</value>
		protected IDictionary Properties
		{
			get
			{
				return _properties;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Notifies the progress.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="Garrotro.ProjectMate.MspIntegration.NotifyProgressArgs"/> instance containing the event data.</param>
		public void NotifyProgress(object sender, NotifyProgressArgs e)
		{
			// Progress with no subscribers is dropped silently.
			if (_syncProgress != null)
			{
				// The provider is always passed as sender, whatever sender the caller gave.
				_syncProgress(this, e);
			}
		}

		/// <summary>
		/// Notifies the progress.
		/// </summary>
		/// <param name="text">The text.</param>
		public void NotifyProgress(string text)
		{
			NotifyProgressArgs e = new NotifyProgressArgs(text);
			NotifyProgress(this,e);
		}
		#endregion

		#region Event
		/// <summary>
		/// Occurs when [sync progress].
		/// </summary>
		public event NotiryProgressHandler SyncProgress
		{
			add
			{
				NotiryProgressHandler oldHandler, newHandler;
				do
				{
					// Lock-free add: the combined delegate is stored only if the field still holds
					// the value read, otherwise the loop retries, so concurrent subscribers are
					// not lost.
					oldHandler = _syncProgress;
					newHandler = (NotiryProgressHandler)Delegate.Combine(oldHandler, value);
				}
				while (System.Threading.Interlocked.CompareExchange(ref _syncProgress, newHandler, oldHandler) != oldHandler);
			}
			remove
			{
				NotiryProgressHandler oldHandler, newHandler;
				do
				{
					// Same compare-and-swap retry as add, so a concurrent add and remove cannot
					// overwrite each other.
					oldHandler = _syncProgress;
					newHandler = (NotiryProgressHandler)Delegate.Remove(oldHandler, value);
				}
				while (System.Threading.Interlocked.CompareExchange(ref _syncProgress, newHandler, oldHandler) != oldHandler);
			}
		}
		#endregion
	}
	#endregion

	#region EventSet
	/// <summary>
	/// Class EventSet
	/// </summary>
	public sealed class EventSet
	{
		/// <summary>
		/// The m_events
		/// </summary>
		private Dictionary<ErrorType,Delegate> m_events = new Dictionary<ErrorType,Delegate>();

		/// <summary>
		/// Adds the specified event key.
		/// </summary>
		/// <param name="eventKey">The event key.</param>
		/// <param name="handler">The handler.</param>
		public void Add(ErrorType eventKey, Delegate handler)
		{
			Delegate d;
			// A missing key leaves d null; Delegate.Combine with null returns just the handler, so
			// the first add needs no special case.
			m_events.TryGetValue(eventKey, out d);
			m_events[eventKey] = Delegate.Combine(d, handler);
		}

		/// <summary>
		/// Removes the specified event key.
		/// </summary>
		/// <param name="eventKey">The event key.</param>
		/// <param name="handler">The handler.</param>
		public void Remove(ErrorType eventKey, Delegate handler)
		{
			Delegate d;
			if (m_events.TryGetValue(eventKey, out d))
			{
				d = Delegate.Remove(d, handler);
				// A key whose last handler is removed is dropped, so Raise finds nothing and skips
				// the call.
				if (d != null)
					m_events[eventKey] = d;
				else
					m_events.Remove(eventKey);
			}
		}

		/// <summary>
		/// Raises this instance.
		/// </summary>
		/// <param name="e">The <see cref="Garrotro.ProjectMate.MspIntegration.NotifyErrorArgs"/> instance containing the event data.</param>
		public void Raise(NotifyErrorArgs e)
		{
			Delegate d;
			// Only the lookup is locked; Add and Remove take no lock, so this does not serialise
			// them.
			lock (m_events)
				m_events.TryGetValue(e.Error, out d);
			if (d != null)
			{
				try
				{
					// DynamicInvoke wraps handler exceptions in TargetInvocationException; the
					// catch below rethrows the inner exception so callers see the handler's own
					// type, though its stack trace is reset by the throw.
					d.DynamicInvoke(this, e);
				}
                catch (Exception ex)
				{
					if (ex.InnerException != null)
						throw ex.InnerException;
					throw ex;
				}
			}
		}
	}
	#endregion

	#region ProjectProviderFactory
	/// <summary>
	/// Class ProjectProviderFactory
	/// </summary>
	public static class ProjectProviderFactory
	{
		/// <summary>
		/// Creates the instance.
		/// </summary>
		/// <param name="properties">The properties.</param>
		/// <returns>ProjectProvider.</returns>
		/// <exception cref="System.ArgumentNullException">properties</exception>
		public static ProjectProvider CreateInstance(IDictionary properties)
		{
			if (properties == null)
			{
				throw new ArgumentNullException("properties");
			}
			// The "Provider" entry must be an assembly-qualified type name Type.GetType can
			// resolve; a missing entry or unknown name leaves t null and CreateInstance throws.
			string typeName = (string)properties["Provider"];
			Type t = Type.GetType(typeName);
			// The type must derive from ProjectProvider and have a constructor taking the same
			// dictionary, which is handed on unchanged.
			return (ProjectProvider)Activator.CreateInstance(t, new object[] { properties });
		}
	}
	#endregion
}
