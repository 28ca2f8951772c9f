/*
 * Abstract result of one stored procedure run: Execute starts it, ReturnValue yields the converted
 * result, GetParameterValue reads parameters by index, and Dispose(true) lets subclasses release
 * resources.
 */
namespace Garrotro.ProjectMate.Folder.Data {
	public abstract class StoredProcedureResult : System.IDisposable {
		public abstract void Execute();
		public abstract object ReturnValue { get; }
		public abstract object GetParameterValue(int index);
		protected StoredProcedureResult() { }
		protected virtual void Dispose(bool disposing) { }
		public void Dispose() { Dispose(true); }
	}
}
