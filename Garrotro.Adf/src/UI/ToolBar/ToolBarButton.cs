using System;
using System.ComponentModel;
using System.Drawing;
using Garrotro.Adf.CommandBars;

namespace Garrotro.Adf.UI.ToolBar
{
	/// <summary>
	/// A toolbar button that shows and runs a command; it takes the command's text, image,
	/// enabled and visible states. An empty button only keeps its place.
	/// </summary>
	public class ToolBarButton : Element, IToolBarButton
	{
		private readonly Command command;
		private bool beginGroup;
		private bool showText;
		private bool empty;
		private Guid group;
		private string customToolTipText;
		private bool useCustomToolTipText;

		public ToolBarButton(Command command)
		{
			this.command = command;
			command.PropertyChanged += OnCommandPropertyChanged;
		}

		public event EventHandler Click;

		public Command Command
		{
			get { return command; }
		}

		public string Text
		{
			get { return command.Text.Replace("&", ""); }
		}

		public Image Image
		{
			get { return command.Image; }
		}

		public bool Enabled
		{
			get { return command.Enabled; }
			set { command.Enabled = value; }
		}

		public bool BeginGroup
		{
			get { return beginGroup; }
			set { if (beginGroup != value) { beginGroup = value; OnChanged(); } }
		}

		public bool ShowText
		{
			get { return showText; }
			set { if (showText != value) { showText = value; OnChanged(); } }
		}

		public bool Empty
		{
			get { return empty; }
			set { if (empty != value) { empty = value; OnChanged(); } }
		}

		public Guid Group
		{
			get { return group; }
			set { group = value; }
		}

		/// <summary>Shown when both the button and its command are visible.</summary>
		internal bool Shown
		{
			get { return Visible && command.Visible; }
		}

		internal virtual System.Windows.Forms.ContextMenu Menu
		{
			get { return null; }
		}

		/// <summary>Raises Click and executes the command.</summary>
		public void PerformClick()
		{
			if (Click != null)
				Click(this, EventArgs.Empty);
			command.Execute();
		}

		internal void Detach()
		{
			command.PropertyChanged -= OnCommandPropertyChanged;
		}

		private void OnCommandPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			OnChanged();
		}

		#region IToolBarButton Members

		System.Windows.Forms.ContextMenu IToolBarButton.DropDownMenu
		{
			get { return Menu; }
		}

		ICommand IToolBarButton.AdfUiCommand
		{
			get { return command; }
		}

		ICommand IToolBarButton.Command
		{
			get { return command; }
		}

		string IToolBarButton.ToolTipText
		{
			get { return useCustomToolTipText ? customToolTipText : Text; }
		}

		string IToolBarButton.CustomToolTipText
		{
			get { return customToolTipText; }
			set { customToolTipText = value; }
		}

		bool IToolBarButton.UseCustomToolTipText
		{
			get { return useCustomToolTipText; }
			set { useCustomToolTipText = value; }
		}

		double IToolBarButton.LocationX
		{
			get { return Rectangle.X; }
		}

		double IToolBarButton.LocationY
		{
			get { return Rectangle.Y; }
		}

		double IToolBarButton.Height
		{
			get { return Rectangle.Height; }
		}

		#endregion
	}
}
