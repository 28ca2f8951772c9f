using System;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using System.Data;

using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.Workflow;
using Garrotro.Adf.UI;

namespace Garrotro.Adf
{
	/// <summary>
	/// Provides convenient access to documents.
	/// </summary>
	public class DocumentManager
	{
		/// <summary>
		/// Stays null when the constructor gets no node, so every lookup below then throws
		/// NullReferenceException.
		/// </summary>
		private DocumentCollection documents;

		internal DocumentManager(XmlNode node)
		{
			if (node != null)
				this.documents = new DocumentCollection(node.SelectNodes("documents/document"));
		}


		/// <summary>
		/// Gets all known documents.
		/// </summary>
		public DocumentCollection Documents
		{
			get { return documents; }
		}

		/// <summary>
		/// Gets data table/view name by document guid.
		/// </summary>
		/// <param name="guid">the document guid.</param>
		/// <returns>the table/view name associated with the document.</returns>
		internal string GetClassTable(Guid guid)
		{
			return Documents[guid].TableName;
		}

		/// <summary>
		/// Returns guid of a document by its name.
		/// </summary>
		/// <param name="className">name of a document.</param>
		/// <returns></returns>
		public Guid GetClassGuid(string className)
		{
			return this.Documents[className].Guid;
		}

		/// <summary>
		/// Returns code of a document by its name.
		/// </summary>
		/// <param name="className">name of a document.</param>
		/// <returns></returns>
		public short GetClass(string className)
		{
			return this.Documents[className].Class;
		}

		/// <summary>
		/// Returns guid of a document by its code.
		/// </summary>
		/// <param name="class">code of a document.</param>
		/// <returns></returns>
		public Guid GetClassGuid(short @class)
		{
			return this.Documents[@class].Guid;
		}

		/// <summary>
		/// Returns name of a document by it code.
		/// </summary>
		/// <param name="class">code of a document.</param>
		/// <returns></returns>
		public string GetClassName(short @class)
		{
			return this.Documents[@class].ClassName;
		}

        /// <summary>
        /// Returns name of a document by it guid.
        /// </summary>
        /// <param name="guid">guid of a document.</param>
        /// <returns></returns>
        public string GetClassName(Guid guid)
        {
            return Documents[guid].ClassName;
        }

		/// <summary>
		/// Returns true if the document supports flags.
		/// </summary>
		/// <param name="dataItem">document record.</param>
		/// <returns></returns>
		public bool HasDocumentFlag(IDataItem dataItem)
		{
            Document d = Documents[dataItem.Guid];
			AdfCommand command = d.DataProvider.GetCommand(DataCommandRole.SetFlag);
            if (command == null)
                command = d.DataProvider.GetStandardCommand(DataCommandRole.SetFlag);

            return (command != null);
		}

		public void SetDocumentFlag(IDataItem dataItem, byte flag)
		{
			Document d = Documents[dataItem.Guid];

			AdfCommand command = d.DataProvider.GetCommand(DataCommandRole.SetFlag);
            if (command == null)
                command = d.DataProvider.GetStandardCommand(DataCommandRole.SetFlag);

            try
            {
                using (AdfConnection conn = App.Session.CreateConnection())
                {
                    conn.Open();
                    command.Connection = conn;
                    command.Parameters["@ID"].Value = dataItem["ID"];
                    command.Parameters["@Flag"].Value = flag;
                    command.ExecuteNonQuery();
                }
            }
            finally
            {
                command.Dispose();
            }
		}


		/// <summary>
		/// Sets document label color.
		/// </summary>
		/// <param name="dataItem"></param>
		/// <param name="color"></param>
		public void SetDocumentLabel(IDataItem dataItem, Color color)
		{
			using (AdfCommand cmd = App.DataManager.GetCommand("adfSetLabel"))
			{
				using (AdfConnection conn = App.Session.CreateConnection())
				{
					conn.Open();
					cmd.Connection = conn;
					
					Document document = this.Documents[dataItem.Guid];
					cmd.Parameters["@Class"].Value = document.Class;
					cmd.Parameters["@ID"].Value = dataItem["ID"];
					cmd.Parameters["@Color"].Value = (color == Color.Empty) ? System.DBNull.Value : (object)color.ToArgb();

					cmd.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// Saves a document.
		/// </summary>
		/// <param name="dataItem">data item representing a document.</param>
		/// <returns></returns>
		public bool Save(IDataItem dataItem)
		{
            try
            {
                bool isnew = dataItem.State == DataItemState.New;
                if (!dataItem.Save(false))
                    return false;

                App.OnDocumentOperationCompleted(null, dataItem, isnew ? Operation.Insert : Operation.Update);
                return true;
            }
            catch (Exception ex)
            {
                // Any failure of the save, including one thrown by the completion notification, is
                // routed to SaveForced, which rethrows what it cannot handle.
                return SaveForced(dataItem, ex);
            }
		}

        private bool SaveForced(IDataItem dataItem, Exception ex)
        {
            if (ex is System.Data.SqlClient.SqlException)
            {
                System.Data.SqlClient.SqlException sqlex = ex as System.Data.SqlClient.SqlException;
                // Error 50000 whose first message starts with the Forced marker means the database
                // asks for confirmation; the message text is also the resource key shown to the
                // user.
                if(sqlex.Number == 50000 && sqlex.Errors[0].Message.StartsWith(ProceduresMessages.Forced))
                {
                    if (App.Question(App.GetResourceString(sqlex.Errors[0].Message)) == DialogResult.Yes)
                    {

                        // The forced save result is checked, and a new document is reported as
                        // an Insert.
                        bool isnew = dataItem.State == DataItemState.New;
                        if (!dataItem.Save(true))
                            return false;
                        App.OnDocumentOperationCompleted(null, dataItem, isnew ? Operation.Insert : Operation.Update);
                        return true;
                    }
                    return false;
                }
            }
            // Rethrowing with "throw ex" resets the stack trace to this method.
            throw ex;
        }

		/// <summary>
		/// Deletes a document using its data item.
		/// </summary>
		/// <param name="dataItem">data item representing the document.</param>
        /// <param name="notify">Indicates that Operation.Delete is notified the document.</param>
		/// <returns>true if a document deleted; otherwise false.</returns>
        public bool Delete(IDataItem dataItem, bool notify)
		{
			Document d = documents[dataItem.Guid];
            AdfCommand command = d.DataProvider.GetCommand(DataCommandRole.Delete);
            
            if (command == null)
                throw new InvalidOperationException("Delete command of specified dataItem is not defined");

            try
            {
                // The completion notification runs inside the try, so an exception from a handler
                // is also treated as a delete failure.
                command.ExecuteNonQuery(dataItem);
                if (notify)
                    App.OnDocumentOperationCompleted(null, dataItem, Operation.Delete);
                return true;
            }
            catch (Exception ex)
            {
                return DeleteForced(command, dataItem, ex);
            }
		}

      /// <summary>
      /// Deletes a document using its data item.
      /// </summary>
      /// <param name="dataItem">data item representing the document.</param>
      /// <returns>true if a document deleted; otherwise false.</returns>
      public bool Delete(IDataItem dataItem)
	  {
	     return Delete(dataItem, true);
	  }


		/// <summary>
		/// Deletes a document forced.
		/// </summary>
		/// <param name="ex"></param>
        /// <returns>true if a document deleted; otherwise false.</returns>
		public bool DeleteForced(AdfCommand command, IDataItem dataItem, Exception ex)
		{
			if (ex is System.Data.SqlClient.SqlException)
			{
				System.Data.SqlClient.SqlException sqlex = (System.Data.SqlClient.SqlException)ex;

				if (sqlex.Number == 50000)
				{
                    try
                    {
                        // QForced is tested before Forced; if one marker is a prefix of the other,
                        // swapping the order would send three-way questions down the yes/no
                        // branch.
                        if (sqlex.Message.StartsWith(ProceduresMessages.QForced))
                        {
                            // Yes sends 1 and No sends 2 as @Forced, Cancel aborts without
                            // touching the database.
                            DialogResult result = App.Question(App.GetResourceString(sqlex.Message), MessageBoxButtons.YesNoCancel);

                            if (result != DialogResult.Cancel)
                            {
                                ExecuteDeleteCommand(command, dataItem, (result == DialogResult.Yes) ? 1 : 2);
                                return true;
                            }

                            return false;

                        }
                        else if (sqlex.Message.StartsWith(ProceduresMessages.Forced))
                        {
                            if (App.Question(App.GetResourceString(sqlex.Message)) == DialogResult.Yes)
                            {
                                ExecuteDeleteCommand(command, dataItem, 1);
                                return true;
                            }
                            return false;
                        }
                    }
                    catch (Exception ex2)
                    {
                        // A forced retry may raise another confirmation error, so it recurses;
                        // each answer adds one more level and a new question.
                        return DeleteForced(command, dataItem, ex2);
                    }
				}
                else if(command.CommandText == "pjm5DocumentItemDelete" || command.CommandText == "pjm5DocumentCardDelete")
                {
                    int cardId = -1;

                    if (command.CommandText == "pjm5DocumentItemDelete")
                    {
                        // Получение ID карточки.

                        IDataItem documentItem = App.DocumentManager.Documents["Pjm5.DocumentItem"].GetByID(((object[])dataItem.ID)[1]);
                        cardId = (int)documentItem.DataSet.Tables["DocumentItem"].Rows[0]["DocumentCardID"];
                    }
                    else if (command.CommandText == "pjm5DocumentCardDelete")
                    {
                        IDataItem documentCard = App.DocumentManager.Documents["Pjm5.DocumentCard"].GetByID(((object[])dataItem.ID)[1]);
                        cardId = (int)documentCard.DataSet.Tables["DocumentCard"].Rows[0]["ID"];
                    }

                    // A non-positive card ID aborts rather than clearing links for an invalid
                    // card.
                    if (cardId <= 0)
                        throw new ArgumentOutOfRangeException("cardId", "cardId must be greater than 0");

                    // Удаление ссылок на карточки в заявках.
                    DataTable tasks = App.DataManager.ExecuteDataTable("pjm5TaskRequestBrowseByDocumentCard", cardId);
                    foreach(DataRow row in tasks.Rows)
                    {
                        IDataItem taskRequest = App.DocumentManager.Documents["Pjm5.TaskRequest"].GetByID((int)row["ID"]);
                        // Each task request is detached from the card and saved one by one,
                        // outside any shared transaction, before the delete is retried.
                        taskRequest.DataSet.Tables[0].Rows[0]["DocumentCardID"] = DBNull.Value;
                        taskRequest.Save(false);
                    }

                    // The delete is retried once; only a confirmation error goes back to
                    // DeleteForced, any other failure is rethrown.
                    try
                    {
                        command.ExecuteNonQuery(dataItem);
                    }
                    catch (Exception ex2)
                    {
                        if (ex2 is System.Data.SqlClient.SqlException && ((System.Data.SqlClient.SqlException)ex2).Number == 50000)
                            return DeleteForced(command, dataItem, ex2);
                        throw;
                    }
                    App.OnDocumentOperationCompleted(null, dataItem, Operation.Delete);
                    return true;
                }
			}

			throw ex;
		}

        private void ExecuteDeleteCommand(AdfCommand command, IDataItem dataItem, int forced)
        {
            System.Data.SqlClient.SqlParameter forcedParameter;
            // The parameter is added only once, so repeated forced retries on the same command
            // reuse it instead of duplicating it.
            if (!command.Parameters.Contains("@Forced"))
                forcedParameter = command.Parameters.Add("@Forced", System.Data.SqlDbType.Int, 4, null);
            else
                forcedParameter = command.Parameters["@Forced"];

            forcedParameter.Value = forced;
            command.ExecuteNonQuery();

            App.OnDocumentOperationCompleted(null, dataItem, Operation.Delete);
        }

        /// <summary>
        /// Получить объект перехода текущего состояния в новое.
        /// </summary>
        /// <param name="dataItem">Объект данных, представляющий документ.</param>
        /// <param name="commandName">Имя команды перехода.</param>
        /// <returns>Объект перехода.</returns>
        public static Transition GetTransition(IDataItem dataItem, string commandName)
        {
            if (dataItem == null)
                throw new ArgumentNullException("dataItem");
            if (commandName == null)
                throw new ArgumentNullException("commandName");

            int currentState = dataItem.State;
            Document d = App.DocumentManager.Documents[dataItem.Guid];

            Transition current = null;
            foreach (Transition item in d.Transitions)
            {
                // No break: when several transitions match, the last one in the collection wins;
                // null is returned when none matches.
                if (item.Command == commandName && item.FromState.Value == currentState)
                    current = item;
            }
            return current;
        }

		/// <summary>
		/// Changes a document's state.
		/// </summary>
		/// <param name="documentClass"></param>
		/// <param name="documentID"></param>
		/// <param name="newState"></param>
		public static void ChangeDocumentState(short documentClass, int documentID, int newState)
		{
			Document d = App.DocumentManager.Documents[documentClass];
			int id = documentID;
			using (AdfConnection connection = App.Session.CreateConnection())
			{
				connection.Open();
				using (AdfCommand command = d.DataProvider.GetCommand(DataCommandRole.SetState))
				{
					command.Parameters["@ID"].Value = id;
					command.Parameters["@ToState"].Value = newState;

					command.Connection = connection;

					try
					{
						command.ExecuteNonQuery();
					}
					catch (Exception ex)
					{
						// Errors other than a Forced confirmation are rethrown; a refused
						// confirmation returns silently with the state unchanged.
						ChangeDocumentStateForced(command, ex);
					}
				}
			}
		}

		/// <summary>
		/// Changes a document's state.
		/// </summary>
		/// <param name="dataItem"></param>
		/// <param name="newState"></param>
		public static void ChangeDocumentState(IDataItem dataItem, int newState)
		{
			if (dataItem == null)
				throw new ArgumentNullException("dataItem");

			Document d = App.DocumentManager.Documents[dataItem.Guid];
			DataSet ds = d.DataProvider.DocumentTemplate;
			// The record key comes from the template's single primary key column, otherwise from
			// the "ID" column; both must hold an int.
			int id = int.MinValue;

			DataColumn[] cols = ds.Tables[0].PrimaryKey;
			if (cols.Length == 1)
			{
				id = (int)dataItem[cols[0].ColumnName];
			}
			else
			{
				id = (int)dataItem["ID"];
			}

			using (AdfConnection connection = App.Session.CreateConnection())
			{
				connection.Open();
				using (AdfCommand command = d.DataProvider.GetCommand(DataCommandRole.SetState))
				{
					command.Parameters["@ID"].Value = id;
					command.Parameters["@ToState"].Value = newState;

					command.Connection = connection;

					try
					{
						command.ExecuteNonQuery();
					}
					catch (Exception ex)
					{
						ChangeDocumentStateForced(command, ex);
					}
				}
			}
		}

		private static void ChangeDocumentStateForced(AdfCommand command, Exception ex)
		{
			if (ex is System.Data.SqlClient.SqlException)
			{
				System.Data.SqlClient.SqlException sqlex = ex as System.Data.SqlClient.SqlException;


				if (sqlex.Number == 50000 && sqlex.Message.StartsWith(ProceduresMessages.Forced))
				{
					if (App.Question(App.GetResourceString(sqlex.Message)) == DialogResult.Yes)
					{
						System.Data.SqlClient.SqlParameter forcedParameter;
						if (!command.Parameters.Contains("@Forced"))
							forcedParameter = command.Parameters.Add("@Forced", System.Data.SqlDbType.Int, 4, null);
						else
							forcedParameter = command.Parameters["@Forced"];

						forcedParameter.Value = 1;

						command.ExecuteNonQuery();
					}

					// Returns whether or not the user agreed, so No is not reported to the caller.
					return;
				}
			}
			throw ex;
		}

		/// <summary>
		/// Determines whether given document can be edited.
		/// </summary>
		/// <param name="dataItem"></param>
		/// <returns>true if the document can be edited; otherwise false.</returns>
		public static bool CanEdit(IDataItem dataItem)
		{
			if (dataItem == null)
				throw new ArgumentNullException("dataItem");

			Document d = App.DocumentManager.Documents[dataItem.Guid];
			if (d == null)
				throw new ArgumentException("unknown document class");

			return (d.CanEdit(d.States[dataItem.State]));
		}

		/// <summary>
		/// Determines whether given document can be edited.
		/// </summary>
		/// <param name="class"></param>
		/// <param name="state"></param>
		/// <returns>true if the document can be edited; otherwise false.</returns>
		public static bool CanEdit(short @class, int state)
		{
			Document d = App.DocumentManager.Documents[@class];
			return d.CanEdit(d.States[state]);
		}

		/// <summary>
		/// Determines whether given document can be deleted.
		/// </summary>
		/// <param name="dataItem"></param>
		/// <returns>true if the document can be deleted; otherwise false.</returns>
		public static bool CanDelete(IDataItem dataItem)
		{
			if (dataItem == null)
				throw new ArgumentNullException("dataItem");

			Document d = App.DocumentManager.Documents[dataItem.Guid];
			if (d == null)
				throw new ArgumentException("unknown document class");

			return (d.CanDelete(d.States[dataItem.State]));
		}

		/// <summary>
		/// Fully opens document in database.
		/// </summary>
		/// <param name="dataItem"></param>
		public static IDataItem OpenDataItem(IDataItem dataItem)
		{
			if (dataItem == null)
				throw new ArgumentNullException("dataItem");

			Document d = App.DocumentManager.Documents[dataItem.Guid];
			return d.OpenDataItem(dataItem);
		}

		/// <summary>
		/// Creates a new document.
		/// </summary>
		/// <param name="guid"></param>
		/// <returns></returns>
		public static IDataItem CreateDocument(Guid guid)
		{
			Document doc = App.DocumentManager.Documents[guid];
			IDataItem item = doc.CreateDataItem(null);
			App.WindowManager.Open(item, doc.WindowClass, (IContext)null, (Garrotro.Adf.CommandBars.CreateCommandsDefaults)null);
			return item;
		}

		/// <summary>
		/// Creates a new document.
		/// </summary>
		/// <param name="className"></param>
		/// <returns></returns>
		public static IDataItem CreateDocument(string className)
		{
			return CreateDocument(App.DocumentManager.GetClassGuid(className));
		}

		/// <summary>
		/// Returns document state name.
		/// </summary>
		/// <param name="classCode"></param>
		/// <param name="state"></param>
		/// <returns></returns>
		public static string GetStateName(short classCode, int state)
		{
			return App.DocumentManager.Documents[classCode].States[state].Name;
		}

		/// <summary>
		/// Returns document state image.
		/// </summary>
		/// <param name="class"></param>
		/// <param name="state"></param>
		/// <returns></returns>
		internal static Image GetStateImage(short @class, int state)
		{
			return App.DocumentManager.Documents[@class].States[state].Image;
		}

		/// <summary>
		/// Gets whether to show comments for a document.
		/// </summary>
		/// <param name="dataItem"></param>
		/// <returns></returns>
		public static bool GetShowNotes(IDataItem dataItem)
		{
			// The setting is stored per document type (guid), not per record; a missing or
			// non-bool value reads as false.
			string tag = dataItem.Guid.ToString() + "_ShowNotes";
			object obj = App.Settings[tag];
			return (obj is bool) && ((bool)obj);
		}

		/// <summary>
		/// Sets whether to show comments for a document.
		/// </summary>
		/// <param name="dataItem"></param>
		/// <param name="value"></param>
		public static void SetShowNotes(IDataItem dataItem, bool value)
		{
			string tag = dataItem.Guid.ToString() + "_ShowNotes";
			App.Settings[tag] = value;
		}

        /// <summary>
        /// Определить, может ли пользователь просмотреть документ.
        /// Наличие у пользователя прав не равносильно тому, что он может видеть документ в случае, если сам документ может
        /// быть конфиденциальным и только токлько определенные пользователи могут его просмотреть.
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        public static bool CanView(DocumentRecord document)
        {
            using (AdfCommand command = new AdfCommand("SELECT dbo.fnPjm5CanViewDocument(@DocumentClass, @DocumentID);", null))
            {
                command.CommandType = CommandType.Text;
                command.Parameters.AddWithValue("@DocumentClass", document.Class);
                command.Parameters.AddWithValue("@DocumentID", document.ID);

                using (AdfConnection connection = App.Session.CreateConnection())
                {
                    command.Connection = connection;
                    connection.Open();

                    object result = command.ExecuteScalar();
                    // A NULL or non-bool result from the database function counts as no view
                    // right.
                    if (result is bool)
                    {
                        return (bool)result;
                    }
                }
            }
            return false;
        }
	}
}
