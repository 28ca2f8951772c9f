/*
 * Shows a bordered, scrollable panel that describes the current rule. It has one fixed row per
 * constraint type (notifications, documents, desktop way, email way), and each row is a label
 * followed by a link. Callers fill rows through AddConstraint, DeleteConstraint and
 * ClearConstraints. Each of these sets the row's constraint, which shows or hides it, and then
 * RefreshConstrains stacks the visible rows from the top. A click on a row's link comes back
 * through LinkClicked as ConstraintClicked, carrying that row's constraint. When visual styles are
 * active, WndProc takes over border painting and draws a themed edit-box frame.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Garrotro.Adf.InteropServices;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.Notification
{
	using Garrotro.ProjectMate.Notification.Properties;
	/// <summary>
	/// Панель с описанием типов подписки
	/// </summary>
	internal class RuleDescription : Panel
	{
		System.ComponentModel.Container components = null;

		/// <summary>
		/// Win32 message sent when the window's non-client area, including its border, has to be
		/// painted.
		/// </summary>
		private const int WM_NCPAINT = 0x0085;

		#region Constructor/Destructor region
		/// <summary>
		/// Registers with the designer container first, so the panel is disposed along with it.
		/// </summary>
		public RuleDescription(System.ComponentModel.IContainer container)
		{
			container.Add(this);
			InitializeComponent();
			InitConstrains();
		}

		public RuleDescription()
		{
			InitializeComponent();
			InitConstrains();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region NatiWindows Methods
		[DllImport("user32.dll")]
		private static extern IntPtr GetWindowDC(HandleRef hWnd);

		[DllImport("user32.dll")]
		private static extern bool SetWindowPos(HandleRef hWnd, IntPtr hWndInsertAfter, int x,
			int y, int cx, int cy, int flags);

		/// <summary>
		/// 释放设备描述表
		/// </summary>
		[DllImport("user32.dll")]
		static extern int ReleaseDC(
			HandleRef hWnd, IntPtr hDC);       // device context to release

		[DllImport("gdi32.dll")]
		private static extern int ExcludeClipRect(IntPtr hdc, int l, int t, int r, int b);
		#endregion

		#region Private declarations
		private System.Drawing.Color defaultBackColor = SystemColors.Window;
		private Dictionary<ConstraintType, RuleDescriptionItem> items =
			new Dictionary<ConstraintType, RuleDescriptionItem>();
		#endregion

		private void InitializeComponent()
		{
			this.SuspendLayout();

			this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;

			this.ResumeLayout(false);
		}

		/// <summary>
		/// DefaultValue(true) matches the value InitConstrains sets.
		/// </summary>
		[DefaultValue(true)]
		public override bool AutoScroll
		{
			get { return base.AutoScroll; }
			set { base.AutoScroll = value; }
		}

		/// <summary>
		/// Together with ShouldSerializeBackColor, this follows the designer pattern: BackColor is
		/// persisted only when it differs from SystemColors.Window, and resetting restores that
		/// colour.
		/// </summary>
		public override void ResetBackColor()
		{
			this.BackColor = this.defaultBackColor;
		}

		private bool ShouldSerializeBackColor()
		{
			return (this.BackColor != defaultBackColor);
		}
		
		#region InitContrains() + AddConstrain()
		/// <summary>
		/// The AddItem calls fix the display order, since RefreshConstrains walks Controls in the
		/// order the rows were added. Double buffering with all painting in WM_PAINT reduces
		/// flicker while rows move.
		/// </summary>
		private void InitConstrains()
		{
			BackColor = defaultBackColor;
			AutoScroll = true;

			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

			AddItem(ConstraintType.Notifications);
			AddItem(ConstraintType.Documents);

			AddItem(ConstraintType.DesktopNotificationWay);
			AddItem(ConstraintType.EmailNotificationWay);
		}

		/// <summary>
		/// Each type can be added only once; Dictionary.Add throws ArgumentException for a
		/// duplicate key.
		/// </summary>
		private void AddItem(ConstraintType type)
		{
			RuleDescriptionItem item = new RuleDescriptionItem(type);
			item.ItemClicked += this.LinkClicked;
			items.Add(type, item);
			Controls.Add(item);
		}

		/// <summary>
		/// Добавить типа подписки в список
		/// </summary>
		/// <param name="constraint">type constraint</param>
		public void AddConstraint(IConstraint constraint)
		{
			// constraint.Type must be one of the four types added in InitConstrains; the
			// dictionary indexer throws KeyNotFoundException for any other type, including
			// Unknown.
			RuleDescriptionItem item = items[constraint.Type];
			if (item != null)
			{
				item.Constraint = constraint;
				RefreshConstrains();
			}
		}

		/// <summary>
		/// Удалить тип подписки из списка
		/// </summary>
		/// <param name="constraint">type constraint</param>
		public void DeleteConstraint(IConstraint constraint)
		{
			RuleDescriptionItem item = items[constraint.Type];
			if (item != null)
			{
				// Clearing the constraint hides the row but keeps its last label and link text
				// until a new constraint is set.
				item.Constraint = null;
				RefreshConstrains();
			}
		}

		/// <summary>
		/// Очистить список
		/// </summary>
		public void ClearConstraints()
		{
			foreach (RuleDescriptionItem item in items.Values)
			{
				if (item != null)
					item.Constraint = null;
			}
			RefreshConstrains();
		} 
		#endregion

		#region ConstraintClicked event + helpers
		/// <summary>
		/// Handlers are stored in clickedHandler; with no subscribers, LinkClicked raises nothing.
		/// </summary>
		public event ConstraintClickedEventHandler ConstraintClicked
		{
			add { clickedHandler += value; }
			remove { clickedHandler -= value; }
		}

		private ConstraintClickedEventHandler clickedHandler;
		#endregion

		/// <summary>
		/// Places the shown rows one below another, 2 px from the left, with 2 px extra above each
		/// row. For example, rows 13 px high land at y = 4 and then y = 19. Scrolling is reset
		/// first so the positions are relative to the unscrolled origin. Hidden rows keep their old
		/// location.
		/// </summary>
		private void RefreshConstrains()
		{
			this.SuspendLayout();

			int margin = 2;
			int top = margin;
			AutoScrollPosition = new Point(0, 0);

			// The cast assumes every child control is a RuleDescriptionItem, which holds because
			// AddItem is the only place that adds controls here.
			foreach (RuleDescriptionItem item in Controls)
			{
				if ((item.Constraint != null) && (item.Constraint.Text != String.Empty))
				{
					top += margin;
					item.Location = new Point(margin, top);
					top += item.Height;
				}
			}
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The sender is the inner LinkLabel because ItemClicked forwards subscriptions straight to
		/// it. Its Tag was set to the owning row, so the row's current constraint can be recovered.
		/// </summary>
		private void LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if ((clickedHandler != null) && sender is LinkLabel)
			{
				LinkLabel link = (LinkLabel)sender;
				RuleDescriptionItem item = (RuleDescriptionItem)link.Tag;
				clickedHandler(this, new ConstraintClickedEventArgs(item.Constraint));
			}
		}

		#region RuleDescriptionItem class
		/// <summary>
		/// A single description row whose label and link start empty and hidden with zero size.
		/// Setting Constraint is the only way it becomes visible and gets sized.
		/// </summary>
		protected class RuleDescriptionItem : System.Windows.Forms.UserControl
		{
			#region Construction
			public RuleDescriptionItem(ConstraintType type)
			{
				this.type = type;

				this.SuspendLayout();
				this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
				this.Name = string.Format("RuleDescriptionItem{0}", type);
				this.Size = new System.Drawing.Size(0, 0);
				this.Visible = false;

				// label
				label.Name = string.Format("label{0}", type);
				label.Location = new System.Drawing.Point(0, 0);
				label.AutoSize = true;
				label.Text = String.Empty;

				// link
				link.Name = string.Format("link{0}", type);
				link.Location = new System.Drawing.Point(0, 0);
				link.AutoSize = true;
				// LinkClicked in the outer panel reads this Tag to find the row.
				link.Tag = this;
				link.Text = String.Empty;

				// Add all
				Controls.Add(label);
				Controls.Add(link);

				this.ResumeLayout(false);
			} 
			#endregion

			#region Private declarations
			private readonly ConstraintType type;
			private IConstraint constraint;

			private readonly System.Windows.Forms.Label label = new System.Windows.Forms.Label();
			private readonly System.Windows.Forms.LinkLabel link = new System.Windows.Forms.LinkLabel();
			#endregion

			#region ItemClicked event
			/// <summary>
			/// Добавляем событие ItemClicked,
			/// чтобы дальше в клиенте правила можно было подписаться на это событие
			/// </summary>
			public event LinkLabelLinkClickedEventHandler ItemClicked
			{
				// Subscriptions go straight to the link's LinkClicked, so handlers see the
				// LinkLabel as sender.
				add { link.LinkClicked += value; }
				remove { link.LinkClicked -= value; }
			} 
			#endregion

			#region Public declarations
			public ConstraintType Type
			{
				get { return type; }
			}

			public IConstraint Constraint
			{
				get { return constraint; }
				set 
				{
					constraint = value;
					// The row is shown only for a non-null constraint with non-empty Text. For
					// example, a RuleNotificationWay in NotExists state returns empty Text and
					// stays hidden.
					bool shown = (constraint != null) && (constraint.Text.Length > 0);
					this.Visible = shown;
					if (shown) ItemRefresh();
				}
			} 
			#endregion

			/// <summary>
			/// Установка визуальных элементов
			/// </summary>
			private void ItemRefresh()
			{
				this.SuspendLayout();
				this.label.Text = this.constraint.Label;
				this.link.Text = this.constraint.Text;
				// Puts the link right after the label. For example, a label 60 px wide and a link
				// 120 px wide give a link at x = 60 and a row 180 px wide and one font height
				// tall.
				this.link.Location = new Point(this.label.PreferredWidth, 0);
				this.Size = new System.Drawing.Size(this.label.PreferredWidth + this.link.PreferredWidth, Font.Height);
				this.ResumeLayout(false);
			}
		} 
		#endregion

		/// <summary>
		/// windows messages
		/// </summary>
		private void WmNcPaint(ref Message m)
		{
			#region Draw FlatStyle
			// Without visual styles, or if the edit theme cannot be opened, the default border
			// painting runs instead.
			if (Application.RenderWithVisualStyles) // Themes !=  Classic ...
			{
				RECT r = new RECT();
				HandleRef hRef = new HandleRef(this, this.Handle);

				IntPtr hTheme = UxTheme.OpenThemeData(m.HWnd, "edit");

				if (hTheme != IntPtr.Zero)
				{
					// The default handler paints first, and the themed frame is then drawn over
					// its border.
					base.WndProc(ref m);
					
					//Get context window
					IntPtr h = GetWindowDC(hRef); 
					// GetWindowRect returns screen coordinates, and the next lines shift them to
					// the window's own origin. For example, left 100 and right 400 become left 0
					// and right 300.
					Win32.GetWindowRect(this.Handle, ref r);

					// remove origin
					r.right = r.right - r.left;
					r.bottom = r.bottom - r.top;
					r.left = r.top = 0;

					// Update borders
					ExcludeClipRect(h, 2, 2, r.right - 2, r.bottom - 2);

					// Draw themed border
					if (UxTheme.IsThemeBackgroundPartiallyTransparent(hTheme, 1, 1)) 
						UxTheme.DrawThemeParentBackground(this.Handle, h);

					// Theme state 1 is the normal look; 4 is used when the panel is disabled. Part
					// 1 is passed as the edit-box part.
					int nState = 1;

					if (!Enabled) nState = 4; // Disabled

					UxTheme.DrawThemeBackground(hTheme, h, 1, nState, ref r, IntPtr.Zero);

					// Restore nhDC
					ReleaseDC(hRef, h);

					// Release Theme
					UxTheme.CloseThemeData(hTheme);

					return;
				}
			}
			#endregion

			base.WndProc(ref m);
		}

		protected override void WndProc(ref Message m)
		{
			// Override window Th edges
			if (m.Msg == WM_NCPAINT && Application.RenderWithVisualStyles)
			{
				WmNcPaint(ref m);		
				return;
			}

			base.WndProc(ref m);
		} 
	}
}
