/*
 * View model behind MessageBoxNew: wraps MessageBoxParameters and exposes text, title, icon, link
 * and error-details state for binding. Construction pulls an embedded link out of the message text
 * and rewrites the parameters object with the stripped text. Error-related properties read the
 * static Common.LastError on each access instead of caching it. Actions the view triggers, such as
 * opening the link, e-mailing an error report and toggling the details, run here, and the checkbox
 * state is written straight back into the parameters.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Media;
using DevExpress.Mvvm;

namespace Garrotro.Adf.UI.WPF
{
	public class MessageBoxNewViewModel : ViewModelBase
	{
		private readonly MessageBoxParameters parameters;

		/// <summary>
		/// The caller's parameters instance is kept and changed: ParseMessage overwrites its Text
		/// and OptionChecked writes its Checked flag.
		/// </summary>
		public MessageBoxNewViewModel(MessageBoxParameters parameters)
		{
			this.parameters = parameters;
			
			ParseMessage();
		}	
		
		/// <summary>
		/// Builds sample parameters without input: the message is Common.LastError's message when
		/// set, otherwise a fixed text with a link marker pair, shown with YesNoCancel buttons and
		/// a warning icon.
		/// </summary>
		public MessageBoxNewViewModel()
		{
			try
			{
			}
			catch (Exception e)
			{
				Common.LastError = e;
			}
			
			var isEurOrUsdRateProblem = true;

			ErrorDetailsOpened = false;

			// The flag above is a constant true, so the option text is set and HasOption is true.
			var optionText = isEurOrUsdRateProblem ? "Больше не показывать это окно" : null;
			
			parameters = new MessageBoxParameters(Common.LastError?.Message ??
			                           "Вы точно хотите сделать кое-что?url:kek:url",
			                           "", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1)
			{
				OptionText = optionText
			};	
			
			ParseMessage();
		}
		
		
		/// <summary>
		/// Takes the first "url:" and the first ":url" (ignoring case), keeps the text between them
		/// as Url and removes the whole marked span. Example: "abc url:x:url" gives open 4 and
		/// close 9, so Url = Substring(8, 1) = "x" and Remove(4, 9) leaves "abc ". Text lacking
		/// either marker is left as is; the opening marker is expected before the closing one,
		/// since otherwise Substring receives a negative length.
		/// </summary>
		private void ParseMessage()
		{
			var text = parameters.Text;
			const string urlOpenText = "url:";
			const string urlCloseText = ":url";

			var parametersTextIndexOfUrlOpen = text.IndexOf(urlOpenText, StringComparison.InvariantCultureIgnoreCase);
			var parametersTextIndexOfUrlClose = text.IndexOf(urlCloseText, StringComparison.InvariantCultureIgnoreCase);
			var urlOpenTextLen = urlOpenText.Length;

			if (parametersTextIndexOfUrlOpen != -1 && parametersTextIndexOfUrlClose != -1)
			{
				Url = text.Substring(parametersTextIndexOfUrlOpen + urlOpenTextLen, 
					parametersTextIndexOfUrlClose - parametersTextIndexOfUrlOpen - urlOpenTextLen);
				parameters.Text = text.Remove(parametersTextIndexOfUrlOpen, 
					parametersTextIndexOfUrlClose - parametersTextIndexOfUrlOpen + urlOpenTextLen);
			}
		}
		
		
		public string Text => NormalizeLineBreaksIn(parameters.Text);
		
		
		/// <summary>
		/// Joins wrapped lines into paragraphs: the text is trimmed and split only on the exact
		/// Environment.NewLine sequence; each non-empty line is trimmed and appended, preceded by a
		/// space if the previous raw line was non-empty, and each empty line adds two newlines.
		/// Example: lines "a", "b", "", "c" give "a b", two newlines, then "c".
		/// </summary>
		private string NormalizeLineBreaksIn(string text)
		{
			var result = string.Empty;

			var textLines = text.Trim().Split(new[] { Environment.NewLine }, StringSplitOptions.None);

			string prevLine = null;
			foreach (var line in textLines)
			{
				if (line != string.Empty)
				{
					if (!string.IsNullOrEmpty(prevLine))
					{
						result += " ";
					}
					result += line.Trim();
				}
				else
				{
					result += Environment.NewLine + Environment.NewLine;
				}

				prevLine = line;
			}

			return result;
		}
		
		
		/// <summary>
		/// Falls back to a fixed title when Caption is null or empty.
		/// </summary>
		public string Title => string.IsNullOrEmpty(parameters.Caption) ? "ProjectMate" : parameters.Caption;

		public bool HasOption => !string.IsNullOrEmpty(parameters.OptionText);

		public string OptionText => parameters.OptionText;

		/// <summary>
		/// Stored through the DevExpress GetProperty and SetProperty helpers, so setting it raises
		/// a change notification.
		/// </summary>
		public string Url
		{
			get { return GetProperty(() => Url); }
			set { SetProperty(() => Url, value); }
		}

		public bool HasUrl => !string.IsNullOrEmpty(Url);

		/// <summary>
		/// Evaluated on every read, so it reflects the error current when the binding reads it, not
		/// when the view model was built.
		/// </summary>
		public bool HasError => Common.LastError != null;
        
		public string ErrorDetails => !HasError ? null : Common.ErrorDetailsFormation(false);

		/// <summary>
		/// Writes through to parameters.Checked, so the caller can read the checkbox state from its
		/// own parameters object after the dialog closes.
		/// </summary>
		public bool OptionChecked
		{
			get { return parameters.Checked; }
			set { parameters.Checked = value; }
		}
		
		
		public bool ErrorDetailsOpened
		{
			get { return GetProperty(() => ErrorDetailsOpened); }
			private set { SetProperty(() => ErrorDetailsOpened, value); }
		}

		public double ErrorDetailsTextBoxWidth
		{
			get { return GetProperty(() => ErrorDetailsTextBoxWidth); }
			set { SetProperty(() => ErrorDetailsTextBoxWidth, value); }
		}

		
        
		/// <summary>
		/// Maps the Windows Forms icon to a system icon image; None and any other value give null.
		/// Error and Stop share Hand's value and Warning shares Exclamation's, so they fall into
		/// the same cases.
		/// </summary>
		public ImageSource Icon
		{
			get
			{
				ImageSource result;
				switch (parameters.Icon)
				{
					case MessageBoxIcon.Hand:
						result = SystemIcons.Error.ToImageSource();
						break;
					case MessageBoxIcon.Exclamation:
						result = SystemIcons.Warning.ToImageSource();
						break;
					case MessageBoxIcon.Asterisk:
						result = SystemIcons.Information.ToImageSource();
						break;
					case MessageBoxIcon.Question:
						result = SystemIcons.Question.ToImageSource();
						break;
					default:
						result = null;
						break;
				}

				return result;
			}
		}
		
		
		public void OpenDetailsUrl()
		{
			// Opens Url with the shell's default handler.
			Process.Start(Url);
		}
		

		/// <summary>
		/// The subject carries the company name only when Security.User is initialised, and the
		/// time uses the short "g" format. Outlook is tried first, with line breaks turned into
		/// &lt;br/&gt; tags; any exception there falls back to a mailto message with the plain
		/// body.
		/// </summary>
		public void SendErrorReportViaEmail()
		{
			var subject = Security.User.Initialized
				? string.Format(Properties.Resources.ErrorEmailSubjectWithCompany,
					Security.User.Current.Employee.CompanyName, DateTime.Now.ToString("g"))
				: string.Format(Properties.Resources.ErrorEmailSubjectWithoutCompany, DateTime.Now.ToString("g"));

			var body = Common.ErrorDetailsFormation(true);
			try
			{
				Office.Interop.Outlook.SendEmail(Common.SupportEmail, subject, body.Replace(Environment.NewLine, "<br/>"));
			}
			catch (Exception)
			{
				MailtoProtocol.SendEmail(Common.SupportEmail, subject, body);
			}
		}

		public void ToggleErrorDetailsVisibility()
		{
			// The view reads ErrorDetailsOpened right after this call to rotate the toggle glyph.
			ErrorDetailsOpened = !ErrorDetailsOpened;
		}
	}
}
