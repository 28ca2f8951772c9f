/*
 * JSON body that GetSyncJobs posts, carrying the data center URL from the hosting config.
 */
namespace Garrotro.ProjectMate.ExchangeSync.Hosting.Dto
{
    public class GetSyncJobsRequest
    {
        public string DataCenterUrl { get; set; }
    }
}
