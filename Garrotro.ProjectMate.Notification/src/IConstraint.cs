using System;

namespace Garrotro.ProjectMate.Notification
{
	#region ConstraintType
	/// <summary>
	/// Типы подписок
	/// </summary>
	public enum ConstraintType
	{
		/// <summary>
		/// Unknown is returned for ways that are neither Desktop nor Email; RuleDescription has no
		/// item for it.
		/// </summary>
		Unknown,
		Notifications,
		Documents,
		DesktopNotificationWay,
		EmailNotificationWay
	}
	#endregion

	/// <summary>
	/// Интерфейс подписки
	/// </summary>
	public interface IConstraint
	{
		/// <summary>
		/// Shown as plain text before the link; Text is the link text, and an empty Text hides the
		/// line.
		/// </summary>
		string Label { get; }
		string Text { get; }
		ConstraintType Type { get; }
	}
}
