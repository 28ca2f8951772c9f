/*
 * Fetches the sync jobs for this data center from a remote authorization service. GetSyncJobs
 * calls Authorize on first use. Authorize posts a password-grant form whose key is the
 * RSA-encrypted full type name, then stores the returned token in accessToken. Later calls reuse
 * that token as a Bearer header. A reply body that is not valid JSON is rethrown with the raw text
 * as the exception message.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Garrotro.ProjectMate.ExchangeSync.Configuration;
using Garrotro.ProjectMate.ExchangeSync.Hosting.Dto;
using Newtonsoft.Json;

// ReSharper disable InconsistentNaming

namespace Garrotro.ProjectMate.ExchangeSync.Hosting
{
    public class AuthorizationService
    {
        private const string CurrentClassName = "AuthorizationService";
        /// <summary>
        /// Stays null until Authorize succeeds. GetSyncJobs tests it to decide whether to authorize
        /// first; once set, it is kept for the life of the instance.
        /// </summary>
        private string accessToken;

        private readonly IHostingConfig config;
        private readonly AuthorizationServiceUri authorizationServiceUri;
        private readonly IRsaEncryptionService rsaEncryptionService;
        private readonly IExchangeSyncLogger logger;

        private const string ClientType = "ExchangeSyncService";

        public AuthorizationService(
            IHostingConfig config, 
            AuthorizationServiceUri authorizationServiceUri, 
            IRsaEncryptionService rsaEncryptionService,
            IExchangeSyncLogger logger)
        {
            this.config = config;
            this.authorizationServiceUri = authorizationServiceUri;
            this.rsaEncryptionService = rsaEncryptionService;
            this.logger = logger;
        }

        /// <summary>
        /// Requests a token and stores it in accessToken. Unlike GetSyncJobs, it does not check the
        /// HTTP status and parses whatever body comes back.
        /// </summary>
        private async Task Authorize()
        {
            using (var client = new HttpClient())
            {
                // GetType() is the runtime type, so a subclass would send its own encrypted full
                // name rather than this class's name.
                var clientKey = rsaEncryptionService.Encrypt(GetType().FullName);

                var content = new FormUrlEncodedContent(
                    new Dictionary<string, string>
                    {
                        {"grant_type", "password"},
                        {"client_type", ClientType},
                        {"key", clientKey}
                    });

                var result = await client.PostAsync(authorizationServiceUri.Authorization, content).Result.Content
                    .ReadAsStringAsync();

                OAuthAccessToken token;
                try
                {
                    token = JsonConvert.DeserializeObject<OAuthAccessToken>(result);
                }
                catch (JsonReaderException ex)
                {
                    // The raw response body becomes the message, so a non-JSON reply is visible in
                    // the logged exception.
                    throw new Exception(result, ex);
                }

                // A reply that parses but has no access_token counts as refusal. error_description
                // is passed through as the message and may itself be null.
                if (token.access_token == null)
                {
                    throw new UnauthorizedAccessException(token.error_description);
                }

                logger.SysInfo(CurrentClassName, "Authorize", "Авторизация прошла успешно, получен токен.");

                accessToken = token.access_token;
            }
        }

        /// <summary>
        /// Returns the jobs the service sends for config.DataCenterUrl. It returns null if the body
        /// is the JSON literal null, which the null-conditional Count in the log line tolerates.
        /// </summary>
        public async Task<List<ExchangeSyncJobDto>> GetSyncJobs()
        {
            if (accessToken == null)
            {
                await Authorize();
            }

            using (var client = new HttpClient())
            {
                // Each call builds a new HttpClient, so the Bearer header has to be set again
                // here.
                client.SetAccessToken(accessToken);

                var request = new GetSyncJobsRequest
                {
                    DataCenterUrl = config.DataCenterUrl
                };

                var content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");

                logger.SysInfo(CurrentClassName, "Authorize", "Получение заданий синхронизации от службы авторизации...");

                var response = await client.PostAsync(authorizationServiceUri.SyncJobs, content).ConfigureAwait(false);
                // A non-success status throws HttpRequestException before the body is read.
                response.EnsureSuccessStatusCode();
                
                var result = response.Content.ReadAsStringAsync().Result;

                List<ExchangeSyncJobDto> jobs;
                try
                {
                    jobs = JsonConvert.DeserializeObject<List<ExchangeSyncJobDto>>(result);
                }
                catch (JsonReaderException ex)
                {
                    throw new Exception(result, ex);
                }

                logger.SysInfo(CurrentClassName, "Authorize", $"Получено {jobs?.Count} заданий синхронизации\n\n\n");

                return jobs;
            }
        }
    }

}
