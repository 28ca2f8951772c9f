using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Marks the employees a report covers; OK writes the marks back into the list's items.
	/// </summary>
	public class ReportEmployeeSettingsDialog : DialogBase
	{
		private readonly List<ReportEmployee> _list;
		private CheckedListBox listEmployees;

		public ReportEmployeeSettingsDialog(List<ReportEmployee> list)
		{
			_list = list;
			listEmployees = new CheckedListBox();
			listEmployees.CheckOnClick = true;
			listEmployees.Location = new Point(8, 8);
			listEmployees.Size = new Size(284, 240);
			listEmployees.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			foreach (ReportEmployee employee in list)
			{
				listEmployees.Items.Add(employee.Name, employee.Selected);
			}
			Controls.Add(listEmployees);
			ClientSize = new Size(300, 290);
			Text = "Employees";
		}

		public List<ReportEmployee> List
		{
			get { return _list; }
		}

		protected override void OnOK()
		{
			for (int i = 0; i < _list.Count; i++)
			{
				_list[i].Selected = listEmployees.GetItemChecked(i);
			}
		}

		/// <summary>
		/// The marked employees as &lt;Employees&gt;&lt;ID&gt;1&lt;/ID&gt;...&lt;/Employees&gt;.
		/// </summary>
		public string GetXmlData()
		{
			StringBuilder xml = new StringBuilder("<Employees>");
			foreach (ReportEmployee employee in _list)
			{
				if (employee.Selected)
				{
					xml.Append("<ID>").Append(employee.ID).Append("</ID>");
				}
			}
			return xml.Append("</Employees>").ToString();
		}

		public class ReportEmployee
		{
			private readonly int _id;
			private readonly string _name;
			private bool _selected;

			public ReportEmployee(int id, string name, bool selected)
			{
				_id = id;
				_name = name;
				_selected = selected;
			}

			public int ID
			{
				get { return _id; }
			}

			public string Name
			{
				get { return _name; }
			}

			public bool Selected
			{
				get { return _selected; }
				set { _selected = value; }
			}
		}
	}
}
