using System;
using System.IO;
using System.Windows.Forms;
using Garrotro.ProjectMate.MspIntegration.Data.Properties;

namespace Garrotro.ProjectMate.MspIntegration.Data
{
  /// <summary>
  /// Runs the MS Project operation that ProjectProvider.OperationMode names for a project: picks the file or the
  /// folder, then runs the import, export or check-out in the progress window.
  /// </summary>
  public class MsUI
  {
    private string _fileName;
    private string _folderName;

    /// <summary>
    /// The ProjectMate project; none when a file is imported as a new project.
    /// </summary>
    public int? ProjectId { get; set; }

    public string ProjectName { get; set; }

    public Guid DatabaseGuid { get; set; }

    /// <summary>
    /// Lets the user pick the project file; without selectFile the file kept with the project is used.
    /// </summary>
    public bool OpenFileDialog(bool selectFile)
    {
      if (!selectFile)
        return true;
      using (OpenFileDialog dialog = new OpenFileDialog())
      {
        dialog.Filter = Resources.MsProjectFileFilter;
        if (dialog.ShowDialog() != DialogResult.OK)
          return false;
        _fileName = dialog.FileName;
        return true;
      }
    }

    /// <summary>
    /// Lets the user pick the folder the checked-out file goes to.
    /// </summary>
    public bool OpenFolderDialog()
    {
      using (FolderBrowserDialog dialog = new FolderBrowserDialog())
      {
        if (dialog.ShowDialog() != DialogResult.OK)
          return false;
        _folderName = dialog.SelectedPath;
        return true;
      }
    }

    public void Start()
    {
      Start(false);
    }

    /// <summary>
    /// Runs the operation; checkIn turns it into the import of the checked-out file.
    /// </summary>
    public void Start(bool checkIn)
    {
      if (checkIn)
        ProjectProvider.OperationMode = OperationMode.Import;
      MsSyncLogger.Instance.Clear();
      MsSyncLogger.Instance.OperationType = ProjectProvider.OperationMode;

      MsAction action = MsActionFactory.CreateInstance(ProjectProvider.OperationMode);
      action.Project.ProjectId = ProjectId;
      action.Project.Name = ProjectName;
      action.Project.DatabaseGuid = DatabaseGuid;
      action.Project.FullName = _fileName;
      // The file kept with the project is read into this folder.
      action.Project.FolderName = _folderName ?? Path.GetTempPath();

      using (MsSyncView view = new MsSyncView())
      {
        MsAction.ProgressView = view;
        view.Shown += delegate
        {
          try
          {
            action.Start();
          }
          catch (BreakExeption ex)
          {
            MsSyncLogger.Instance.LogError(new InvalidOperationException(ex.Text, ex));
          }
          catch (Exception ex)
          {
            MsSyncLogger.Instance.LogError(ex);
          }
          view.SetFinishValues(action.Project.FullName);
        };
        view.ShowDialog();
      }
    }

    /// <summary>
    /// The file belongs to another project: its processing stops.
    /// </summary>
    public void provider_RootErrorHandling(object sender, NotifyErrorArgs e)
    {
      throw new BreakExeption(Resources.ProjectOpenedIncorrect);
    }

    /// <summary>
    /// The file is saved in another format than the project's: its processing stops.
    /// </summary>
    public void provider_VersionErrorHandling(object sender, NotifyErrorArgs e)
    {
      if (e.IsError)
        throw new BreakExeption(Resources.VersionError);
    }
  }
}
