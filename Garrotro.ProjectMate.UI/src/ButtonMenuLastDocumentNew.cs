using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.StyledControls;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Chooses the class of the document an entry belongs to (task, task request, issue, service
	/// request, service assignment) and offers the documents of that class opened last, limited
	/// to the selected project; the small button beside it opens the Editor.
	/// </summary>
	public class ButtonMenuLastDocumentNew : UserControl
	{
		public class RecordSelectedEventArgs : EventArgs
		{
			public RecordSelectedEventArgs(DocumentRecord record, int? projectID)
			{
				Record = record;
				ProjectID = projectID;
			}

			public DocumentRecord Record { get; private set; }

			public int? ProjectID { get; private set; }
		}

		private static readonly string[] classNames = { "Pjm5.Task", "Pjm5.TaskRequest", "Pjm5.Issue", "Pjm5.ServiceRequest", "Pjm5.ServiceAssignment" };
		private static readonly string[] classTables = { "Task", "TaskRequest", "Issue", "ServiceRequest", "ServiceAssignment" };
		private ButtonEx button = new ButtonEx();
		private ButtonEx buttonEditor = new ButtonEx();
		private ContextMenu menu = new ContextMenu();
		private int value = -1;
		private string itemClass = string.Empty;

		public event EventHandler ValueChanged;
		public event EventHandler ClassChanged;
		public event EventHandler<RecordSelectedEventArgs> RecordSelected;

		public ButtonMenuLastDocumentNew()
		{
			SuspendLayout();
			button.Name = "button";
			button.Dock = DockStyle.Fill;
			button.Click += new EventHandler(button_Click);
			buttonEditor.Name = "buttonEditor";
			buttonEditor.Text = "...";
			buttonEditor.Dock = DockStyle.Right;
			buttonEditor.Width = 22;
			buttonEditor.Click += delegate(object sender, EventArgs e)
			{
				if (Editor != null)
					Editor.ShowEditor(FindForm());
			};
			Controls.Add(button);
			Controls.Add(buttonEditor);
			Size = new Size(150, 23);
			ResumeLayout(false);
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IExternalEditor Editor { get; set; }

		public GarrotroStyler.Style GarrotroStyle
		{
			get { return button.GarrotroStyle; }
			set { button.GarrotroStyle = value; }
		}

		public string DocumentClass { get; set; }

		public object SelectedEntity { get; set; }

		public int? SelectedProjectID { get; set; }

		public DocumentRecord SelectedRecord { get; set; }

		/// <summary>
		/// The class of the entry the document is chosen for (Pjm5.TimeEntry, Pjm5.Expense...).
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string ItemClass
		{
			get { return itemClass; }
			set { itemClass = value ?? string.Empty; }
		}

		/// <summary>
		/// The chosen class, 1 to 5; -1 when none is chosen.
		/// </summary>
		[DefaultValue(-1)]
		public int Value
		{
			get { return value; }
			set
			{
				if (this.value == value)
					return;
				this.value = value;
				button.Text = value > 0 && App.IsCreated ? App.DocumentManager.Documents[classNames[value - 1]].Caption : string.Empty;
				if (ValueChanged != null)
					ValueChanged(this, EventArgs.Empty);
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string ClassName
		{
			get { return value > 0 ? classNames[value - 1] : null; }
			set
			{
				int index = Array.IndexOf(classNames, value) + 1;
				if (index > 0 && index != this.value)
				{
					Value = index;
					if (ClassChanged != null)
						ClassChanged(this, EventArgs.Empty);
				}
			}
		}

		[Browsable(false)]
		public string ClassTable
		{
			get { return value > 0 ? classTables[value - 1] : null; }
		}

		private void button_Click(object sender, EventArgs e)
		{
			menu.MenuItems.Clear();
			for (int i = 0; i < classNames.Length; i++)
			{
				MenuItem item = new MenuItem(App.DocumentManager.Documents[classNames[i]].Caption, new EventHandler(classItem_Click));
				item.Tag = classNames[i];
				item.RadioCheck = true;
				item.Checked = i + 1 == value;
				menu.MenuItems.Add(item);
			}
			LastDocumentManager manager = App.Session.LastDocumentsManager;
			short classID = value > 0 ? App.DocumentManager.GetClass(ClassName) : (short)0;
			if (value > 0 && manager != null && manager.Lists != null && manager.Lists.ContainsKey(classID))
			{
				bool first = true;
				foreach (LastDocumentManager.LastRecord record in manager.Lists[classID].Items)
				{
					if (SelectedProjectID.HasValue && record.ProjectID != SelectedProjectID.Value)
						continue;
					if (first)
						menu.MenuItems.Add("-");
					first = false;
					MenuItem item = new MenuItem(record.DocumentRecord.FileAs, new EventHandler(recordItem_Click));
					item.Tag = record;
					menu.MenuItems.Add(item);
				}
			}
			menu.Show(button, new Point(0, button.Height));
		}

		private void classItem_Click(object sender, EventArgs e)
		{
			ClassName = (string)((MenuItem)sender).Tag;
		}

		private void recordItem_Click(object sender, EventArgs e)
		{
			LastDocumentManager.LastRecord record = (LastDocumentManager.LastRecord)((MenuItem)sender).Tag;
			SelectedRecord = record.DocumentRecord;
			if (RecordSelected != null)
				RecordSelected(this, new RecordSelectedEventArgs(record.DocumentRecord, record.ProjectID));
		}
	}
}
