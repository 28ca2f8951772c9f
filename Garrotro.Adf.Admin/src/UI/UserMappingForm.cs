using System;
using System.Collections.Generic;
using System.Drawing;
using System.Security.Principal;
using System.Windows.Forms;

using Garrotro.Adf.Data;
using Garrotro.Adf.Data.Admin.SqlServer;
using Garrotro.Adf.UI;

namespace Garrotro.Adf.Admin.UI
{
    /// <summary>
    /// Shows what the SQL login of a user maps to on the server: its user in the program's
    /// database and that user's database roles.
    /// </summary>
    public class UserMappingForm : DialogBase
    {
        private ListView listMapping;

        public UserMappingForm(object userId)
        {
            listMapping = new ListView();
            SuspendLayout();
            listMapping.Name = "listMapping";
            listMapping.View = View.Details;
            listMapping.FullRowSelect = true;
            listMapping.Location = new Point(12, 12);
            listMapping.Size = new Size(376, 140);
            listMapping.Columns.Add("Database", 120);
            listMapping.Columns.Add("User", 120);
            listMapping.Columns.Add("Roles", 130);
            ClientSize = new Size(400, 200);
            Controls.Add(listMapping);
            Text = "User mapping";
            ResumeLayout(false);

            object login = App.DataManager.ExecuteDataSet("adfUserGet", userId).Tables[0].Rows[0]["SQLLogin"];
            if (login != DBNull.Value)
            {
                FillMapping((string)login);
            }
        }

        private void FillMapping(string loginName)
        {
            IIdentity identity = App.Session.GetIdentity(GetType().Assembly.Evidence);
            SqlServer server = identity is WindowsIdentity ?
                Garrotro.Adf.Data.Admin.SqlServer.Application.RegisterServer(App.Session.Server) :
                Garrotro.Adf.Data.Admin.SqlServer.Application.RegisterServer(App.Session.Server, ((SqlIdentity)identity).Name,
                    ((SqlIdentity)identity).Password);
            try
            {
                Login login = server.Logins[loginName];
                Database database = server.Databases[server.DB_Name];
                Garrotro.Adf.Data.Admin.SqlServer.User user = login == null ? null : database.Users[login];
                if (user != null)
                {
                    List<string> roles = new List<string>();
                    foreach (Garrotro.Adf.Data.Admin.SqlServer.Role role in user.Roles)
                    {
                        roles.Add(role.Name);
                    }
                    listMapping.Items.Add(new ListViewItem(new string[] { database.Name, user.Name, string.Join(", ", roles.ToArray()) }));
                }
            }
            finally
            {
                server.Unregister();
            }
        }
    }
}
