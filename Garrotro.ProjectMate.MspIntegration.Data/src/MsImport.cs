/*
 * Import action: reads the project file through the provider into XML, then loads that XML into an
 * MsProject and writes it to the database. Each saved resource, task or assignment removes its id
 * from OldResourcesId, OldTasksId or OldAssignmentsId, so ids still left in those lists were not
 * in the file and are deleted. Only resources and assignments of type 0 are saved; other resources
 * are reported in the log.
 */
using Garrotro.ProjectMate.MspIntegration;
using System.Xml;
using System.IO;
using Garrotro.ProjectMate.MspIntegration.Data.Properties;

namespace Garrotro.ProjectMate.MspIntegration.Data
{
  /// <summary>
  /// Предоставляет методы для Import
  /// </summary>
  public class MsImport : MsAction
  {
    /// <summary>
    /// Запускает процесс Import
    /// </summary>
    /// <param name="project"></param>
    public override void DoStart(MsProject project)
    {
      // The provider must run first: it fills _buffer, which MsDoAction then reads.
      this.ProviderDoAction(project);
      this.MsDoAction(project);
    }

    public override void ProviderMakeData(MsProject project)
    {
      using ( XmlWriter w = XmlWriter.Create( _buffer ) )
      {
        _provider.WriteXml(w);
      }
    }

    public override void MsMakeData(MsProject project)
    {
      using (TextReader tr = new StringReader(_buffer.ToString()))
      {
        using (XmlReader xmlReader = XmlReader.Create(tr))
        {
          project.ReadXml(xmlReader);
          project.Save(_provider);
          foreach (MsResource resource in project.Resources)
          {
            // Если ресурс работник то сохраняем
            if (resource.Type == 0)
            {
              project.NotifyProgress(Resources.MsSyncResourceUpdate);
              resource.Save();
              project.OldResourcesId.Remove(resource.Id.Value);
              project.NotifyProgress(string.Empty);
            }
            else
              // иначе пишем в лог сообщение 
              MsSyncLogger.Instance.LogMessage(Resources.ResourceTypeWarning, resource.Name);
          }
          int? deletedResourceId;

          // Все ресурсы, которые не обработаны будут удалены
          foreach (int resourceId in project.OldResourcesId)
          {
            deletedResourceId = resourceId;
            project.NotifyProgress(Resources.MsSyncResourceDelete);
            MsResourceData.Delete(deletedResourceId.Value);

            project.NotifyProgress(string.Empty);

          }

          // Обработка задач
          foreach (MsTask task in project.Tasks)
          {
            project.NotifyProgress(Resources.MsSyncTaskUpdate);
            task.Save();
            project.OldTasksId.Remove(task.Id.Value); 

            project.NotifyProgress(string.Empty);

            // Обработка назначений
            foreach (MsAssignment assignment in task.Assignments)
            {
              // Assignments of other resource types are neither saved nor removed from
              // OldAssignmentsId, so an existing one of them is deleted below.
              if (assignment.ResourceType == 0)
              {
                project.NotifyProgress(Resources.MsSyncAssignmentUpdate);
                assignment.Save();

               
                // A null Id leaves nothing to remove from the list.
                if (assignment.Id != null)
                  task.OldAssignmentsId.Remove(assignment.Id.Value);

                project.NotifyProgress(string.Empty);
              }
            }

            // Все назначения из проекта ms в адаптере, которые не обработаны будут удалены
            foreach (int assignmentId in task.OldAssignmentsId)
            {
              project.NotifyProgress(Resources.MsSyncAssignmentDelete);

              MsAssignmentData.Delete(assignmentId);

              project.NotifyProgress(string.Empty);
            }
          }

          //Все задачи, которые не обработаны будут удалены
          foreach (int taskId in project.OldTasksId)
          {
            project.NotifyProgress(Resources.MsSyncTaskDelete);
            MsTaskData.Delete(taskId);
            project.NotifyProgress(string.Empty);
          }
        
          //Записываем лог
          MsProjectData.LogUnavailableAssignment(project.ProjectId.Value);
        }
      }
    }
  }
}
