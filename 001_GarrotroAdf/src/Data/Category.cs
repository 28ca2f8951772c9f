namespace Garrotro.Adf.Data
{
	/// <summary>
	/// A category of a document and whether it is stored, newly added or to be removed.
	/// </summary>
	public class Category
	{
		private readonly string name;
		private CategoryState state;

		public Category(string name) : this(name, CategoryState.Added)
		{
		}

		public Category(string name, CategoryState state)
		{
			this.name = name;
			this.state = state;
		}

		public string Name
		{
			get { return name; }
		}

		public CategoryState State
		{
			get { return state; }
			set { state = value; }
		}

		public override string ToString()
		{
			return name;
		}
	}
}
