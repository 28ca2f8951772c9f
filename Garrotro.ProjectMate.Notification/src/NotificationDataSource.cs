/*
 * Loads the current user's subscription rules, with the subscription types and documents they may
 * refer to, from the database into memory, and writes the rules back as one XML batch.
 * LoadEmployeeRules clears all three collections and then refills them; SaveEmployeeRules
 * serializes whatever Rules holds at that moment. The dataset's shape comes from the XSD scheme
 * registered under SubscriptionRuleGet in HelperService. Rules reference available notifications
 * and documents by key, so those two collections are filled first. Both stored procedures are
 * called with @UserID set to DBNull.
 */
using System;
using System.Xml;
using System.Data;
using System.IO;
using Garrotro.Adf;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.Notification
{
	public class NotificationDataSource
	{
		public NotificationDataSource()
		{ }


		/// <summary>
		/// Reset runs first so that repeated loads replace earlier rows instead of merging with
		/// them.
		/// </summary>
		public void LoadEmployeeRules()
		{
			Reset();
			LoadRules();			
		}

		public void SaveEmployeeRules()
		{	        
			SaveRules();
		}

		public RuleCollection Rules
		{
			get { return this.rules; }
		}

		public NotificationCollection EmployeeNotifications
		{
			get { return this.availableNotifications; }
		}

		public DocumentCollection EmployeeDocuments
		{
			get { return this.availableDocuments; }
		}


		private void Reset()
		{						
			this.rules.Clear();
			this.availableNotifications.Clear();
			this.availableDocuments.Clear();
		}

		private void InitEmployeeNotifications(DataTable table)
		{
			Notification notification;		
			foreach (DataRow row in table.Rows)
			{
                // Task and service-request subscription types are left out when the session has
                // those features turned off, which also keeps rules from linking to them later.
                // The cast to short requires the DocumentClass column to be typed Int16.
                if (App.DocumentManager.GetClassName((short)row["DocumentClass"]) == "Pjm5.Task")
                {
                    if (!App.Session.EnabledTasks.Value)
                        continue;
                }
                if (App.DocumentManager.GetClassName((short)row["DocumentClass"]) == "Pjm5.ServiceRequest")
                {
                    if (!App.Session.EnabledServiceRequest.Value)
                        continue;
                }

                NotificationKey key = new NotificationKey(row["ID"]);
                notification = new Notification(key, (string)row["FileAs"], (short)row["DocumentClass"]);

                availableNotifications.Add(notification);
			}
		}

		private void InitEmployeeDocuments(DataTable table)
		{
			Document document;		
			foreach (DataRow row in table.Rows)
			{
				DocumentKey key = new DocumentKey(row["Class"], row["ID"]);
				document = new Document(key, (string)row["FileAs"], (string)row["Number"]);

				availableDocuments.Add(document);
			}
		}

		private void GetRuleNotifications(DataSet ds, Rule rule)
		{
			DataView view = ds.Tables["RuleSubscriptions"].DefaultView;
			// Filters the table's shared default view to this rule, e.g. rule ID 7 gives
			// "[SubscriptionRuleID]=7"; each call replaces the previous filter on that view.
			view.RowFilter = string.Format("[SubscriptionRuleID]={0}", rule.ID);
			Notification notification;
			foreach (DataRowView row in view)
			{
				// Subscription types that were filtered out or never loaded come back null here
				// and are skipped.
				notification = availableNotifications[new NotificationKey(row["SubscriptionTypeID"])];
				if (notification != null)
				{
					rule.Notifications.Add(notification);
				}
			}			
		}

		private void GetRuleDocuments(DataSet ds, Rule rule)
		{		
			DataView view = ds.Tables["RuleDocuments"].DefaultView;
			view.RowFilter = string.Format("[SubscriptionRuleID]={0}", rule.ID);
			
			Document document;
			foreach (DataRowView row in view)
			{
				document = availableDocuments[new DocumentKey(row["DocumentClass"], row["DocumentID"])];
				if (document	 != null)
				{
					rule.Documents.Add(document);
				}
			}			
		}

		private void GetRuleNotificationWays(DataSet ds, Rule rule)
		{			
			DataView view = ds.Tables["RuleNotifications"].DefaultView;
			view.RowFilter = string.Format("[SubscriptionRuleID]={0}", rule.ID);
			
			NotificationWay      way;
			RuleNotificationWayState state;
			RecurrencePattern    pattern;			
			RuleNotificationWay  notificationWay;
			
			foreach (DataRowView row in view)
			{
				way   = (NotificationWay)Convert.ToInt32(row["NotificationWayID"]);
				state = RuleNotificationWayState.Immediate;
				pattern = null;
				// Only whether a recurrence pattern ID exists is read: a non-null value gives a
				// new RecurrencePattern and the Recurrence state, otherwise the way is Immediate
				// with no pattern.
				if (row["RecurrencePatternID"] != DBNull.Value)
				{
					pattern = new RecurrencePattern();
					state = RuleNotificationWayState.Recurrence;
				}

				notificationWay = new RuleNotificationWay(way, pattern);
				notificationWay.State = state;
				rule.NotificationWays.Add(notificationWay);
			}
		}	
		
		private void LoadRules()
		{
			Uri uri = Singleton<HelperService>.Instance.GetDataSchemeUri("SubscriptionRuleGet");
			// Without a configured scheme nothing is loaded, and the collections stay as Reset
			// left them.
			if (uri == null)
				return;

			DataSet ds = Resolver.GetDataSet(uri);
            using (AdfCommand command = App.DataManager.GetCommand("pjm5SubscriptionRuleGet"))
            {
                using (AdfConnection connection = App.Session.CreateConnection())
                {
                    connection.Open();
			
                    command.Connection = connection;
                    command.Parameters["@UserID"].Value = DBNull.Value;

                    using (AdfDataAdapter adapter = new AdfDataAdapter(command))
					{
						// The adapter names result sets Table, Table1, Table2 and so on; these
						// mappings bind them by position to the schema's tables, so the
						// procedure's result order must match the table order in the XSD.
						adapter.TableMappings.Add("Table", ds.Tables[0].TableName);

						for (int i = 1; i < ds.Tables.Count; i++)
						{
							adapter.TableMappings.Add(string.Format("Table{0}", i), ds.Tables[i].TableName);
						}

						adapter.Fill(ds);
					}
				}
			}

			// Documents and subscription types are built before the rules because
			// GetRuleNotifications and GetRuleDocuments look entries up in them.
			InitEmployeeDocuments(ds.Tables["Documents"]);
			InitEmployeeNotifications(ds.Tables["Subscriptions"]);
			        
			Rule rule;			
			foreach (DataRow row in ds.Tables["SubscriptionRules"].Rows)
			{
				rule = new Rule(Convert.ToInt32(row["ID"]), Convert.ToString(row["FileAs"]));
				rule.State = Convert.ToBoolean(row["State"]);

				GetRuleNotifications(ds, rule);
				GetRuleDocuments(ds, rule);
				GetRuleNotificationWays(ds, rule);
				
				rules.Add(rule);
			}			
		}

		private void SaveRules()
		{			
			StringWriter writer = new StringWriter();
			XmlTextWriter xmlWriter = new XmlTextWriter(writer);

			// WriteStartDocument(true) adds standalone="yes", and because the writer targets a
			// StringWriter, the declaration states UTF-16 encoding.
			xmlWriter.WriteStartDocument(true);
			xmlWriter.WriteStartElement("pjm5SubscriptionRuleUpdate");
			
			foreach (Rule rule in this.rules)
			{
				rule.XmlSerialize(xmlWriter);
			}

			xmlWriter.WriteEndElement();
			xmlWriter.WriteEndDocument();
			xmlWriter.Flush();
			xmlWriter.Close();			

			// The XML is complete only after the root element is closed and the writer flushed,
			// which is why the string is taken here.
			string xml = writer.ToString();			
			writer.Close();

            using (AdfCommand command = App.DataManager.GetCommand("pjm5SubscriptionRuleUpdate"))
            {
                using (AdfConnection connection = App.Session.CreateConnection())
                {
                    connection.Open();

                    command.Connection = connection;
                    command.Parameters["@UserID"].Value = DBNull.Value;
                    // The whole rule set goes to the server as one XML parameter, including rules
                    // whose State is false.
                    command.Parameters["@Xml"].Value = xml;
                    command.ExecuteNonQuery();
                }
            }
		}

		private RuleCollection rules = new RuleCollection();

		private NotificationCollection availableNotifications = new NotificationCollection();
		private DocumentCollection availableDocuments = new DocumentCollection();	
	}
}
