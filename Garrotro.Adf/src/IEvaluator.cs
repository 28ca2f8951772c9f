/*
 * Declares evaluation of an expression string into an untyped object result.
 */
namespace Garrotro.Adf
{
  public interface IEvaluator
  {
    object Eval(string expression);
  }
}
