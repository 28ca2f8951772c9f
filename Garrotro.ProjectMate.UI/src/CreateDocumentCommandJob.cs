using System;
using System.Xml;
using Garrotro.Adf;
using Garrotro.Adf.Common;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.UI;
using System.ComponentModel.Design;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Создание нового экземпляра документа. <see cref="Garrotro.Adf.Command.XmlCommands.CreateDocumentCommand"/>
	/// </summary>
	internal class CreateDocumentCommandJob : CommandJobBase
	{
		/// <summary>
		/// Идентификатор документ.
		/// </summary>
		[XmlObjectField("guid")]
		private Guid documentGuid;

		/// <summary>
		/// Класс окна документа.
		/// </summary>
		[XmlObjectField("window")]
		private string windowClass;

		/// <summary>
		/// Чтобы компилятор не ругался на неиспользуемые переменные
		/// </summary>
		private void MakeCompilerHappy()
		{
			documentGuid = documentGuid;
			windowClass = windowClass;
		}

		/// <summary>
		/// Fields are filled from the XML node by their XmlObjectField attributes, "guid" and
		/// "window".
		/// </summary>
		public CreateDocumentCommandJob(XmlNode root) 
			: base(root)
		{
		}

		internal CreateDocumentCommandJob(Command command)
			: base(command.Name, string.Empty)
		{
			// The command's CommandID must be a CommandID; its Guid names the document to create.
			documentGuid = ((CommandID)command.CommandID).Guid;
			// Null makes WindowClass fall back to the document's own window class.
			windowClass = null;
		}

		/// <summary>
		/// Документ для создания экземпляра. <see cref="DocumentGuid" />
		/// </summary>
		/// <value>Документ для создания экземпляра.</value>
		protected Document Document
		{
			// Looked up on every access, so the document must be registered with the
			// DocumentManager when the command runs.
			get { return App.DocumentManager.Documents[DocumentGuid]; }
		}

		/// <summary>
		/// Идентификатор докуммента.
		/// </summary>
		/// <value>Идентификатор документа.</value>
		protected Guid DocumentGuid
		{
			get { return this.documentGuid; }
		}

		/// <summary>
		/// Класс окна документа.
		/// </summary>
		/// <value>Имя класс окна документа.</value>
		protected string WindowClass
		{
			get {
                // Both null and an empty string mean no window class is given, so the document's
                // class is used.
                if (windowClass == null || windowClass.Length == 0)
                {
                    return Document.WindowClass;
                }
                else
                {
                    return windowClass;
                }
			}
		}

		/// <summary>
		/// Выполняет команду.
		/// </summary>
		/// <param name="context">Контекст выполнения.</param>
		/// <param name="e">Параметры выполнения.</param>
		protected override void Execute(
			IContext context,
			CommandEventArgs e)
		{
			// если устройство отключено переходим на Online
            if (App.Offline)
                if (!App.TrySetOnline()) return;

			bool fExecute = true;
			if (context != null && context.Owner != null)
			{
				var selectedItem = context.SelectedItem;
			}
			if (fExecute)
			{
                // Создаем новый документ данных, создаем окно нового документа и открываем его
				App.WindowManager.Open(Document.CreateDataItem(context), context);
			}
			// Marked handled even when going online fails and nothing is opened.
			e.Handled = true;
		}
	}
}
