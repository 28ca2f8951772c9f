using System;
using System.Diagnostics.CodeAnalysis;

namespace Garrotro.ProjectMate.MspIntegration
{
	/// <summary>
	/// Enum ErrorType
	/// </summary>
	public enum ErrorType
	{
		Project,
		Version,
		None
	}

	/// <summary>
	/// Class NotifyErrorArgs
	/// </summary>
	public class NotifyErrorArgs: EventArgs
	{

		/// <summary>
		/// The _is error
		/// </summary>
        private bool _isError;
		/// <summary>
		/// The _error type
		/// </summary>
        private ErrorType _errorType;
		/// <summary>
		/// Initializes a new instance of the <see cref="NotifyErrorArgs"/> class.
		/// </summary>
		/// <param name="errorType">Type of the error.</param>
		/// <param name="isError">If set to <c>true</c> [is error].</param>
		public NotifyErrorArgs(ErrorType errorType, bool isError)
		{
			// IsError is kept apart from Error, so a notification can name the error kind yet
			// report that no error occurred.
			_isError = isError;
			_errorType = errorType;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NotifyErrorArgs"/> class.
		/// </summary>
		/// <param name="errorType">Type of the error.</param>
		public NotifyErrorArgs(ErrorType errorType)
		{
			// The one-argument form leaves IsError at its default, false.
			_errorType = errorType;
		}


		/// <summary>
		/// Gets the error.
		/// </summary>
		/// <value>The error.</value>
		public ErrorType Error
		{
			get
			{
				return _errorType;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is error.
		/// </summary>
		/// <value><c>true</c> if this instance is error; otherwise, <c>false</c>.</value>
		public bool IsError
		{
			get
			{
				return _isError;
			}
		}
	}
}
