/*
 * Turns exceptions into error text for the user and shows messages and yes/no questions through
 * the UIService singleton. GetExceptionMessage looks down an exception's inner chain for a
 * SqlException. If one is found, it maps the error number or message text to a string read through
 * SR; otherwise it applies a few message-text checks and falls back to the exception's own
 * message. ShowError and ShowCustomError build that text, display it and log every exception in
 * the inner chain through App.LogError, keeping Adf.Common.LastError set only while they do so.
 */
using System;
using System.Data.SqlClient;
using System.Reflection;
using System.Windows.Forms;
using Garrotro.Adf.Properties;
using Garrotro.Adf.UI;
using Common = Garrotro.Adf.Common;

namespace Garrotro.Adf
{
    /// <summary>
    /// Сервис вывода на экран сообщения
    /// </summary>
    public class MessageBoxService : Garrotro.Adf.Services.IMessageBoxService
    {
        /// <summary>
        /// Shorthand for the shared UIService instance, used by the single-argument AskQuestion.
        /// </summary>
        private static UIService UIService => UIService.Instance;

        /// <summary>
        /// Получает сообщение об ошибке
        /// </summary>
        /// <param name="ex">Экземпляр исключения</param>
        /// <returns></returns>
        public string GetExceptionMessage(Exception ex)
        {
            string text = string.Empty;
            // Only one TargetInvocationException layer is removed; when no SqlException is found
            // further down, the message of this unwrapped exception is used, not the innermost
            // one.
            if (ex is TargetInvocationException)
                ex = ex.InnerException;
            SqlException innerException = null;
            Exception e = ex;
            // Stops at the first SqlException from the top, so a database error nested under other
            // wrappers still gets SQL-specific text. Example: TargetInvocationException →
            // InvalidOperationException → SqlException with Number 547 and "DELETE" in its
            // message: the first layer is stripped, the loop passes the InvalidOperationException
            // and finds the SqlException, giving the "SqlError547d" string.
            while (e != null)
            {
                innerException = e as SqlException;
                if (innerException != null)
                    break;
                e = e.InnerException;
            }
            if (innerException != null)
            {
                text += GetSQLMessage(innerException);
            }
            else
            {
                text += GetCustomMessage(ex);
            }
            return text;
        }

        /// <summary>
        /// Выводим ошибку
        /// </summary>
        /// <param name="text">Текст ошибки</param>
        /// <param name="ex">Exception</param>
        public void ShowCustomError(string text, Exception ex)
        {
            // LastError holds the exception only while it is shown and logged, and is reset to
            // null at the end.
            Adf.Common.LastError = ex;
            string errorText;
            // A null or empty caption is replaced by the exception's message; a non-empty one is
            // shown alone, without the exception text, whereas ShowError always appends it.
            if (string.IsNullOrEmpty(text))
            {
                errorText = text + GetExceptionMessage(ex);
            }
            else
            {
                errorText = text;
            }
            Garrotro.Adf.UI.UIService.Instance.ShowError(errorText);
            Exception logException = ex;
            // Logs each exception of the chain separately, outermost first, down to the one with
            // no inner exception.
            while (logException != null)
            {
                App.LogError(logException);
                logException = logException.InnerException;
            }
            Adf.Common.LastError = null;
        }

        public void ShowError(string text, Exception ex)
        {
            Adf.Common.LastError = ex;
            string errorText = text + GetExceptionMessage(ex);
            Garrotro.Adf.UI.UIService.Instance.ShowError(errorText);
            Exception logException = ex;
            while (logException != null)
            {
                App.LogError(logException);
                logException = logException.InnerException;
            }
            Adf.Common.LastError = null;
        }
        /// <summary>
        /// The checks are substring tests run in order, so a message that mentions both
        /// CrystalDecisions and ReportViewer gets the Crystal Reports text.
        /// </summary>
        private string GetCustomMessage(Exception ex)
        {
            //Check Crystal reports unistalled
            if (ex.Message.Contains("CrystalDecisions"))
            {
                return Resources.EX_CrystalReportNotInstalled;
            }

            if (ex.Message.Contains("ReportViewer"))
            {
                return Resources.EX_ReportViewerNotInstalled;
            }

            return ex.Message;
        }

        private string GetSQLMessage(SqlException ex)
        {
            // Maps error numbers to resource keys read through SR.GetString, and several numbers
            // share one key; for example, 15118 and 18466 both give "SqlError15118". Numbers not
            // listed fall through to the message-text checks after the switch.
            switch (ex.Number)
            {
                case -1:
                    return SR.GetString("SqlErrorGeneral");
                case 2:
                    return SR.GetString("SqlError40");
                case 11:
                    return SR.GetString("SqlError11");
                case 17:
                    return SR.GetString("SqlError17");
                case 229:
                    return SR.GetString("SqlError229");    //Permission Denied
                case 515:
                    return SR.GetString("SqlError515");
                case 1105:
                    return SR.GetString("SqlError1105");
                case 2627:
                    return SR.GetString("SqlError2627");
                // The statement named in the message picks the variant: DELETE is tested before
                // INSERT or UPDATE, and the plain key is used when neither appears.
                case 547:
                    //The statement has been terminated
                    if (ex.Message.Contains("DELETE"))
                        return SR.GetString("SqlError547d");
                    if (ex.Message.Contains("INSERT") || ex.Message.Contains("UPDATE"))
                        return SR.GetString("SqlError547iu");

                    return SR.GetString("SqlError547");
                case 3201: //Cannot open backup device aspnetdb.log. Operating system error 5(Access is denied.).
                    return SR.GetString("SqlError3201");
                case 4060:
                    return SR.GetString("SqlError4060");
                case 15211:
                    return SR.GetString("SqlError15211");
                case 18456:
                    return SR.GetString("SqlError18456");
                case 15118:
                case 18466:
                    return SR.GetString("SqlError15118");
                case 18487:
                case 18488:
                    return SR.GetString("SqlError18488");   //пароль истек
                case 18462:
                case 15114:     //open log file failed
                    return SR.GetString("SqlError15114"); //not allowded to change database information for master
                case 15115:
                case 18463:
                    return SR.GetString("SqlError15115");
                case 18464:
                    return SR.GetString("SqlError18464");   //account locked out
                case 18465:
                    return SR.GetString("SqlError18465");   //login failed password expired
                case 18470:
                case 15113:
                    return SR.GetString("SqlError15113"); //login disabled
                case 50000:
                    // Only the first error is inspected. Text starting with "#" is treated as a
                    // resource name and resolved through App.GetResourceString, a check-constraint
                    // message reuses the DELETE-variant key, and any other text is shown as the
                    // server sent it.
                    if (ex.Errors[0].Message.StartsWith("#", StringComparison.InvariantCulture))
                    {
                        return App.GetResourceString(ex.Errors[0].Message);
                    }
                    else if (ex.Message.Contains("A check constraint violation occurred"))
                    {
                        return SR.GetString("SqlError547d");
                    }
                    else
                    {
                        return ex.Errors[0].Message;
                    }
            }

            // A provider failure is recognized only when both the provider name and the code
            // fragment appear in the message.
            if (ex.Message.Contains("TCP Provider") && ex.Message.Contains(": 0 - "))
                return SR.GetString("SqlErrorGeneral");

            if (ex.Message.Contains("Named Pipes Provider") && ex.Message.Contains(": 40 - "))
                return SR.GetString("SqlError40");

            // Mono's SqlException.Message repeats the server's text (its own message, then each error's again), so the
            // error's text is shown.
            return ex.Errors[0].Message;
        }

        /// <summary>
        /// This form goes through UIService.Question, while the other overloads show UI.MessageBox
        /// directly; every form returns true only for DialogResult.Yes.
        /// </summary>
        public bool AskQuestion(string questionText)
        {
            return UIService.Question(questionText) == DialogResult.Yes;
        }

        public bool AskQuestion(string questionText, string caption)
        {
            // The first button of a YesNo box, Yes, gets the default focus.
            return AskQuestion(questionText, caption, MessageBoxDefaultButton.Button1);
        }

        public bool AskQuestion(string questionText, string caption, MessageBoxDefaultButton defaultButton)
        {
            return UI.MessageBox.Show(questionText, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, defaultButton) == DialogResult.Yes;
        }

        /// <summary>
        /// Выводит сообщение с заданным текстом
        /// </summary>
        /// <param name="text">Текст сообщения</param>
        public void ShowMessage(string text)
        {
            Garrotro.Adf.UI.UIService.Instance.ShowMessage(text);
        }
    }

}
