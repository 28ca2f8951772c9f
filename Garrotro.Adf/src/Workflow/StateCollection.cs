using System.Collections;

namespace Garrotro.Adf.Workflow
{
	/// <summary>
	/// The states of a document type by number; number 0, when the database does not list it, is
	/// the Unexistent state.
	/// </summary>
	public class StateCollection : IEnumerable
	{
		private readonly Document document;
		private readonly Hashtable states = new Hashtable();
		private readonly ArrayList list = new ArrayList();
		private readonly State unexistent;

		public StateCollection(Document document)
		{
			this.document = document;
			unexistent = new State(0, 0, string.Empty, string.Empty, null);
			unexistent.Owner = this;
		}

		internal Document Document
		{
			get { return document; }
		}

		public State Unexistent
		{
			get { return this[0]; }
		}

		public void Add(State state)
		{
			state.Owner = this;
			states[state.Value] = state;
			list.Add(state);
		}

		public int Count
		{
			get { return list.Count; }
		}

		/// <summary>
		/// Null for a number the document type does not have.
		/// </summary>
		public State this[int value]
		{
			get
			{
				State state = (State)states[value];
				return state == null && value == 0 ? unexistent : state;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return list.GetEnumerator();
		}
	}
}
