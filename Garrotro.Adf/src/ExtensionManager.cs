using System;
using System.Xml;
using System.Collections;

using Garrotro.Adf;
using Garrotro.Adf.CommandBars;

namespace Garrotro.Adf
{
	/// <summary>
	/// Represents a extension manager that provides all extension services.
	/// </summary>
	public class ExtensionManager
	{
		ArrayList extensions = new ArrayList();

		internal ExtensionManager(XmlNode root)
		{
			if (root != null)
			{
				XmlNodeList nodes = root.SelectNodes("extension");
				foreach (XmlNode child in nodes)
				{
					ApplicationExtension extension = new ApplicationExtension(child);
					extensions.Add(extension);
				}
			}
		}

		internal void Remove(ApplicationExtension item)
		{
			this.extensions.Remove(item);
		}

		/// <summary>
		/// Gets number of loaded extensions.
		/// </summary>
		public int Count
		{
			// The list is created at field initialization, so the null check only guards against
			// it being cleared.
			get { return (extensions != null) ? extensions.Count : 0; }
		}

		/// <summary>
		/// Gets the extension by index.
		/// </summary>
		/// <param name="index">index of extension.</param>
		/// <returns>the extension by index.</returns>
		public IApplicationExtension this[int index]
		{
			get
			{
				if (extensions != null)
					return (IApplicationExtension)extensions[index];

				throw new ArgumentOutOfRangeException("index");
			}
		}

		private ApplicationExtension GetExtensionInternal(Type type)
		{
			foreach (ApplicationExtension extension in this.Extensions)
			{
				// Types are compared exactly; a subclass of the requested type does not match, and
				// the first match wins.
				if (extension.ExtensionType == type)
					return extension;

			}
			return null;
		}

		/// <summary>
		/// Gets a known extension by its type.
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public IApplicationExtension GetExtension(Type type)
		{
			ApplicationExtension extension = GetExtensionInternal(type);

			if (extension != null)
				return extension.Extension;

			return null;
		}

		/// <summary>
		/// Gets a known extension by its type name.
		/// </summary>
		/// <param name="typeName"></param>
		/// <returns></returns>
		public IApplicationExtension GetExtension(string typeName)
		{
			TypeResolutionService typeResolver = TypeResolutionService.Instance;
			// The resolver is asked to throw, so an unknown type name raises an exception instead
			// of returning null.
			Type type = typeResolver.GetType(typeName, true, false);
			return GetExtension(type);
		}

		/// <summary>
		/// Gets loaded extensions.
		/// </summary>
		internal ICollection Extensions
		{
			get { return this.extensions; }
		}

		internal bool OnCommandExecuted(CommandEventArgs e)
		{
			foreach (ApplicationExtension extension in this.extensions)
			{
				extension.Extension.OnCommandExecuted(e);
				// Extensions are notified in load order, and the first one that marks the event
				// handled stops the rest.
				if (e.Handled) return true;
			}
			return false;
		}


		internal void SerializeExtensions()
		{
			foreach (ApplicationExtension current in this.extensions)
			{
				try
				{
					// Only loaded extensions are serialized, and one failure is logged without
					// stopping the others.
					if (current.IsLoaded)
						current.Extension.Serialize();
				}
				catch (Exception ex)
				{
                    App.LogError(ex);
				}
			}
		}
	}
}
