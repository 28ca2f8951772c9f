/*
 * Base user control for settings pages: subclasses load values in OnInitialize and store them in
 * OnApply. OnLoad initializes only when App.IsCreated is true, and Apply calls OnApply only after
 * that, so a page never initialized writes nothing.
 */
using System;
using System.Windows.Forms;

namespace Garrotro.Adf.UI
{
	public class SettingsPanel : UserControl
	{
		private System.ComponentModel.IContainer components;

		public SettingsPanel()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.Name = "SettingsPanel";
			this.Size = new System.Drawing.Size(500, 366);
		}
		#endregion

		private bool initialized;

		protected override void OnLoad(EventArgs e)
		{
			if (App.IsCreated)
			{
				OnInitialize();
				initialized = true;
			}
			base.OnLoad(e);
		}

		protected virtual void OnInitialize()
		{
		}

		protected virtual void OnApply()
		{
		}

		#region Public Method

		// Диалог применяет настройки приложения
		public void Apply()
		{
			if (initialized)
			{
				OnApply();
			}
		}

		#endregion
	}
}
