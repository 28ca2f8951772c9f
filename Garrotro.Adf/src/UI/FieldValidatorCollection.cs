using System.Collections.Generic;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// The validators of a presentation; each added validator learns its manager.
	/// </summary>
	internal class FieldValidatorCollection
	{
		private readonly FieldValidatorManager owner;
		private readonly List<FieldValidator> list = new List<FieldValidator>();

		public FieldValidatorCollection(FieldValidatorManager owner)
		{
			this.owner = owner;
		}

		public void Add(FieldValidator validator)
		{
			validator.ParentInternal = owner;
			list.Add(validator);
		}

		public int Count
		{
			get { return list.Count; }
		}

		public FieldValidator this[int index]
		{
			get { return list[index]; }
		}
	}
}
