/*
 * Declares evaluation of a named predicate against any number of arguments, returning a bool.
 */
namespace Garrotro.Adf
{
  public interface IConditionEvaluator
  {
    bool Evaluate(string predicat, params object[] arguments);
  }
}
