/*
 * Get and set direction values pinned to the explicit numbers 1 and 2.
 */
namespace Garrotro.Adf.InteropServices.ComTypes
{
	public enum DATADIR
	{
		DATADIR_GET = 1,
		DATADIR_SET = 2
	}
}
