using System.Windows.Forms;

namespace Garrotro.Adf.Workflow
{
	/// <summary>
	/// A move of a document from one state to another by a command, allowed to users with the
	/// right, optionally confirmed and surrounded by pre- and post-processing methods.
	/// </summary>
	public class Transition
	{
		private readonly short @class;
		private readonly int id;
		private readonly State fromState;
		private readonly State toState;
		private readonly string command;
		private readonly Operation action;
		private readonly string right;
		private readonly string confirmationMessage;
		private readonly string preProcessMethod;
		private readonly string postProcessMethod;

		public Transition(short @class, int id, State fromState, State toState, string command, Operation action, string right,
			string confirmationMessage, string preProcessMethod, string postProcessMethod)
		{
			this.@class = @class;
			this.id = id;
			this.fromState = fromState;
			this.toState = toState;
			this.command = command;
			this.action = action;
			this.right = right;
			this.confirmationMessage = confirmationMessage;
			this.preProcessMethod = preProcessMethod;
			this.postProcessMethod = postProcessMethod;
		}

		public short Class { get { return @class; } }
		public int ID { get { return id; } }
		public State FromState { get { return fromState; } }
		public State ToState { get { return toState; } }
		public string Command { get { return command; } }
		public Operation Action { get { return action; } }
		public string Right { get { return right; } }
		public string ConfirmationMessage { get { return confirmationMessage; } }
		public string PreProcessMethod { get { return preProcessMethod; } }
		public string PostProcessMethod { get { return postProcessMethod; } }

		/// <summary>
		/// Asks the confirmation message, if the transition has one; Yes otherwise.
		/// </summary>
		public DialogResult ConfirmTransition()
		{
			if (string.IsNullOrEmpty(confirmationMessage))
				return DialogResult.Yes;
			return App.Question(confirmationMessage);
		}
	}
}
