/*
 * Shows one data item as HTML inside a scrollable control with a painted gradient frame, and keeps
 * a per-presentation reading pane state. ReadingPane docks a web browser inside an 8-pixel padding
 * and paints the gradient around it. Setting DataSource finds the item's document by Guid,
 * transforms the item through that document's preview, and loads the resulting HTML; a null item
 * hides the browser. ReadingPaneInfo reads its state from application settings keyed by the
 * owner's Guid, and falls back to its own field when no setting exists.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml;
using Garrotro.Adf.Data;
namespace Garrotro.Adf.UI
{
	public class ReadingPane : System.Windows.Forms.ScrollableControl
	{
		private System.ComponentModel.Container components;

		public ReadingPane()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// With Opaque set, no background is erased, so OnPaint fills the whole client
			// rectangle itself.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.DoubleBuffer | ControlStyles.Opaque | ControlStyles.Selectable, true);
			// The padding leaves a strip around the docked browser where the gradient frame shows.
			DockPadding.All = 8;

			webControl = new WebBrowserControl();
			webControl.ObjectForScripting = new AppExternal();
			webControl.Dock = DockStyle.Fill;
			Controls.Add(webControl);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

		protected override void OnPaint(PaintEventArgs pe)
		{
			Rectangle rc = this.ClientRectangle;
			// An empty area is skipped because the focus scales below divide by the width and
			// height.
			if (rc.Width <= 0 || rc.Height <= 0)
			{
				base.OnPaint (pe);
				return;
			}

			using ( GraphicsPath path = new GraphicsPath() )
			{
				path.AddRectangle(rc);
				using ( PathGradientBrush pgb = new PathGradientBrush(path) )
				{
					pgb.CenterColor = SchemaManager.GetColor(ColorIndex.MessagingGradientStart);
					pgb.SurroundColors = new Color[] {SchemaManager.GetColor(ColorIndex.MessagingGradientEnd)};
					// For a width of 400, 1 - 16/400 = 0.96 gives a centre region 384 pixels wide,
					// so the colour fades over 8 pixels per side, matching the padding.
					pgb.FocusScales = new PointF(1.0f - 16.0f / ((float)rc.Width), 1.0f - 16.0f / ((float)rc.Height));
					pe.Graphics.FillRectangle(pgb, rc);
					using ( Pen pen = new Pen(SchemaManager.GetColor(ColorIndex.MessagingRowSeparator)) )
					{
						// Subtracting 1 keeps the one-pixel border inside the client rectangle.
						pe.Graphics.DrawRectangle(pen, 0, 0, rc.Width - 1, rc.Height - 1);
					}
				}
			}
			base.OnPaint (pe);
		}

		public void Print()
		{
			webControl.Print();
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IDataItem DataSource
		{
			get
			{
				return dataSource;
			}
			set
			{
				dataSource = value;
				// The setter raises the change even for an unchanged value, so assigning again
				// reloads the HTML.
				OnDataSourceChanged(EventArgs.Empty);
			}
		}

		public void LoadHTML(string text)
		{
			webControl.DocumentText = text;
		}

		protected virtual void OnDataSourceChanged(EventArgs e)
		{
			if (DataSource != null)
			{
				Document doc = App.DocumentManager.Documents[DataSource.Guid];
				DocumentPreview preview = doc.DocumentPreview;
				// Without a preview the browser keeps its previous content and visibility.
				if (preview != null)
				{
					string strHtml = preview.Transform(DataSource);
					// Load the Html in the WebBrowser
					webControl.DocumentText = strHtml;

					if(!webControl.Visible)
					{
						webControl.Visible = true;
					}
				}
			}
			else
			{
				webControl.Visible = false;
			}
		}

		private WebBrowserControl webControl;
		private IDataItem dataSource;
	}

	public class ReadingPaneInfo : XmlObject
	{
		public ReadingPaneInfo(Presentation owner, XmlNode root)
			: base(root)
		{
			this.owner = owner;
		}

		public ReadingPaneState ReadingPaneState
		{
			get
			{
                string key = owner.Guid.ToString() + "ReadingPaneState";
                object objValue = App.Settings[key];
				if (objValue == null)
				{
					return readingPaneState;
				}
				else
				{
					// A stored setting takes precedence over the field and is parsed
					// case-insensitively.
					return (ReadingPaneState)Enum.Parse(typeof(ReadingPaneState), (string)objValue, true);
				}
			}
			set
			{
				readingPaneState = value;

                string key = owner.Guid.ToString() + "ReadingPaneState";
                App.Settings[key] = value.ToString();
			}
		}

		[XmlObjectField("@state", ReadingPaneState.Right)]
		private ReadingPaneState readingPaneState;
		private Presentation owner;
	}
}
