/*
 * Shows a combo box of snooze choices, in minutes, relative to an event time. Assigning EventTime
 * rebuilds the list. If the event is more than 15 minutes away, the list starts with before-start
 * offsets and one of them is preselected; otherwise it holds only remind-later intervals. Value
 * returns the minutes of the selected item, or parses text the user typed, throwing
 * ArgumentException if the text cannot be read. The control's height is locked to the combo box's
 * height.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Garrotro.ProjectMate.Notification.Properties;


namespace Garrotro.ProjectMate.Notification.Agent
{
	public class SnoozeIntervalControl : UserControl
	{
		/// <summary>
		/// Offsets from the event start, offered only when more than 15 minutes remain; index 2
		/// (-5) is then the default selection.
		/// </summary>
		private static readonly int[] BeforeStartMinutes = { -15, -10, -5, 0 };
		/// <summary>
		/// Remind-later choices, from 5 minutes up to 20160 (14 days); they pair by index with the
		/// ';'-separated RemindIn labels.
		/// </summary>
		private static readonly int[] RemindInMinutes = { 5, 10, 15, 30, 60, 120, 240, 480, 720, 1440, 2880, 4320, 5760, 10080, 20160 };

		private DateTime _eventTime = DateTime.Now;
		private System.ComponentModel.IContainer components;
		private Garrotro.Adf.UI.BasicControl.ComboBoxEx comboBox1;

		public SnoozeIntervalControl()
		{
			InitializeComponent();
			GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.ВПриложении;
		}

		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			// The requested height is ignored, so the control always matches its combo box; x, y
			// and width pass through unchanged.
			height = comboBox1.Height;
			base.SetBoundsCore(x, y, width, height, specified);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public DateTime EventTime
		{
			get { return _eventTime; }
			set
			{
				// Every assignment rebuilds the list, even with an unchanged value, and this
				// discards the user's current choice.
				_eventTime = value;
				OnEventTimeChanged(EventArgs.Empty);
			}
		}

		public Garrotro.Adf.StyledControls.GarrotroStyler.Style GarrotroStyle { get; set; }

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			// The style is reapplied on every layout pass, so a changed GarrotroStyle takes effect
			// at the next layout.
			Garrotro.Adf.StyledControls.GarrotroStyler.Apply(comboBox1, GarrotroStyle);
		}

		protected virtual void OnEventTimeChanged(EventArgs e)
		{
			InitializeComboBox();
		}

		public int Value
		{
			get
			{
				// Typed text that matches no item leaves SelectedItem null, so the text is parsed.
				// Until EventTime is set the list is empty and only typed text counts.
				SnoozeInterval interval = comboBox1.SelectedItem as SnoozeInterval;
				if (interval == null)
					interval = SnoozeInterval.Parse(comboBox1.Text);
				return interval.Minutes;
			}
		}

		private void InitializeComboBox()
		{
			comboBox1.Items.Clear();

			// Measured against the clock when EventTime is set, not when Value is read.
			TimeSpan timeLeft = EventTime - DateTime.Now;
			int selectedIndex = 0;

			if (timeLeft.TotalMinutes > 15)
			{
				// Each resource must hold at least as many labels as its minute array has entries.
				// Example: an event 20 minutes away gives 4 + 15 = 19 items with -5 selected; at
				// 15 minutes or less only the 15 remind items appear and 5 minutes is selected.
				string[] beforeStart = Resources.BeforeStart.Split(';');
				for (int i = 0; i < BeforeStartMinutes.Length; i++)
					comboBox1.Items.Add(new SnoozeInterval(BeforeStartMinutes[i], beforeStart[i]));
				selectedIndex = 2;
			}

			string[] remindIn = Resources.RemindIn.Split(';');
			for (int i = 0; i < RemindInMinutes.Length; i++)
				comboBox1.Items.Add(new SnoozeInterval(RemindInMinutes[i], remindIn[i]));

			comboBox1.SelectedIndex = selectedIndex;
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
			this.comboBox1 = new Garrotro.Adf.UI.BasicControl.ComboBoxEx();
			this.SuspendLayout();
			// 
			// comboBox1
			// 
			this.comboBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.comboBox1.FormattingEnabled = true;
			this.comboBox1.Location = new System.Drawing.Point(0, 0);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(287, 21);
			this.comboBox1.TabIndex = 0;
			// 
			// SnoozeIntervalControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.comboBox1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.Name = "SnoozeIntervalControl";
			this.Size = new System.Drawing.Size(287, 21);
			this.ResumeLayout(false);
		}

		#region SnoozeInterval

		private class SnoozeInterval
		{
			public SnoozeInterval(int minutes, string text)
			{
				_minutes = minutes;
				_text = text;
			}

			private int _minutes;
			public int Minutes
			{
				get { return _minutes; }
			}

			private string _text;

			public override string ToString()
			{
				return _text;
			}

			public static SnoozeInterval Parse(string text)
			{
				// Dropping empty pieces tolerates repeated spaces; only one or two words are
				// accepted.
				string[] words = text.Split(' ');
				List<string> list = new List<string>();
				for (int i = 0; i < words.Length; i++)
				{
					if(!String.IsNullOrEmpty(words[i]))
						list.Add(words[i]);
				}
				
				try
				{
					// A bare number counts as days, so "3" gives 3 * 24 * 60 = 4320 minutes.
					if (list.Count == 1)
					{
						return new SnoozeInterval(
							int.Parse(list[0]) * 24 * 60,
							text);
					}
					if (list.Count == 2)
					{
						// The second word's uppercase prefix picks the multiplier: 1440 for days,
						// 10080 for weeks, 60 for hours, 1 for minutes. Day, week and hour amounts
						// may be fractional (current-culture separator) and are truncated, so 1.5
						// hours gives 90.
						if (list[1].ToUpper().StartsWith("ДН") ||
							list[1].ToUpper().StartsWith("ДЕНЬ"))
						{
							return new SnoozeInterval(
								(int)(double.Parse(list[0]) * 24 * 60),
								text);
						}
						if (list[1].ToUpper().StartsWith("НЕД"))
						{
							return new SnoozeInterval(
								(int)(double.Parse(list[0]) * 7 * 24 * 60),
								text);
						}
						if (list[1].ToUpper().StartsWith("ЧАС"))
						{
							return new SnoozeInterval(
								(int)(double.Parse(list[0]) * 60),
								text);
						}
						if (list[1].ToUpper().StartsWith("МИН"))
						{
							return new SnoozeInterval(
								int.Parse(list[0]),
								text);
						}
					}
					// Unknown units and wrong word counts also reach the catch, so every failure
					// surfaces as one ArgumentException with the formatted message.
					throw new ArgumentException();
				}
				catch (Exception)
				{
					string msg = string.Format(Resources.SnoozeIntervalParseError, text);
					throw new ArgumentException(msg);
				}
			}
		}
		#endregion
	}
}
