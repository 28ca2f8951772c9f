/*
 * Shows a color grid in a popup: picking a color raises ColorChanged and then closes the popup,
 * while SelectedColor reads and writes the embedded picker directly.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.UI.Dock;
using Janus.Windows.EditControls;


namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Summary description for ColorPicker.
	/// </summary>
	public class ColorPicker : PopupControl
	{
		private UIColorPicker uiColorPicker1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public ColorPicker()
		{
			// Creates the embedded picker and hooks its SelectedColorChanged to this popup;
			// SelectedColor relies on that picker existing.
			InitializeComponent();
		}
			
			

		/// <summary>
		/// Listeners are notified before Close is called.
		/// </summary>
		private void uiColorPicker1_SelectedColorChanged(object sender, System.EventArgs e)
		{
						OnColorChanged(System.EventArgs.Empty);
			this.Close();
		}
		/// <summary>
		/// The selected color in the color picker
		/// </summary>
		public Color SelectedColor
		{
			get
			{
				return uiColorPicker1.SelectedColor;

			}
			set
			{
				uiColorPicker1.SelectedColor = value;
			}
		}


		/// <summary>
		/// Backing delegate for ColorChanged; null while no handler is attached, which
		/// OnColorChanged checks before invoking.
		/// </summary>
		EventHandler cb;

		protected virtual void OnColorChanged(EventArgs e)
		{
			if (cb != null) cb(this, e);
		}
		
		/// <summary>
		/// Removing a handler that was never added leaves cb unchanged.
		/// </summary>
		public event EventHandler ColorChanged
		{
			add
			{ 
				cb = (EventHandler)Delegate.Combine(cb, value);
				
			}
			remove
			{
				cb = (EventHandler)Delegate.Remove(cb, value);
			}
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.uiColorPicker1 = new Janus.Windows.EditControls.UIColorPicker();
			this.SuspendLayout();
			// 
			// uiColorPicker1
			// 
			this.uiColorPicker1.Location = new System.Drawing.Point(0, 0);
			this.uiColorPicker1.Name = "uiColorPicker1";
			this.uiColorPicker1.SelectedColor = System.Drawing.Color.Transparent;
			this.uiColorPicker1.ShowAutomaticButton = false;
			this.uiColorPicker1.ShowMoreColorsButton = false;
			this.uiColorPicker1.Size = new System.Drawing.Size(152, 97);
			this.uiColorPicker1.TabIndex = 0;
			this.uiColorPicker1.Text = "uiColorPicker1";
			this.uiColorPicker1.SelectedColorChanged += new System.EventHandler(this.uiColorPicker1_SelectedColorChanged);
			// 
			// ColorPicker
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(152, 97);
			this.Controls.Add(this.uiColorPicker1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.Name = "ColorPicker";
			this.Text = "Form2";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
