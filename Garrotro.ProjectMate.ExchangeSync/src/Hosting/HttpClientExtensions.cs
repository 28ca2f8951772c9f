/*
 * Sets a Bearer Authorization header on the client's default headers. It replaces any earlier
 * value, so every later request from that client carries the token.
 */
using System.Net.Http;
using System.Net.Http.Headers;

namespace Garrotro.ProjectMate.ExchangeSync.Hosting
{
    public static class HttpClientExtensions
    {
        public static void SetAccessToken(this HttpClient client, string token)
        {
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
        }
    }
}
