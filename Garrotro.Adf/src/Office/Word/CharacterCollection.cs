/*
 * Typed collection that wraps each item as a Character through the overridden CreateInstance
 * factory.
 */
namespace Garrotro.Adf.Office.Word
{
	public class CharacterCollection : ComCollectionWrapper<Character>
	{
		internal CharacterCollection(object instance) : base(instance)
		{
		}

		#region implementation 

		protected override Character CreateInstance(object item)
		{
			return new Character(item);
		}

		#endregion

	}
}
