namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// The object last dragged out of a list.
	/// </summary>
	public static class DragObjectUI
	{
		public static object Current { get; private set; }

		public static void StartDrag(object item)
		{
			Current = item;
		}
	}
}
