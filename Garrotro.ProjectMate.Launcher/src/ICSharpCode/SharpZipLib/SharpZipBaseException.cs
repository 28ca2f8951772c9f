using System;

namespace ICSharpCode.SharpZipLib
{
	/// <summary>
	/// SharpZipBaseException is the base exception class for SharpZipLib. 
	/// All library exceptions are derived from this.
	/// </summary>
	/// <remarks>
	/// NOTE: Not all exceptions thrown will be derived from this class.  
	/// A variety of other exceptions are possible for example <see cref="ArgumentNullException"></see> 
	/// </remarks>
	// Note for developers : any exceptions defined for this library
	// should be derived from this base class.
	//
	public class SharpZipBaseException : ApplicationException
	{
		/// <summary>
		/// Initializes a new instance of the SharpZipBaseException class.
		/// </summary>
		public SharpZipBaseException() : base()
		{
            
		}

		/// <summary>
		/// Initialisees a new instance of the SharpZipBaseException class with a specified error message.
		/// </summary>
		/// <param name="msg">The error message that explains the reason for the exception.</param>
		public SharpZipBaseException(string msg) : base(msg)
		{
		}

		/// <summary>
		/// Initializes a new instance of the SharpZipBaseException class with a specified 
		/// error message and a reference to the inner exception that is the cause of this exception.
		/// </summary>
		/// <param name="message">The error message that explains the reason for the exception.</param>
		/// <param name="innerException">The inner exception</param>
		public SharpZipBaseException(string message, Exception innerException)
			: base (message, innerException)
		{
		}
	}
}
