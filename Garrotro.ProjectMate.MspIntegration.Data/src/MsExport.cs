/*
 * Moves a project's data to the provider as XML. MsMakeData serializes the project into the shared
 * _buffer, and ProviderMakeData parses that buffer's text for _provider.SyncReadData, so the
 * buffer must be written before it is read.
 */
using System.IO;
using System.Xml;

namespace Garrotro.ProjectMate.MspIntegration.Data
{
    class MsExport : MsAction
    {
        public override void DoStart(MsProject project)
        {
            // Without a ProjectId the export is skipped, with no error raised.
            if (project.ProjectId != null)
            {
                MsDoAction(project);
                ProviderDoAction(project);
            }
        }

        public override void MsMakeData(MsProject project)
        {
            project.NotifyProgress(Properties.Resources.MsSyncGetProjectInfo);
            MsProjectData data = new MsProjectData(project);
            data.InitializeProjectById();

            // Disposing the writer flushes any pending XML into _buffer before ProviderMakeData
            // reads it.
            using (XmlWriter writer = XmlWriter.Create(_buffer))
            { 
                project.SyncWriteData(writer);
            }
            // Clears the progress text, but only when the write above finished without an
            // exception.
            project.NotifyProgress(string.Empty);
        }

        public override void ProviderMakeData(MsProject project)
        {
            using (TextReader tr = new StringReader(_buffer.ToString()))
            {
                using (XmlReader reader = XmlReader.Create(tr))
                {
                    _provider.SyncReadData(reader);
                }
            }
        }
    }
}
