/*
 * Base for the actions that move a project between the application database and a project file.
 * ActionStart runs the subclass's DoStart on one project, then builds a child MsProject for each
 * subproject and recurses into it, so a whole project tree is handled depth-first. Subclasses call
 * MsDoAction and ProviderDoAction in the order they need; these call MsMakeData and
 * ProviderMakeData, which pass XML to each other through _buffer. The static ProjectsId list,
 * cleared by every constructor, records finished projects so that a subproject cycle is logged
 * instead of recursing without end. ProgressView is static and must be set before either action
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.ProjectMate.Folder;
using Garrotro.ProjectMate.MspIntegration.Data.Properties;
using System.Collections;
using System.Windows.Forms;

namespace Garrotro.ProjectMate.MspIntegration.Data
{
  /// <summary>
  /// Предоставляет методы для работы с объектом Microsoft.Project.Server.Library.Project
  /// </summary>
  public abstract class MsAction
  {
    /// <summary>
    /// Ids finished in the current run; being static, it is shared by all instances, and creating
    /// any new MsAction empties it.
    /// </summary>
    public static List<int> ProjectsId = new List<int>(); 
    public ProjectProvider _provider;
    public static IProgressUpdate ProgressView;
    public MsProject _project = new MsProject();
    /// <summary>
    /// Holds the XML written by one half of a subclass for the other half to read; emptied at the
    /// start of every ActionStart.
    /// </summary>
    public StringBuilder _buffer = new StringBuilder();
    

    /// <summary>
    /// Count of Set notifications since the last MsDoAction, shown capped at the event's item
    /// count.
    /// </summary>
    private int _progress;

    public abstract void ProviderMakeData(MsProject project);

    public abstract void MsMakeData(MsProject project);

    /// <summary>
    /// Конструктор
    /// </summary>
    public MsAction()
    {
      // Очищаем список обработанных проектов
      ProjectsId.Clear();
    }

    /// <summary>
    /// Проект MS
    /// </summary>
    public MsProject Project
    {
      get { return _project; }
      set { _project = value; }
    }

    /// <summary>
    /// Запуск процесса
    /// </summary>
    public void Start()
    {
      ActionStart(Project);
    }
   
    /// <summary>
    /// Метод запускающий объект
    /// </summary>
    /// <param name="project">Проект</param>
    public void ActionStart(MsProject project)
    {
      try
      {
        // Очищает буфер
        _buffer.Remove(0, _buffer.Length);

        //Добавляем название проекта в лог
        MsSyncLogger.Instance.CurrentProejctName = project.Name;

        // если проект добавленный проект уже обработан, то пропускаем его
        if (project.ProjectId != null && ProjectsId.Contains(project.ProjectId.Value) && project.DatabaseGuid == Project.DatabaseGuid)
        {
          MsSyncLogger.Instance.LogMessage(Properties.Resources.SubprojectLooping);
          return; 
        }
        DoStart(project);
        // The id is recorded only after DoStart returns, so a project whose DoStart throws is not
        // marked as done.
        ProjectsId.Add(project.ProjectId.Value);
        //Устанавливает статус редактирование для закрытых документов
        if (project.DocumentItem.State == DocumentState.LockedForEdit)
          DocumentManager.ChangeDocumentState(project.DocumentItem, DocumentState.InEditing);  
        // A locked item is moved to InEditing before WriteFile stores the project file in it; in
        // CheckOut mode it is locked again afterwards.
        GarbageCollection.WriteFile(project.DocumentItem, project.FullName);

        //Устанавливает статус закрыт для закрытых документов
        if (ProjectProvider.OperationMode == OperationMode.CheckOut)
          DocumentManager.ChangeDocumentState(project.DocumentItem, DocumentState.LockedForEdit);

        ProjectProvider.NotifyErrorSet(new NotifyErrorArgs(ErrorType.None, false));

        foreach (MsSubproject _mssubproject in project.Subprojects)
        {
          MsProject _msproject = new MsProject();
          // ParentId marks the child as a subproject, which changes how BreakExeption is handled
          // below and keeps MsProjectData.InitializeProjectById out of its new-document branch.
          _msproject.ParentId = project.Id;
          _msproject.ParentSummaryGuid = _mssubproject.InsertedProjectSummaryGuid;

          // Both branches take the path from the subproject; outside Import the child also
          // inherits the parent's folder.
          if (ProjectProvider.OperationMode == OperationMode.Import)
          {
            _msproject.FullName = _mssubproject.Path;
          }
          else
          {
            _msproject.FullName = _mssubproject.Path;
            _msproject.FolderName = project.FolderName;
          }

          _msproject.DatabaseGuid = _mssubproject.DatabaseGuid;
          _msproject.ProjectId = _mssubproject.SubprojectId;

          this.ActionStart(_msproject);
        }
      }
      catch (BreakExeption)
      {
        // A BreakExeption in a subproject ends only that subproject, and the parent's loop goes on
        // to the next one; for the root project it reaches the caller.
        if (!project.ParentId.HasValue)
          throw;
      }
    }

    public abstract void DoStart(MsProject project); 

    /// <summary>
    /// Данные из MS
    /// </summary>
    /// <param name="project">Проект</param>
    public void MsDoAction(MsProject project)
    {
      try
      {
        _progress = 0;
        // Counter and view are reset before subscribing so that Set notifications of this run
        // count from zero.
        ProgressView.ResetProgress(); 
        project.SyncProgress += provider_SyncProgress; 

        MsMakeData(project);
      }
      finally
      {        
        ProgressView.ResetProgress();
      }
    }

    /// <summary>
    /// Данные из провайдера
    /// </summary>
    /// <param name="project">Проект</param>
    public void ProviderDoAction(MsProject project)
    {
      Hashtable properties = new Hashtable();
      properties["Path"] = project.FullName;
      // The provider is chosen by an assembly-qualified type name and opened on the project's file
      // path.
      properties["Provider"] = "Garrotro.ProjectMate.MspIntegration.Providers.MsProjectProvider, Garrotro.ProjectMate.MspIntegration.MsProvider";

      _provider = ProjectProviderFactory.CreateInstance(properties);
      _provider.SyncProgress += provider_SyncProgress;

      ProviderMakeData(project);

      ProgressView.ResetProgress();
    }

    private void provider_SyncProgress(object sender, NotifyProgressArgs e)
    {
      switch (e.ProgressOperationMode)
      {
        case NotifyProgressArgs.ProgressOperation.Set:
          {
            // Example: with ItemsCount 3, the fourth Set notification still shows 3.
            int progress = Math.Min(++_progress, e.ItemsCount);
            ProgressView.SetProgress(e.Text, progress);
            // Lets pending window messages such as repaints be handled while the long call is
            // still running.
            Application.DoEvents();
            break;
          }
        case NotifyProgressArgs.ProgressOperation.SetText:
          {
            string text;
            if (string.IsNullOrEmpty(e.Text))
            {
              // An empty text means the step has finished, so the completion message is shown,
              // followed by a newline.
              text = Resources.MsSyncComplete + Environment.NewLine;
            }
            else
            {
              text = e.Text;
            }

            ProgressView.SetStatusText(text);
            break;
          }
        default:
          // Any other operation starts a new range of e.ItemsCount steps; _progress itself is
          // reset only in MsDoAction.
          ProgressView.ResetProgress();
          ProgressView.InitializeProgress( e.Text, e.ItemsCount );
          Application.DoEvents();
          break;
      }
    }
  }
}
