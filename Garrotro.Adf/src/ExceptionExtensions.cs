using System;
using System.Data.SqlClient;

namespace Garrotro.Adf
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Returns true if the exception ex is a critical exception which must be propagated to the higher levels of the execution stack.
        /// </summary>
        /// <param name="ex">the exception to evaluate</param>
        public static bool IsCritical(this Exception ex)
        {
            return Common.IsCriticalException(ex);
        }

        /// <summary>
        /// Returns true if the given exception is a business logic exception.
        /// </summary>
        public static bool IsBusinessException(this Exception ex)
        {
            var sqlEx = ex as SqlException;
            if (sqlEx == null) return false;

            // Only the first error in the collection is checked for the leading '#'; a match is
            // case-sensitive and culture-independent.
            var result = sqlEx.Errors[0].Message.StartsWith("#", StringComparison.InvariantCulture) // generické business chyby ve složkách souborech *.sql
                || (sqlEx.Message.Contains("DELETE"));           // Cascade Trigger Kontroly
            return result;
        }
    }
}
