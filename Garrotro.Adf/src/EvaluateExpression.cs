namespace Garrotro.Adf
{
	/// <summary>
	/// Returns true and the value when the evaluator understands the expression.
	/// </summary>
	public delegate bool EvaluateExpression(string expression, out object value);
}
