using System.Collections;

namespace Garrotro.Adf.Workflow
{
	public class TransitionCollection : IEnumerable
	{
		private readonly Document document;
		private readonly ArrayList list = new ArrayList();

		public TransitionCollection(Document document)
		{
			this.document = document;
		}

		public void Add(Transition transition)
		{
			list.Add(transition);
		}

		public int Count
		{
			get { return list.Count; }
		}

		public Transition this[int index]
		{
			get { return (Transition)list[index]; }
		}

		public IEnumerator GetEnumerator()
		{
			return list.GetEnumerator();
		}
	}
}
