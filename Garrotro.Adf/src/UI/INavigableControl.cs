using System;
using Garrotro.Adf.Data;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// A list a document window can step through with Previous and Next item.
	/// </summary>
	public interface INavigableControl
	{
		bool CanMoveToNextItem(Guid guid);

		bool CanMoveToPreviousItem(Guid guid);

		IDataItem GetCurrentItem();

		void MoveNext();

		void MovePrevious();
	}
}
