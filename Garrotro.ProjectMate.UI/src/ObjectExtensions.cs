namespace Garrotro.ProjectMate.UI
{
	internal static class ObjectExtensions
	{
		public static bool IsNull(this object value)
		{
			return value == null;
		}

		public static bool IsNotNull(this object value)
		{
			return value != null;
		}
	}
}
