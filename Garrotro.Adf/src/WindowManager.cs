using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;

namespace Garrotro.Adf
{
	/// <summary>
	/// Knows the window classes of the configuration (window-manager/window-class with key, type
	/// and uri, the default named by @default), creates the main window and opens document
	/// windows; a document already open is brought to the front instead of opened twice.
	/// </summary>
	public class WindowManager
	{
		private readonly Hashtable windowClasses = new Hashtable(StringComparer.OrdinalIgnoreCase);
		private readonly WindowCollection windows = new WindowCollection();
		private readonly string defaultWindowClass;
		private MainFrame mainWindow;

		public WindowManager(XmlNode node)
		{
			if (node == null)
				return;
			defaultWindowClass = Utils.XmlAttributeValue(node, "default");
			foreach (XmlNode classNode in node.SelectNodes("window-class"))
			{
				WindowClass wc = new WindowClass(classNode);
				windowClasses[wc.Key] = wc;
			}
		}

		public WindowClassCollection WindowClasses
		{
			get { return new WindowClassCollection(windowClasses); }
		}

		public MainFrame MainWindow
		{
			get { return mainWindow; }
		}

		/// <summary>
		/// The open document windows; a window leaves the list when it closes.
		/// </summary>
		public WindowCollection Windows
		{
			get { return windows; }
		}

		public void CreateMainWindow(string windowClass)
		{
			WindowClass wc = WindowClasses[windowClass];
			XmlDocument config = Resolver.GetXmlDocument(wc.BaseURI);
			mainWindow = (MainFrame)Activator.CreateInstance(Common.ResolveType(wc.TypeName), new object[] { wc, config });
		}

		public FrameWindowBase Open(IDataItem dataItem)
		{
			return Open(dataItem, (IContext)null);
		}

		public FrameWindowBase Open(IDataItem dataItem, IContext context)
		{
			Document document = App.DocumentManager.Documents[dataItem.Guid];
			return Open(dataItem, document.WindowClass, context, null);
		}

		/// <summary>
		/// Opens the document a record names.
		/// </summary>
		public FrameWindowBase Open(DocumentRecord record, IContext context)
		{
			Document document = App.DocumentManager.Documents[record.Class];
			return Open(document.GetByID(record.ID), context);
		}

		public FrameWindowBase Open(IDataItem dataItem, string windowClass, IContext context, CreateCommandsDefaults defaultValues)
		{
			FrameWindowBase open = FindWindow(dataItem);
			if (open != null)
			{
				Activate(open);
				return open;
			}
			WindowClass wc = WindowClasses[string.IsNullOrEmpty(windowClass) ? defaultWindowClass : windowClass];
			return FrameWindowBase.CreateInstance(wc, context, dataItem, defaultValues);
		}

		public bool IsDataItemOpen(IDataItem dataItem)
		{
			return FindWindow(dataItem) != null;
		}

		/// <summary>
		/// Brings the window of the data item to the front; null when none is open.
		/// </summary>
		public Form ActivateWindow(IDataItem dataItem)
		{
			FrameWindowBase window = FindWindow(dataItem);
			if (window != null)
				Activate(window);
			return window;
		}

		private static void Activate(Form window)
		{
			if (window.WindowState == FormWindowState.Minimized)
				window.WindowState = FormWindowState.Normal;
			window.Activate();
		}

		/// <summary>
		/// A saved document is known by its type and identifier; a new one only by itself.
		/// </summary>
		private FrameWindowBase FindWindow(IDataItem dataItem)
		{
			if (dataItem == null)
				return null;
			foreach (FrameWindowBase window in windows)
			{
				IDataItem item = window.DataItem;
				if (item == null)
					continue;
				if (item == dataItem)
					return window;
				if (dataItem.State != DataItemState.New && item.Guid == dataItem.Guid && item.ID != null && dataItem.ID != null
					&& ((IStructuralEquatable)item.ID).Equals(dataItem.ID, StructuralComparisons.StructuralEqualityComparer))
					return window;
			}
			return null;
		}

		/// <summary>
		/// The window classes by key; an unknown key throws.
		/// </summary>
		public class WindowClassCollection
		{
			private readonly Hashtable classes;

			internal WindowClassCollection(Hashtable classes)
			{
				this.classes = classes;
			}

			public WindowClass this[string key]
			{
				get
				{
					WindowClass wc = key == null ? null : (WindowClass)classes[key];
					if (wc == null)
						throw new ArgumentException(string.Format("window class '{0}' is not defined", key), "key");
					return wc;
				}
			}
		}

		public class WindowCollection : CollectionBase
		{
			public void Add(FrameWindowBase window)
			{
				List.Add(window);
				window.FormClosed += (s, e) => List.Remove(window);
			}

			public void CopyTo(FrameWindowBase[] array, int index)
			{
				InnerList.CopyTo(array, index);
			}
		}
	}
}
