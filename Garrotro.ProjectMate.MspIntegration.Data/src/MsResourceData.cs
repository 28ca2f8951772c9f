using System;
using System.Data;
using Garrotro.Adf;

namespace Garrotro.ProjectMate.MspIntegration.Data
{
  /// <summary>
  /// Предаставляет данные объекта MsResource
  /// </summary>
  class MsResourceData
  {
    /// <summary>
    /// Конструктов
    /// </summary>
    public MsResourceData()
    { }

    /// <summary>
    /// Возвращает ресурс
    /// </summary>
    public MsResource Resource
    {
      get { return resource; }
    }

    /// <summary>
    /// Устанавливает свойства ресурса 
    /// </summary>
    /// <param name="row"></param>
    public void Initialize(DataRow row)
    {
      // Direct casts throw if the row holds DBNull in these columns.
      resource.UniqueId = (int)row["UniqueID"];
      resource.Guid = new Guid(row["Guid"].ToString());
      resource.Name = row["FileAs"].ToString();
      resource.Id = (int) row["ID"];
    }

    /// <summary>
    /// Удаляет ресурс
    /// </summary>
    /// <param name="id"></param>
    public static void Delete(int id)
    {
      TextLog.LogMessage(string.Format("exec {0} params {1}", "pjm6MsResourceDelete", id));
      App.DataManager.ExecuteNonQuery("pjm6MsResourceDelete", id);
    }
    
    MsResource resource = new MsResource();
  }
}
