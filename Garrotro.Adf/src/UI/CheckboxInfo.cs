namespace Garrotro.Adf.UI
{
	using Garrotro.Adf.UI.BasicControl;
	using Garrotro.Adf.UI.Tooltip;
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// User control for displaying a checkbox with an optional info tip.
	/// </summary>
	public partial class CheckboxInfo : UserControl
	{
		/// <summary>
		/// Throws checkbox's checked change event
		/// </summary>
		public event EventHandler CheckedChanged
		{
			// Handlers are attached to the inner checkbox, so the sender is the checkbox, not this
			// control.
			add { this.checkBox.CheckedChanged += value; }
			remove { this.checkBox.CheckedChanged -= value; }
		}

		private CustomToolTip toolTip;

		private Color tipBackgroundColor;
		private Color tipForegroundColor;
		private bool showLabel;
		private bool showInfo;

		protected double tipInitialDelay = 250.0;

		/// <summary>
		/// Default constructor
		/// </summary>
		public CheckboxInfo()
		{
			InitializeComponent();
			this.showLabel = this.checkBox.Visible;
			this.showInfo = this.pictureInfo.Visible;
		}

		/// <summary>
		/// Constructor setting simple tooltip
		/// </summary>
		public CheckboxInfo(string content, int maxWidth = 0)
		{
			InitializeComponent();
			this.showLabel = this.checkBox.Visible;
			this.showInfo = this.pictureInfo.Visible;
			this.AddToolTip(content, maxWidth);
		}
		/// <summary>
		/// Constructor setting custom tooltip
		/// </summary>
		public CheckboxInfo(string header, string content, int maxWidth = 0)
		{
			InitializeComponent();
			this.showLabel = this.checkBox.Visible;
			this.showInfo = this.pictureInfo.Visible;
			this.AddToolTip(header, content, maxWidth);
		}

		/// <summary>
		/// Delay in milliseconds until the tooltip displays
		/// </summary>
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public double TipInitialDelay
		{
			get { return this.tipInitialDelay; }
			set { this.tipInitialDelay = value; }
		}

		/// <summary>
		/// Simple text to display in the tooltip's body
		/// </summary>
		[Browsable(true), DefaultValue(""), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string TipContentText { get; set; }

		/// <summary>
		/// Text to display in the tooltip's header (simple bolded text, not an actual HTML header)
		/// </summary>
		[Browsable(true), DefaultValue(""), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string TipHeaderText { get; set; }

		/// <summary>
		/// Max width of the tooltip
		/// </summary>
		[Browsable(true), DefaultValue(0), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int TipMaxWidth { get; set; }

		/// <summary>
		/// Background color of the tooltip
		/// </summary>
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Color TipBackgroundColor
		{
			// The value is kept and applied to the tooltip, which exists only from a hover until
			// the next mouse leave.
			get { return this.toolTip != null ? this.toolTip.BackgroundColor : this.tipBackgroundColor; }
			set
			{
				this.tipBackgroundColor = value;
				if ( this.toolTip != null && !value.IsEmpty )
					this.toolTip.BackgroundColor = value;
			}
		}

		/// <summary>
		/// Foreground color of the tooltip
		/// </summary>
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Color TipForegroundColor
		{
			get { return this.toolTip != null ? this.toolTip.ForegroundColor : this.tipForegroundColor; }
			set
			{
				this.tipForegroundColor = value;
				if ( this.toolTip != null && !value.IsEmpty )
					this.toolTip.ForegroundColor = value;
			}
		}

		/// <summary>
		/// Checkbox's Checked property
		/// </summary>
		public bool Checked
		{
			get { return this.checkBox.Checked; }
			set { this.checkBox.Checked = value; }
		}

		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text
		{
			get { return checkBox.Text; } 
			set
			{
				checkBox.Text = value;
				// While the label is hidden, ShowLabel has already moved the icon right, so the
				// text does not change the alignment.
				if ( this.ShowLabel )
				{
					SetPictureAlignment(string.IsNullOrEmpty(value));
				}
			}
		}

		/// <summary>
		/// Shows/hides the checkbox
		/// </summary>
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool ShowLabel
		{
			get { return this.showLabel; }
			set
			{
				this.showLabel = value;
				this.checkBox.Visible = value;
				this.SetPictureAlignment(!value);
				// The control stays visible while either the checkbox or the icon is visible, and
				// hides only when both are hidden.
				this.Visible = this.showInfo ? true : value;
			}
		}

		/// <summary>
		/// Shows/hides the info icon
		/// </summary>
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool ShowInfo
		{
			get { return this.showInfo; }
			set
			{
				this.showInfo = value;
				this.pictureInfo.Visible = value;
				this.Visible = this.showLabel ? true : value;
			}
		}

		/// <summary>
		/// Adds a simple tooltip
		/// </summary>
		public void AddToolTip(string content, int maxWidth = 0)
		{
			if ( !string.IsNullOrEmpty(content) )
			{
				this.TipContentText = content;
				this.TipMaxWidth = maxWidth;
			}
		}

		/// <summary>
		/// Add a tooltip with a header
		/// </summary>
		public void AddToolTip(string header, string content, int maxWidth = 0)
		{
			// Header and content must both be non-empty, otherwise the earlier values are kept.
			if ( !string.IsNullOrEmpty(header) && !string.IsNullOrEmpty(content) )
			{
				this.TipHeaderText = header;
				this.TipContentText = content;
				this.TipMaxWidth = maxWidth;
			}
		}

		/// <summary>
		/// Aligns either the icon and the checkbox by adjusting each's anchors and margins all with one bool
		/// </summary>
		private void SetPictureAlignment(bool onRight)
		{
			Thickness pictureMargin = this.gridLayoutManager1.GetMargin(this.pictureInfo);
			Thickness checkboxMargin = this.gridLayoutManager1.GetMargin(this.checkBox);
			ContentAlignment pictureAlignment = this.gridLayoutManager1.GetAlignment(this.pictureInfo);

			if ( onRight )
			{
				// The alignment check keeps repeated calls from stacking the 2 pixel margin shift.
				// The designer starts the icon at BottomLeft, so a first call with false also
				// subtracts 2, and a left margin of 2 becomes 0.
				if ( pictureAlignment != ContentAlignment.TopRight )
				{
					this.gridLayoutManager1.SetAlignment(this.pictureInfo, ContentAlignment.TopRight);
					pictureMargin.Left += 2;
					checkboxMargin.Right += 2;
					this.gridLayoutManager1.SetMargin(this.pictureInfo, pictureMargin);
					this.gridLayoutManager1.SetMargin(this.checkBox, checkboxMargin);
				}
			}
			else
			{
				if ( pictureAlignment != ContentAlignment.TopLeft )
				{
					this.gridLayoutManager1.SetAlignment(this.pictureInfo, ContentAlignment.TopLeft);
					pictureMargin.Left -= 2;
					checkboxMargin.Right -= 2;
					this.gridLayoutManager1.SetMargin(this.pictureInfo, pictureMargin);
					this.gridLayoutManager1.SetMargin(this.checkBox, checkboxMargin);
				}
			}
		}

		/// <summary>
		/// Shows the tooltip after some delay
		/// </summary>
		private void ShowToolTip()
		{
			DateTime endDateTime = new DateTime();
			endDateTime = DateTime.Now.AddMilliseconds(this.tipInitialDelay);
			// DoEvents keeps the form responsive during the delay, so MouseLeave can run inside
			// this loop and dispose the tooltip.
			while ( DateTime.Now < endDateTime )
				Application.DoEvents();
			// The tooltip may have been disposed and set to null by MouseLeave while waiting, so
			// it is checked again here.
			if ( this.toolTip != null )
				this.toolTip.Show(Cursor.Position);
		}

		#region Events

		/// <summary>
		/// This is wired to the icon's MouseHover, which WinForms raises once per hover until the
		/// mouse leaves.
		/// </summary>
		private void Content_MouseMove(object sender, EventArgs e)
		{
			if ( this.toolTip == null )
			{
				// The tooltip is built from the Tip properties on each new hover, so changes to
				// them show on the next hover after a mouse leave.
				this.toolTip = new CustomToolTip(this.TipHeaderText, this.TipContentText, this.TipMaxWidth);
				if ( !this.tipBackgroundColor.IsEmpty )
					this.toolTip.BackgroundColor = this.tipBackgroundColor;
				if ( !this.tipForegroundColor.IsEmpty )
					this.toolTip.ForegroundColor = this.tipForegroundColor;
			}
			this.ShowToolTip();
		}
		private void Content_MouseLeave(object sender, EventArgs e)
		{
			if ( this.toolTip != null )
			{
				this.toolTip.Dispose();
				this.toolTip = null;
			}
		}

		#endregion
	}
}
