/*
 * Checks a project's time entries before synchronization and logs what it finds. One stored
 * procedure returns four tables: any row in the first one aborts with an
 * InvalidOperationException, and the row counts of the other three each produce a log message when
 * not zero. GetEndOfWorld supplies the Russian noun ending that agrees with a count.
 */
using System;
using System.Data;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.ProjectMate.MspIntegration.Data.Properties;

namespace Garrotro.ProjectMate.MspIntegration.Data
{
  class MsCheckerData
  {
    /// <summary>
    /// Запись информации в лог
    /// </summary>
    public static void WriteLog(int projectID)
    {
      DataSet resultSet = App.DataManager.ExecuteDataSet("pjm6TimeEntryCountGet", projectID);
      if (resultSet.Tables[0].Rows.Count != 0)
      {
        throw new InvalidOperationException(Properties.Resources.SyncSentToApprovalDeny);  
      }

      int futureCount = resultSet.Tables[1].Rows.Count;
      int changeStateCount = resultSet.Tables[2].Rows.Count;
      int afterSyncChangeCount = resultSet.Tables[3].Rows.Count;
      if (futureCount != 0 )
        MsSyncLogger.Instance.LogMessage(@"Обнаружен{1} {0} запланированн{2} запис{3} о времени, котор{4} буд{5} синхронизирован{6}.", futureCount, futureCount > 1 ? "ы" : "а", futureCount > 1 ? "ых" : "ая", GetEndOfWorld(futureCount), futureCount > 1 ? "ые" : "ая", futureCount > 1 ? "ут" : "ет", futureCount > 1 ? "ы" : "а");
      if (changeStateCount != 0)
        MsSyncLogger.Instance.LogMessage("Обнаружен{1} {0} запис{2} о времени в прошлом в состоянии \"Черновик\" или \"Отправлена на доработку\".", changeStateCount, changeStateCount > 1 ? "ы" : "а", GetEndOfWorld(changeStateCount));
      if (afterSyncChangeCount != 0)
        MsSyncLogger.Instance.LogMessage("Обнаружен{1} {0} запис{2} о времени измененн{3} после синхронизации.", afterSyncChangeCount, afterSyncChangeCount > 1 ? "ы" : "а", GetEndOfWorld(afterSyncChangeCount), afterSyncChangeCount > 1 ? "ых" : "ая"); 
    }

    private static string GetEndOfWorld(int futureCount)
    {
      // Counts ending in 11 to 19 take the genitive plural ending; example: 112 % 100 / 10 = 1, so
      // "ей".
      if (futureCount % 100 / 10 == 1)
        return "ей";

      // Otherwise the last digit decides: 21 gives 1 and "ь", 23 gives 3 and "и", 25 gives 5 and
      // "ей". A negative count gives a negative remainder and falls through to the empty string.
      switch (futureCount - futureCount/10*10)
      { 
        case 1:
          return "ь"; 
        case 2:
        case 3:
        case 4:
          return "и";
        case 0:
        case 5:
        case 6:
        case 7:
        case 8:
        case 9:
          return "ей";
      }

      return string.Empty;
    }
  }
}
