/*
 * Wraps one proofreading error item for the WordObject base.
 */
namespace Garrotro.Adf.Office.Word
{
	public class ProofreadingError : WordObject
	{
		internal ProofreadingError(object instance) : base(instance)
		{
		}
	}
}
