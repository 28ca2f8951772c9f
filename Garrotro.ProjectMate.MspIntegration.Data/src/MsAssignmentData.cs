/*
 * Builds an MsAssignment from a database row and deletes assignments by id. Initialize copies the
 * row's scalar fields, then fetches the assignment's time-scale values with
 * pjm6MsTimeScaleValuesGet, splits them by value type and stores them in TimephasedData under the
 * Work and OvertimeWork keys. Delete logs the stored procedure call before running it.
 */
using Garrotro.Adf;
using System.Collections.Generic;
using System;
using System.Data;

namespace Garrotro.ProjectMate.MspIntegration.Data
{
  class MsAssignmentData
  {
    /// <summary>
    /// Конструктор
    /// </summary>
    public MsAssignmentData()
    { 
    }
   
    /// <summary>
    /// Возвращает ресурс
    /// </summary>
    public MsAssignment Assignment
    {
      get { return _assignment; }
    }

    /// <summary>
    /// Устанавливает свойства ресурса 
    /// </summary>
    /// <param name="row"></param>
    public void Initialize(DataRow row)
    {
      _assignment.UniqueId = (int)row["UniqueID"];
      _assignment.Guid = new Guid(row["Guid"].ToString());
      _assignment.Id = (int)row["ID"];
      _assignment.Work = (double)row["Work"];
      _assignment.OvertimeWork = (double)row["OvertimeWork"];
      _assignment.RemainingWork = Convert.ToDouble(row["RemainingWork"]);
      _assignment.RemainingOvertimeWork = Convert.ToDouble(row["RemainingOvertimeWork"]);
      _assignment.ActualWork = Convert.ToDouble(row["ActualWork"]);
      _assignment.ActualOvertimeWork = Convert.ToDouble(row["ActualOvertimeWork"]);
      _assignment.TaskState = (int)row["TaskState"];
      _assignment.TaskPercentComplete = (decimal)row["PercentComplete"];

      // The lookup uses the assignment's ID, so ID has to be set above before this call.
      var ds =
        App.DataManager.ExecuteDataTable("pjm6MsTimeScaleValuesGet", _assignment.Id);

      List<MsTimeScaleValue> timeScaleValuesByDayAfter = new List<MsTimeScaleValue>();
      List<MsTimeScaleValue> timeScaleValuesByDayBefore = new List<MsTimeScaleValue>();
      foreach (DataRow valueRow in ds.Rows)
      {
        MsTimeScaleValueData timeScaleValueData = new MsTimeScaleValueData();
        timeScaleValueData.Initialize(valueRow);
        // Overtime values go to the before list, everything else to the work list.
        if(timeScaleValueData.TimeScaleValue.ValueType == TimeScaleValueType.OvertimeWork)
          timeScaleValuesByDayBefore.Add(timeScaleValueData.TimeScaleValue);
        else
          timeScaleValuesByDayAfter.Add(timeScaleValueData.TimeScaleValue);
      }

      // Both keys are added even when the assignment has no time-scale values, in which case the
      // lists are empty.
      _assignment.TimephasedData.Add(TimeScaleValueType.Work, timeScaleValuesByDayAfter);
      _assignment.TimephasedData.Add(TimeScaleValueType.OvertimeWork, timeScaleValuesByDayBefore);
    }

    /// <summary>
    /// Удаляет назначение
    /// </summary>
    /// <param name="id"></param>
    public static void Delete(int id)
    {
      TextLog.LogMessage(string.Format("exec {0} params {1}", "pjm6MsAssignmentDelete", id));
      App.DataManager.ExecuteNonQuery("pjm6MsAssignmentDelete", id);
    }

    /// <summary>
    /// Назначение
    /// </summary>
    private MsAssignment _assignment = new MsAssignment();   
  }
}
