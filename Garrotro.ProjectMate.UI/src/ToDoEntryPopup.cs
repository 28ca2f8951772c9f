using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Tool-tip of a to-do list row: the item's icon, subject, due date and comments.
	/// </summary>
	public class ToDoEntryPopup : CustomPopupWindow
	{
		private DataRowView _dataRow;
		private Label labelSubject;
		private Label labelText;

		public ToDoEntryPopup()
		{
			InitializeComponent();
		}

		public override DataRowView DataRow
		{
			get { return _dataRow; }
			set
			{
				_dataRow = value;
				OnDataSourceChanged();
			}
		}

		private void OnDataSourceChanged()
		{
			labelSubject.Text = _dataRow["FileAs"].ToString();
			string text = _dataRow["Comments"].ToString();
			if (_dataRow["DueDate"] != DBNull.Value)
				text = ((DateTime)_dataRow["DueDate"]).ToString("g") + Environment.NewLine + text;
			labelText.Text = text;
			Size size = TextRenderer.MeasureText(text, labelText.Font, new Size(labelText.Width, int.MaxValue), TextFormatFlags.WordBreak);
			labelText.Height = size.Height;
			Height = labelText.Bottom + 12;
			Image = App.DocumentManager.Documents[(short)_dataRow["Class"]].LargeImage;
		}

		private void InitializeComponent()
		{
			this.labelSubject = new Label();
			this.labelText = new Label();
			this.SuspendLayout();
			this.labelSubject.AutoEllipsis = true;
			this.labelSubject.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
			this.labelSubject.Location = new Point(50, 9);
			this.labelSubject.Name = "labelSubject";
			this.labelSubject.Size = new Size(296, 16);
			this.labelText.Location = new Point(50, 28);
			this.labelText.Name = "labelText";
			this.labelText.Size = new Size(296, 16);
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(357, 56);
			this.Controls.Add(this.labelSubject);
			this.Controls.Add(this.labelText);
			this.Name = "ToDoEntryPopup";
			this.ResumeLayout(false);
		}
	}
}
