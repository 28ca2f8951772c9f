/*
 * Builds a mailto: URI with an escaped subject and body and passes it to Process.Start to open.
 */
using System.Diagnostics;
using System.Text;

namespace Garrotro.Adf
{
    public static class MailtoProtocol
    {
        private static string UrlEncode(string raw)
        {
            // CRLF is collapsed to LF, then every reserved character is percent-escaped.
            return System.Uri.EscapeDataString(raw.Replace("\r\n", "\n"));
        }

        public static void SendEmail(string email, string subject, string body)
        {
            var encodedSubject = UrlEncode(subject);
            var encodedBody = UrlEncode(body);

            // The address goes in unencoded, and only the subject and body are escaped, so an '&'
            // or '?' inside them cannot split the query.
            var emailUri = new StringBuilder()
                .Append(string.Format("mailto:{0}", email))
                .Append(string.Format("?subject={0}", encodedSubject))
                .Append(string.Format("&body={0}", encodedBody))
                .ToString();

            Process.Start(emailUri);
        }
    }
}
