using System;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.ProjectMate.Data;

// ReSharper disable once CheckNamespace
namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Класс управляющего элемента "Выбор источника проекта комментария"
	/// </summary>
	public partial class CustomerProjectTypesControl : UserControl
	{
		#region Properties

		/// <summary>Null-текст для заказчика</summary>
		public string CustomerNullText
		{
			get { return this.comboCustomer.NullText; }
			// A null value is passed on as an empty string.
			set { this.comboCustomer.NullText = (value == null) ? String.Empty : value; }
		} // public string CustomerNullText

		/// <summary>Null-текст для проекта, находящегося в разработке</summary>
		public string ActiveProjectNullText
		{
			get { return this.comboActiveProjectID.NullText; }
			set { this.comboActiveProjectID.NullText = (value == null) ? String.Empty : value; }
		} // public string ActiveProjectNullText

		/// <summary>Null-текст для проекта, завершённого разработкой</summary>
		public string InactiveProjectNullText
		{
			get { return this.comboInactiveProjectID.NullText; }
			set { this.comboInactiveProjectID.NullText = (value == null) ? String.Empty : value; }
		} // public string InactiveProjectNullText

		/// <summary>Идентификатор выбранного заказчика</summary>
		public object Customer
		{
			get { return this.comboCustomer.Value; }
			// A null value is ignored and leaves the current selection in place. The project
			// setters behave the same way.
			set { if (value != null) this.comboCustomer.Value = value; }
		} // public object Customer

		/// <summary>Идентификатор выбранного проекта, находящегося в разработке</summary>
		public object ActiveProject
		{
			get { return this.comboActiveProjectID.Value; }
			set { if (value != null) this.comboActiveProjectID.Value = value; }
		} // public object ActiveProject

		/// <summary>Идентификатор выбранного проекта, завершённого разработкой</summary>
		public object InactiveProject
		{
			get { return this.comboInactiveProjectID.Value; }
			set { if (value != null) this.comboInactiveProjectID.Value = value; }
		} // public object InactiveProject

		/// <summary>Признак выбранного источника проекта</summary> 
		public int ProjectTypeSelector
		{
			get
			{
				// Any state where neither rbProjectAll nor rbProjectActive is checked reads as 2,
				// even when rbProjectInactive is unchecked as well.
				if (this.rbProjectAll.Checked) return 0;
				else if (this.rbProjectActive.Checked) return 1;
				else return 2;
			} // get ProjectTypeSelector

			set
			{
				switch (value)
				{
					case 0: this.rbProjectAll.Checked = true; break;
					case 1: this.rbProjectActive.Checked = true; break;
					case 2: this.rbProjectInactive.Checked = true; break;
					// Only 0, 1 and 2 are accepted, the same values the getter returns.
					default: throw new ArgumentOutOfRangeException();
				} // switch (value)
			} // set ProjectTypeSelector
		} // public int ProjectTypeSelector

		/// <summary>
		/// Показ кнопки открытия формы редактирования "Новый клиент" (True - показывать)
		/// </summary>
		public bool CustomerShowOpenButton
		{
			get { return this.comboCustomer.ShowOpenButton; }
			set { this.comboCustomer.ShowOpenButton = value; }
		} // public bool CustomerShowOpenButton

		/// <summary>
		/// Показ кнопки открытия формы редактирования "Новый проект, который находится в разработке" (True - показывать)
		/// </summary>
		public bool ActiveProjectShowOpenButton
		{
			get { return this.comboActiveProjectID.ShowOpenButton; }
			set { this.comboActiveProjectID.ShowOpenButton = value; }
		} // public bool ActiveProjectShowOpenButton

		/// <summary>
		/// Показ кнопки открытия формы редактирования "Новый проект, который завершён разработкой" (True - показывать)
		/// </summary>
		public bool InactiveProjectShowOpenButton
		{
			get { return this.comboInactiveProjectID.ShowOpenButton; }
			set { this.comboInactiveProjectID.ShowOpenButton = value; }
		} // public bool InactiveProjectShowOpenButton
		#endregion // Properties

		#region Constructors
		/// <summary>Конструктор</summary>
		public CustomerProjectTypesControl()
		{
			this.InitializeComponent();

		} // public CustomerProjectTypesControl
		#endregion // Constructors

		#region Event handlers
		private void comboCustomer_ValueChanged(object sender, EventArgs e)
		{
			// DBNull.Value means no customer is selected. The project lists then drop the customer
			// clause and show every project matching State and Type.
			if (this.comboCustomer.Value != DBNull.Value)
			{
				// The customer value is written into the filter text as it is, so customer 15
				// gives "[State]=2 AND [Type]=1 AND [CustomerCompany]=15".
				this.comboActiveProjectID.RowFilter = string.Format("[State]=2 AND [Type]=1 AND [CustomerCompany]={0}", this.comboCustomer.Value);
				this.comboInactiveProjectID.RowFilter = string.Format("[State] IN (1, 3, 4) AND [Type]=1 AND [CustomerCompany]={0}"
					, this.comboCustomer.Value);
			} // if comboCustomer
			else
			{
				// These match the RowFilter values set in InitializeComponent, so clearing the
				// customer restores the initial lists.
				this.comboActiveProjectID.RowFilter = string.Format("[State]=2 AND [Type]=1");
				this.comboInactiveProjectID.RowFilter = string.Format("[State] IN (1, 3, 4) AND [Type]=1");
			} // else comboCustomer
		} // private void comboCustomer_ValueChanged

		private void comboActiveProjectID_ValueChanged(object sender, EventArgs e)
		{

		} // private void comboActiveProjectID_ValueChanged

		private void comboInactiveProjectID_ValueChanged(object sender, EventArgs e)
		{

		} // private void comboInactiveProjectID_ValueChanged

		private void rbProjectActive_CheckedChanged(object sender, EventArgs e)
		{
			if (this.rbProjectActive.Checked)
			{
				// Cleared by hand because rbProjectInactive lies outside gbProject and is not
				// grouped with this button.
				this.rbProjectInactive.Checked = false;
				this.rbProjectAll.Checked = false;

				// This must build the same filter as comboCustomer_ValueChanged, so a change to
				// one must be made in the other too.
				if (this.comboCustomer.Value != DBNull.Value)
				{
					this.comboActiveProjectID.RowFilter = string.Format("[State]=2 AND [Type]=1 AND [CustomerCompany]={0}"
						, this.comboCustomer.Value);
				} // if comboCustomer
				else
				{
					this.comboActiveProjectID.RowFilter = "[State]=2 AND [Type]=1";
				} // else comboCustomer

				this.comboActiveProjectID.Enabled = true;
			} // if rbProjectActive
		} // private void rbProjectActive_CheckedChanged

		private void rbProjectInactive_CheckedChanged(object sender, EventArgs e)
		{
			if (this.rbProjectInactive.Checked)
			{
				// rbProjectInactive sits directly on the control, while the other two buttons sit
				// in gbProject, so Windows Forms does not clear them automatically. Unchecking
				// them here keeps exactly one of the three checked.
				this.rbProjectActive.Checked = false;
				this.rbProjectAll.Checked = false;

				if (this.comboCustomer.Value != DBNull.Value)
				{
					this.comboInactiveProjectID.RowFilter = string.Format("[State] IN (1, 3, 4) AND [Type]=1 AND [CustomerCompany]={0}"
					, this.comboCustomer.Value);
				} // if comboCustomer
				else
				{
					this.comboInactiveProjectID.RowFilter = "[State] IN (1, 3, 4) AND [Type]=1";
				} // else comboCustomer

				this.comboInactiveProjectID.Enabled = true;
			} // if rbProjectInactive
		} // private void rbProjectInactive_CheckedChanged

		private void rbProjectAll_CheckedChanged(object sender, EventArgs e)
		{
			if (this.rbProjectAll.Checked)
			{
				// This does the same manual exclusion as the other handlers. Choosing all projects
				// changes no row filter.
				this.rbProjectActive.Checked = false;
				this.rbProjectInactive.Checked = false;
			} // if rbProjectAll
		} // private void rbProjectAll_CheckedChanged
		#endregion // Event handlers
	} // public partial class CustomerProjectTypesControl
} // Garrotro.ProjectMate.UI
