using System.Diagnostics;
using System.Text;

namespace Garrotro.Adf
{
    public static class MailtoProtocol
    {
        private static string UrlEncode(string raw)
        {
            // Only spaces and CRLF are escaped; a lone LF or characters like & or ? pass through
            // unchanged.
            return raw.Replace(" ", "%20").Replace("\r\n", "%0A");
        }

        public static void SendEmail(string email, string subject, string body)
        {
            var encodedSubject = UrlEncode(subject);
            var encodedBody = UrlEncode(body);

            var emailUri = new StringBuilder()
                .Append(string.Format("mailto:{0}", email))
                .Append(string.Format("?subject={0}", encodedSubject))
                .Append(string.Format("&body={0}", encodedBody))
                .ToString();

            // Opens whatever mail client is registered for mailto; nothing is sent without the
            // user.
            Process.Start(emailUri);
        }
    }
}
