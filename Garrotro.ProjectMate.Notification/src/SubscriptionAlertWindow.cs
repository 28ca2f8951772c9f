/*
 * Popup alert window placed, faded and timed from App.Settings when it loads. When AlertEvent is
 * set, its text is split into a bold caption and a link line, and the document class's image
 * replaces the default picture. Clicking either label raises AlertClicked and closes the window.
 * Hovering either label highlights both.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.ProjectMate.Notification.Properties;

namespace Garrotro.ProjectMate.Notification
{
	class SubscriptionAlertWindow : AlertWindow
	{
		#region Components

		private System.ComponentModel.IContainer components;
		private PictureBox pictureBox1;
		private LinkLabel linkLabelText;
		private LinkLabel linkLabelCaption;

		#endregion Components

		#region Constructor

		public SubscriptionAlertWindow()
		{
			InitializeComponent();
		}
		
		#endregion Constructor

		#region Overrides

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// читаем настройки
			int locationX = App.Settings.AlertWindowLocationX;
			int locationY = App.Settings.AlertWindowLocationY;
			int intTransparancy = App.Settings.AlertWindowTransparency;
			// The setting is a percentage, so 80 becomes 0.8.
			Transparency = intTransparancy / 100.0;
			Location = new Point(locationX, locationY);

			base.AppearTime = App.Settings.AlertWindowAppearTime;
			
			// AlertEvent must be assigned before the window loads; without it only the default
			// caption shows.
			if (alertEvent != null)
			{
				GetText(AlertEvent.Text);

				// The caption's click handler is wired in InitializeComponent, but this one only
				// here, so the text line is clickable only when an event exists.
				linkLabelText.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabelText_LinkClicked);

				// подгружаем картинку алерта
				Image img = App.DocumentManager.Documents[alertEvent.Document.DocumentClass].LargeImage;
				if (img != null)
					pictureBox1.Image = img;
			}
			else
			{
				linkLabelText.Visible = false;
				linkLabelCaption.Text = Resources.DefaultAlertText;
			}
		}

		public void GetText(string x)
		{
			int i = x.IndexOf('"');
			// Splits at the first double quote: `Changed "Plan"` gives caption "Changed" and text
			// `"Plan"`, with the quote kept. A quote at index 0, or no quote at all, puts the
			// whole string in the caption.
			if(i > 0)
			{
				linkLabelCaption.Text = x.Substring(0, i).Trim();
				linkLabelText.Text = x.Substring(i, Math.Max(0, x.Length - i)).Trim();
			}
			else
			{
				linkLabelCaption.Text = x;
			}
		}

		void linkLabelText_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Subscribers run before the window closes, with this window as sender.
			if (AlertClicked != null)
				AlertClicked(this, e);

			this.Close();
		}
		#endregion Overrides

		#region Public members

		NotificationEvent alertEvent;
		public NotificationEvent AlertEvent
		{
			get
			{
				return alertEvent;
			}
			set
			{
				alertEvent = value;
			}
		}


		#region Events

		public event LinkLabelLinkClickedEventHandler AlertClicked;
		
		#endregion Events

		#endregion Public members

		#region Component initialization

		private void linkLabelText_MouseEnter(object sender, EventArgs e)
		{
			// Both labels change together, so hovering either highlights the pair; leaving either
			// restores black with hover-only underline.
			linkLabelText.LinkColor
		    = linkLabelCaption.LinkColor
			= Color.FromArgb(0,61,178);

			linkLabelText.LinkBehavior
			= linkLabelCaption.LinkBehavior
			= LinkBehavior.AlwaysUnderline;
		}

		private void linkLabelCaption_MouseLeave(object sender, EventArgs e)
		{
			linkLabelText.LinkColor
			= linkLabelCaption.LinkColor
			= Color.Black;

			linkLabelText.LinkBehavior
			= linkLabelCaption.LinkBehavior
			= LinkBehavior.HoverUnderline;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.linkLabelText = new System.Windows.Forms.LinkLabel();
			this.linkLabelCaption = new System.Windows.Forms.LinkLabel();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox1.Image = Garrotro.ProjectMate.Notification.Properties.Resources.AlertWindowImage;
			this.pictureBox1.Location = new System.Drawing.Point(5, 12);
			this.pictureBox1.Margin = new System.Windows.Forms.Padding(48, 21, 48, 21);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(32, 32);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 1;
			this.pictureBox1.TabStop = false;
			// 
			// linkLabelText
			// 
			this.linkLabelText.AutoEllipsis = true;
			this.linkLabelText.BackColor = System.Drawing.Color.Transparent;
			this.linkLabelText.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.linkLabelText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.linkLabelText.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.linkLabelText.LinkColor = System.Drawing.Color.Black;
			this.linkLabelText.Location = new System.Drawing.Point(44, 28);
			this.linkLabelText.Margin = new System.Windows.Forms.Padding(48, 0, 48, 0);
			this.linkLabelText.Name = "linkLabelText";
			this.linkLabelText.Size = new System.Drawing.Size(280, 40);
			this.linkLabelText.TabIndex = 2;
			this.linkLabelText.UseMnemonic = false;
			this.linkLabelText.MouseEnter += new System.EventHandler(this.linkLabelText_MouseEnter);
			this.linkLabelText.MouseLeave += new System.EventHandler(this.linkLabelCaption_MouseLeave);
			// 
			// linkLabelCaption
			// 
			this.linkLabelCaption.AutoEllipsis = true;
			this.linkLabelCaption.BackColor = System.Drawing.Color.Transparent;
			this.linkLabelCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.linkLabelCaption.ForeColor = System.Drawing.SystemColors.ControlText;
			this.linkLabelCaption.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.linkLabelCaption.LinkColor = System.Drawing.Color.Black;
			this.linkLabelCaption.Location = new System.Drawing.Point(44, 12);
			this.linkLabelCaption.Margin = new System.Windows.Forms.Padding(48, 0, 48, 0);
			this.linkLabelCaption.Name = "linkLabelCaption";
			this.linkLabelCaption.Size = new System.Drawing.Size(244, 16);
			this.linkLabelCaption.TabIndex = 3;
			this.linkLabelCaption.TabStop = true;
			this.linkLabelCaption.Text = "Alert message";
			this.linkLabelCaption.UseMnemonic = false;
			this.linkLabelCaption.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelText_LinkClicked);
			this.linkLabelCaption.MouseEnter += new System.EventHandler(this.linkLabelText_MouseEnter);
			this.linkLabelCaption.MouseLeave += new System.EventHandler(this.linkLabelCaption_MouseLeave);
			// 
			// SubscriptionAlertWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.ClientSize = new System.Drawing.Size(330, 74);
			this.Controls.Add(this.linkLabelCaption);
			this.Controls.Add(this.linkLabelText);
			this.Controls.Add(this.pictureBox1);
			this.Margin = new System.Windows.Forms.Padding(48, 21, 48, 21);
			this.Name = "SubscriptionAlertWindow";
			this.Controls.SetChildIndex(this.pictureBox1, 0);
			this.Controls.SetChildIndex(this.linkLabelText, 0);
			this.Controls.SetChildIndex(this.linkLabelCaption, 0);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
