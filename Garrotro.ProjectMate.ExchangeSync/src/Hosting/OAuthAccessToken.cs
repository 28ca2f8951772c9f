/*
 * Shape of the token reply. access_token stays null when the reply omits it, which Authorize
 * treats as a refusal.
 */
namespace Garrotro.ProjectMate.ExchangeSync.Hosting
{
    public class OAuthAccessToken
    {
        public string access_token { get; set; }
        public string error_description { get; set; }
    }
}
