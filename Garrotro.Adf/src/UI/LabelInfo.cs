/*
 * A user control that shows a text label beside an information icon and pops up a CustomToolTip
 * while the mouse hovers over the icon. The Tip* properties only store header, content, width and
 * colours; the hover handler builds the tooltip from them, waits TipInitialDelay milliseconds and
 * shows it at the cursor. Leaving the icon disposes the tooltip, so every hover builds a new one
 * from the current values. Text and ShowLabel move the icon between the left and right of its grid
 * cell through SetPictureAlignment.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Garrotro.Adf.UI.Tooltip;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Represents an enhanced Label with an information icon that shows a tooltip on mouse-over.
	/// </summary>
	/// <remarks>
	/// The control is a UserControl with a single Label control. The icon is an aditional
	/// control. Both are arranged with a grid layout.
	/// </remarks>
	public class LabelInfo : UserControl
	{
		/// <summary>
		/// The tooltip
		/// </summary>
		CustomToolTip toolTip;
		/// <summary>
		/// Stored colours are copied into each new tooltip when it is created on hover; the
		/// property setters also push changes into a tooltip that is showing.
		/// </summary>
		private Color tipBackgroundColor = SystemColors.Info;
		private Color tipForegroundColor = SystemColors.InfoText;

		/// <summary>
		/// The init delay
		/// </summary>
		protected double tipInitialDelay = 250.0;

		/// <summary>
		/// The control as a whole stays visible while either flag is true and is hidden only when
		/// both are false.
		/// </summary>
		private bool showLabel = true;
		private bool showInfo = true;

		/// <summary>
		/// Creates a new instance of <see cref="LabelInfo"/>.
		/// </summary>
		public LabelInfo()
		{
			InitializeComponent();
		}

	    /// <summary>
	    /// Creates a new instance of <see cref="LabelInfo"/> ans sets the content af the label info
	    /// </summary>
	    public LabelInfo(string content, int maxWidth = 0)
	    {
	        InitializeComponent();
            // Null or empty content is ignored, so the tip properties keep their previous values
            // and maxWidth is dropped as well.
            AddToolTip(content, maxWidth);
	    }

	    /// <summary>
	    /// Creates a new instance of <see cref="LabelInfo"/> ans sets the content af the label info
	    /// </summary>
	    public LabelInfo(string header, string content, int maxWidth = 0)
	    {
	        InitializeComponent();
	        // Both header and content must be non-empty; if either is missing, nothing is stored,
	        // not even maxWidth.
	        AddToolTip(header, content, maxWidth);
	    }

	    /// <summary>
		/// Sets the tooltip colours to the system info colours.
		/// </summary>
		private void SetColors()
		{
			toolTip.ForegroundColor = SystemColors.InfoText;
			toolTip.BackgroundColor = SystemColors.Info;
		}
        #region Properties

        /// <summary>
        /// Milliseconds; ShowToolTip reads it on every hover, so a change applies from the next
        /// hover.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Browsable(true), DefaultValue(250d)]
        public double TipInitialDelay
        {
			set { tipInitialDelay = value; }
			get { return tipInitialDelay; }
		}

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Browsable(true), DefaultValue("")]
        public string TipContentText { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Browsable(true), DefaultValue("")]
        public string TipHeaderText { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Browsable(true), DefaultValue(0)]
        public int TipMaxWidth { get; set; }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Browsable(true)]
        public Color TipBackgroundColor
        {
            // While a tooltip exists the getter reports its colour rather than the stored field,
            // so both are kept in step here.
            set { tipBackgroundColor = value; if (toolTip != null) toolTip.BackgroundColor = value; }
            get { return (toolTip == null) ? tipBackgroundColor : toolTip.BackgroundColor; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Browsable(true), DefaultValue(typeof(Color), "InfoText")]
        public Color TipForegroundColor
        {
            set { tipForegroundColor = value; if (toolTip != null) toolTip.ForegroundColor = value; }
            get { return (toolTip == null) ? tipForegroundColor : toolTip.ForegroundColor; }
        }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Browsable(true), DefaultValue("")]
		public override string Text
		{
			get { return lblInfo.Text; }
            set
            {
                // Only while the label is shown does the text decide the icon's side: empty text
                // puts the icon at TopRight, non-empty text at TopLeft.
                lblInfo.Text = value;
                if (ShowLabel)
                {
                    SetPictureAlignment(string.IsNullOrEmpty(value));
                }
            }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Browsable(true), DefaultValue(true)]
		public bool ShowLabel
		{
			get { return showLabel; }
			set
			{
				showLabel = value;
				lblInfo.Visible = value;
                // Showing the label always moves the icon to TopLeft, whatever the current text,
                // and hiding it moves the icon to TopRight.
                SetPictureAlignment(!value);
				// For example, with ShowInfo false, setting ShowLabel to false hides the whole
				// control, while with ShowInfo true it stays visible with only the icon.
				this.Visible = showInfo ? true : value;
			}
		}

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Browsable(true), DefaultValue(true)]
        public bool ShowInfo
        {
            get { return showInfo; }
            set
            {
                showInfo = value;
                pictureInfo.Visible = value;
                this.Visible = showLabel ? true : value;
            }
        }

        /// <summary>
        /// Add tooltip which will be shown when mging a maus over Info Picture
        /// </summary>
        /// <param name="content">Content text</param>
        /// <param name="maxWidth">Maximum tooltip width (in pixek)</param>
        public void AddToolTip(string content, int maxWidth = 0)
        {
            if (!string.IsNullOrEmpty(content))
            {
                TipContentText = content;
                TipMaxWidth = maxWidth;
            }
        }

        /// <summary>
        /// Add tooltip which will be shown when mouse throws over picture
        /// </summary>
        /// <param name="header">Header</param>
        /// <param name="content">Content</param>
        /// <param name="maxWidth">Maximum tooltip width (in pixek)</param>
        public void AddToolTip(string header, string content, int maxWidth = 0)
        {
            if (!string.IsNullOrEmpty(header) && !string.IsNullOrEmpty(content))
            {
                TipHeaderText = header;
                TipContentText = content;
                TipMaxWidth = maxWidth;
            }
        }

        /// <summary>
        /// The alignment check makes each switch happen once, so repeated calls do not pile up
        /// margin changes. Moving right adds 2 to the icon's left margin and the label's right
        /// margin, and moving left subtracts 2 from both. The designer starts the icon at
        /// BottomLeft, so the first call passes the check whichever side it picks.
        /// </summary>
        private void SetPictureAlignment(bool onRight)
        {
            var pictureMargin = gridLayoutManager1.GetMargin(pictureInfo);
            var labelMargin = gridLayoutManager1.GetMargin(lblInfo);

            var align = gridLayoutManager1.GetAlignment(pictureInfo);
            if (onRight)
            {
                if(align != ContentAlignment.TopRight)
                {
                    gridLayoutManager1.SetAlignment(pictureInfo, ContentAlignment.TopRight);
                    pictureMargin.Left += 2;
                    labelMargin.Right += 2;
                    gridLayoutManager1.SetMargin(pictureInfo, pictureMargin);
                    gridLayoutManager1.SetMargin(lblInfo, labelMargin);
                }
            }
            else
            {
                if (align != ContentAlignment.TopLeft)
                {
                    gridLayoutManager1.SetAlignment(pictureInfo, ContentAlignment.TopLeft);
                    pictureMargin.Left -= 2;
                    labelMargin.Right -= 2;
                    gridLayoutManager1.SetMargin(pictureInfo, pictureMargin);
                    gridLayoutManager1.SetMargin(lblInfo, labelMargin);
                }
            }
        }
		
		private void ShowToolTip()
		{
			DateTime	t;
			t=new DateTime();
			// Busy-waits for the delay while Application.DoEvents pumps messages; with the default
			// 250 the tooltip appears about 250 ms after the hover.
			t=DateTime.Now.AddMilliseconds(tipInitialDelay);
			while(DateTime.Now<t)
				Application.DoEvents();

			// A MouseLeave handled during the wait disposes the tooltip and sets it to null, so it
			// is shown only if the mouse is still over the icon.
			if(toolTip!=null)
				toolTip.Show(Cursor.Position);

		}
		#endregion

		/// <summary>
		/// Wired to the icon's MouseHover; the tooltip is built only when none exists, so a
		/// repeated hover without a leave reuses it.
		/// </summary>
		private void Content_MouseMove(object sender, EventArgs e)
		{
			if (toolTip == null)
			{
				// Header, content and width are taken once here; changing them while this tooltip
				// lives has no effect until a leave disposes it.
				toolTip = new CustomToolTip(TipHeaderText, TipContentText, TipMaxWidth);
				toolTip.BackgroundColor = tipBackgroundColor;
				toolTip.ForegroundColor = tipForegroundColor;
			}
			ShowToolTip();
		}

		private void Content_MouseLeave(object sender, EventArgs e)
		{
			if (toolTip != null)
			{
				// Setting the field to null makes the next hover build a fresh tooltip and makes
				// the colour properties fall back to the stored fields.
				toolTip.Dispose();
				toolTip = null;
			}
		}

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="LabelInfo"/> and
		/// optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing"><b>true</b> to release both managed and unmanaged resources; <b>false</b> to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
			    // components owns the grid layout manager, which is constructed with this
			    // container in InitializeComponent.
			    if (components != null)
			    {
			        components.Dispose();
			    }
			}
			base.Dispose(disposing);
		}

	    #region Implementation

	    private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Label lblInfo;

		private System.Windows.Forms.PictureBox pictureInfo;
		/// <summary>
		/// Arranges the label in columnDefinition1 and the icon in columnDefinition2 of a single
		/// row, matched to the controls by their string keys.
		/// </summary>
		private GridLayoutManager gridLayoutManager1;
		private ColumnDefinition columnDefinition1;
		private ColumnDefinition columnDefinition2;
		private RowDefinition rowDefinition1;

		/// <summary>
		/// Setup the component
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.pictureInfo = new System.Windows.Forms.PictureBox();
			this.lblInfo = new System.Windows.Forms.Label();
			this.gridLayoutManager1 = new Garrotro.Adf.UI.GridLayoutManager(this.components);
			this.columnDefinition1 = new Garrotro.Adf.UI.ColumnDefinition();
			this.columnDefinition2 = new Garrotro.Adf.UI.ColumnDefinition();
			this.rowDefinition1 = new Garrotro.Adf.UI.RowDefinition();
			((System.ComponentModel.ISupportInitialize)(this.pictureInfo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureInfo
			// 
			this.gridLayoutManager1.SetAlignment(this.pictureInfo, System.Drawing.ContentAlignment.BottomLeft);
			this.pictureInfo.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.gridLayoutManager1.SetColumnKey(this.pictureInfo, "columnDefinition2");
			this.pictureInfo.Image = global::Garrotro.Adf.Properties.Resources.badge_information_32;
			this.pictureInfo.Location = new System.Drawing.Point(55, 4);
			this.pictureInfo.Margin = new System.Windows.Forms.Padding(0, 0, 2, 0);
			this.pictureInfo.Name = "pictureInfo";
			this.gridLayoutManager1.SetRowKey(this.pictureInfo, "rowDefinition1");
			this.pictureInfo.Size = new System.Drawing.Size(12, 12);
			this.pictureInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureInfo.TabIndex = 1;
			this.pictureInfo.TabStop = false;
			this.pictureInfo.MouseLeave += new System.EventHandler(this.Content_MouseLeave);
			this.pictureInfo.MouseHover += new System.EventHandler(this.Content_MouseMove);
			// 
			// lblInfo
			// 
			this.gridLayoutManager1.SetAlignment(this.lblInfo, System.Drawing.ContentAlignment.MiddleLeft);
			this.lblInfo.AutoSize = true;
			this.gridLayoutManager1.SetColumnKey(this.lblInfo, "columnDefinition1");
			this.lblInfo.Location = new System.Drawing.Point(0, 2);
			this.lblInfo.Margin = new System.Windows.Forms.Padding(0);
			this.lblInfo.Name = "lblInfo";
			this.gridLayoutManager1.SetRowKey(this.lblInfo, "rowDefinition1");
			this.lblInfo.Size = new System.Drawing.Size(53, 13);
			this.lblInfo.TabIndex = 0;
			this.lblInfo.Text = "labelInfo1";
			this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gridLayoutManager1
			// 
			this.gridLayoutManager1.ColumnDefinitions.AddRange(new Garrotro.Adf.UI.ColumnDefinition[] {
            this.columnDefinition1,
            this.columnDefinition2});
			this.gridLayoutManager1.ContainerControl = this;
			this.gridLayoutManager1.RowDefinitions.AddRange(new Garrotro.Adf.UI.RowDefinition[] {
            this.rowDefinition1});
			// 
			// columnDefinition1
			// 
			this.columnDefinition1.Key = "columnDefinition1";
			// 
			// columnDefinition2
			// 
			this.columnDefinition2.Key = "columnDefinition2";
			// 
			// rowDefinition1
			// 
			this.rowDefinition1.Key = "rowDefinition1";
			// 
			// LabelInfo
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.pictureInfo);
			this.Controls.Add(this.lblInfo);
			this.Name = "LabelInfo";
			this.Size = new System.Drawing.Size(69, 15);
			((System.ComponentModel.ISupportInitialize)(this.pictureInfo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

	}
}
