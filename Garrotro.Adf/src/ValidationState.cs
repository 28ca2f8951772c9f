/*
 * Three outcomes with explicit values; default(ValidationState) is Success.
 */
namespace Garrotro.Adf
{
	public enum ValidationState
	{
		Success = 0,
		Fail = 1,
		Cancel = 2
	}
}
