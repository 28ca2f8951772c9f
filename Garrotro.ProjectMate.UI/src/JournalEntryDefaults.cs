using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Adds or edits the journal entry text an activity type proposes in one language (a row of
	/// its Defaults table); OK saves it (adfActivityTypeDefaultsUpdate).
	/// </summary>
	public class JournalEntryDefaults : DialogBase
	{
		private readonly DataItemBase _dataSource;
		private TextBox textLanguage;
		private TextBox textDescription;

		public JournalEntryDefaults(DataItemBase dataSource, DataRowView data)
		{
			_dataSource = dataSource;
			Label labelLanguage = new Label();
			Label labelDescription = new Label();
			textLanguage = new TextBox();
			textDescription = new TextBox();
			labelLanguage.Text = "Language:";
			labelLanguage.Location = new Point(8, 12);
			labelLanguage.AutoSize = true;
			textLanguage.Location = new Point(100, 8);
			textLanguage.Size = new Size(80, 20);
			labelDescription.Text = "Text:";
			labelDescription.Location = new Point(8, 40);
			labelDescription.AutoSize = true;
			textDescription.Location = new Point(100, 36);
			textDescription.Size = new Size(292, 60);
			textDescription.Multiline = true;
			if (data != null)
			{
				textLanguage.Text = data["LanguageCode"].ToString();
				textLanguage.ReadOnly = true;
				textDescription.Text = data["Description"].ToString();
			}
			else
			{
				textLanguage.Text = App.CurrentUICulture.TwoLetterISOLanguageName;
			}
			Controls.AddRange(new Control[] { labelLanguage, textLanguage, labelDescription, textDescription });
			ClientSize = new Size(400, 140);
			Text = "Journal entry defaults";
		}

		protected override void OnOK()
		{
			if (textLanguage.Text.Trim().Length == 0)
			{
				throw new InvalidOperationException("The language is not defined.");
			}
			App.DataManager.ExecuteNonQuery("adfActivityTypeDefaultsUpdate", _dataSource["ID"], textLanguage.Text.Trim(), textDescription.Text);
		}
	}
}
