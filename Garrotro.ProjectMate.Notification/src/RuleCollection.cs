using System.ComponentModel;

namespace Garrotro.ProjectMate.Notification
{
	/// <summary>
	/// RuleCollection - коллекция правил подписки
	/// </summary>
	public class RuleCollection : BindingList<Rule>
	{
		#region Construction
		/// <summary>
		/// A BindingList, so a bound view is told when rules are added or removed.
		/// </summary>
		public RuleCollection()
		{
		} 
		#endregion
	}
}
