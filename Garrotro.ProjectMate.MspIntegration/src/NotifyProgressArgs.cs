using System;

namespace Garrotro.ProjectMate.MspIntegration
{
	/// <summary>
	/// Class NotifyProgressArgs
	/// </summary>
	public class NotifyProgressArgs : EventArgs
	{
		/// <summary>
		/// The _items count
		/// </summary>
		private int _itemsCount;
		/// <summary>
		/// The _text
		/// </summary>
		private string _text;
		/// <summary>
		/// The _progress operatoin
		/// </summary>
		private ProgressOperation _progressOperatoin;

		/// <summary>
		/// Initializes a new instance of the <see cref="NotifyProgressArgs"/> class.
		/// </summary>
		/// <param name="text">The text.</param>
		public NotifyProgressArgs(string text)
		{
			_text = text;
			// Text-only progress always uses SetText; ItemsCount stays 0 and should not be read as
			// a count.
			_progressOperatoin = ProgressOperation.SetText;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NotifyProgressArgs"/> class.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="itemsCount">The items count.</param>
		/// <param name="progressOperation">The progress operation.</param>
		public NotifyProgressArgs(string text, int itemsCount, ProgressOperation progressOperation)
		{
			// ItemsCount is passed through unchecked, so zero or negative values reach handlers as
			// given.
			_itemsCount = itemsCount;
			_text = text;
			_progressOperatoin = progressOperation;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NotifyProgressArgs"/> class.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="itemsCount">The items count.</param>
		public NotifyProgressArgs(string text, int itemsCount)
		{
			_itemsCount = itemsCount;
			_text = text;
			// Without an explicit mode the count is treated as Set, a position rather than an Init
			// total.
			_progressOperatoin = ProgressOperation.Set;
		}

		#region Properties
		/// <summary>
		/// Gets the text.
		/// </summary>
		public string Text
		{
			get { return _text; }
		}

		/// <summary>
		/// Gets the items count.
		/// </summary>
		public int ItemsCount
		{
			get { return _itemsCount; }
		}

		/// <summary>
		/// Gets the progress operation mode.
		/// </summary>
		public ProgressOperation ProgressOperationMode
		{
			get { return _progressOperatoin; }
		}

		/// <summary>
		/// Enum ProgressOperation
		/// </summary>
		public enum ProgressOperation
		{
			Init,
			Set,
			SetText
		}
		#endregion
	}
}
