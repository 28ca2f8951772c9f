/*
 * Wraps one item of a character collection for the WordObject base.
 */
namespace Garrotro.Adf.Office.Word
{
	public class Character : WordObject
	{
		internal Character(object instance) : base(instance)
		{
		}
	}
}
