using System;

namespace Garrotro.Adf.Data
{
	/// <summary>
	/// A category of a document and whether it is stored, newly added or to be removed.
	/// </summary>
	public class Category : IComparable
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

		/// <summary>
		/// Categories sort by name (the category lists keep them sorted).
		/// </summary>
		public int CompareTo(object obj)
		{
			return string.Compare(name, ((Category)obj).name, StringComparison.CurrentCulture);
		}

		/// <summary>
		/// A category is the same as another of its name, so the lists find, keep and re-add it by name.
		/// </summary>
		public override bool Equals(object obj)
		{
			return obj is Category && ((Category)obj).name == name;
		}

		public override int GetHashCode()
		{
			return name.GetHashCode();
		}
	}
}
