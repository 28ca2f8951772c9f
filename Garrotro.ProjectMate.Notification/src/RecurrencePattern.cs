using System;

namespace Garrotro.ProjectMate.Notification
{
	/// <summary>
	/// Класс, отвечающий за повторы оповещений
	/// </summary>
	public class RecurrencePattern
	{
		/// <summary>
		/// This always yields an empty string, so recurring ways show no schedule text.
		/// </summary>
		public override string ToString()
		{
			return String.Empty;
		}
	}
}
