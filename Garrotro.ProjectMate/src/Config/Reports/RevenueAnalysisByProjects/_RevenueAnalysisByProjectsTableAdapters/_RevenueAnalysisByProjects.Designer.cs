namespace Garrotro.ProjectMate.Config.Reports.RevenueAnalysisByProjects._RevenueAnalysisByProjectsTableAdapters {
    public class _RevenueAnalysisByProjects {
            public _RevenueAnalysisByProjects() {
            }            
        }
}
