/*
 * Check-out action: reads a project from the database, serializes it into XML in the shared
 * buffer, feeds that XML to the file provider, then records the project file format version.
 */
using System.IO;
using System.Xml;
using Garrotro.Adf;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.MspIntegration.Data
{
  /// <summary>
  /// Предоставляет методы для Check-Out
  /// </summary>
  internal class MsCheckOut : MsAction
  {
    /// <summary>
    /// Запускает процесс Check-Out
    /// </summary>
    /// <param name="project"></param>
    public override void DoStart(MsProject project)
    {
      // Projects without a ProjectId are skipped. MsDoAction must run before ProviderDoAction
      // because it fills _buffer, which the provider then reads.
      if (project.ProjectId != null)
      {
        MsDoAction( project);
        ProviderDoAction( project);

        // Records the file format chosen by the provider version: "11.0" for Project 2003,
        // "12.0" otherwise.
        App.DataManager.ExecuteNonQuery("pjm6MsProjectFileVersionUpdate", project.Id,
          ProjectProvider.Version == DocumentVersion.Project2003 ? "11.0" : "12.0");
      }
    }

    public override void MsMakeData(MsProject project)
    {
      project.NotifyProgress(Properties.Resources.MsSyncGetProjectInfo);
      MsProjectData msProjectData = new MsProjectData(project);
      msProjectData.InitializeProjectById();
    
      // Disposing the writer flushes all XML into _buffer before ProviderMakeData reads it.
      using (var xmlw = XmlWriter.Create(_buffer))
      {
        project.CheckOutWriteData(xmlw);
      }
      
      project.NotifyProgress(string.Empty);
    }

    public override void ProviderMakeData(MsProject project)
    {
      using (TextReader tr = new StringReader(_buffer.ToString()))
      {
        using (XmlReader xmlReader = XmlReader.Create(tr))
        {
          _provider.SyncReadData(xmlReader);
        }
      }
    }
  }
}
