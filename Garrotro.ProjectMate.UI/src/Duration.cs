namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// A duration in minutes, shown as hours and minutes (h:mm).
	/// </summary>
	public struct Duration
	{
		private readonly int _minutes;

		public Duration(int minutes)
		{
			_minutes = minutes;
		}

		public override string ToString()
		{
			int minutes = _minutes < 0 ? -_minutes : _minutes;
			return string.Format("{0}{1}:{2:00}", _minutes < 0 ? "-" : string.Empty, minutes / 60, minutes % 60);
		}
	}
}
