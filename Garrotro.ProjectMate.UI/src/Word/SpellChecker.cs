using System.Globalization;
using MsWord = Microsoft.Office.Interop.Word;

namespace Garrotro.ProjectMate.UI.Word
{
	/// <summary>
	/// Checks the spelling of a text with Word's spelling check, in the language given by its
	/// culture name ("ru-RU"; empty for Word's default), and returns the corrected text.
	/// </summary>
	public static class SpellChecker
	{
		public static string SpellChecking(string text, string languageCode)
		{
			MsWord.Application word = new MsWord.Application();
			try
			{
				MsWord.Document document = word.Documents.Add();
				document.Content.Text = text;
				if (!string.IsNullOrEmpty(languageCode))
					document.Content.LanguageID = new CultureInfo(languageCode).LCID;
				document.CheckSpelling();
				string result = document.Content.Text;
				document.Close(false);
				return result;
			}
			finally
			{
				word.Quit();
			}
		}
	}
}
