namespace Garrotro.ProjectMate.MspIntegration.Data
{
  /// <summary>
  /// Предоставлет методы для создания объекта MsAction
  /// </summary>
  public static class MsActionFactory
  {
    /// <summary>
    /// Создает объект
    /// </summary>
    /// <param name="operationMode">Тип объекта</param>
    /// <returns></returns>
    public static MsAction CreateInstance(OperationMode operationMode)
    {
      // Modes other than export, import and check-out return null, so callers must check the
      // result.
      switch (operationMode)
      { 
        case OperationMode.Synchronization:
          return new MsExport();
        case OperationMode.Import:
          return new MsImport();
        case OperationMode.CheckOut:
          return new MsCheckOut();
      }

      return null;
    }
  }
}
