/*
 * Declares progress reporting for an import: a task name, a maximum, absolute progress and steps,
 * where count defaults to 1.
 */
namespace Garrotro.Adf
{
  public interface IImportProgressBarPage
  {
    void SetTaskProgress(int progress);

    void SetTaskName(string taskProgress);

    void SetTaskProgressMax(int maxProgressValue);

    void TaskProgressPerformStep(int count = 1);

  }
}
