/*
 * None is zero and the default, and later names count up from it.
 */
namespace Garrotro.Adf
{
	public enum VisualStyleTheme
	{
		None = 0,
		Homestead,
		NormalColor,
		Metallic,
		Unknown
	}
}
