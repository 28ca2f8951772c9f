using System;
using System.Net;

namespace Garrotro.Adf.Data
{
	/// <summary>
	/// The web-service client that runs commands in the context of a database user: the user's
	/// name travels in the DatabaseUserName HTTP header of each request.
	/// </summary>
	public class SqlDataServiceProxyV3 : SqlDataServiceProxyV2
	{
		private readonly string databaseUserName;

		public SqlDataServiceProxyV3(AdfConnection connection, string databaseUserName) : base(connection)
		{
			this.databaseUserName = databaseUserName;
		}

		protected override WebRequest GetWebRequest(Uri uri)
		{
			WebRequest request = base.GetWebRequest(uri);
			if (!string.IsNullOrEmpty(databaseUserName))
				request.Headers["DatabaseUserName"] = databaseUserName;
			return request;
		}
	}
}
