using System;

namespace Garrotro.Adf
{
	/// <summary>
	/// An error the framework or a document reports to the user with its own message.
	/// </summary>
	[Serializable]
	public class AdfException : ApplicationException
	{
		public AdfException(string message) : base(message)
		{
		}

		public AdfException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
