using System;

namespace Garrotro.ProjectMate.Notification
{
	#region WizardActionChangeEventHandler + WizardAction
	public delegate void WizardActionChangeEventHandler(object sender, WizardActionChangeEventArgs e);

	/// <summary>
	/// Перечисление возможных действий на форме визарда
	/// </summary>
	[Flags]
	public enum WizardAction
	{
		None = 0,
		Back = 1,
		Next = 2,
		Cancel = 4,
		Finish = 8,
		All = 15
	} 
	#endregion

	/// <summary>
	/// WizardActionChangeEventArgs - класс, предназначенный для
	/// передачи информации между Визардом и его контроллером и обратно
	/// </summary>
	public class WizardActionChangeEventArgs : EventArgs
	{
		private WizardAction actions;

		public WizardActionChangeEventArgs(WizardAction actions)
		{
			this.actions = actions;
		}

		/// <summary>
		/// Перечисление основных действий
		/// </summary>
		public WizardAction Actions
		{
			get { return actions; }
		}
	}
}
