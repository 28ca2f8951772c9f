// Stand-in for the Exceptionless client (Exceptionless assembly), written from the project's callers.
using System;

namespace Exceptionless
{
	public static class ExceptionlessExtensions
	{
		public static EventBuilder ToExceptionless(this Exception exception)
		{
			return new EventBuilder(exception);
		}
	}
}
