/*
 * Pairs a payment's name with the exception raised while importing it, and is used as the row data
 * in the import result grid. ExceptionText gets the message from the registered
 * IMessageBoxService. It drops blank lines, trims the rest and joins them with spaces, so a
 * multi-line message fits one cell.
 */
using System;
using Garrotro.Adf.Services;

namespace Garrotro.ProjectMate.Data.Import
{
    public class PaymentErrorInfo
    {
        private string _paymentName;
        private Exception _exception;

        public PaymentErrorInfo(string paymentName, Exception exception)
        {
            _paymentName = paymentName;
            _exception = exception;
        }

        public string FileAs
        {
            get { return _paymentName; }
        }

        public Exception Exception
        {
            get { return _exception; }
        }

        public string ExceptionText
        {
            get
            {
                var service = ServiceManager.GetService<IMessageBoxService>();
                var message = service.GetExceptionMessage(_exception);

                var strings = message.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

                for (var i = 0; i < strings.Length; i++)
                    strings[i] = strings[i].Trim();

                return string.Join(" ", strings);
            }
        }
    }
}
