using System;
using System.ComponentModel;
using System.Windows.Forms;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI.Layout;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Hosts the presentation control of its frame window (and the grid extension of a grid
	/// layout). The frame calls AttachPresentation when its PresentationControl has changed and
	/// DetachPresentation before it goes.
	/// </summary>
	public class PresentationPanel : Panel
	{
		internal IViewer viewerControl;
		private Control extensionControl;

		internal FrameWindowBase ParentFrame
		{
			get { return FindForm() as FrameWindowBase; }
		}

		public void BeginUpdate()
		{
			Common.BeginUpdate(this);
		}

		public void EndUpdate()
		{
			Common.EndUpdate(this);
		}

		/// <summary>
		/// Puts the frame's presentation control into the panel and hands it the presentation and
		/// the frame's data item.
		/// </summary>
		public virtual void AttachPresentation()
		{
			FrameWindowBase frame = ParentFrame;
			Presentation presentation = frame.ActivePresentation;
			if (presentation.Padding >= 0)
			{
				DockPadding.All = presentation.Padding;
			}
			Control uiControl = frame.PresentationControl;
			viewerControl = uiControl as IViewer;

			GridLayout layout = presentation.Layout as GridLayout;
			if (layout != null && layout.GridExtension != null)
			{
				extensionControl = layout.GridExtension.CreateControl(uiControl);
				extensionControl.Dock = DockStyle.Top;
				extensionControl.Name = "gridExtension";
				Controls.Add(extensionControl);
			}
			Controls.Add(uiControl);
			uiControl.BringToFront();

			IPresentationControl presentationControl = uiControl as IPresentationControl;
			if (presentationControl != null)
			{
				presentationControl.Presentation = presentation;
			}
			IEditor editor = uiControl as IEditor;
			if (editor != null)
			{
				editor.DataSource = frame.DataItem;
			}
			else
			{
				PropertyDescriptor pd = TypeDescriptor.GetProperties(uiControl)["DataSource"];
				if (pd != null && typeof(IDataItem).IsAssignableFrom(pd.PropertyType))
				{
					pd.SetValue(uiControl, frame.DataItem);
				}
			}
		}

		/// <summary>
		/// Removes what AttachPresentation added besides the presentation control, which the
		/// frame disposes itself.
		/// </summary>
		public virtual void DetachPresentation()
		{
			if (extensionControl != null)
			{
				Controls.Remove(extensionControl);
				extensionControl.Dispose();
				extensionControl = null;
			}
			viewerControl = null;
		}

		/// <summary>
		/// The frame has closed: lets go of the presentation.
		/// </summary>
		public void OnClosed()
		{
			DetachPresentation();
		}
	}
}
