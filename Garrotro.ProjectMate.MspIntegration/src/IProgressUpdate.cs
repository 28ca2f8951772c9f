/*
 * Contract for reporting progress: start with a maximum, advance by value, show status text,
 * reset.
 */
namespace Garrotro.ProjectMate.MspIntegration
{
    public interface IProgressUpdate
    {
        void InitializeProgress(string text, int maximum);
        void SetProgress(string text, int value);
        void SetStatusText(string text);
        void ResetProgress();
    }
}
