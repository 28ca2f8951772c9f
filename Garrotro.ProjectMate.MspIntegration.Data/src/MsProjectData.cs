/*
 * Loads an MsProject with its resources, tasks and subprojects from the database, and offers
 * static helpers that create, look up or unlink the document item bound to a project and log
 * unavailable assignments. InitializeProjectById reads four result tables in a fixed order, fills
 * the project's fields, and for a root project with no file name prepares a folder and a local
 * .mpp file from the document store. Each subproject gets a path in the parent's folder and its
 * file is read there; MsAction.ActionStart later uses that path as the child project's FullName.
 */
using System;
using System.IO;
using System.Data;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.ProjectMate.Folder;

namespace Garrotro.ProjectMate.MspIntegration.Data
{
  /// <summary>
  /// Предоставляет данные объекта MsProject
  /// </summary>
  public class MsProjectData
  {
    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="project"></param>
    public MsProjectData(MsProject project)
    {
      _project = project;
    }

    /// <summary>
    /// Устанавливает свойства проекта по ProjectId
    /// </summary>
    public void InitializeProjectById()
    {
      TextLog.LogMessage(string.Format("exec {0} params {1}", "pjm6MsProjectGet", _project.ProjectId));
      DataSet ds =
        App.DataManager.ExecuteDataSet("pjm6MsProjectGet", _project.ProjectId);

      // The tables come back as project, resources, tasks, subprojects; the first must hold at
      // least one row or the index throws.
      DataRow projectRow = ds.Tables[0].Rows[0];
      DataTable resourcesDS = ds.Tables[1];
      DataTable tasksDS = ds.Tables[2];
      DataTable subProjectsDS = ds.Tables[3];

      Initialize(projectRow);

      // Создаем DocumentItem для нового проекта и считываем данные из GarbageCollection
      if (!_project.ParentId.HasValue && string.IsNullOrEmpty(_project.FullName))
      {
        if (_project.DocumentItem == null)
        {
          // A missing item is created and linked to this project in the database by
          // CreateDocumentItem.
          _project.DocumentItem = CreateDocumentItem(_project.Id.Value, _project.FullName);
        }

        // Example: FolderName "Work", item "Plan" and ProjectId 7 give folder Work\Plan and file
        // Work\Plan\Plan_7.mpp.
        _project.FolderName = Path.Combine(_project.FolderName, _project.DocumentItem.Name);
        if(!Directory.Exists(_project.FolderName))
          Directory.CreateDirectory(_project.FolderName);

        _project.FullName = Path.Combine(_project.FolderName, string.Format("{0}_{1}.mpp", _project.DocumentItem.Name, _project.ProjectId));
        // MsAction.ActionStart stores the file back into the same item with WriteFile once DoStart
        // has finished.
        GarbageCollection.ReadFile(_project.DocumentItem, _project.FullName);
      }
      // Обработка ресурсов
      foreach (DataRow row in resourcesDS.Rows)
      {
        MsResourceData resourceData = new MsResourceData();
        resourceData.Initialize(row);
        _project.Resources.Add(resourceData.Resource);
      }

      // Обработка задач
      foreach (DataRow row in tasksDS.Rows)
      {
        MsTaskData taskData = new MsTaskData();
        taskData.Initialize(row);
        _project.Tasks.Add(taskData.Task);
      }

      // Обработка подпроектов
      foreach (DataRow row in subProjectsDS.Rows)
      {
        MsSubprojectData subproject = new MsSubprojectData();
        subproject.Initialize(row);
        // Subproject files sit in the parent's folder with the same name_id.mpp pattern, so the
        // parent's FolderName must already be final here.
        subproject.Subproject.Path = string.Format("{0}\\{1}_{2}.mpp", _project.FolderName, subproject.Subproject.DocumentItem.Name, subproject.Subproject.SubprojectId);
        GarbageCollection.ReadFile(subproject.Subproject.DocumentItem, subproject.Subproject.Path);
        _project.Subprojects.Add(subproject.Subproject);
      }
    }

    /// <summary>
    /// Устанавливает свойства проекта
    /// </summary>
    /// <param name="row"></param>
    private void Initialize(DataRow row)
    {
      Guid guid = new Guid(row["Guid"].ToString());
      // Название новое должно передаваться при новом создании проекта.
      // при создании подпроекта name не заполняется
      string name = row["Name"].ToString(); 
      DateTime fileCreateDate = (DateTime)row["FileCreateDate"];

      _project.Guid = guid;
      _project.Id = (int) row["ID"];
      _project.PriorityId = (int)row["PriorityID"];
      _project.DatabaseGuid = new Guid(row["DatabaseGuid"].ToString());
      _project.CurrencyCode = row["CurrencyCode"].ToString();
      object documentItemID = row["DocumentItemID"];
      // A null DocumentItemID means the project is tied to a file path instead, taken from the
      // row's FullName.
      if (documentItemID != DBNull.Value)
      {
        _project.DocumentItem = App.DocumentManager.Documents["Pjm5.DocumentItem"].GetByID(documentItemID);
      } else
      {
        _project.FullName = (string) row["FullName"];
      }
    }

    /// <summary>
    /// Возвращает имя файла привязанного к проекту 
    /// </summary>
    /// <returns></returns>
    public static object GetProjectFullNameById(int projectId)
    {
      TextLog.LogMessage(string.Format("exec {0} params {1}", "pjm6MsProjectGetFullName", projectId));
      return App.DataManager.ExecuteScalar("pjm6MsProjectGetFullName", projectId);
    }

    /// <summary>
    /// Создает и возвращает DocumentItem
    /// </summary>
    public static IDataItem CreateDocumentItem(int msProjectId, string filePath)
    {
      // The file is registered first, then the new item is fetched by the returned id, and that id
      // is stored against the MS project row.
      object docID = GarbageCollection.CreateFile(filePath);

      IDataItem doc = App.DocumentManager.Documents["Pjm5.DocumentItem"].GetByID(docID);

      App.DataManager.ExecuteNonQuery("pjm6UpdateDocumentItemID",
        msProjectId,
        doc["ID"]);

      return doc;
    }

    /// <summary>
    /// Отвязывает параметров объекта msproject
    /// </summary>
    /// <param name="id"></param>
    public static void UnlinkProject(int id)
    {
      App.DataManager.ExecuteNonQuery("pjm6MsProjectUnlink", id);
    }

    /// <summary>
    /// Пишет лог
    /// </summary>
    /// <param name="projectId"></param>
    public static void LogUnavailableAssignment(int projectId)
    {
      DataTable dataTable = App.DataManager.ExecuteDataTable("pjm6MsUnavailableAssignmentGet", projectId);

      // One log line per unavailable assignment, naming the assignment and its task.
      foreach (DataRow row in dataTable.Rows)
        MsSyncLogger.Instance.LogMessage(Properties.Resources.UnavailableAssignmentReport, row["AssignmentFileAs"], row["TaskFileAs"]);
    }
    
    internal static IDataItem GetDocumentItemByProjectId(int projectId)
    {
      // The direct cast expects the query to return an integer id.
      int documentItemId =  (int)App.DataManager.ExecuteScalar("pjm6GetDocumentItemByProjectId", projectId);
      return App.DocumentManager.Documents["Pjm5.DocumentItem"].GetByID(documentItemId);
    }

    private MsProject _project = new MsProject();   
  }
}
